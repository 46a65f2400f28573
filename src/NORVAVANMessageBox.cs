using System;
using System.Drawing;
using System.Windows.Forms;
using NORVAVAN.Utility;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 程序的消息框：无边框，灰色标题栏，按钮由MessageBoxButtons决定。
    /// The program's message box; also holds the helpers that give the small dialogs their look.
    /// </summary>
    public class NORVAVANMessageBox : Form
    {
        /// <summary>
        /// 标题栏、内容和按钮的颜色。
        /// </summary>
        internal static readonly Color TopColor = Color.FromArgb(232, 232, 232);
        internal static readonly Color ContentColor = Color.FromArgb(116, 119, 116);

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

        #region 外观 (shared by the small dialogs)

        /// <summary>
        /// 设置无边框窗体的颜色、字体和大小，并加上灰色标题栏pTop(标题lblApplicationTitle，关闭图片pbClose)。
        /// </summary>
        internal static void InitDialog(Form form, string title, int width, int height, float fontSize)
        {
            form.SuspendLayout();
            form.AutoScaleMode = AutoScaleMode.None;
            form.BackColor = ContentColor;
            form.Font = new Font("SimSun", fontSize, FontStyle.Regular, GraphicsUnit.Pixel);
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.None;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.Text = title;

            Panel pTop = new Panel();
            pTop.BackColor = TopColor;
            pTop.Dock = DockStyle.Top;
            pTop.Name = "pTop";
            pTop.Size = new Size(width, 50);

            Label lblApplicationTitle = new Label();
            lblApplicationTitle.Font = new Font("SimSun", 26F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblApplicationTitle.ForeColor = Color.FromArgb(83, 83, 83);
            lblApplicationTitle.Location = new Point(17, 0);
            lblApplicationTitle.Name = "lblApplicationTitle";
            lblApplicationTitle.Size = new Size(width - 70, 50);
            lblApplicationTitle.Text = title;
            lblApplicationTitle.TextAlign = ContentAlignment.MiddleLeft;

            PictureBox pbClose = new PictureBox();
            pbClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pbClose.Image = Properties.Resources.close;
            pbClose.Location = new Point(width - 46, 8);
            pbClose.Name = "pbClose";
            pbClose.Size = new Size(34, 32);
            pbClose.SizeMode = PictureBoxSizeMode.CenterImage;
            pbClose.Click += (s, e) => form.Close();
            // Darker gray marks the close icon as hovered.
            pbClose.MouseHover += (s, e) => pbClose.BackColor = Color.FromArgb(100, 100, 100);
            pbClose.MouseLeave += (s, e) => pbClose.BackColor = TopColor;

            pTop.Controls.Add(pbClose);
            pTop.Controls.Add(lblApplicationTitle);
            form.Controls.Add(pTop);
            form.ResumeLayout(false);
        }

        /// <summary>
        /// 内容区的标签(浅灰色文字)。
        /// </summary>
        internal static Label CreateLabel(string name, string text, int x, int y, int width, int height)
        {
            Label label = new Label();
            label.ForeColor = TopColor;
            label.Location = new Point(x, y);
            label.Name = name;
            label.Size = new Size(width, height);
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleLeft;
            return label;
        }

        /// <summary>
        /// 按钮，点击后以result关闭对话框。
        /// </summary>
        internal static Button CreateButton(string name, string text, DialogResult result, int x, int y, int width, int height)
        {
            Button button = new Button();
            button.BackColor = TopColor;
            button.DialogResult = result;
            button.ForeColor = Color.FromArgb(102, 102, 102);
            button.Location = new Point(x, y);
            button.Name = name;
            button.Size = new Size(width, height);
            button.Text = text;
            button.UseVisualStyleBackColor = false;
            return button;
        }

        #endregion

        #region Windows 窗体设计器生成的代码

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
            Font font = new Font("SimSun", 26F, FontStyle.Regular, GraphicsUnit.Pixel);
            int textHeight = Math.Max(64, TextRenderer.MeasureText(text, font, new Size(575 - left, 0), TextFormatFlags.WordBreak).Height + 8);
            int buttonTop = 75 + textHeight + 25;
            InitDialog(this, caption, 600, buttonTop + 75, 26F);
            this.SuspendLayout();

            this.pbIcon = new PictureBox();
            this.pbIcon.Image = image;
            this.pbIcon.Location = new Point(25, 75);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new Size(48, 64);
            this.pbIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbIcon.Visible = image != null;

            this.lblMessage = CreateLabel("lblMessage", text, left, 75, 575 - left, textHeight);

            // Buttons right-aligned, in MessageBox order; the last one also answers Escape.
            for (int i = 0; i < results.Length; i++)
            {
                Button button = CreateButton("btn" + results[i], ButtonText(results[i]), results[i], 600 - 25 - (results.Length - i) * 155 + 15, buttonTop, 140, 50);
                // A modeless box (ShowMessageForm) is not closed by DialogResult alone.
                button.Click += (s, e) => { if (!this.Modal) this.Close(); };
                this.Controls.Add(button);
                if (i == 0)
                {
                    this.AcceptButton = button;
                }
                this.CancelButton = button;
            }

            this.Controls.Add(this.lblMessage);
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
