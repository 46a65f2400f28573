using System;
using System.Data;
using NORVAVAN;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    /// <summary>
    /// 系统设置 The settings: the one row (ID 1) of RP_Admin.
    /// </summary>
    public class NORVAVANAdminObject : NORVAVANDbObject
    {
        public NORVAVANAdminObject(IDbConnection connection) : base(connection) { ID = 1; }
        public int ID { get; set; }
        public AlarmMode AlarmMode { get; set; }
        public string ModbusIP { get; set; }
        public string SavePath { get; set; }
        public bool IsPrivacy { get; set; }
        public bool IsTempVisual { get; set; }
        public bool AlarmSnapshot { get; set; }
        public bool PreviewSnapshot { get; set; }
        public bool AutoAlarmEnable { get; set; }
        public bool VoiceAlarmEnabled { get; set; }
        public string VoiceText { get; set; }
        public bool BlackCaliEnabled { get; set; }
        public float BlackTemperature { get; set; }
        public TemperatureUnit TemperatureUnit { get; set; }
        public int TemperatureDecimal { get; set; }
        public DistanceUnit DistanceUnit { get; set; }
        /// <summary>
        /// Reads the row of RP_Admin with this ID; false when there is none.
        /// </summary>
        public override bool GetObjectByKey() => Load("RP_Admin", "ID");
        /// <summary>
        /// Writes the row of RP_Admin with this ID, inserting it when missing.
        /// </summary>
        public override bool UpdateObject() => Save("RP_Admin", "ID");
    }
}
