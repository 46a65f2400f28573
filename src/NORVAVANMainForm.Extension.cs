/*
 * Holds helpers for the main window: a toolbar renderer, the alarm mail sender, and the layout and
 * style setup run at load. CustomRenderer is installed on tsMain and draws flat gray hover fills,
 * separators and the border. SendAlarmMail is called once per alarmed face by the reminder task
 * and mails the saved snapshot inline from a further task. LoadedViewType picks the stacked or
 * side-by-side layout from configuration and sizes the window to match. LoadedInitStyle sets how
 * the scale mode and concise buttons look.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net.Mail;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using NORVAVAN.Data;
using NORVAVAN.DCCamera;
using NORVAVAN.IRVision;
using NORVAVAN.Palette;
using NORVAVAN.Utility;
using NORVAVAN.Windows.Controls;
using NORVAVAN.WLIR_IR.Properties;

namespace NORVAVAN.WLIR_IR
{
    partial class NORVAVANMainForm
    {
        #region Custom
        /// <summary>
        /// Installed as tsMain's renderer at load. Hovered buttons, drop-down buttons and split
        /// buttons get a flat fill of gray 100. Separators and the strip border are drawn as
        /// 2-pixel lines of gray 102, and the base drawing for them is skipped.
        /// </summary>
        class CustomRenderer : ToolStripProfessionalRenderer
        {
            protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
            {
                ToolStripButton button = e.Item as ToolStripButton;
                // Only a selected button, meaning hovered or keyboard-selected, gets the flat
                // fill; every other state keeps the professional renderer's background. The
                // rectangle starts at Point.Empty because this Graphics uses the item's own
                // coordinates.
                if (button != null && button.Selected == true)
                {
                    Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
                    using SolidBrush brush = new SolidBrush(Color.FromArgb(100, 100, 100));
                    e.Graphics.FillRectangle(brush, bounds);
                }
                else
                    base.OnRenderButtonBackground(e);
            }

            protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
            {
                ToolStripDropDownButton button = e.Item as ToolStripDropDownButton;
                // Same rule as for plain buttons.
                if (button != null && button.Selected == true)
                {
                    Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
                    using SolidBrush brush = new SolidBrush(Color.FromArgb(100, 100, 100));
                    e.Graphics.FillRectangle(brush, bounds);
                }
                else
                    base.OnRenderDropDownButtonBackground(e);
            }

            protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
            {
                ToolStripSplitButton button = e.Item as ToolStripSplitButton;
                // Same rule for split buttons; the fill covers the whole item, arrow part
                // included.
                if (button != null && button.Selected == true)
                {
                    Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
                    using SolidBrush brush = new SolidBrush(Color.FromArgb(100, 100, 100));
                    e.Graphics.FillRectangle(brush, bounds);
                }
                else
                    base.OnRenderSplitButtonBackground(e);
            }

            protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
            {
                using Pen pen = new Pen(Color.FromArgb(102, 102, 102), 2);
                // Draws a vertical line at the left edge of the content area, from top to bottom,
                // in place of the default etched separator.
                e.Graphics.DrawLine(pen, new Point(e.Item.ContentRectangle.X, e.Item.ContentRectangle.Y), new Point(e.Item.ContentRectangle.X, e.Item.ContentRectangle.Bottom));
            }

            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
                using Pen pen = new Pen(Color.FromArgb(102, 102, 102), 2);
                e.Graphics.DrawRectangle(pen, e.AffectedBounds);
            }
        }
        #endregion


        /// <summary>
        /// When the sender address, the receiver list or the SMTP host is empty, nothing is sent.
        /// Otherwise the mail goes out on a thread-pool task, so the calling reminder task is not
        /// held up by SMTP.
        /// </summary>
        private void SendAlarmMail(float correctedTemperature, string fileName, DateTime happenTime, int count, float currentTemperature, TemperatureUnit unit)
        {
            // Any unit other than C and K gets the Fahrenheit suffix.
            string unitStr = " ℉";
            switch (unit)
            {
                case TemperatureUnit.C:
                    unitStr = " ℃";
                    break;
                case TemperatureUnit.K:
                    unitStr = " K";
                    break;
            }

            // Called before the checks, so both the checks and the task read whatever
            // GetObjectByKey leaves in the mail settings.
            NORVAVANGlobal.Mail.GetObjectByKey();

            if (!string.IsNullOrEmpty(NORVAVANGlobal.Mail.SendMail) && !string.IsNullOrEmpty(NORVAVANGlobal.Mail.ReceiverMails) && !string.IsNullOrEmpty(NORVAVANGlobal.Mail.SendSMTP))
            {
                Task.Factory.StartNew(() =>
                {
                    System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(fileName);
                    // The content ID matches the cid:pic image in the HTML body, so the saved
                    // snapshot appears inline.
                    attachment.ContentId = "pic";
                    string emailContent =
                    "<DIV>" + Extension.Translate("报警温度") + ":" + currentTemperature.ToString() + unitStr + "<br/>" + Extension.Translate("报警时间") + ":" + happenTime.ToString() + "<br/><img src=\"cid:pic\"/></DIV>";


                    List<string> receivers = new List<string>();
                    foreach (string s in NORVAVANGlobal.Mail.ReceiverMails.Split(','))
                    {
                        receivers.Add(s);
                    }
                    // The subject is the configured title, three spaces and the alarm count. The
                    // port falls back to 25 when SendPort is not an integer. The error text from
                    // sendMail is discarded.
                    MailHelper.sendMail(NORVAVANGlobal.Mail.SendTitle + "   " + count.ToString(), emailContent, attachment, NORVAVANGlobal.Mail.SendMail, receivers, NORVAVANGlobal.Mail.SendSMTP, NORVAVANGlobal.Mail.SendMail, NORVAVANGlobal.Mail.SendMailPass, true, int.TryParse(NORVAVANGlobal.Mail.SendPort, out int port) ? port : 25, out _);
                });
            }
        }

        /// <summary>
        /// 加载视图方向
        /// </summary>
        void LoadedViewType()
        {
            
            // Any value other than Vertical gives the side-by-side layout. A missing setting, or a
            // name that is not in ViewDirect, makes Enum.Parse throw.
            ViewDirect viewDirect = (ViewDirect)Enum.Parse(typeof(ViewDirect), System.Configuration.ConfigurationManager.AppSettings["ViewDirect"]);
            if (viewDirect == ViewDirect.Vertical)
            {
                ViewType = MainViewType.IR_DC_V;
            }
            else
            {
                ViewType = MainViewType.IR_DC;
            }
            
            // Assigning ViewType has already re-laid out the boxes. The window is then sized for
            // the layout: 1520 by 1400 when stacked, 1920 by 1061 side by side.
            if (ViewType == MainViewType.IR_DC_V)
            {
                this.Width = 1520;
                this.Height = 1400;
            }
            else
            {
                this.Width = 1920;
                this.Height = 1061;
            }
        }

        /// <summary>
        /// 设置相关样式参数
        /// </summary>
        void LoadedInitStyle()
        {
            // Both buttons show their image above the text at the image's own size. The scale
            // button starts visible, with the automatic-scale image.
            tsbConcise.TextImageRelation = TextImageRelation.ImageAboveText;
            tsbConcise.ImageScaling = ToolStripItemImageScaling.None;
            tsbScaleMode.TextImageRelation = TextImageRelation.ImageAboveText;
            tsbScaleMode.ImageScaling = ToolStripItemImageScaling.None;
            tsbScaleMode.Visible = true;
            tsbScaleMode.Image = Resources.自动;
        }
    }
}
