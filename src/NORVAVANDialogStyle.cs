/*
 * Builds the dialogs' shared look in code. Frame turns a form into a borderless grey window with
 * its own title bar and close picture. The small helpers place labels, inputs, check boxes and
 * buttons at fixed pixel positions, and each adds its control to the parent. Row pairs a label
 * with its input. The temperature helpers convert between kelvin and the unit NORVAVANTemperature
 * currently uses, so dialogs show the current unit while the values behind them stay in kelvin.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 各对话框共用的外观（同关于窗体）与控件创建。
    /// The dialogs' shared look (as the about form), their controls and temperatures.
    /// </summary>
    internal static class NORVAVANDialogStyle
    {
        /// <summary>
        /// 标题栏、按钮底色
        /// </summary>
        internal static readonly Color LightColor = Color.FromArgb(232, 232, 232);
        /// <summary>
        /// 内容底色
        /// </summary>
        internal static readonly Color ContentColor = Color.FromArgb(116, 119, 116);

        /// <summary>
        /// 
        /// </summary>
        internal static Font SimSun(float pixel)
        {
            // The size is given in pixels, not points, so text keeps the same pixel height at any
            // DPI; with AutoScaleMode.None in Frame, this keeps the fixed layouts in place.
            return new Font("SimSun", pixel, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// 无边框窗体，灰色标题栏 pTop（标题 lblApplicationTitle、关闭 pbClose）。
        /// framed: the look of the settings, match and search forms (no icon, so Mono draws a dialog frame; a lower title).
        /// </summary>
        internal static void Frame(Form form, string title, int width, int height, float fontSize = 18F, bool framed = false)
        {
            // No auto scaling, because every helper places controls at fixed pixel positions
            // measured from this client size.
            form.AutoScaleMode = AutoScaleMode.None;
            form.FormBorderStyle = FormBorderStyle.None;
            form.BackColor = ContentColor;
            form.ClientSize = new Size(width, height);
            form.Font = SimSun(fontSize);
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowIcon = !framed;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.Text = title;
            Panel pTop = new Panel();
            pTop.Name = "pTop";
            pTop.BackColor = LightColor;
            pTop.Dock = DockStyle.Top;
            // The bar is docked to the top and is 50 pixels high, so callers put their content
            // below y 50; the match form starts at 65.
            pTop.Height = 50;
            Label lblApplicationTitle = new Label();
            lblApplicationTitle.Name = "lblApplicationTitle";
            lblApplicationTitle.Text = title;
            lblApplicationTitle.Font = SimSun(26F);
            lblApplicationTitle.ForeColor = Color.FromArgb(83, 83, 83);
            lblApplicationTitle.Location = new Point(17, 0);
            // The title's width leaves room for the close picture at width − 46. For a 440-pixel
            // form that is 370 pixels; a framed form gets 10 less and is 48 high.
            lblApplicationTitle.Size = framed ? new Size(width - 80, 48) : new Size(width - 70, 50);
            lblApplicationTitle.TextAlign = ContentAlignment.MiddleLeft;
            PictureBox pbClose = new PictureBox();
            pbClose.Name = "pbClose";
            pbClose.Image = Properties.Resources.close;
            pbClose.SizeMode = PictureBoxSizeMode.CenterImage;
            pbClose.Location = new Point(width - 46, 8);
            pbClose.Size = new Size(34, 32);
            // Clicking the picture closes the form; the hover and leave handlers below darken its
            // background and then restore it.
            pbClose.Click += (sender, e) => form.Close();
            pbClose.MouseHover += (sender, e) => pbClose.BackColor = Color.FromArgb(100, 100, 100);
            pbClose.MouseLeave += (sender, e) => pbClose.BackColor = LightColor;
            pTop.Controls.Add(pbClose);
            pTop.Controls.Add(lblApplicationTitle);
            form.Controls.Add(pTop);
        }

        /// <summary>
        /// 
        /// </summary>
        internal static TabPage Page(TabControl tabControl, string name, string text)
        {
            TabPage tabPage = new TabPage(text);
            tabPage.Name = name;
            tabPage.BackColor = ContentColor;
            tabControl.TabPages.Add(tabPage);
            return tabPage;
        }

        /// <summary>
        /// 
        /// </summary>
        internal static T Add<T>(Control parent, T control, string name, int x, int y, int width) where T : Control
        {
            // Used by the helpers below. It sets the name, position and width, adds the control to
            // the parent and returns it as its own type, so callers can keep setting it; the
            // height stays the control's own unless set.
            control.Name = name;
            control.Location = new Point(x, y);
            control.Width = width;
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// 
        /// </summary>
        internal static Label Label(Control parent, string text, int x, int y, int width, int height = 30, string name = "")
        {
            Label label = Add(parent, new Label(), name, x, y, width);
            label.Text = text;
            label.Height = height;
            label.ForeColor = LightColor;
            label.TextAlign = ContentAlignment.MiddleLeft;
            return label;
        }

        /// <summary>
        /// 标签加其后的输入控件。
        /// </summary>
        internal static T Row<T>(Control parent, T control, string name, string text, int x, int y, int width, int labelWidth = 190) where T : Control
        {
            // The label takes labelWidth pixels at x and the control starts right after it: with x
            // 20 and labelWidth 120 the control sits at 140. Only the control is returned.
            Label(parent, text, x, y, labelWidth);
            return Add(parent, control, name, x + labelWidth, y, width);
        }

        /// <summary>
        /// 
        /// </summary>
        internal static CheckBox Check(Control parent, string name, string text, int x, int y)
        {
            CheckBox checkBox = Add(parent, new CheckBox(), name, x, y, 340);
            checkBox.Text = text;
            checkBox.ForeColor = LightColor;
            return checkBox;
        }

        /// <summary>
        /// 
        /// </summary>
        internal static Button Button(Control parent, string name, string text, int x, int y, int width, DialogResult dialogResult, int height = 40)
        {
            Button button = Add(parent, new Button(), name, x, y, width);
            button.Text = text;
            button.Height = height;
            button.BackColor = LightColor;
            button.ForeColor = Color.FromArgb(102, 102, 102);
            button.UseVisualStyleBackColor = false;
            // A result other than None closes a modal form when the button is clicked; with None,
            // the Click handler decides, as the match form's Save does.
            button.DialogResult = dialogResult;
            return button;
        }

        /// <summary>
        /// 
        /// </summary>
        internal static NumericUpDown Number(decimal minimum, decimal maximum, int decimalPlaces)
        {
            NumericUpDown numericUpDown = new NumericUpDown();
            numericUpDown.Minimum = minimum;
            numericUpDown.Maximum = maximum;
            numericUpDown.DecimalPlaces = decimalPlaces;
            return numericUpDown;
        }

        /// <summary>
        /// 限制到控件的取值范围
        /// </summary>
        internal static decimal Clamp(NumericUpDown numericUpDown, decimal value)
        {
            // Setting NumericUpDown.Value outside its range throws, so stored values pass through
            // here first: with a range of 1 to 100, 150 gives 100 and −5 gives 1.
            return Math.Min(numericUpDown.Maximum, Math.Max(numericUpDown.Minimum, value));
        }

        /// <summary>
        /// 当前单位的温度。
        /// </summary>
        internal static float ToCurrent(float kelvin)
        {
            // Wraps the kelvin value and reads it back in whatever unit NORVAVANTemperature
            // currently uses for display.
            return new NORVAVANTemperature(kelvin, TemperatureUnit.K).CurTemperature;
        }

        /// <summary>
        /// 当前单位的温度转换为开尔文。
        /// </summary>
        internal static float ToKelvin(float value)
        {
            // The inverse of ToCurrent: the value is taken as being in NORVAVANTemperature.Unit
            // and comes back in kelvin, the unit the camera's scale limits use.
            return new NORVAVANTemperature(value, NORVAVANTemperature.Unit).Kelvin;
        }
    }
}
