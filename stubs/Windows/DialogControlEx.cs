// Stand-in for the maker's window library (NORVAVAN.Windows.Controls): the alarm popup.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORVAVAN.Windows.Forms;

namespace NORVAVAN.Windows.Controls
{
    /// <summary>
    /// 报警弹窗: a small borderless top-most window with the face image and the alarm text, open until Close().
    /// Several open ones cascade from the middle of the primary screen.
    /// </summary>
    public class DialogControlEx : Form
    {
        /// <summary>
        /// The face ID the alarm belongs to.
        /// </summary>
        public int AlarmName { get; set; }

        /// <summary>
        /// Shown without taking the focus.
        /// </summary>
        protected override bool ShowWithoutActivation { get { return true; } }

        /// <summary>
        /// Shows (modeless) an alarm with the face image (may be null) and the text.
        /// </summary>
        public static DialogControlEx ShowAlarm(string text, Image image, int faceID)
        {
            DialogControlEx dialog = new DialogControlEx
            {
                AlarmName = faceID,
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                BackColor = Color.FromArgb(200, 30, 30),
                Padding = new Padding(6),
                Size = new Size(360, 150)
            };
            dialog.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("SimSun", 16F, FontStyle.Bold) });
            if (image != null)
            {
                dialog.Controls.Add(new PictureBox { Image = image, Dock = DockStyle.Left, Width = 138, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Black });
            }
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            int n = Application.OpenForms.OfType<DialogControlEx>().Count() % 10;
            dialog.Location = new Point(area.X + (area.Width - dialog.Width) / 2 + n * 30, area.Y + (area.Height - dialog.Height) / 2 + n * 30);
            NORVAVANPopupMessageBox.Open(dialog, null);
            return dialog;
        }
    }
}
