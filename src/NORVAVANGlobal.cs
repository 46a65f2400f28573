using System;
using System.Data;
using System.Drawing;
using NORVAVAN.WLIR_IR.Database;

namespace NORVAVAN.WLIR_IR
{
    public static class NORVAVANGlobal
    {
        public static IDbConnection Connection { get; set; }
        public static NORVAVANAdminObject Admin { get; set; }
        public static NORVAVANDeviceObject Device { get; set; }
        public static NORVAVANMailObject Mail { get; set; }
        public static OWBIRFontObject IRFont { get; set; }
        public static NORVAVANMatchObject Match { get; set; }
        public static NORVAVANMainForm MainForm { get; set; }
        public static IntPtr EnginePtr { get; set; }
        public static string USB_ADDRESS { get; set; }
        public static string RTSP_ADDRESS { get; set; }
        public static int All_AlarmCount { get; set; }
        public static int Daily_AccCount { get; set; }
        public static int Daily_AlarmCount { get; set; }
        public static Image PictureLogo { get; set; }
        public static Image ReminderPictureLogo { get; set; }
        public static Image PreviewPictureLogo { get; set; }

        public static void Initialize() => throw new NotImplementedException();
        public static void FaceDetectToDB(int faceID, float temperature, float correctedTemperature, float alarmTemperature, bool isReminder, DateTime happenTime, string filePath) => throw new NotImplementedException();
        public static string GetApplicationDataPath() => throw new NotImplementedException();
        public static int Get(string relativeUrl, out NORVAVANStatusCode message) => throw new NotImplementedException();
        public static void DownloadStream(string relativeUrl, string folder) => throw new NotImplementedException();
    }
}
