// Stand-in for the maker's utility library (NORVAVAN.Utility): mail through System.Net.Mail.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace NORVAVAN.Utility
{
    public static class MailHelper
    {
        /// <summary>
        /// 发送邮件: credentials when a user is given, SSL on ports 465 and 587. False and the error text when sending fails.
        /// </summary>
        public static bool sendMail(string subject, string body, Attachment attachment, string from, List<string> receivers, string smtpHost,
            string user, string password, bool isHtml, int port, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                using (MailMessage mail = new MailMessage())
                using (SmtpClient client = new SmtpClient(smtpHost, port))
                {
                    mail.From = new MailAddress(from);
                    foreach (string receiver in receivers)
                    {
                        mail.To.Add(receiver);
                    }
                    mail.Subject = subject;
                    mail.SubjectEncoding = mail.BodyEncoding = new UTF8Encoding(false);
                    mail.Body = body;
                    mail.IsBodyHtml = isHtml;
                    if (attachment != null)
                    {
                        mail.Attachments.Add(attachment);
                    }
                    client.EnableSsl = port == 465 || port == 587;
                    if (!string.IsNullOrEmpty(user))
                    {
                        client.Credentials = new NetworkCredential(user, password);
                    }
                    client.Send(mail);
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message + (ex.InnerException == null ? "" : " " + ex.InnerException.Message);
                LoggerHelper.Error(errorMsg);
                return false;
            }
        }
    }
}
