/*
 * Shows the camera's fixed-scale limits in the current unit. Whenever either field changes, both
 * limits are written back in kelvin, but only while high is above low.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORVAVAN.IRVision;
using NORVAVAN.Utility;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 固定温宽弹出窗体：以当前单位显示并设置热像仪的ScaleMax和ScaleMin(开尔文)。
    /// A popup under the scale-mode button for the fixed scale's high and low temperature.
    /// </summary>
    public class NORVAVANHighLowForm : Form
    {
        private OWBIRCameraAdapter _Camera;
        private NumericUpDown nudHigh;
        private NumericUpDown nudLow;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="type">温宽类型(只有FixedScale)。</param>
        /// <param name="camera">热像仪。</param>
        public NORVAVANHighLowForm(HighLowType type, OWBIRCameraAdapter camera)
        {
            // Camera must be set before InitializeComponent, which reads ScaleMax and ScaleMin to
            // fill the two rows.
            Camera = camera;
            InitializeComponent();
        }

        /// <summary>
        /// 热像仪。
        /// </summary>
        private OWBIRCameraAdapter Camera
        {
            get { return _Camera; }
            set { _Camera = value; }
        }

        /// <summary>
        /// 在control的point处(control的坐标)弹出。
        /// </summary>
        public void Show(Control control, Point point)
        {
            NORVAVANParamForm.ShowPopup(this, control, point);
        }

        private void NORVAVANHighLowForm_Load(object sender, EventArgs e)
        {
            this.InitLanguage();
        }

        /// <summary>
        /// Sets both limits while high stays above low.
        /// </summary>
        private void HighLow_Changed(float value)
        {
            // The fields stay null until InitializeComponent has made both rows, so earlier calls
            // do nothing. Equal or inverted values are not written, which leaves the camera's last
            // accepted pair.
            if (nudHigh != null && nudLow != null && nudHigh.Value > nudLow.Value)
            {
                // The value argument is not used: both fields are read, so the pair is always
                // written together.
                Camera.ScaleMax = NORVAVANDialogStyle.ToKelvin((float)nudHigh.Value);
                Camera.ScaleMin = NORVAVANDialogStyle.ToKelvin((float)nudLow.Value);
            }
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            NORVAVANDialogStyle.Frame(this, "固定温宽", 440, 152);
            this.SuspendLayout();
            this.nudHigh = NORVAVANParamForm.AddTemperatureRow(this, 0, "nudHigh", "最高温度", Camera.ScaleMax, HighLow_Changed);
            this.nudLow = NORVAVANParamForm.AddTemperatureRow(this, 1, "nudLow", "最低温度", Camera.ScaleMin, HighLow_Changed);
            this.Name = "NORVAVANHighLowForm";
            this.Load += new System.EventHandler(this.NORVAVANHighLowForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
