using System;
using System.Data;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    /// <summary>
    /// 设备 A camera's connection: the RP_Device row of DeviceModel "IR" or "DC"; Type as NORVAVANConst names it.
    /// </summary>
    public class NORVAVANDeviceObject : NORVAVANDbObject
    {
        public NORVAVANDeviceObject(IDbConnection connection) : base(connection) { }
        public string DeviceModel { get; set; }
        public string Type { get; set; }
        public string IP { get; set; }
        /// <summary>
        /// Reads the row of RP_Device with this DeviceModel; false when there is none.
        /// </summary>
        public override bool GetObjectByKey() => Load("RP_Device", "DeviceModel");
        /// <summary>
        /// Writes the row of RP_Device with this DeviceModel, inserting it when missing.
        /// </summary>
        public override bool UpdateObject() => Save("RP_Device", "DeviceModel");
    }
}
