/*
 * Builds a borderless message dialog whose buttons, icon and height follow the usual MessageBox
 * arguments. It is shown either modally through ShowMessage or without waiting through
 * ShowMessageForm. The constructor lays out everything once, and Load then runs InitLanguage. Each
 * button carries a DialogResult, so ShowDialog returns the one pressed, while a box shown without
 * waiting closes itself on any button click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORVAVAN.Utility;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 程序的消息框：无边框，灰色标题栏，按钮由MessageBoxButtons决定。
    /// The program's message box.
    /// </summary>
    public class NORVAVANMessageBox : Form
    {
        private Label lblMessage;
        private PictureBox pbIcon;

        /// <summary>
        /// 
        /// </summary>
        protected NORVAVANMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            InitializeComponent(text, caption, buttons, icon);
        }

        /// <summary>
        /// 模态显示消息框，返回用户按下的按钮；关闭图片返回Cancel。
        /// </summary>
        public static DialogResult ShowMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (NORVAVANMessageBox box = new NORVAVANMessageBox(text, caption, buttons, icon))
            {
                // Without an owner the box centers on the screen; with one it centers over that
                // window.
                box.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
                return box.ShowDialog(owner);
            }
        }

        /// <summary>
        /// 非模态显示消息框并返回它，调用者可以稍后关闭。
        /// Shown without waiting, so the caller can close it later (the QR-code notice).
        /// </summary>
        public static NORVAVANMessageBox ShowMessageForm(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Not disposed here: the returned form stays open until the caller closes it or a
            // button is clicked.
            NORVAVANMessageBox box = new NORVAVANMessageBox(text, caption, buttons, icon);
            box.StartPosition = FormStartPosition.CenterScreen;
            box.TopMost = true;
            box.Show();
            return box;
        }

        private void NORVAVANMessageBox_Load(object sender, EventArgs e)
        {
            this.InitLanguage();
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Worked layout: with an icon, left is 85 and the text gets 490 px; a 40 px measurement
        /// plus 8 is under 64, so textHeight is 64, the buttons sit at y 164 and the form is 239
        /// tall. With two buttons, x is 280 and 435, so the last one ends at 575.
        /// </summary>
        private void InitializeComponent(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            Image image = null;
            switch (icon)
            {
                case MessageBoxIcon.Error: image = SystemIcons.Error.ToBitmap(); break;
                case MessageBoxIcon.Question: image = SystemIcons.Question.ToBitmap(); break;
                case MessageBoxIcon.Warning: image = SystemIcons.Warning.ToBitmap(); break;
                case MessageBoxIcon.Information: image = SystemIcons.Information.ToBitmap(); break;
            }

            // The text wraps in a fixed width; its height sets the form's height.
            int left = image == null ? 25 : 85;
            int textHeight = Math.Max(64, TextRenderer.MeasureText(text, NORVAVANDialogStyle.SimSun(26F), new Size(575 - left, 0), TextFormatFlags.WordBreak).Height + 8);
            int buttonTop = 75 + textHeight + 25;
            NORVAVANDialogStyle.Frame(this, caption, 600, buttonTop + 75, 26F);
            this.SuspendLayout();

            this.pbIcon = new PictureBox();
            this.pbIcon.Image = image;
            this.pbIcon.Location = new Point(25, 75);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new Size(48, 64);
            this.pbIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbIcon.Visible = image != null;

            // Buttons right-aligned, in MessageBox order; the last one also answers Escape.
            for (int i = 0; i < results.Length; i++)
            {
                Button button = NORVAVANDialogStyle.Button(this, "btn" + results[i], ButtonText(results[i]), 600 - 25 - (results.Length - i) * 155 + 15, buttonTop, 140, results[i], 50);
                // A modeless box (ShowMessageForm) is not closed by DialogResult alone.
                button.Click += (s, e) => { if (!this.Modal) this.Close(); };
                if (i == 0)
                {
                    this.AcceptButton = button;
                }
                this.CancelButton = button;
            }

            this.lblMessage = NORVAVANDialogStyle.Label(this, text, left, 75, 575 - left, textHeight, "lblMessage");
            this.Controls.Add(this.pbIcon);
            this.Name = "NORVAVANMessageBox";
            this.Load += new System.EventHandler(this.NORVAVANMessageBox_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 按钮文字。
        /// </summary>
        private static string ButtonText(DialogResult result)
        {
            // Any result not listed, OK included, gets the OK label.
            switch (result)
            {
                case DialogResult.Cancel: return "取消";
                case DialogResult.Yes: return "是";
                case DialogResult.No: return "否";
                case DialogResult.Retry: return "重试";
                case DialogResult.Abort: return "中止";
                case DialogResult.Ignore: return "忽略";
                default: return "确定";
            }
        }

        #endregion
    }
}
