/*
 * Three settings templates, each persisted as a small XML file through NORVAVANXmlObject: one
 * holds an alarm threshold and two counts, one a USB camera address and match ID, and one the
 * infrared camera's measurement parameters. The base constructor loads an existing file and calls
 * the override of LoadObjectFromXml. SaveConfig passes name/value pairs to Save, which writes them
 * under a root element named after the runtime class. Saving and loading must use the same element
 * names, and the root is looked up by GetType().Name, so renaming a class leaves its existing
 * files unreadable.
 */
using System;
using System.Xml;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 主界面模版：报警阈值（显示单位）、累计人数、异常人数。
    /// </summary>
    public class NORVAVANTemplateConfig : NORVAVANXmlObject
    {
        /// <summary>
        /// 
        /// </summary>
        public NORVAVANTemplateConfig(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// 报警阈值
        /// </summary>
        public float AlarmTemperature { get; set; }

        /// <summary>
        /// 累计人数
        /// </summary>
        public int AccCount { get; set; }

        /// <summary>
        /// 异常人数
        /// </summary>
        public int ReminderCount { get; set; }

        /// <summary>
        /// 保存模版文件，若保存失败，返回false。
        /// </summary>
        public bool SaveConfig()
        {
            // Names sit at even positions and each value at the odd position after it; floats are
            // written with "R" and ints through the invariant culture, so the Get* parsers read
            // them back exactly.
            return Save("AlarmTemperature", AlarmTemperature, "AccCount", AccCount, "ReminderCount", ReminderCount);
        }

        /// <summary>
        /// 
        /// </summary>
        public override bool LoadObjectFromXml(XmlDocument document)
        {
            // A null document, or one whose root element is not named NORVAVANTemplateConfig,
            // gives false without touching any property.
            XmlNode root = GetRoot(document);
            if (root == null)
            {
                return false;
            }
            try
            {
                // Any missing element or unparseable number throws and lands in the catch;
                // properties assigned before that point keep the file's values, and later ones
                // keep their old ones.
                AlarmTemperature = GetSingle(root, "AlarmTemperature");
                AccCount = GetInt32(root, "AccCount");
                ReminderCount = GetInt32(root, "ReminderCount");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// 可见光模版：USB地址和所选的匹配。
    /// </summary>
    public class OWBIPTemplateConfig : NORVAVANXmlObject
    {
        /// <summary>
        /// 
        /// </summary>
        public OWBIPTemplateConfig(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// USB摄像头地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 匹配ID
        /// </summary>
        public int MatchID { get; set; }

        /// <summary>
        /// 保存模版文件，若保存失败，返回false。
        /// </summary>
        public bool SaveConfig()
        {
            // Convert.ToString writes a null Address as an empty element, so it loads back as an
            // empty string rather than null.
            return Save("Address", Address, "MatchID", MatchID);
        }

        /// <summary>
        /// 
        /// </summary>
        public override bool LoadObjectFromXml(XmlDocument document)
        {
            XmlNode root = GetRoot(document);
            if (root == null)
            {
                return false;
            }
            try
            {
                Address = GetText(root, "Address");
                MatchID = GetInt32(root, "MatchID");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// 红外模版：热像仪的测温参数（开尔文）。Defaults are the camera's usual ones, so a file saved
    /// before any camera was connected does not set zeros.
    /// </summary>
    public class OWBIRTemplateConfig : NORVAVANXmlObject
    {
        /// <summary>
        /// 
        /// </summary>
        public OWBIRTemplateConfig(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// 发射率
        /// </summary>
        public float Emissivity { get; set; } = 0.98f;

        /// <summary>
        /// 大气温度
        /// </summary>
        public float AtmosphericTemperature { get; set; } = 298.15f;

        /// <summary>
        /// 反射温度
        /// </summary>
        public float ReflectedTemperature { get; set; } = 298.15f;

        /// <summary>
        /// 距离
        /// </summary>
        public float Distance { get; set; } = 1f;

        /// <summary>
        /// 相对湿度
        /// </summary>
        public float RelativeHumidity { get; set; } = 0.5f;

        /// <summary>
        /// 温度修正
        /// </summary>
        public float OffsetTemperature { get; set; }

        /// <summary>
        /// 外部光学温度
        /// </summary>
        public float ExternalOpticsTemperature { get; set; } = 298.15f;

        /// <summary>
        /// 外部光学透过率
        /// </summary>
        public float ExternalOpticsTransmission { get; set; } = 1f;

        /// <summary>
        /// 保存红外模版文件，若保存失败，返回false。
        /// </summary>
        public bool SaveConfig()
        {
            // All eight values are floats, so each round-trips through "R"; for example, the
            // default 298.15 K (25 °C) is written as "298.15".
            return Save("Emissivity", Emissivity, "AtmosphericTemperature", AtmosphericTemperature, "ReflectedTemperature", ReflectedTemperature,
                "Distance", Distance, "RelativeHumidity", RelativeHumidity, "OffsetTemperature", OffsetTemperature,
                "ExternalOpticsTemperature", ExternalOpticsTemperature, "ExternalOpticsTransmission", ExternalOpticsTransmission);
        }

        /// <summary>
        /// 
        /// </summary>
        public override bool LoadObjectFromXml(XmlDocument document)
        {
            // C# runs property initializers before the base constructor, so the defaults are
            // already set when the base constructor calls this method, and a file that reads
            // successfully overwrites them.
            XmlNode root = GetRoot(document);
            if (root == null)
            {
                return false;
            }
            try
            {
                // Order matters only on failure: if, say, Distance is missing, Emissivity and both
                // temperatures above already hold the file's values, while the rest keep their
                // defaults or previous values.
                Emissivity = GetSingle(root, "Emissivity");
                AtmosphericTemperature = GetSingle(root, "AtmosphericTemperature");
                ReflectedTemperature = GetSingle(root, "ReflectedTemperature");
                Distance = GetSingle(root, "Distance");
                RelativeHumidity = GetSingle(root, "RelativeHumidity");
                OffsetTemperature = GetSingle(root, "OffsetTemperature");
                ExternalOpticsTemperature = GetSingle(root, "ExternalOpticsTemperature");
                ExternalOpticsTransmission = GetSingle(root, "ExternalOpticsTransmission");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
