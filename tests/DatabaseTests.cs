/*
 * Checks data migration end to end. A copy of the application database is changed outside the
 * program and handed to the main form's DataMigration, and the live database is then read back.
 * Dropping RP_IRFont in the copy makes that table's copy fail; the test expects the failure to be
 * logged and the tables after it to be copied anyway.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using NORVAVAN.WLIR_IR.Database;
using Xunit;
using static NORVAVAN.WLIR_IR.Tests.TestHost;

namespace NORVAVAN.WLIR_IR.Tests
{
    public class DatabaseTests : WindowTest
    {
        [Fact]
        public void DataMigrationCopiesAnotherCopysTablesAndGoesOnPastAFailingOne()
        {
            string file = Path.Combine(Root, "other.db");
            // The copy starts from the live WLIR.db, so it has the same schema and differs only by
            // the statements below.
            File.Copy(Path.Combine(NORVAVANGlobal.GetApplicationDataPath(), "WLIR.db"), file, true);
            using (var connection = new SqliteConnection("Data Source=" + file))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                // The face record's 311.2 K is 38.05 °C, above its 310.65 K (37.5 °C) alarm
                // temperature, which matches IsReminder = 1.
                command.CommandText = "UPDATE RP_Admin SET VoiceText = 'migrated'; DROP TABLE RP_IRFont;"
                    + "INSERT INTO RP_Match VALUES (44, 'door', 0.1, 0.2, 0.5, 0.6);"
                    + "INSERT INTO RP_FaceDetect (FaceID, Temperature, CorrectedTemperature, AlarmTemperature, IsReminder, HappenTime, FilePath)"
                    + " VALUES (4242, 311.2, 311.2, 310.65, 1, '2026-01-02 03:04:05', 'a.jpg');"
                    + "UPDATE RP_Mail SET SendTitle = 'migrated title';";
                command.ExecuteNonQuery();
            }

            var form = OpenMainForm();
            string[] texts = Answer(() => Call(form, "DataMigration", file));

            Assert.Contains(texts, t => t.Contains("restart"));
            Assert.True(Ui(() => form.IsDisposed || !form.Visible));
            var admin = new NORVAVANAdminObject(NORVAVANGlobal.Connection);
            Assert.True(admin.GetObjectByKey());
            Assert.Equal("migrated", admin.VoiceText);
            var match = NORVAVANMatchObject.GetMatchObjectList(NORVAVANGlobal.Connection).Single(m => m.ID == 44);
            // Match 44 went in named 'door' with a height of 0.6. The height is expected to carry
            // over, but the name is expected as 'custom'.
            Assert.Equal("custom", match.Name);
            Assert.Equal(0.6f, match.PInPHeight, 3);
            var mail = new NORVAVANMailObject(NORVAVANGlobal.Connection);
            mail.GetObjectByKey();
            Assert.Equal("migrated title", mail.SendTitle);
            using (var command = ((SqliteConnection)NORVAVANGlobal.Connection).CreateCommand())
            {
                command.CommandText = "SELECT COUNT(*) FROM RP_FaceDetect WHERE FaceID = 4242 AND IsReminder = 1";
                Assert.Equal(1L, (long)command.ExecuteScalar());
            }
            // Max takes the lexically last file name in the Log folder as the log to search.
            string log = File.ReadAllText(Directory.GetFiles(Path.Combine(NORVAVANApplicationSettings.BaseDirectory, "Log")).Max());
            Assert.Contains("RP_IRFont", log);
        }
    }
}
