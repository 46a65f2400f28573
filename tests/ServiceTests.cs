using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORVAVAN.StandIn;
using NORVAVAN.Utility;
using Xunit;
using static NORVAVAN.WLIR_IR.Tests.TestHost;

namespace NORVAVAN.WLIR_IR.Tests
{
    public class ServiceTests : WindowTest
    {
        /// <summary>The port of the UpdateServerUrl and ActiveUrl settings.</summary>
        private const int ServerPort = 18080;

        [Fact]
        public void UpdateCheckOffersAndDownloadsANewerReleaseElseSaysWhy()
        {
            string releases = Directory.CreateDirectory(Path.Combine(Root, "releases")).FullName;
            string target = Directory.CreateDirectory(Path.Combine(Root, "downloads")).FullName;
            File.WriteAllText(Path.Combine(releases, "WLIR_9.9.9.zip"), "release");
            var server = new StandInServer();
            server.Start(ServerPort, releases);
            var about = Ui(() => { var f = new NORVAVANAboutForm(); f.Show(); return f; });
            // The same check runs three times: against a newer release, against only an older one,
            // and with the server stopped.
            Action update = () => Call(about, "btnUpdate_Click", null, EventArgs.Empty);
            try
            {
                string[] texts = Answer(update, dialog =>
                {
                    // The folder dialog: choose the download folder.
                    object owner = dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog);
                    // Only the folder dialog has a FolderBrowserDialog owner, and setting its
                    // selectedPath points the download at target; every other dialog is just
                    // accepted with OK.
                    if (owner is FolderBrowserDialog)
                    {
                        typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, target);
                    }
                    dialog.DialogResult = DialogResult.OK;
                });
                // texts[0] is the first dialog answered, which must name the offered version.
                Assert.Contains("9.9.9", texts[0]);
                Assert.Equal("release", File.ReadAllText(Path.Combine(target, "WLIR_9.9.9.zip")));

                // Swapping 9.9.9 for 0.0.1 leaves only an older release, so the check raises one
                // dialog saying there is none.
                File.Delete(Path.Combine(releases, "WLIR_9.9.9.zip"));
                File.WriteAllText(Path.Combine(releases, "WLIR_0.0.1.zip"), "old");
                Assert.Contains(Properties.Resources.UpdateNoneText, Answer(update).Single());
            }
            finally
            {
                server.Stop();
            }
            // This runs after finally has stopped the server, so the check cannot reach it and
            // shows the web failure text.
            Assert.Contains(Properties.Resources.WebFailText, Answer(update).Single());
        }

        [Fact]
        public void ActivationAsksForTheCameraThenShowsTheServersRefusal()
        {
            Scene("activation", 300f);
            var server = new StandInServer();
            server.Start(ServerPort, Root);
            try
            {
                var form = Ui(() => { var f = new ActiveForm(); f.Show(); return f; });
                // With no camera connected, activation stops at once with the translated request
                // to connect the thermal camera.
                Assert.Contains("请连接热像仪再激活".Translate(), Answer(() => Call(form, "btnActive_Click", null, EventArgs.Empty)).Single());

                Answer(() => Call(form, "btnConnect_Click", null, EventArgs.Empty));
                // Connecting fills tbDCIP with the camera's identifier.
                Assert.StartsWith("IR384-", Ui(() => Find<TextBox>(form, "tbDCIP").Text));
                string refusal = Answer(() => Call(form, "btnActive_Click", null, EventArgs.Empty)).Single();
                Assert.Contains("激活失败,".Translate() + "This licence server issues no activation keys.", refusal);
                // The refused activation must not write the key file.
                Assert.False(File.Exists(Path.Combine(NORVAVANGlobal.GetApplicationDataPath(), "ArcFacePro32_Key.dat")));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void ModbusClientsReadTheCountsAndFacesAndTheSettingsMoveTheServer()
        {
            // Set before the main window opens, so that window serves Modbus on port 15502.
            NORVAVANGlobal.Admin.ModbusIP = "127.0.0.1:15502";
            Scene("modbus", 309.72f);
            var form = OpenMainForm();
            Connect(form);
            WaitFor(() => Get<List<NORVAVANFaceDrawInfo>>(form, "FaceDrawInfoList").Any(f => f.Temperature > 0));
            var collection = Ui(() => Get<NORVAVANFaceMarkerCollection>(form, "FaceMarkerCollection"));
            int faceID = Ui(() => Get<List<NORVAVANFaceDrawInfo>>(form, "FaceDrawInfoList").Single().FaceID);
            ushort[] registers = null;
            // The register layout matches DataTaskWritesAFacesTemperatureInTenthsOfTheCurrentUnit:
            // registers 0 to 1 hold the accumulated count and 4 to 5 the reminder count, high word
            // first, then 8 holds the face count, 10 the face ID, 12 the temperature and 14 the
            // face type.
            WaitFor(() => (registers = ReadRegisters(15502, 0, 16))[8] == 1 && registers[1] == collection.AccCount);
            Assert.Equal(collection.ReminderCount, registers[5]);
            Assert.Equal(faceID, registers[10]);
            // 309.72 K is 36.57 °C, so 365.7 tenths; the range accepts either rounding or
            // truncation.
            Assert.InRange(registers[12], 365, 366);
            Assert.Equal((int)NORVAVANFaceType.Normal, registers[14]);

            Answer(() => Call(form, "tsbSystemConfig_Click", null, EventArgs.Empty), dialog =>
            {
                if (dialog is NORVAVANSystemConfigForm)
                {
                    Find<TextBox>(dialog, "tbModbusIP").Text = "127.0.0.1:15503";
                    Find<Button>(dialog, "btnOK").PerformClick();
                }
            });
            // After OK the server answers on 15503, and 15502 refuses the connection.
            Assert.Equal(1, ReadRegisters(15503, 8, 1)[0]);
            Assert.Throws<System.Net.Sockets.SocketException>(() => ReadRegisters(15502, 8, 1));
            // Putting the address back to empty spares the following tests a Modbus server.
            NORVAVANGlobal.Admin.ModbusIP = string.Empty;
            NORVAVANGlobal.Admin.UpdateObject();
        }

        [Fact]
        public void DataTaskWritesAFacesTemperatureInTenthsOfTheCurrentUnit()
        {
            var task = new NORVAVANDataTask("127.0.0.1:15504");
            task.StartTask();
            try
            {
                // 309.75 K is 36.6 °C, which is written as 366 in register 12.
                var face = new NORVAVANFaceDrawInfo(7, new RectangleF(0.1f, 0.1f, 0.3f, 0.3f), new Rectangle(10, 10, 100, 100), 309.75f, 309.75f, true, false, true);
                task.RefreshFaceDetectData(new List<NORVAVANFaceDrawInfo> { face });
                task.RefreshStaticsData(5, 2);
                // The counts take two registers each, high word first; the face count, ID, temperature and type one each.
                var expected = new ushort[] { 0, 5, 0, 0, 0, 2, 0, 0, 1, 0, 7, 0, 366, 0, 0 };
                // Polled until the whole map matches, as the task may publish the values after
                // these calls return.
                WaitFor(() => ReadRegisters(15504, 0, 15).SequenceEqual(expected));
            }
            finally
            {
                task.StopTask();
            }
        }

        [Fact]
        public void AQrCodeInTheDcFramesIsAnnouncedAndItsNoticeClosesWhenItLeaves()
        {
            SetAppSetting("EnableQRCode", "1");
            try
            {
                // The 600x600 code drawn at 660,240 sits with its centre at 960,540, the middle of
                // the 1920x1080 frame.
                string folder = UseFrames("qr");
                var writer = new ZXing.BarcodeWriter { Format = ZXing.BarcodeFormat.QR_CODE, Options = { Width = 600, Height = 600 } };
                using (Bitmap code = writer.Write("visitor 42"))
                using (var frame = new Bitmap(1920, 1080))
                using (Graphics g = Graphics.FromImage(frame))
                {
                    g.Clear(Color.White);
                    g.DrawImage(code, 660, 240);
                    frame.Save(Path.Combine(folder, "dc", "1.png"));
                }
                var form = OpenMainForm();
                Answer(() => Call(form, "tsbIPCamera_Click", null, EventArgs.Empty));
                Func<bool> announced = () => Application.OpenForms.OfType<NORVAVANMessageBox>().Any(m => Texts(m).Contains("QR-Code scanned"));
                WaitFor(announced);

                // Frame 2 holds neither face nor code, and deleting frame 1 leaves it the only
                // frame, so the notice must close.
                WriteDc(folder, "2", Rectangle.Empty);
                File.Delete(Path.Combine(folder, "dc", "1.png"));
                WaitFor(() => !announced());
            }
            finally
            {
                // Resetting the config file keeps QR scanning off for the other tests.
                SetAppSetting("EnableQRCode", "0");
            }
        }
    }
}
