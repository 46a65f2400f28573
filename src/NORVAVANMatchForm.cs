/*
 * Lets the user mark which part of the visible-light picture the infrared picture covers, as four
 * percentages, and saves it as a named match. On every change, the four fields limit each other's
 * maxima and the outlined area and its stretched preview are repainted. Saving stores fractions
 * (percent / 100) in a same-named or new row and makes it the current match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NORVAVAN.Utility;
using NORVAVAN.WLIR_IR.Database;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 红外与可见光画面匹配：在可见光画面上选出与红外画面对应的部分（PInPX、PInPY、PInPWidth、
    /// PInPHeight，可见光画面的比例，这里以百分比输入），保存为匹配并设为当前匹配。
    /// </summary>
    public class NORVAVANMatchForm : Form
    {
        private PictureBox pbIR, pbDC, pbCrop;
        private TextBox tbMatchName;
        private NumericUpDown nudX, nudY, nudWidth, nudHeight;
        private Button btnSave, btnCancel;
        /// <summary>
        /// 可见光画面（可为 null）
        /// </summary>
        private Image _DCImage;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="irImage">红外画面，可为 null</param>
        /// <param name="dcImage">可见光画面，可为 null</param>
        public NORVAVANMatchForm(Image irImage, Image dcImage)
        {
            InitializeComponent();
            pbIR.Image = irImage;
            _DCImage = dcImage;
        }

        /// <summary>
        /// Starts from NORVAVANGlobal.Match; width and height first, so X and Y fit beside them.
        /// </summary>
        private void NORVAVANMatchForm_Load(object sender, EventArgs e)
        {
            this.InitLanguage();
            NORVAVANMatchObject match = NORVAVANGlobal.Match;
            if (match != null)
            {
                tbMatchName.Text = match.Name;
                // Stored fractions become percentages, and Clamp stops out-of-range values from
                // throwing. Width is set first: a stored width of 0.8 with X 0.3 gives Width 80,
                // which lowers X's maximum to 20, so X becomes 20.
                nudWidth.Value = NORVAVANDialogStyle.Clamp(nudWidth, (decimal)match.PInPWidth * 100);
                nudHeight.Value = NORVAVANDialogStyle.Clamp(nudHeight, (decimal)match.PInPHeight * 100);
                nudX.Value = NORVAVANDialogStyle.Clamp(nudX, (decimal)match.PInPX * 100);
                nudY.Value = NORVAVANDialogStyle.Clamp(nudY, (decimal)match.PInPY * 100);
            }
            // Called once directly because ValueChanged fires only on an actual change. This way
            // the maxima and the paint are set even when no match is stored.
            nud_ValueChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps X + Width and Y + Height within 100 % and redraws.
        /// </summary>
        private void nud_ValueChanged(object sender, EventArgs e)
        {
            // Each maximum is 100 minus its partner field: with X 30, Width can go up to 70, and
            // with Width 70, X can go up to 30. This keeps X + Width within 100.
            nudX.Maximum = 100 - nudWidth.Value;
            nudY.Maximum = 100 - nudHeight.Value;
            nudWidth.Maximum = 100 - nudX.Value;
            nudHeight.Maximum = 100 - nudY.Value;
            pbDC.Invalidate();
            pbCrop.Invalidate();
        }

        /// <summary>
        /// 匹配区域，可见光画面的比例
        /// </summary>
        private RectangleF Scope
        {
            get { return new RectangleF((float)nudX.Value / 100, (float)nudY.Value / 100, (float)nudWidth.Value / 100, (float)nudHeight.Value / 100); }
        }

        /// <summary>
        /// The DC image fitted into the box (aspect kept) and the match's rectangle on it.
        /// </summary>
        private void pbDC_Paint(object sender, PaintEventArgs e)
        {
            Rectangle frame = new Rectangle(Point.Empty, pbDC.ClientSize);
            if (_DCImage != null)
            {
                // Fits the image inside the box with its aspect kept and centres it: a 640×360
                // image in a 320×240 box scales by 0.5 to 320×180 at y 30.
                float scale = Math.Min((float)frame.Width / _DCImage.Width, (float)frame.Height / _DCImage.Height);
                Size size = new Size((int)(_DCImage.Width * scale), (int)(_DCImage.Height * scale));
                frame = new Rectangle((frame.Width - size.Width) / 2, (frame.Height - size.Height) / 2, size.Width, size.Height);
                e.Graphics.DrawImage(_DCImage, frame);
            }
            RectangleF scope = Scope;
            using (Pen pen = new Pen(Color.Red, 2))
            {
                // The fractions scale to the fitted frame. With that frame and X 0.25, Width 0.5,
                // the outline starts at x 80 and is 159 wide; the −1 keeps its far edge on the
                // area's last pixel. With no image, the whole box is the frame.
                e.Graphics.DrawRectangle(pen, frame.X + scope.X * frame.Width, frame.Y + scope.Y * frame.Height, scope.Width * frame.Width - 1, scope.Height * frame.Height - 1);
            }
        }

        /// <summary>
        /// The selected part stretched to the box, as the main window's DC view shows it.
        /// </summary>
        private void pbCrop_Paint(object sender, PaintEventArgs e)
        {
            if (_DCImage != null)
            {
                RectangleF scope = Scope;
                // Source pixels are fractions of the full image, cut to integers: 640×360 with
                // 0.25, 0.1, 0.5 and 0.8 gives 160, 36, 320 and 288, stretched over the whole box.
                e.Graphics.DrawImage(_DCImage, new Rectangle(Point.Empty, pbCrop.ClientSize), (int)(_DCImage.Width * scope.X), (int)(_DCImage.Height * scope.Y), (int)(_DCImage.Width * scope.Width), (int)(_DCImage.Height * scope.Height), GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Stores the match (the row of that name, or a new row), makes it current, returns OK.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string name = tbMatchName.Text.Trim();
            if (name.Length == 0)
            {
                // The Save button's DialogResult is None, so returning here keeps the form open.
                NORVAVANMessageBox.ShowMessage(this, "请输入匹配名称".Translate(), Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                NORVAVANMatchObject match = new NORVAVANMatchObject(NORVAVANGlobal.Connection);
                List<NORVAVANMatchObject> matches = NORVAVANMatchObject.GetMatchObjectList(NORVAVANGlobal.Connection);
                // A match with the same name is reused and keeps its ID, so saving overwrites that
                // row; otherwise the new object, with ID 0, makes UpdateObject add one.
                match = matches.Find(m => m.Name == name) ?? match;
                RectangleF scope = Scope;
                match.Name = name;
                match.PInPX = scope.X;
                match.PInPY = scope.Y;
                match.PInPWidth = scope.Width;
                match.PInPHeight = scope.Height;
                match.UpdateObject();
                NORVAVANGlobal.Match = match;
                // This closes the modal form; after an exception it stays unset and the form stays
                // open.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                NORVAVANMessageBox.ShowMessage(this, ex.Message, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 
        /// </summary>
        private PictureBox Picture(string name, string text, int x)
        {
            NORVAVANDialogStyle.Label(this, text, x, 65, 320);
            PictureBox pictureBox = NORVAVANDialogStyle.Add(this, new PictureBox(), name, x, 100, 320);
            pictureBox.Height = 240;
            pictureBox.BackColor = Color.Black;
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            return pictureBox;
        }

        /// <summary>
        /// 
        /// </summary>
        private NumericUpDown Percent(string name, string text, int x, decimal value)
        {
            NORVAVANDialogStyle.Label(this, text, x, 410, 80);
            // Names starting with nudW or nudH (width and height) get a minimum of 1, and X and Y
            // a minimum of 0. All go up to 100 with two decimals.
            NumericUpDown numericUpDown = NORVAVANDialogStyle.Add(this, NORVAVANDialogStyle.Number(name.StartsWith("nudW") || name.StartsWith("nudH") ? 1 : 0, 100, 2), name, x + 80, 410, 110);
            numericUpDown.Value = value;
            // The handler is attached after the start value is set, because nud_ValueChanged reads
            // all four fields and the ones made later are still null.
            numericUpDown.ValueChanged += new EventHandler(nud_ValueChanged);
            return numericUpDown;
        }

        /// <summary>
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            NORVAVANDialogStyle.Frame(this, "画面匹配", 1020, 520, framed: true);
            pbIR = Picture("pbIR", "红外画面", 20);
            pbDC = Picture("pbDC", "可见光画面", 350);
            pbDC.Paint += new PaintEventHandler(pbDC_Paint);
            pbCrop = Picture("pbCrop", "匹配预览", 680);
            pbCrop.Paint += new PaintEventHandler(pbCrop_Paint);
            tbMatchName = NORVAVANDialogStyle.Row(this, new TextBox(), "tbMatchName", "匹配名称", 20, 360, 300, 120);
            NORVAVANDialogStyle.Label(this, "区域（可见光画面的百分比）", 480, 360, 520);
            nudX = Percent("nudX", "X(%)", 20, 0);
            nudY = Percent("nudY", "Y(%)", 220, 0);
            nudWidth = Percent("nudWidth", "宽(%)", 420, 100);
            nudHeight = Percent("nudHeight", "高(%)", 620, 100);
            btnSave = NORVAVANDialogStyle.Button(this, "btnSave", "保存", 740, 465, 120, DialogResult.None);
            btnSave.Click += new EventHandler(btnSave_Click);
            btnCancel = NORVAVANDialogStyle.Button(this, "btnCancel", "取消", 880, 465, 120, DialogResult.Cancel);
            this.AcceptButton = btnSave;
            this.CancelButton = btnCancel;
            this.Name = "NORVAVANMatchForm";
            this.Load += new EventHandler(NORVAVANMatchForm_Load);
        }

        #endregion
    }
}
