// Stand-in for the maker's utility library (NORVAVAN.Utility): mail through System.Net.Mail.
using System;
using System.Collections.Generic;
using System.Net.Mail;

namespace NORVAVAN.Utility
{
    public static class MailHelper
    {
        public static bool sendMail(string subject, string body, Attachment attachment, string from, List<string> receivers, string smtpHost,
            string user, string password, bool isHtml, int port, out string errorMsg) => throw new NotImplementedException();
    }
}
