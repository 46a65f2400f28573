// Stand-in for the maker's window library (NORVAVAN.Windows.Forms): self-closing notices.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NORVAVAN.Windows.Forms
{
    public class PopupMessageBoxEventArgs : EventArgs
    {
        internal PopupMessageBoxEventArgs(string text)
        {
            Text = text;
        }

        /// <summary>
        /// The text the notice was shown with.
        /// </summary>
        public string Text { get; }
    }

    /// <summary>
    /// 右下角提示框: a borderless notice at the primary screen's lower right corner that closes itself after a few
    /// seconds and does not take the focus. Newer notices stack above open ones.
    /// </summary>
    public class NORVAVANPopupMessageBox : Form
    {
        private NORVAVANPopupMessageBox(Image image, string text, EventHandler<PopupMessageBoxEventArgs> click)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.FromArgb(116, 119, 116);
            Padding = new Padding(8);
            Size = new Size(320, image == null ? 80 : 240);
            Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, ForeColor = Color.FromArgb(232, 232, 232), TextAlign = ContentAlignment.MiddleCenter, AutoEllipsis = true, Font = new Font("SimSun", 12F) });
            if (image != null)
            {
                Controls.Add(new PictureBox { Image = image, Dock = DockStyle.Top, Height = 180, SizeMode = PictureBoxSizeMode.Zoom });
            }
            if (click != null)
            {
                Cursor = Cursors.Hand;
                EventHandler onClick = (s, e) => click(this, new PopupMessageBoxEventArgs(text));
                Click += onClick;
                foreach (Control control in Controls)
                {
                    control.Click += onClick;
                }
            }
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            int above = Application.OpenForms.OfType<NORVAVANPopupMessageBox>().Sum(f => f.Height + 4);
            Location = new Point(area.Right - Width - 4, area.Bottom - Height - 4 - above);
            Timer timer = new Timer { Interval = 4000 };
            timer.Tick += (s, e) => Close();
            FormClosed += (s, e) => timer.Dispose();
            timer.Start();
        }

        /// <summary>
        /// Shown without taking the focus.
        /// </summary>
        protected override bool ShowWithoutActivation { get { return true; } }

        /// <summary>
        /// Shows a text notice.
        /// </summary>
        public static void ShowMessage(string text)
        {
            Open(new NORVAVANPopupMessageBox(null, text, null), null);
        }

        /// <summary>
        /// Shows the image with the text; a click raises click with the text.
        /// </summary>
        public static void ShowMessage(Image image, string text, Form owner, EventHandler<PopupMessageBoxEventArgs> click)
        {
            Open(new NORVAVANPopupMessageBox(image, text, click), owner);
        }

        /// <summary>
        /// Shows a popup and gives the focus back to the form that had it (Mono ignores ShowWithoutActivation).
        /// </summary>
        internal static void Open(Form popup, Form owner)
        {
            Form focused = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.ContainsFocus);
            if (owner != null && !owner.IsDisposed)
            {
                popup.Show(owner);
            }
            else
            {
                popup.Show();
            }
            if (focused != null)
            {
                focused.Focus();
            }
        }
    }
}
