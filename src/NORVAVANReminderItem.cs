using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 提醒列表中的一项：人脸缩略图、温度和时间；点击打开保存的快照。
    /// A reminder thumbnail: face, temperature and time; a click opens the saved snapshot.
    /// </summary>
    public class NORVAVANReminderItem : UserControl
    {
        private PictureBox pbFace;
        private Label lblTitle;
        private Label lblHappenTime;
        private string _RawFilePath;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="image">人脸图像。</param>
        /// <param name="title">温度文字。</param>
        /// <param name="happenTime">发生时间。</param>
        /// <param name="rawFilePath">快照文件。</param>
        public NORVAVANReminderItem(Image image, string title, string happenTime, string rawFilePath)
        {
            InitializeComponent();
            pbFace.Image = image;
            lblTitle.Text = title;
            lblHappenTime.Text = happenTime;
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
        internal static void OpenFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            try
            {
                Process.Start("explorer.exe", path);
            }
            catch
            {
            }
        }

        private void Item_Click(object sender, EventArgs e)
        {
            OpenFile(RawFilePath);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.pbFace = new PictureBox();
            this.lblTitle = new Label();
            this.lblHappenTime = new Label();
            this.SuspendLayout();
            // 
            // pbFace
            // 
            this.pbFace.BackColor = Color.Black;
            this.pbFace.Location = new Point(5, 5);
            this.pbFace.Name = "pbFace";
            this.pbFace.Size = new Size(100, 100);
            this.pbFace.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbFace.Click += new EventHandler(this.Item_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("SimSun", 26F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = Color.FromArgb(255, 80, 80);
            this.lblTitle.Location = new Point(110, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(163, 40);
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            this.lblTitle.Click += new EventHandler(this.Item_Click);
            // 
            // lblHappenTime
            // 
            this.lblHappenTime.ForeColor = Color.FromArgb(232, 232, 232);
            this.lblHappenTime.Location = new Point(110, 60);
            this.lblHappenTime.Name = "lblHappenTime";
            this.lblHappenTime.Size = new Size(163, 35);
            this.lblHappenTime.TextAlign = ContentAlignment.MiddleLeft;
            this.lblHappenTime.Click += new EventHandler(this.Item_Click);
            // 
            // NORVAVANReminderItem
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(116, 119, 116);
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.pbFace);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblHappenTime);
            this.Cursor = Cursors.Hand;
            this.Font = new Font("SimSun", 18F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Margin = new Padding(0);
            this.Name = "NORVAVANReminderItem";
            this.Size = new Size(278, 110);
            this.Click += new EventHandler(this.Item_Click);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
