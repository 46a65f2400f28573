/*
 * Application start-up applies the configured UI language and loads the global settings and unit
 * preferences. It then runs the face engine's online activation to choose the first window: the
 * main form when activation succeeds, the activation form otherwise.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ArcFaceSDK;

namespace NORVAVAN.WLIR_IR
{
    static class Program
    {
        /// <summary>
        /// 授权文件名（由ActiveForm激活成功后写入）。
        /// </summary>
        private const string KEY_FILE = "ArcFacePro32_Key.dat";

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Both calls must come before any window is created; SetCompatibleTextRenderingDefault
            // throws once one exists.
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs first so that the culture and units are set before any form is constructed.
            Initialize();
            Application.Run(CreateStartForm());
        }

        /// <summary>
        /// Everything before the licence check: UI language, database and global settings, units.
        /// </summary>
        internal static void Initialize()
        {
            // 界面语言（en-US|zh-CN）
            string language = ConfigurationManager.AppSettings["Language"];
            if (!string.IsNullOrEmpty(language))
            {
                CultureInfo culture = new CultureInfo(language);
                Thread.CurrentThread.CurrentUICulture = culture;
                // Setting the default as well covers threads started later, not only this one.
                CultureInfo.DefaultThreadCurrentUICulture = culture;
            }

            NORVAVANGlobal.Initialize();

            NORVAVANTemperature.Unit = NORVAVANGlobal.Admin.TemperatureUnit;
            NORVAVANTemperature.Decimal = NORVAVANGlobal.Admin.TemperatureDecimal;
            NORVAVANDistance.Unit = NORVAVANGlobal.Admin.DistanceUnit;
        }

        /// <summary>
        /// 授权检查：通过时返回主窗体（同时设为NORVAVANGlobal.MainForm），否则返回激活窗体。
        /// </summary>
        internal static Form CreateStartForm()
        {
            string keyFilePath = Path.Combine(NORVAVANGlobal.GetApplicationDataPath(), KEY_FILE);
            // A key file in the application data folder takes precedence over NORVAVANConfig's
            // ActiveKey.
            string activeKey = File.Exists(keyFilePath) ? File.ReadAllText(keyFilePath) : NORVAVANConfig.Config.ActiveKey;

            int ret = new FaceEngine().ASFOnlineActivation(NORVAVANConfig.Config.AppID, NORVAVANConfig.Config.SDKKey32, activeKey);
            // Either of these two return codes counts as activated; any other sends the user to
            // ActiveForm.
            if (ret == 0 || ret == 90114)
            {
                NORVAVANGlobal.MainForm = new NORVAVANMainForm();
                return NORVAVANGlobal.MainForm;
            }
            return new ActiveForm();
        }
    }
}
