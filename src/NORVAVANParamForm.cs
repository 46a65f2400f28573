/*
 * Builds a popup of eight numeric rows, each bound by a lambda that writes the new value into the
 * camera adapter as soon as the box changes. Values convert between the camera's units (kelvin,
 * meters, fractions) and the display units held by NORVAVANTemperature and NORVAVANDistance.
 * ShowPopup and the row builders are static so another popup form can reuse them. ShowPopup keeps
 * the form inside the screen's working area and closes earlier popups of the same type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORVAVAN.IRVision;
using NORVAVAN.Utility;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 测温参数弹出窗体：显示并设置热像仪的测温参数，修改立即生效(下一帧按新参数测温)。
    /// A popup under the parameter button; a change is set on the camera at once.
    /// </summary>
    public class NORVAVANParamForm : Form
    {
        private OWBIRCameraAdapter _Camera;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="camera">热像仪。</param>
        /// <param name="frame">当前帧(不需要)。</param>
        public NORVAVANParamForm(OWBIRCameraAdapter camera, OWBIRFrame frame)
        {
            // Camera must be set before InitializeComponent, because every row reads its starting
            // value from it.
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
            ShowPopup(this, control, point);
        }

        private void NORVAVANParamForm_Load(object sender, EventArgs e)
        {
            this.InitLanguage();
        }

        #region 弹出窗体 (shared with NORVAVANHighLowForm)

        /// <summary>
        /// Shows form as a popup at point of control, kept on the control's screen.
        /// </summary>
        internal static void ShowPopup(Form form, Control control, Point point)
        {
            Point location = control.PointToScreen(point);
            Rectangle area = Screen.FromControl(control).WorkingArea;
            form.StartPosition = FormStartPosition.Manual;
            // Clamped on both axes: with a working area 1920 wide and a form 440 wide, a click at
            // screen x 1700 puts the form at x 1480.
            form.Location = new Point(Math.Max(area.Left, Math.Min(location.X, area.Right - form.Width)), Math.Max(area.Top, Math.Min(location.Y, area.Bottom - form.Height)));
            // One popup of a kind: the one shown before closes (Deactivate is unreliable on Mono).
            if (form.Owner != null)
            {
                // This runs only when the caller has set Owner; without one, earlier popups are
                // left open.
                foreach (Form owned in form.Owner.OwnedForms)
                {
                    if (owned != form && owned.GetType() == form.GetType())
                    {
                        owned.Close();
                    }
                }
            }
            form.Show();
        }

        /// <summary>
        /// 一行：名称标签、数值框(name)和单位标签；数值改变时调用apply。
        /// </summary>
        internal static NumericUpDown AddRow(Form form, int row, string name, string text, string unit, float min, float max, int decimals, float value, Action<float> apply)
        {
            // Rows start at y 62 and are 40 px apart, so row 7 sits at 342 inside the 392-pixel
            // form.
            int y = 62 + row * 40;
            // Substring(3) drops a three-letter prefix, so "nudDistance" gives the labels
            // "lblDistance" and "lblDistanceUnit"; name must have at least three characters.
            NORVAVANDialogStyle.Label(form, text, 10, y, 265, name: "lbl" + name.Substring(3));
            NumericUpDown nud = NORVAVANDialogStyle.Add(form, NORVAVANDialogStyle.Number((decimal)min, (decimal)max, decimals), name, 280, y, 110);
            // One step is one unit of the last shown digit: 2 decimals gives 0.01.
            nud.Increment = (decimal)Math.Pow(10, -decimals);
            // Rounded to what the box shows, so re-reading its text changes nothing.
            nud.Value = NORVAVANDialogStyle.Clamp(nud, Math.Round((decimal)value, decimals));
            // Subscribed after the initial Value is set, so filling the box does not write back to
            // the camera.
            nud.ValueChanged += (s, e) => apply((float)nud.Value);
            NORVAVANDialogStyle.Label(form, unit, 395, y, 40, name: "lbl" + name.Substring(3) + "Unit");
            return nud;
        }

        /// <summary>
        /// 温度行：相机中为开尔文，显示为当前单位(-100℃..2000℃)。
        /// </summary>
        internal static NumericUpDown AddTemperatureRow(Form form, int row, string name, string text, float kelvin, Action<float> apply)
        {
            // The range is 173.15 K to 2273.15 K (-100 ℃ to 2000 ℃) shown in the current unit; the
            // lambda converts the entry back to kelvin before apply.
            return AddRow(form, row, name, text, NORVAVANTemperature.ToString(NORVAVANTemperature.Unit), NORVAVANDialogStyle.ToCurrent(173.15f),
                NORVAVANDialogStyle.ToCurrent(2273.15f), NORVAVANTemperature.Decimal, NORVAVANDialogStyle.ToCurrent(kelvin), v => apply(NORVAVANDialogStyle.ToKelvin(v)));
        }

        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// The distance row shows meters in the current distance unit and converts entries back to
        /// meters. In ℉ the offset row scales by 1.8: a camera offset of 2 shows as 3.6 within
        /// ±180, and entering 9 stores 5.
        /// </summary>
        private void InitializeComponent()
        {
            NORVAVANDialogStyle.Frame(this, "测温参数", 440, 392);
            this.SuspendLayout();
            // The offset is a difference: 1 K is 1.8 ℉.
            float offsetFactor = NORVAVANTemperature.Unit == TemperatureUnit.F ? 1.8f : 1f;
            AddRow(this, 0, "nudEmissivity", "发射率", string.Empty, 0.01f, 1f, 2, Camera.Emissivity, v => Camera.Emissivity = v);
            AddRow(this, 1, "nudDistance", "距离", NORVAVANDistance.ToString(NORVAVANDistance.Unit), 0f, 10000f, 1,
                new NORVAVANDistance(Camera.Distance, DistanceUnit.Meter).CurDistance, v => Camera.Distance = new NORVAVANDistance(v, NORVAVANDistance.Unit).Meter);
            AddTemperatureRow(this, 2, "nudReflectedTemperature", "反射温度", Camera.ReflectedTemperature, v => Camera.ReflectedTemperature = v);
            AddTemperatureRow(this, 3, "nudAtmosphericTemperature", "大气温度", Camera.AtmosphericTemperature, v => Camera.AtmosphericTemperature = v);
            AddRow(this, 4, "nudRelativeHumidity", "相对湿度", string.Empty, 0f, 1f, 2, Camera.RelativeHumidity, v => Camera.RelativeHumidity = v);
            AddRow(this, 5, "nudOffset", "温度修正", NORVAVANTemperature.ToString(NORVAVANTemperature.Unit), -100f * offsetFactor, 100f * offsetFactor,
                NORVAVANTemperature.Decimal, Camera.OffsetTemperature * offsetFactor, v => Camera.OffsetTemperature = v / offsetFactor);
            AddTemperatureRow(this, 6, "nudExternalOpticsTemperature", "外部光学温度", Camera.ExternalOpticsTemperature, v => Camera.ExternalOpticsTemperature = v);
            AddRow(this, 7, "nudExternalOpticsTransmission", "外部光学透过率", string.Empty, 0.01f, 1f, 2, Camera.ExternalOpticsTransmission, v => Camera.ExternalOpticsTransmission = v);
            this.Name = "NORVAVANParamForm";
            this.Load += new System.EventHandler(this.NORVAVANParamForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
