using System;
using System.Data;
using NORVAVAN;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    public class NORVAVANAdminObject : NORVAVANDbObject
    {
        public NORVAVANAdminObject(IDbConnection connection) : base(connection) { }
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
        public override bool GetObjectByKey() => throw new NotImplementedException();
        public override bool UpdateObject() => throw new NotImplementedException();
    }
}
