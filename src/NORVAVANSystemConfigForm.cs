/*
 * Edits the admin, device and mail records and two appSettings values across four tabs. Load fills
 * every control from NORVAVANGlobal and the config file and remembers the starting language, view
 * direction and auto power-off state. btnOK_Click writes everything back and sets the public
 * change flags for the caller to read after the dialog closes. It rewrites the config file only
 * when the language or the view direction changed. Combo indexes stand directly for enum values or
 * stored codes, so item order must match them.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using NORVAVAN.Utility;
using NORVAVAN.WLIR_IR.Database;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 系统设置：报警、单位、黑体、隐私、抓拍、语音、保存路径、Modbus、设备、邮件、语言与视图方向。
    /// OK saves everything and returns DialogResult.OK; Cancel changes nothing.
    /// </summary>
    public class NORVAVANSystemConfigForm : Form
    {
        /// <summary>
        /// The item order of each combo is its mapping to the stored value: cbAlarmMode,
        /// cbTemperatureUnit and cbDistanceUnit to enum values, the type combos to codes 1 and up,
        /// cbLanguage to LANGUAGES.
        /// </summary>
        private ComboBox cbAlarmMode, cbTemperatureUnit, cbDistanceUnit, cbIRType, cbDCType, cbLanguage, cbViewDirect;
        private NumericUpDown nudDecimal, nudBlackTemperature;
        private CheckBox chkBlackCali, chkPrivacy, chkTempVisual, chkAlarmSnapshot, chkPreviewSnapshot, chkAutoAlarm, chkVoiceAlarm, chkAutoPowerOff;
        private TextBox tbVoiceText, tbSavePath, tbModbusIP, tbIRIP, tbDCIP, tbSendMail, tbSendMailPass, tbSendSMTP, tbSendPort, tbReceiverMails, tbSendTitle;
        private Label lblBlackUnit;
        private Button btnBrowse, btnOK, btnCancel;
        /// <summary>
        /// 红外与可见光的设备记录。Own instances: NORVAVANGlobal.Device changes its DeviceModel on every connect.
        /// </summary>
        private NORVAVANDeviceObject _IRDevice, _DCDevice;
        /// <summary>
        /// 打开时的自动关机状态
        /// </summary>
        private bool _AutoPowerOff;
        /// <summary>
        /// 打开时的语言与视图方向序号
        /// </summary>
        private int _LanguageIndex, _ViewDirectIndex;
        /// <summary>
        /// 语言设置值，与 cbLanguage 的序号对应
        /// </summary>
        private static readonly string[] LANGUAGES = { "en-US", "zh-CN" };

        /// <summary>
        /// 
        /// </summary>
        public NORVAVANSystemConfigForm()
        {
            // Only builds the controls; nothing is read until Load.
            InitializeComponent();
        }

        /// <summary>
        /// 报警模式已改变
        /// </summary>
        public bool IsAlarmModeChanged { get; private set; }
        /// <summary>
        /// 黑体校正由关闭变为开启
        /// </summary>
        public bool IsBlackEnabled { get; private set; }
        /// <summary>
        /// 隐私模式已改变
        /// </summary>
        public bool IsPrivacyChanged { get; private set; }
        /// <summary>
        /// Modbus 地址已改变
        /// </summary>
        public bool ModbusIPChanged { get; private set; }
        /// <summary>
        /// 语言已改变（需重启）
        /// </summary>
        public bool IsLanguageParametersChanged { get; private set; }
        /// <summary>
        /// 视图方向已改变
        /// </summary>
        public bool IsViewDirectChanged { get; private set; }

        /// <summary>
        /// Translates first, then fills the controls, so stored texts are never translated.
        /// </summary>
        private void NORVAVANSystemConfigForm_Load(object sender, EventArgs e)
        {
            this.InitLanguage();
            NORVAVANAdminObject admin = NORVAVANGlobal.Admin;
            // The stored enum value is the index, so it must be 0 or 1 here, and 0 to 2 for the
            // temperature unit.
            cbAlarmMode.SelectedIndex = (int)admin.AlarmMode;
            cbTemperatureUnit.SelectedIndex = (int)admin.TemperatureUnit;
            // Clamp keeps a stored decimal count inside the box's 0 to 3 range.
            nudDecimal.Value = NORVAVANDialogStyle.Clamp(nudDecimal, admin.TemperatureDecimal);
            cbDistanceUnit.SelectedIndex = (int)admin.DistanceUnit;
            chkBlackCali.Checked = admin.BlackCaliEnabled;
            // In the unit in use now; the main window converts it when the unit changes.
            lblBlackUnit.Text = NORVAVANTemperature.ToString(NORVAVANTemperature.Unit);
            // Shown in the current unit and clamped to the box's range of -100 to 1000.
            nudBlackTemperature.Value = NORVAVANDialogStyle.Clamp(nudBlackTemperature, (decimal)admin.BlackTemperature);
            chkPrivacy.Checked = admin.IsPrivacy;
            chkTempVisual.Checked = admin.IsTempVisual;
            chkAlarmSnapshot.Checked = admin.AlarmSnapshot;
            chkPreviewSnapshot.Checked = admin.PreviewSnapshot;
            chkAutoAlarm.Checked = admin.AutoAlarmEnable;
            chkVoiceAlarm.Checked = admin.VoiceAlarmEnabled;
            tbVoiceText.Text = admin.VoiceText;
            tbSavePath.Text = admin.SavePath;
            tbModbusIP.Text = admin.ModbusIP;

            // The loaded records are kept so that btnOK_Click updates these same objects.
            _IRDevice = LoadDevice(NORVAVANConst.DEVICE_IR, cbIRType, tbIRIP);
            _DCDevice = LoadDevice(NORVAVANConst.DEVICE_DC, cbDCType, tbDCIP);

            NORVAVANMailObject mail = NORVAVANGlobal.Mail;
            tbSendMail.Text = mail.SendMail;
            tbSendMailPass.Text = mail.SendMailPass;
            tbSendSMTP.Text = mail.SendSMTP;
            tbSendPort.Text = mail.SendPort;
            tbReceiverMails.Text = mail.ReceiverMails;
            tbSendTitle.Text = mail.SendTitle;

            // A missing or unknown language falls back to index 0, en-US.
            _LanguageIndex = Math.Max(0, Array.IndexOf(LANGUAGES, ConfigurationManager.AppSettings["Language"]));
            cbLanguage.SelectedIndex = _LanguageIndex;
            // Any value other than "Vertical" counts as horizontal.
            _ViewDirectIndex = ConfigurationManager.AppSettings["ViewDirect"] == ViewDirect.Vertical.ToString() ? 1 : 0;
            cbViewDirect.SelectedIndex = _ViewDirectIndex;

            // Only while the IR camera is connected; otherwise the call throws and the box stays off.
            try
            {
                // Remembered so that OK sends a change only when the box was toggled.
                _AutoPowerOff = NORVAVANGlobal.MainForm.GetAutoPowerOffMode();
                chkAutoPowerOff.Checked = _AutoPowerOff;
            }
            catch
            {
                // A disabled box also tells btnOK_Click to skip this setting.
                chkAutoPowerOff.Enabled = false;
            }
        }

        /// <summary>
        /// 读取设备记录（不存在时为 USB、空地址）并显示。
        /// </summary>
        private static NORVAVANDeviceObject LoadDevice(string model, ComboBox cbType, TextBox tbIP)
        {
            NORVAVANDeviceObject device = new NORVAVANDeviceObject(NORVAVANGlobal.Connection);
            device.DeviceModel = model;
            // When no record exists the device defaults to USB with the IP it already holds, and
            // the save on OK goes through the same object.
            if (!device.GetObjectByKey())
            {
                device.Type = NORVAVANConst.TYPE_USB;
            }
            int index;
            // Type is a 1-based code: "2" selects index 1 (network), and "3" selects the DC
            // combo's third item. Text that does not parse, or is out of range, selects index 0.
            cbType.SelectedIndex = int.TryParse(device.Type, out index) && index >= 1 && index <= cbType.Items.Count ? index - 1 : 0;
            tbIP.Text = device.IP;
            return device;
        }

        /// <summary>
        /// Saves all and sets the flags; on an error the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                NORVAVANAdminObject admin = NORVAVANGlobal.Admin;
                AlarmMode alarmMode = (AlarmMode)cbAlarmMode.SelectedIndex;
                TemperatureUnit unit = (TemperatureUnit)cbTemperatureUnit.SelectedIndex;
                // The flags compare against the admin values before they are overwritten below, so
                // these lines must stay first.
                IsAlarmModeChanged = alarmMode != admin.AlarmMode;
                IsPrivacyChanged = chkPrivacy.Checked != admin.IsPrivacy;
                // A null stored address counts as empty, so an empty box against null is no
                // change.
                ModbusIPChanged = tbModbusIP.Text.Trim() != (admin.ModbusIP ?? string.Empty);
                // Set only when calibration goes from off to on, not when it stays on.
                IsBlackEnabled = chkBlackCali.Checked && !admin.BlackCaliEnabled;

                admin.AlarmMode = alarmMode;
                admin.TemperatureUnit = unit;
                admin.TemperatureDecimal = (int)nudDecimal.Value;
                admin.DistanceUnit = (DistanceUnit)cbDistanceUnit.SelectedIndex;
                admin.BlackCaliEnabled = chkBlackCali.Checked;
                admin.IsPrivacy = chkPrivacy.Checked;
                admin.IsTempVisual = chkTempVisual.Checked;
                admin.AlarmSnapshot = chkAlarmSnapshot.Checked;
                admin.PreviewSnapshot = chkPreviewSnapshot.Checked;
                admin.AutoAlarmEnable = chkAutoAlarm.Checked;
                admin.VoiceAlarmEnabled = chkVoiceAlarm.Checked;
                admin.VoiceText = tbVoiceText.Text;
                admin.SavePath = tbSavePath.Text.Trim();
                admin.ModbusIP = tbModbusIP.Text.Trim();
                // The row holds the blackbody temperature in the new unit (the next start reads it
                // so); in memory it stays in the current unit, which the main window converts.
                float black = (float)nudBlackTemperature.Value;
                // Example: the current unit is ℃, the new one is ℉ and the box holds 35.0; the row
                // stores 95 (35 ℃ is 308.15 K, which FromKelvin gives as 95 ℉).
                admin.BlackTemperature = unit == NORVAVANTemperature.Unit ? black : FromKelvin(new NORVAVANTemperature(black, NORVAVANTemperature.Unit).Kelvin, unit);
                admin.UpdateObject();
                // Restores the current-unit value in memory after the row is written.
                admin.BlackTemperature = black;

                // Each type is saved as index plus one, mirroring LoadDevice.
                SaveDevice(_IRDevice, cbIRType, tbIRIP);
                SaveDevice(_DCDevice, cbDCType, tbDCIP);

                NORVAVANMailObject mail = NORVAVANGlobal.Mail;
                mail.SendMail = tbSendMail.Text.Trim();
                mail.SendMailPass = tbSendMailPass.Text;
                mail.SendSMTP = tbSendSMTP.Text.Trim();
                mail.SendPort = tbSendPort.Text.Trim();
                mail.ReceiverMails = tbReceiverMails.Text.Trim();
                mail.SendTitle = tbSendTitle.Text;
                mail.UpdateObject();

                // Compared with the indexes remembered at Load, not with the config file.
                IsLanguageParametersChanged = cbLanguage.SelectedIndex != _LanguageIndex;
                IsViewDirectChanged = cbViewDirect.SelectedIndex != _ViewDirectIndex;
                if (IsLanguageParametersChanged || IsViewDirectChanged)
                {
                    // Only these values change in the program's config file: Configuration.Save under Mono would drop
                    // its dllmap lines.
                    string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                    XmlDocument document = new XmlDocument();
                    document.Load(file);
                    // Each key must already exist as an add element under appSettings; otherwise
                    // the call throws, and the catch below keeps the dialog open.
                    SetAppSetting(document, "Language", LANGUAGES[cbLanguage.SelectedIndex]);
                    // The enum name comes from the index, which pairs with Load only while
                    // ViewDirect.Vertical has the value 1.
                    SetAppSetting(document, "ViewDirect", ((ViewDirect)cbViewDirect.SelectedIndex).ToString());
                    document.Save(file);
                    // Makes later AppSettings reads load the rewritten file.
                    ConfigurationManager.RefreshSection("appSettings");
                    // Mono's RefreshSection keeps the file it read first; dropping that cache lets
                    // the next read load the saved file (no such field on .NET: nothing happens).
                    object configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
                    configSystem?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(configSystem, null);
                }

                // Only when the camera answered at Load and the box differs from its starting
                // state.
                if (chkAutoPowerOff.Enabled && chkAutoPowerOff.Checked != _AutoPowerOff)
                {
                    try
                    {
                        // A camera error is swallowed, so the settings already saved still stand.
                        NORVAVANGlobal.MainForm.SetAutoPowerOffMode(chkAutoPowerOff.Checked);
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // None cancels the close that the OK button's DialogResult would cause; steps
                // saved before the failure remain saved.
                this.DialogResult = DialogResult.None;
                // Owned by this dialog, so the warning centers over it.
                NORVAVANMessageBox.ShowMessage(this, ex.Message, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private static void SaveDevice(NORVAVANDeviceObject device, ComboBox cbType, TextBox tbIP)
        {
            // Index 0 is stored as "1", the inverse of LoadDevice.
            device.Type = (cbType.SelectedIndex + 1).ToString();
            device.IP = tbIP.Text.Trim();
            device.UpdateObject();
        }

        /// <summary>
        /// 
        /// </summary>
        private static void SetAppSetting(XmlDocument document, string key, string value)
        {
            ((XmlElement)document.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']")).SetAttribute("value", value);
        }

        /// <summary>
        /// 开尔文换算到指定单位
        /// </summary>
        private static float FromKelvin(float kelvin, TemperatureUnit unit)
        {
            float celsius = kelvin - 273.15f;
            // Example: 308.15 K is 35 ℃ and 95 ℉; K returns the input unchanged.
            return unit == TemperatureUnit.K ? kelvin : unit == TemperatureUnit.F ? celsius * 1.8f + 32 : celsius;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the path in the box; a cancel leaves the box unchanged.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = tbSavePath.Text;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                tbSavePath.Text = folderBrowserDialog.SelectedPath;
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 
        /// </summary>
        private static ComboBox Combo(params object[] items)
        {
            ComboBox comboBox = new ComboBox();
            // DropDownList blocks typed text, so a selection is always one of the listed items.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Items.AddRange(items);
            return comboBox;
        }

        /// <summary>
        /// 
        /// </summary>
        private static TextBox Box(bool password = false)
        {
            TextBox textBox = new TextBox();
            // Masks the typed text, used for the mail password.
            textBox.UseSystemPasswordChar = password;
            return textBox;
        }

        /// <summary>
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            NORVAVANDialogStyle.Frame(this, "系统设置", 900, 700, framed: true);
            TabControl tcConfig = new TabControl();
            tcConfig.Name = "tcConfig";
            tcConfig.Location = new Point(20, 65);
            tcConfig.Size = new Size(860, 555);
            TabPage tpGeneral = NORVAVANDialogStyle.Page(tcConfig, "tpGeneral", "常规");
            TabPage tpDevice = NORVAVANDialogStyle.Page(tcConfig, "tpDevice", "设备");
            TabPage tpMail = NORVAVANDialogStyle.Page(tcConfig, "tpMail", "邮件");
            TabPage tpView = NORVAVANDialogStyle.Page(tcConfig, "tpView", "界面");
            // 
            // tpGeneral
            // 
            cbAlarmMode = NORVAVANDialogStyle.Row(tpGeneral, Combo("阈值模式".Translate(), "AI模式".Translate()), "cbAlarmMode", "报警模式", 20, 20, 220);
            cbTemperatureUnit = NORVAVANDialogStyle.Row(tpGeneral, Combo(NORVAVANTemperature.ToString(TemperatureUnit.C), NORVAVANTemperature.ToString(TemperatureUnit.F), NORVAVANTemperature.ToString(TemperatureUnit.K)), "cbTemperatureUnit", "温度单位", 20, 65, 220);
            nudDecimal = NORVAVANDialogStyle.Row(tpGeneral, NORVAVANDialogStyle.Number(0, 3, 0), "nudDecimal", "小数位数", 20, 110, 220);
            cbDistanceUnit = NORVAVANDialogStyle.Row(tpGeneral, Combo(NORVAVANDistance.ToString(DistanceUnit.Meter), NORVAVANDistance.ToString(DistanceUnit.Foot)), "cbDistanceUnit", "距离单位", 20, 155, 220);
            nudBlackTemperature = NORVAVANDialogStyle.Row(tpGeneral, NORVAVANDialogStyle.Number(-100, 1000, 1), "nudBlackTemperature", "黑体温度", 20, 200, 160);
            lblBlackUnit = NORVAVANDialogStyle.Label(tpGeneral, string.Empty, 375, 200, 50);
            tbModbusIP = NORVAVANDialogStyle.Row(tpGeneral, Box(), "tbModbusIP", "Modbus地址", 20, 245, 220);
            tbVoiceText = NORVAVANDialogStyle.Row(tpGeneral, Box(), "tbVoiceText", "语音内容", 20, 290, 220);
            tbSavePath = NORVAVANDialogStyle.Row(tpGeneral, Box(), "tbSavePath", "保存路径", 20, 335, 480);
            btnBrowse = NORVAVANDialogStyle.Button(tpGeneral, "btnBrowse", "浏览", 710, 330, 110, DialogResult.None);
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            chkBlackCali = NORVAVANDialogStyle.Check(tpGeneral, "chkBlackCali", "黑体校正", 480, 20);
            chkPrivacy = NORVAVANDialogStyle.Check(tpGeneral, "chkPrivacy", "隐私模式", 480, 65);
            chkTempVisual = NORVAVANDialogStyle.Check(tpGeneral, "chkTempVisual", "显示温度", 480, 110);
            chkAlarmSnapshot = NORVAVANDialogStyle.Check(tpGeneral, "chkAlarmSnapshot", "报警抓拍", 480, 155);
            chkPreviewSnapshot = NORVAVANDialogStyle.Check(tpGeneral, "chkPreviewSnapshot", "预览抓拍", 480, 200);
            chkAutoAlarm = NORVAVANDialogStyle.Check(tpGeneral, "chkAutoAlarm", "报警弹窗", 480, 245);
            chkVoiceAlarm = NORVAVANDialogStyle.Check(tpGeneral, "chkVoiceAlarm", "语音报警", 480, 290);
            // 
            // tpDevice
            // 
            cbIRType = NORVAVANDialogStyle.Row(tpDevice, Combo("USB", "网络".Translate()), "cbIRType", "红外类型", 20, 20, 220);
            tbIRIP = NORVAVANDialogStyle.Row(tpDevice, Box(), "tbIRIP", "红外地址", 20, 65, 520);
            cbDCType = NORVAVANDialogStyle.Row(tpDevice, Combo("USB", "网络".Translate(), "手机".Translate()), "cbDCType", "可见光类型", 20, 125, 220);
            tbDCIP = NORVAVANDialogStyle.Row(tpDevice, Box(), "tbDCIP", "可见光地址", 20, 170, 520);
            chkAutoPowerOff = NORVAVANDialogStyle.Check(tpDevice, "chkAutoPowerOff", "红外相机自动关机", 20, 230);
            // 
            // tpMail
            // 
            tbSendMail = NORVAVANDialogStyle.Row(tpMail, Box(), "tbSendMail", "发件人", 20, 20, 520);
            tbSendMailPass = NORVAVANDialogStyle.Row(tpMail, Box(true), "tbSendMailPass", "密码", 20, 65, 520);
            tbSendSMTP = NORVAVANDialogStyle.Row(tpMail, Box(), "tbSendSMTP", "SMTP服务器", 20, 110, 520);
            tbSendPort = NORVAVANDialogStyle.Row(tpMail, Box(), "tbSendPort", "端口", 20, 155, 120);
            tbReceiverMails = NORVAVANDialogStyle.Row(tpMail, Box(), "tbReceiverMails", "收件人", 20, 200, 520);
            NORVAVANDialogStyle.Label(tpMail, "多个收件人用英文逗号(,)分隔", 210, 235, 520);
            tbSendTitle = NORVAVANDialogStyle.Row(tpMail, Box(), "tbSendTitle", "邮件标题", 20, 280, 520);
            // 
            // tpView
            // 
            cbLanguage = NORVAVANDialogStyle.Row(tpView, Combo("English", "简体中文"), "cbLanguage", "语言", 20, 20, 220);
            cbViewDirect = NORVAVANDialogStyle.Row(tpView, Combo("水平".Translate(), "垂直".Translate()), "cbViewDirect", "视图方向", 20, 65, 220);
            NORVAVANDialogStyle.Label(tpView, "语言在重启软件后生效", 210, 110, 520);
            // 
            // btnOK, btnCancel
            // 
            btnOK = NORVAVANDialogStyle.Button(this, "btnOK", "确定", 620, 640, 120, DialogResult.OK);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = NORVAVANDialogStyle.Button(this, "btnCancel", "取消", 760, 640, 120, DialogResult.Cancel);
            this.Controls.Add(tcConfig);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.Name = "NORVAVANSystemConfigForm";
            this.Load += new EventHandler(NORVAVANSystemConfigForm_Load);
        }

        #endregion
    }
}
