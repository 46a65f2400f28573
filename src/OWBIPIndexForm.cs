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
            NORVAVANGlobal.USB_ADDRESS = tbAddress.Text.Trim();
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            NORVAVANMessageBox.InitDialog(this, "USB摄像头", 500, 260, 26F);
            this.SuspendLayout();
            this.lblAddress = NORVAVANMessageBox.CreateLabel("lblAddress", "摄像头地址:", 25, 75, 450, 36);
            // 
            // tbAddress
            // 
            this.tbAddress = new TextBox();
            this.tbAddress.Location = new System.Drawing.Point(25, 115);
            this.tbAddress.Name = "tbAddress";
            this.tbAddress.Size = new System.Drawing.Size(450, 37);
            this.btnOK = NORVAVANMessageBox.CreateButton("btnOK", "确定", DialogResult.OK, 180, 185, 140, 50);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel = NORVAVANMessageBox.CreateButton("btnCancel", "取消", DialogResult.Cancel, 335, 185, 140, 50);
            // 
            // OWBIPIndexForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.tbAddress);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "OWBIPIndexForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.OWBIPIndexForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
