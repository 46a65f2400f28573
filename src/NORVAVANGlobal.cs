/*
 * Holds the program's shared state as static properties. Initialize opens the SQLite database,
 * creating its tables from an embedded script on the first start. It then loads the settings,
 * device, mail, font and first match objects that the rest of the program reads and changes. These
 * stay null until Initialize has run. The other methods add face records through the same
 * connection and call the update server named in the configuration.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mime;
using Mono.Data.Sqlite;
using NORVAVAN.Utility;
using NORVAVAN.WLIR_IR.Database;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 全局对象 The database, the settings loaded from it, and the update server.
    /// </summary>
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
        public static string USB_ADDRESS { get; set; } = "0";
        public static string RTSP_ADDRESS { get; set; }
        public static int All_AlarmCount { get; set; }
        public static int Daily_AccCount { get; set; }
        public static int Daily_AlarmCount { get; set; }
        public static Image PictureLogo { get; set; }
        public static Image ReminderPictureLogo { get; set; }
        public static Image PreviewPictureLogo { get; set; }

        /// <summary>
        /// 打开数据库 Opens WLIR.db in the application data folder (made from WLIR.sql on first start) and loads the settings,
        /// the first match, the logos and the RTSP address.
        /// </summary>
        public static void Initialize()
        {
            string path = GetApplicationDataPath();
            // One connection serves the whole program; the database file is in the per-user
            // folder, so each user has their own settings and records.
            SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(path, "WLIR.db"));
            connection.Open();
            Connection = connection;
            Admin = new NORVAVANAdminObject(connection);
            using (SqliteCommand command = new SqliteCommand("select count(*) from sqlite_master where name = 'RP_Admin'", connection))
            {
                if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                {
                    using (StreamReader reader = new StreamReader(typeof(NORVAVANGlobal).Assembly.GetManifestResourceStream("NORVAVAN.WLIR_IR.Database.WLIR.sql")))
                    {
                        command.CommandText = reader.ReadToEnd();
                    }
                    command.ExecuteNonQuery();
                    // Reads row 1; UpdateObject inserts it if the script made none. It points
                    // snapshots to Snapshot in the application data folder and saves. This happens
                    // only on the first start, so a path the user sets later is kept.
                    Admin.GetObjectByKey();
                    Admin.SavePath = Path.Combine(path, "Snapshot");
                    Admin.UpdateObject();
                }
            }
            // Read on every start, after any first-start setup, so Admin holds what is stored.
            Admin.GetObjectByKey();
            // The device object is keyed by DeviceModel, so that key is set to the IR camera's
            // model before reading.
            Device = new NORVAVANDeviceObject(connection) { DeviceModel = NORVAVANConst.DEVICE_IR };
            Device.GetObjectByKey();
            Mail = new NORVAVANMailObject(connection);
            Mail.GetObjectByKey();
            IRFont = new OWBIRFontObject(connection);
            IRFont.GetObjectByKey();
            // The current match is the one with the lowest ID, or null when none is stored; the
            // match form later replaces it.
            Match = NORVAVANMatchObject.GetMatchObjectList(connection).FirstOrDefault();
            PictureLogo = LoadLogo("PictureLogo.png");
            ReminderPictureLogo = LoadLogo("ReminderPictureLogo.png");
            PreviewPictureLogo = LoadLogo("PreviewPictureLogo.png");
            RTSP_ADDRESS = ConfigurationManager.AppSettings["RTSPAddress"];
        }

        private static Image LoadLogo(string name)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            // A missing logo file gives null instead of an error; Image.FromFile keeps the file
            // open while the image exists.
            return File.Exists(file) ? Image.FromFile(file) : null;
        }

        /// <summary>
        /// 保存人脸记录 Adds one RP_FaceDetect row (temperatures in kelvin).
        /// </summary>
        public static void FaceDetectToDB(int faceID, float temperature, float correctedTemperature, float alarmTemperature, bool isReminder, DateTime happenTime, string filePath)
        {
            // A new object has ID 0, so UpdateObject adds a row instead of replacing one. Nothing
            // is returned to the caller.
            new NORVAVANFaceDetectObject(Connection)
            {
                FaceID = faceID,
                Temperature = temperature,
                CorrectedTemperature = correctedTemperature,
                AlarmTemperature = alarmTemperature,
                IsReminder = isReminder,
                HappenTime = happenTime,
                FilePath = filePath
            }.UpdateObject();
        }

        /// <summary>
        /// The folder WLIR in the user's application data folder, made when missing.
        /// </summary>
        public static string GetApplicationDataPath()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WLIR");
            // CreateDirectory leaves an existing folder as it is, so this runs on every call
            // without checking first.
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// GETs UpdateServerUrl + relativeUrl and reads its JSON into message; 0 on success, else 1.
        /// </summary>
        public static int Get(string relativeUrl, out NORVAVANStatusCode message)
        {
            message = null;
            try
            {
                message = HttpRequestClient.JsonGet<NORVAVANStatusCode>(ConfigurationManager.AppSettings["UpdateServerUrl"] + relativeUrl, null, null);
                // A null answer also counts as failure; on an exception, message stays null and
                // the error is only logged.
                return message == null ? 1 : 0;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// GETs UpdateServerUrl + relativeUrl and saves the answer in folder under the file name of its Content-Disposition.
        /// </summary>
        public static void DownloadStream(string relativeUrl, string folder)
        {
            try
            {
                using (WebResponse response = WebRequest.Create(ConfigurationManager.AppSettings["UpdateServerUrl"] + relativeUrl).GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (FileStream file = File.Create(Path.Combine(folder, Path.GetFileName(new ContentDisposition(response.Headers["Content-Disposition"]).FileName))))
                {
                    stream.CopyTo(file);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing Content-Disposition header, is only logged, so
                // the caller cannot tell whether a file was written.
                LoggerHelper.Error(ex.Message);
            }
        }
    }
}
