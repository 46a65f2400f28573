using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization.Json;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// Summary description for NORVAVANAboutForm.
    /// </summary>
    public class NORVAVANAboutForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 
        /// </summary>
        private int[] _Version = null;
        /// <summary>
        /// 
        /// </summary>
        private System.Windows.Forms.Label lblCopyRightName;
        /// <summary>
        /// 
        /// </summary>
        private System.Windows.Forms.Label lblProductName;
        /// <summary>
        /// 
        /// </summary>
        private System.Windows.Forms.Label lblVersionName;
        /// <summary>
        /// 
        /// </summary>
        private System.Windows.Forms.Label lblCopyRightValue;
        /// <summary>
        /// 
        /// </summary>
        private System.Windows.Forms.Label lblProductValue;
        /// <summary>
        /// 
        /// </summary>
        private System.Windows.Forms.Label lblVersionValue;
        /// <summary>
        /// 
        /// </summary>
        private System.Windows.Forms.Button btnOK;

        /// <summary>
        /// Wired to btnUpdate_Click in InitializeComponent; unlike btnOK it has no DialogResult, so
        /// clicking it keeps the form open.
        /// </summary>
        private System.Windows.Forms.Button btnUpdate;
        /// <summary>
        /// 
        /// </summary>
        private System.Windows.Forms.Panel pTop;

        /// <summary>
        /// Its click, hover and leave handlers close the form and change its background color.
        /// </summary>
        private System.Windows.Forms.PictureBox pbClose;
        private System.Windows.Forms.Label lblApplicationTitle;
        /// <summary>
        /// 
        /// </summary>
        private System.Windows.Forms.Panel pContent;
        /// <summary>
        /// 
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 
        /// </summary>
        public NORVAVANAboutForm()
        {
            InitializeComponent();

            lblCopyRightValue.Text = NORVAVAN.WLIR_IR.Properties.Resources.CopyRight;
            lblProductValue.Text = NORVAVANApplicationSettings.ApplicationName;
            lblVersionValue.Text = Application.ProductVersion;
            // Starts as three zeros; the Load handler fills it from the product version.
            Version = new int[3];
        }

        /// <summary>
        /// 
        /// </summary>
        public int[] Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            NORVAVANStatusCode message = null;
            string lang = "en";
            // Asks for the English release record of this application with type 1; only when the
            // call returns 0 is message read.
            int state = NORVAVANGlobal.Get("resource/release/" + NORVAVANApplicationSettings.ApplicationName + "?lang=" + lang + "&type=1", out message);
            if (state == 0)
            {
                // A status of 200 means message.Data holds usable release data; any other code
                // shows the update-failed warning.
                if (message.StatusCode == 200)
                {
                    if (CompareVersion(ToProductVersionArray(message.Data.Version), ToProductVersionArray(Application.ProductVersion)) > 0)
                    {
                        if (NORVAVANMessageBox.ShowMessage(this, string.Format(NORVAVAN.WLIR_IR.Properties.Resources.CheckUpdateText, message.Data.Version),
                NORVAVAN.WLIR_IR.Properties.Resources.Information, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            using FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                            // Cancelling either the question or the folder dialog ends the check
                            // with nothing downloaded.
                            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                            {
                                // The wait cursor is shown for the duration of the DownloadStream
                                // call and set back once it returns.
                                Cursor = Cursors.WaitCursor;
                                NORVAVANGlobal.DownloadStream("resource/file/WLIR?lang=" + lang + "&version=" + message.Data.Version,
                                    folderBrowserDialog.SelectedPath);
                                Cursor = Cursors.Default;
                            }
                        }
                    }
                    else
                    {
                        // Reached when the server version is equal to or older than the running
                        // one.
                        NORVAVANMessageBox.ShowMessage(this, NORVAVAN.WLIR_IR.Properties.Resources.UpdateNoneText, NORVAVAN.WLIR_IR.Properties.Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    NORVAVANMessageBox.ShowMessage(this, NORVAVAN.WLIR_IR.Properties.Resources.UpdateFailText, NORVAVAN.WLIR_IR.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // A nonzero state from Get means the request did not succeed, and a web failure
                // warning is shown.
                NORVAVANMessageBox.ShowMessage(this, NORVAVAN.WLIR_IR.Properties.Resources.WebFailText, NORVAVAN.WLIR_IR.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NORVAVANAboutForm_Load(object sender, EventArgs e)
        {
            // Fills the Version property from the running product version; a part that is missing
            // or not a number leaves its slot at 0, so "3.4" gives [3,4,0].
            string[] parts = Application.ProductVersion.Split('.');
            for (int i = 0; i < Version.Length; i++)
            {
                try
                {
                    Version[i] = Convert.ToInt32(parts[i]);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        private int[] ToProductVersionArray(string version)
        {
            int[] productVersion = new int[3];
            string[] parts = version.Split('.');
            for (int i = 0; i < productVersion.Length; i++)
            {
                try
                {
                    // The empty catch absorbs both an index past the end of parts and text that
                    // Convert.ToInt32 cannot parse.
                    productVersion[i] = Convert.ToInt32(parts[i]);
                }
                catch
                {
                }
            }
            return productVersion;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="version1"></param>
        /// <param name="version2"></param>
        /// <returns></returns>
        private static int CompareVersion(int[] version1, int[] version2)
        {
            // Compares element by element and returns at the first difference: [1,2,10] against
            // [1,2,9] gives 1.
            int i = 0;
            for (; i < version1.Length && i < version2.Length; i++)
            {
                if (version1[i] > version2[i])
                {
                    return 1;
                }
                else if (version1[i] < version2[i])
                {
                    return -1;
                }
            }
            // Reached only when the shared prefix is equal; the longer array then counts as newer,
            // so [1,2] against [1,2,0] gives -1. Arrays from ToProductVersionArray always have
            // length 3, so for them the result here is 0.
            if (i < version1.Length)
            {
                return 1;
            }
            else if (i < version2.Length)
            {
                return -1;
            }
            return 0;
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void pbClose_MouseHover(object sender, EventArgs e)
        {
            // Darkens the close button while the pointer rests on it; MouseLeave restores the
            // dialog style's light color.
            pbClose.BackColor = Color.FromArgb(100, 100, 100);
        }

        private void pbClose_MouseLeave(object sender, EventArgs e)
        {
            pbClose.BackColor = NORVAVANDialogStyle.LightColor;
        }

        #region Dispose

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NORVAVANAboutForm));
            this.lblCopyRightName = new System.Windows.Forms.Label();
            this.lblProductName = new System.Windows.Forms.Label();
            this.lblVersionName = new System.Windows.Forms.Label();
            this.lblCopyRightValue = new System.Windows.Forms.Label();
            this.lblProductValue = new System.Windows.Forms.Label();
            this.lblVersionValue = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.pTop = new System.Windows.Forms.Panel();
            this.pbClose = new System.Windows.Forms.PictureBox();
            this.lblApplicationTitle = new System.Windows.Forms.Label();
            this.pContent = new System.Windows.Forms.Panel();
            this.pTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).BeginInit();
            this.pContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCopyRightName
            // 
            resources.ApplyResources(this.lblCopyRightName, "lblCopyRightName");
            this.lblCopyRightName.ForeColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.lblCopyRightName.Name = "lblCopyRightName";
            // 
            // lblProductName
            // 
            resources.ApplyResources(this.lblProductName, "lblProductName");
            this.lblProductName.ForeColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.lblProductName.Name = "lblProductName";
            // 
            // lblVersionName
            // 
            resources.ApplyResources(this.lblVersionName, "lblVersionName");
            this.lblVersionName.ForeColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.lblVersionName.Name = "lblVersionName";
            // 
            // lblCopyRightValue
            // 
            resources.ApplyResources(this.lblCopyRightValue, "lblCopyRightValue");
            this.lblCopyRightValue.ForeColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.lblCopyRightValue.Name = "lblCopyRightValue";
            // 
            // lblProductValue
            // 
            resources.ApplyResources(this.lblProductValue, "lblProductValue");
            this.lblProductValue.ForeColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.lblProductValue.Name = "lblProductValue";
            // 
            // lblVersionValue
            // 
            resources.ApplyResources(this.lblVersionValue, "lblVersionValue");
            this.lblVersionValue.ForeColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.lblVersionValue.Name = "lblVersionValue";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.btnUpdate.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.UseVisualStyleBackColor = false;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // pTop
            // 
            this.pTop.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.pTop.Controls.Add(this.pbClose);
            this.pTop.Controls.Add(this.lblApplicationTitle);
            resources.ApplyResources(this.pTop, "pTop");
            this.pTop.Name = "pTop";
            // 
            // pbClose
            // 
            resources.ApplyResources(this.pbClose, "pbClose");
            this.pbClose.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.close;
            this.pbClose.Name = "pbClose";
            this.pbClose.TabStop = false;
            this.pbClose.Click += new System.EventHandler(this.pbClose_Click);
            this.pbClose.MouseLeave += new System.EventHandler(this.pbClose_MouseLeave);
            this.pbClose.MouseHover += new System.EventHandler(this.pbClose_MouseHover);
            // 
            // lblApplicationTitle
            // 
            resources.ApplyResources(this.lblApplicationTitle, "lblApplicationTitle");
            this.lblApplicationTitle.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.lblApplicationTitle.ForeColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.lblApplicationTitle.Name = "lblApplicationTitle";
            // 
            // pContent
            // 
            this.pContent.BackColor = System.Drawing.Color.FromArgb(116, 119, 116);
            this.pContent.Controls.Add(this.lblCopyRightName);
            this.pContent.Controls.Add(this.btnUpdate);
            this.pContent.Controls.Add(this.lblProductName);
            this.pContent.Controls.Add(this.btnOK);
            this.pContent.Controls.Add(this.lblVersionName);
            this.pContent.Controls.Add(this.lblVersionValue);
            this.pContent.Controls.Add(this.lblCopyRightValue);
            this.pContent.Controls.Add(this.lblProductValue);
            resources.ApplyResources(this.pContent, "pContent");
            this.pContent.Name = "pContent";
            // 
            // NORVAVANAboutForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.Controls.Add(this.pContent);
            this.Controls.Add(this.pTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NORVAVANAboutForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.NORVAVANAboutForm_Load);
            this.pTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).EndInit();
            this.pContent.ResumeLayout(false);
            this.pContent.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
