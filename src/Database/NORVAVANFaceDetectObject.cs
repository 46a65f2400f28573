using System;
using System.Data;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    public class NORVAVANFaceDetectObject : NORVAVANDbObject
    {
        public NORVAVANFaceDetectObject(IDbConnection connection) : base(connection) { }
        public int ID { get; set; }
        public int FaceID { get; set; }
        public float Temperature { get; set; }
        public float CorrectedTemperature { get; set; }
        public float AlarmTemperature { get; set; }
        public bool IsReminder { get; set; }
        public DateTime HappenTime { get; set; }
        public string FilePath { get; set; }
        public override bool GetObjectByKey() => throw new NotImplementedException();
        public override bool UpdateObject() => throw new NotImplementedException();
    }
}
