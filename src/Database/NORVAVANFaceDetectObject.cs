using System;
using System.Data;
using NORVAVAN.Data;

namespace NORVAVAN.WLIR_IR.Database
{
    /// <summary>
    /// 人脸记录 A face record of RP_FaceDetect, temperatures in kelvin. With ID 0 or less UpdateObject adds a new row.
    /// </summary>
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
        /// <summary>
        /// Reads the row of RP_FaceDetect with this ID; false when there is none.
        /// </summary>
        public override bool GetObjectByKey() => Load("RP_FaceDetect", "ID");
        /// <summary>
        /// Writes the row of RP_FaceDetect with this ID, inserting it when missing.
        /// </summary>
        public override bool UpdateObject() => Save("RP_FaceDetect", "ID");
    }
}
