/*
 * Reuses the preview tile's picture and caption, shrinking and moving them into a wider, shorter
 * tile with a time label under the caption. The base constructor builds the tile first, then this
 * InitializeComponent overrides the sizes, fonts and colors. The time label is wired to the same
 * click handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 提醒列表中的一项：人脸缩略图、温度和时间；点击打开保存的快照。
    /// A reminder thumbnail: the preview item laid out beside its time.
    /// </summary>
    public class NORVAVANReminderItem : NORVAVANPreviewItem
    {
        private Label lblHappenTime;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="image">人脸图像。</param>
        /// <param name="title">温度文字。</param>
        /// <param name="happenTime">发生时间。</param>
        /// <param name="rawFilePath">快照文件。</param>
        public NORVAVANReminderItem(Image image, string title, string happenTime, string rawFilePath)
            : base(image, title, rawFilePath)
        {
            InitializeComponent();
            lblHappenTime.Text = happenTime;
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // pbFace
            // 
            this.pbFace.Size = new Size(100, 100);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("SimSun", 26F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = Color.FromArgb(255, 80, 80);
            this.lblTitle.Location = new Point(110, 15);
            this.lblTitle.Size = new Size(163, 40);
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblHappenTime
            // 
            this.lblHappenTime = NORVAVANDialogStyle.Label(this, string.Empty, 110, 60, 163, 35, "lblHappenTime");
            this.lblHappenTime.Click += new EventHandler(this.Item_Click);
            // 
            // NORVAVANReminderItem
            // 
            this.Font = new Font("SimSun", 18F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Name = "NORVAVANReminderItem";
            this.Size = new Size(278, 110);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
