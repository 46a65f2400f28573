/*
 * Holds the program's settings in one static instance, Config, which the static constructor builds
 * with defaults and then overwrites from Config.xml in the application's base directory.
 * LoadObjectFromXml reads the AppConfig/AdmInfo section. Version, LogOn and LogWarnLevel must be
 * present, while the other nodes are optional and keep their defaults when absent. Any error
 * during loading is swallowed, so Config always holds an object, possibly only partly loaded.
 */
using System;
using System.IO;
using System.Xml;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 
    /// </summary>
    public class NORVAVANConfig : NORVAVANXmlObject
    {
        /// <summary>
        /// 全局唯一配置对象
        /// </summary>
        public static NORVAVANConfig Config;

        /// <summary>
        /// Only the constructor sets this, to false; the file does not change it.
        /// </summary>
        private bool _IsOEM;
        private int _Version;
        private bool _LogOn;
        private LogWarnLevel _LogWarnLevel;
        private string _CopyRight;
        private string _Product;
        private string _DetectFolder;
        private string _AppID;
        private string _SDKKey32;
        /// <summary>
        /// No node is read into this value; it changes only through the public setter.
        /// </summary>
        private string _EthernetAddress;

        /// <summary>
        /// Resolved against NORVAVANApplicationSettings.BaseDirectory, not the current working
        /// directory.
        /// </summary>
        private const string FConfig = "Config.xml";

        private const string NAppConfig = "AppConfig";
        private const string NAdmInfo = "AdmInfo";
        private const string NVersion = "Version";
        private const string NLogOn = "LogOn";
        private const string NLogWarnLevel = "LogWarnLevel";
        private const string NCopyRight = "CopyRight";
        private const string NProduct = "Product";
        private const string NMD5 = "MD5";
        private const string NDetectFolder = "DetectFolder";
        private const string NAPPID = "APPID";
        private const string NSDKKey32 = "SDKKey32";
        private const string NEthernetAddress = "EthernetAddress";

        private const string NActiveUrl = "ActiveUrl";
        private const string NActiveKey = "ActiveKey";

        /// <summary>
        /// The number the LogOn node must hold for logging to be on; any other number turns it off.
        /// </summary>
        private const int TRUE = 1;

        static NORVAVANConfig()
        {
            // The instance exists before the file is read, so a missing or broken file leaves the
            // private constructor's defaults in place.
            Config = new NORVAVANConfig();
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(Path.Combine(NORVAVANApplicationSettings.BaseDirectory, NORVAVANConfig.FConfig));
                // Fields are assigned in file order, so an exception part way through leaves
                // earlier values loaded and later ones at their defaults; the empty catch hides
                // it.
                Config.LoadObjectFromXml(xmlDocument);
            }
            catch
            {

            }
        }

        /// <summary>
        /// 
        /// </summary>
        private NORVAVANConfig()
        {
            // Defaults that apply when Config.xml cannot be loaded or lacks an optional node;
            // ActiveUrl, ActiveKey and EthernetAddress get no default here and stay null.
            IsOEM = false;
            Version = 1;
            LogOn = false;
            LogWarnLevel = LogWarnLevel.错误;
            CopyRight = "...";
            Product = "...";
            DetectFolder = string.Empty;
            AppID = string.Empty;
            SDKKey32 = string.Empty;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsOEM
        {
            get { return _IsOEM; }
            private set { _IsOEM = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int Version
        {
            get { return _Version; }
            private set { _Version = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool LogOn
        {
            get { return _LogOn; }
            private set { _LogOn = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public LogWarnLevel LogWarnLevel
        {
            get { return _LogWarnLevel; }
            private set { _LogWarnLevel = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string CopyRight
        {
            get { return _CopyRight; }
            set { _CopyRight = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string Product
        {
            get { return _Product; }
            set { _Product = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string DetectFolder
        {
            get { return _DetectFolder; }
            set { _DetectFolder = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string AppID
        {
            get { return _AppID; }
            set { _AppID = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string SDKKey32
        {
            get { return _SDKKey32; }
            set { _SDKKey32 = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string ActiveUrl
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string ActiveKey
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string EthernetAddress
        {
            get
            {
                return _EthernetAddress;
            }
            set
            {
                _EthernetAddress = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public override bool LoadObjectFromXml(XmlDocument document)
        {
            // AppConfig at the document root and AdmInfo below it are both required; if either is
            // absent, the next SelectSingleNode call throws a NullReferenceException.
            XmlNode nAppConfig = document.SelectSingleNode(NORVAVANConfig.NAppConfig);
            XmlNode nAdmInfo = nAppConfig.SelectSingleNode(NORVAVANConfig.NAdmInfo);

            XmlNode nVersion = nAdmInfo.SelectSingleNode(NORVAVANConfig.NVersion);
            // Required node: if it is absent, GetNoteText throws, and text that is not a number
            // makes Convert.ToInt32 throw; either ends the load.
            Version = Convert.ToInt32(this.GetNoteText(nVersion));

            XmlNode nLogOn = nAdmInfo.SelectSingleNode(NORVAVANConfig.NLogOn);
            LogOn = (Convert.ToInt32(this.GetNoteText(nLogOn)) == TRUE);

            XmlNode nLogWarnLevel = nAdmInfo.SelectSingleNode(NORVAVANConfig.NLogWarnLevel);
            // The integer is cast to LogWarnLevel without a range check, so a number with no named
            // member is still stored.
            LogWarnLevel = (LogWarnLevel)Convert.ToInt32(this.GetNoteText(nLogWarnLevel));

            XmlNode nDetectFolder = nAdmInfo.SelectSingleNode(NORVAVANConfig.NDetectFolder);
            // Optional nodes are null-checked, so an absent one keeps the constructor's default,
            // while a present node with no content sets an empty string.
            if (nDetectFolder != null)
            {
                DetectFolder = this.GetNoteText(nDetectFolder);
            }

            XmlNode nAppID = nAdmInfo.SelectSingleNode(NORVAVANConfig.NAPPID);
            if (nAppID != null)
            {
                AppID = this.GetNoteText(nAppID);
            }

            XmlNode nSDKKey32 = nAdmInfo.SelectSingleNode(NORVAVANConfig.NSDKKey32);
            if (nSDKKey32 != null)
            {
                SDKKey32 = this.GetNoteText(nSDKKey32);
            }

            XmlNode nActiveUrl = nAdmInfo.SelectSingleNode(NORVAVANConfig.NActiveUrl);
            if (nActiveUrl != null)
            {
                ActiveUrl = this.GetNoteText(nActiveUrl);
            }

            XmlNode nActiveKey = nAdmInfo.SelectSingleNode(NORVAVANConfig.NActiveKey);
            if (nActiveKey != null)
            {
                ActiveKey = this.GetNoteText(nActiveKey);
            }
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private string GetNoteText(XmlNode node)
        {
            // Reads only the first child's Value: for plain text content that is the text, while
            // an element as first child yields null.
            return (node.FirstChild == null) ? string.Empty : (node.FirstChild.Value);
        }
    }
}
