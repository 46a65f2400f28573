using System;
using System.Xml;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class NORVAVANXmlObject
    {
        public abstract bool LoadObjectFromXml(XmlDocument document);
    }
}
