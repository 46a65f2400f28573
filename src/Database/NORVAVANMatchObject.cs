using System;
using System.Collections.Generic;
using System.Data;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    public class NORVAVANMatchObject : NORVAVANDbObject
    {
        public NORVAVANMatchObject(IDbConnection connection) : base(connection) { }
        public int ID { get; set; }
        public string Name { get; set; }
        public float PInPX { get; set; }
        public float PInPY { get; set; }
        public float PInPWidth { get; set; }
        public float PInPHeight { get; set; }
        public static List<NORVAVANMatchObject> GetMatchObjectList(IDbConnection connection) => throw new NotImplementedException();
        public override bool GetObjectByKey() => throw new NotImplementedException();
        public override bool UpdateObject() => throw new NotImplementedException();
    }
}
