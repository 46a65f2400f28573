using System;
using System.Data;
using System.Drawing;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    /// <summary>
    /// 红外字体 The font of the temperatures on the IR image: the one row (ID 1) of RP_IRFont.
    /// </summary>
    public class OWBIRFontObject : NORVAVANDbObject
    {
        public OWBIRFontObject(IDbConnection connection) : base(connection) { ID = 1; }
        public int ID { get; set; }
        public string Name { get; set; }
        public float Size { get; set; }
        public FontStyle Style { get; set; }
        private Font _Font;
        private string _FontKey;

        /// <summary>
        /// The font of Name, Size and Style (made again only when one of them changed).
        /// </summary>
        public Font ToFont()
        {
            string key = Name + "|" + Size + "|" + Style;
            if (key != _FontKey)
            {
                _Font = new Font(Name, Size, Style);
                _FontKey = key;
            }
            return _Font;
        }
        /// <summary>
        /// Reads the row of RP_IRFont with this ID; false when there is none.
        /// </summary>
        public override bool GetObjectByKey() => Load("RP_IRFont", "ID");
        /// <summary>
        /// Writes the row of RP_IRFont with this ID, inserting it when missing.
        /// </summary>
        public override bool UpdateObject() => Save("RP_IRFont", "ID");
    }
}
