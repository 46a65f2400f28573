/*
 * A small dialog that edits the shared USB camera address in NORVAVANGlobal.USB_ADDRESS. The text
 * box starts from the current value, or "0" when that is empty, and only the OK button writes
 * back, so Cancel leaves the global unchanged.
 */
using System;
using System.Windows.Forms;
using NORVAVAN.Utility;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// USB摄像头(设备类型1)的地址窗体；确定后地址保存在NORVAVANGlobal.USB_ADDRESS。
    /// Asks for the USB camera's address; OK keeps it in NORVAVANGlobal.USB_ADDRESS.
    /// </summary>
    public class OWBIPIndexForm : Form
    {
        private Label lblAddress;
        private TextBox tbAddress;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 
        /// </summary>
        public OWBIPIndexForm()
        {
            InitializeComponent();
            // An empty address means the first USB camera.
            tbAddress.Text = string.IsNullOrEmpty(NORVAVANGlobal.USB_ADDRESS) ? "0" : NORVAVANGlobal.USB_ADDRESS;
        }

        private void OWBIPIndexForm_Load(object sender, EventArgs e)
        {
            this.InitLanguage();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Trimmed so that spaces typed around the address are not stored.
            NORVAVANGlobal.USB_ADDRESS = tbAddress.Text.Trim();
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            NORVAVANDialogStyle.Frame(this, "USB摄像头", 500, 260, 26F);
            this.SuspendLayout();
            this.lblAddress = NORVAVANDialogStyle.Label(this, "摄像头地址:", 25, 75, 450, 36, "lblAddress");
            this.tbAddress = NORVAVANDialogStyle.Add(this, new TextBox(), "tbAddress", 25, 115, 450);
            this.btnOK = NORVAVANDialogStyle.Button(this, "btnOK", "确定", 180, 185, 140, DialogResult.OK, 50);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel = NORVAVANDialogStyle.Button(this, "btnCancel", "取消", 335, 185, 140, DialogResult.Cancel, 50);
            // 
            // OWBIPIndexForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Name = "OWBIPIndexForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.OWBIPIndexForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
