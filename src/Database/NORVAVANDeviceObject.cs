using System;
using System.Data;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    public class NORVAVANDeviceObject : NORVAVANDbObject
    {
        public NORVAVANDeviceObject(IDbConnection connection) : base(connection) { }
        public string DeviceModel { get; set; }
        public string Type { get; set; }
        public string IP { get; set; }
        public override bool GetObjectByKey() => throw new NotImplementedException();
        public override bool UpdateObject() => throw new NotImplementedException();
    }
}
