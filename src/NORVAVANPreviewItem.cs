/*
 * Shows a face image over a caption in a fixed-size tile. Clicks on the tile, the picture or the
 * caption all go to Item_Click, which passes RawFilePath to explorer.exe. The picture, the caption
 * and the handler are private protected so a derived tile can move them and wire more controls to
 * the same handler.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 预览列表中的一项：人脸缩略图和温度；点击打开保存的快照。
    /// A preview thumbnail: face and temperature; a click opens the saved snapshot. NORVAVANReminderItem builds on it.
    /// </summary>
    public class NORVAVANPreviewItem : UserControl
    {
        private protected PictureBox pbFace;
        private protected Label lblTitle;
        private string _RawFilePath;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="image">人脸图像。</param>
        /// <param name="title">温度文字。</param>
        /// <param name="rawFilePath">快照文件。</param>
        public NORVAVANPreviewItem(Image image, string title, string rawFilePath)
        {
            // The controls exist only after InitializeComponent, so image and title are set
            // afterwards.
            InitializeComponent();
            pbFace.Image = image;
            lblTitle.Text = title;
            RawFilePath = rawFilePath;
        }

        /// <summary>
        /// 快照文件的路径。
        /// </summary>
        public string RawFilePath
        {
            get { return _RawFilePath; }
            set { _RawFilePath = value; }
        }

        /// <summary>
        /// Opens the snapshot the way the folder menus open folders.
        /// </summary>
        private protected void Item_Click(object sender, EventArgs e)
        {
            // With no path, a click does nothing.
            if (string.IsNullOrEmpty(RawFilePath))
            {
                return;
            }
            // Any failure to start explorer is swallowed, so a click never raises an error.
            try
            {
                Process.Start("explorer.exe", RawFilePath);
            }
            catch
            {
            }
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.pbFace = new PictureBox();
            this.lblTitle = new Label();
            this.SuspendLayout();
            // 
            // pbFace
            // 
            this.pbFace.BackColor = Color.Black;
            this.pbFace.Location = new Point(5, 5);
            this.pbFace.Name = "pbFace";
            this.pbFace.Size = new Size(148, 135);
            this.pbFace.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbFace.Click += new EventHandler(this.Item_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.ForeColor = Color.FromArgb(232, 232, 232);
            this.lblTitle.Location = new Point(5, 140);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(148, 32);
            this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.lblTitle.Click += new EventHandler(this.Item_Click);
            // 
            // NORVAVANPreviewItem
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(116, 119, 116);
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.pbFace);
            this.Controls.Add(this.lblTitle);
            this.Cursor = Cursors.Hand;
            this.Font = new Font("SimSun", 26F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Margin = new Padding(0);
            this.Name = "NORVAVANPreviewItem";
            this.Size = new Size(158, 177);
            this.Click += new EventHandler(this.Item_Click);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
