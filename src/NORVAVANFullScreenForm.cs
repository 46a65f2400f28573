using System.Drawing;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 全屏窗体：无边框，铺满屏幕；主窗口把视图面板pView移入其中，退出时再移回。
    /// A borderless form that fills the screen; the main window moves pView in and back.
    /// </summary>
    public class NORVAVANFullScreenForm : Form
    {
        /// <summary>
        /// 
        /// </summary>
        public NORVAVANFullScreenForm()
        {
            InitializeComponent();
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(83, 83, 83);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "NORVAVANFullScreenForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            // The screen under the mouse, where the main window's menu was used. (No ShowIcon =
            // false: Mono then adds a dialog frame.)
            this.Bounds = Screen.FromPoint(Cursor.Position).Bounds;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
