using System;
using System.Xml;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANTemplateConfig : NORVAVANXmlObject
    {
        public NORVAVANTemplateConfig(string filePath) => throw new NotImplementedException();
        public XmlDocument Document { get; }
        public float AlarmTemperature { get; set; }
        public int AccCount { get; set; }
        public int ReminderCount { get; set; }
        public bool SaveConfig() => throw new NotImplementedException();
        public override bool LoadObjectFromXml(XmlDocument document) => throw new NotImplementedException();
    }

    public class OWBIPTemplateConfig : NORVAVANXmlObject
    {
        public OWBIPTemplateConfig(string filePath) => throw new NotImplementedException();
        public XmlDocument Document { get; }
        public string Address { get; set; }
        public int MatchID { get; set; }
        public bool SaveConfig() => throw new NotImplementedException();
        public override bool LoadObjectFromXml(XmlDocument document) => throw new NotImplementedException();
    }

    public class OWBIRTemplateConfig : NORVAVANXmlObject
    {
        public OWBIRTemplateConfig(string filePath) => throw new NotImplementedException();
        public XmlDocument Document { get; }
        public float Emissivity { get; set; }
        public float AtmosphericTemperature { get; set; }
        public float ReflectedTemperature { get; set; }
        public float Distance { get; set; }
        public float RelativeHumidity { get; set; }
        public float OffsetTemperature { get; set; }
        public float ExternalOpticsTemperature { get; set; }
        public float ExternalOpticsTransmission { get; set; }
        public bool SaveConfig() => throw new NotImplementedException();
        public override bool LoadObjectFromXml(XmlDocument document) => throw new NotImplementedException();
    }
}
