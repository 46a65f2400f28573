using System;
using System.Data;
using System.Drawing;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    public class OWBIRFontObject : NORVAVANDbObject
    {
        public OWBIRFontObject(IDbConnection connection) : base(connection) { }
        public int ID { get; set; }
        public string Name { get; set; }
        public float Size { get; set; }
        public FontStyle Style { get; set; }
        public Font ToFont() => throw new NotImplementedException();
        public override bool GetObjectByKey() => throw new NotImplementedException();
        public override bool UpdateObject() => throw new NotImplementedException();
    }
}
