/*
 * Runs the screening pipeline against prepared camera frames. Each test writes a scene or frame
 * folder, opens the main form at an alarm threshold and connects the cameras. It then waits for
 * the form's face list, panels, popups, saved files, database rows, mail or speech output to
 * reflect the frames. Frames are changed while running by writing the next numbered file and
 * deleting the previous one. Temperatures are in kelvin; the 37.5 °C threshold used throughout is
 * 310.65 K.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORVAVAN.IRVision;
using NORVAVAN.Windows.Controls;
using NORVAVAN.Windows.Forms;
using Xunit;
using static NORVAVAN.WLIR_IR.Tests.TestHost;

namespace NORVAVAN.WLIR_IR.Tests
{
    public class ScreeningTests : WindowTest
    {
        /// <summary>
        /// The form's own list of drawn faces; callers read it on the UI thread through Ui or
        /// WaitFor.
        /// </summary>
        private static List<NORVAVANFaceDrawInfo> Faces(NORVAVANMainForm form)
        {
            return Get<List<NORVAVANFaceDrawInfo>>(form, "FaceDrawInfoList");
        }

        /// <summary>
        /// Opens the main form and sets its alarm threshold in °C before any camera is connected.
        /// </summary>
        private static NORVAVANMainForm OpenAt(decimal threshold)
        {
            var form = OpenMainForm();
            Ui(() => Get<NumericUpDown>(form, "nudAlarmTemperature").Value = threshold);
            return form;
        }

        /// <summary>
        /// Folder for today's snapshots under the admin's save path. The invariant culture keeps
        /// the date in the form yyyy-MM-dd whatever the machine's culture is.
        /// </summary>
        private static string Today(string folder)
        {
            return Path.Combine(NORVAVANGlobal.Admin.SavePath, folder, DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
        }

        [Fact]
        public void ThresholdModeBoxesTheFaceInScopeWithItsTemperature()
        {
            string folder = Scene("screening", 309.72f);
            // Frame 1 is written with the standard face and only used as the base image for frame
            // 2.
            WriteDc(folder, "1", Face);
            using (var bitmap = new Bitmap(Path.Combine(folder, "dc", "1.png")))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // A second face left of the match's part of the frame.
                g.FillEllipse(new SolidBrush(Color.FromArgb(224, 172, 140)), new Rectangle(100, 400, 200, 250));
                // Frame 2 holds both faces. Only the face inside the match's area should be
                // screened, which is why exactly one face is expected below.
                bitmap.Save(Path.Combine(folder, "dc", "2.png"));
            }
            // Deleting frame 1 leaves frame 2 as the frame being read.
            File.Delete(Path.Combine(folder, "dc", "1.png"));
            var form = OpenAt(37.5m);
            Connect(form);

            WaitFor(() => Faces(form).Any(f => f.Temperature > 0));
            var face = Ui(() => Faces(form).Single());
            // The scene's 309.72 K shows as 309.7 K.
            Assert.Equal(309.7f, face.Temperature, 2);
            // 309.72 K is 36.57 °C, below the 37.5 °C threshold, so the face must not be an alarm.
            Assert.False(face.IsReminder);
            Assert.True(face.IsInIRRect);
            // The text shown with the box uses the Celsius sign, the unit the tests run with.
            Assert.EndsWith("℃", Ui(() => face.ToString()));

            // Either camera disconnected from the toolbar leaves no face box or temperature on
            // the other view, also after a detection pass that was under way; reconnected, the
            // face is screened again.
            foreach (string button in new[] { "tsbIRCamera_Click", "tsbIPCamera_Click" })
            {
                // The first call turns the camera off and the second turns it back on. The 1.5 s
                // pause lets a detection pass that was already running finish before the list is
                // checked.
                Answer(() => Call(form, button, null, EventArgs.Empty));
                System.Threading.Thread.Sleep(1500);
                Assert.Empty(Ui(() => Faces(form).ToList()));
                Answer(() => Call(form, button, null, EventArgs.Empty));
                WaitFor(() => Faces(form).Any(f => f.Temperature > 0));
            }
            Close(form);
        }

        [Fact]
        public void ReadingsHoldWithinTheHysteresisAndAlarmOnlyInsideTheValidWindow()
        {
            string folder = Scene("hysteresis", 309.72f);
            // The scene starts at 309.72 K, which shows as 309.7 K.
            var form = OpenAt(37.5m);
            Connect(form);
            WaitFor(() => Faces(form).Any(f => Math.Abs(f.Temperature - 309.7f) < 0.01f));

            // 309.82 K is only 0.1 K above the reading shown, so the displayed 309.7 K is expected
            // to stay.
            WriteIr(folder, "2", FacePatch, 309.82f);
            File.Delete(Path.Combine(folder, "ir", "1.raw"));
            System.Threading.Thread.Sleep(1500);
            Assert.All(Ui(() => Faces(form)), f => Assert.Equal(309.7f, f.Temperature, 2));

            // 318.52 K (45.37 °C) is far above the threshold. The reading must still update, but
            // the face must not be marked as an alarm, per the valid window in the test name.
            WriteIr(folder, "3", FacePatch, 318.52f);
            File.Delete(Path.Combine(folder, "ir", "2.raw"));
            WaitFor(() => Faces(form).Any(f => Math.Abs(f.Temperature - 318.5f) < 0.01f));
            Assert.False(Ui(() => Faces(form).Single().IsReminder));
            Close(form);
        }

        [Fact]
        public void AlarmSavesTheSnapshotShowsAndRecordsItAndMails()
        {
            using (var smtp = new SmtpSink())
            {
                // Mail is pointed at the local SmtpSink, and the settings are saved so the sending
                // code reads them back from the record.
                NORVAVANGlobal.Mail.SendMail = "wlir@example.test";
                NORVAVANGlobal.Mail.ReceiverMails = "guard@example.test";
                NORVAVANGlobal.Mail.SendSMTP = "127.0.0.1";
                NORVAVANGlobal.Mail.SendPort = smtp.Port.ToString();
                NORVAVANGlobal.Mail.UpdateObject();
                // 311.42 K is 38.27 °C, above the 37.5 °C threshold.
                string folder = Scene("alarm", 311.42f);
                var form = OpenAt(37.5m);
                Connect(form);

                WaitFor(() => Directory.Exists(Today("Reminder")) && Directory.GetFiles(Today("Reminder"), "ALARM_DC_*.JPG").Any());
                // The lexically last matching file name in today's Reminder folder is taken as
                // this alarm's snapshot; its path must be the one recorded in the database.
                string snapshot = Directory.GetFiles(Today("Reminder"), "ALARM_DC_*.JPG").Last();
                WaitFor(() => Get<FlowLayoutPanel>(form, "flpReminder").Controls.OfType<NORVAVANReminderItem>().Any());
                var face = Ui(() => Faces(form).Single());
                Assert.True(face.IsReminder);
                // The alarm popup carries the face ID in AlarmName, which ties it to this face.
                WaitFor(() => Application.OpenForms.OfType<DialogControlEx>().Any(d => d.AlarmName == face.FaceID));
                using (var command = NORVAVANGlobal.Connection.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(*) FROM RP_FaceDetect WHERE IsReminder = 1 AND FaceID = " + face.FaceID + " AND FilePath = '" + snapshot + "'";
                    Assert.Equal(1L, command.ExecuteScalar());
                }
                string mail = smtp.WaitForMessage().ToLowerInvariant();
                Assert.Contains("guard@example.test", mail);
                // The message must name the receiver and carry an inline part with the content ID
                // pic.
                Assert.Contains("content-id: <pic>", mail);

                // The face leaves: its popup closes.
                WriteDc(folder, "2", Rectangle.Empty);
                File.Delete(Path.Combine(folder, "dc", "1.png"));
                WaitFor(() => !Application.OpenForms.OfType<DialogControlEx>().Any());
                // Sending is switched off again by clearing the sender, so later tests send no
                // mail.
                NORVAVANGlobal.Mail.SendMail = string.Empty;
                NORVAVANGlobal.Mail.UpdateObject();
                Close(form);
            }
        }

        [Fact]
        public void VoiceAlarmSpeaksTheVoiceTextThroughEspeak()
        {
            // An espeak-ng of the test's own, first on the path, keeps what it is asked to say.
            string bin = Directory.CreateDirectory(Path.Combine(Root, "bin")).FullName;
            string spoken = Path.Combine(Root, "spoken.txt");
            // The script exits at once when asked with --voices and otherwise appends its standard
            // input to spoken.txt. The spoken text therefore arrives on standard input.
            File.WriteAllText(Path.Combine(bin, "espeak-ng"), "#!/bin/sh\n[ \"$1\" = --voices ] && exit 0\ncat >> " + spoken + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "espeak-ng")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Putting the folder first on PATH makes this espeak-ng the one found; PATH and the
            // voice settings are restored in finally.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            NORVAVANGlobal.Admin.VoiceAlarmEnabled = true;
            NORVAVANGlobal.Admin.VoiceText = "fever at the door";
            try
            {
                Scene("voice", 311.42f);
                var form = OpenAt(37.5m);
                Connect(form);
                WaitFor(() => File.Exists(spoken) && File.ReadAllText(spoken).Contains("fever at the door"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                NORVAVANGlobal.Admin.VoiceAlarmEnabled = false;
                NORVAVANGlobal.Admin.VoiceText = string.Empty;
            }
        }

        [Fact]
        public void EachNewFaceIsPreviewedAndCountedUntilReset()
        {
            string folder = Scene("preview", 309.72f);
            var form = OpenAt(37.5m);
            // The accumulated count is read before connecting, because the count does not
            // necessarily start at zero.
            int before = Ui(() => Get<NORVAVANFaceMarkerCollection>(form, "FaceMarkerCollection").AccCount);
            Connect(form);

            WaitFor(() => Get<FlowLayoutPanel>(form, "flpPreview").Controls.OfType<NORVAVANPreviewItem>().Any());
            WaitFor(() => Get<Label>(form, "lblAccumulateNum").Text == (before + 1).ToString());
            // A new face also saves a snapshot under today's Preview folder.
            Assert.NotEmpty(Directory.GetFiles(Today("Preview"), "ALARM_DC_*.JPG"));

            WriteDc(folder, "2", Rectangle.Empty);
            File.Delete(Path.Combine(folder, "dc", "1.png"));
            // The face must be gone before the count is reset.
            WaitFor(() => !Faces(form).Any());
            // Cancelling the reset confirmation must leave the count unchanged.
            Answer(() => Call(form, "pbResetCount_Click", null, EventArgs.Empty), f => f.DialogResult = DialogResult.Cancel);
            Assert.Equal((before + 1).ToString(), Ui(() => Get<Label>(form, "lblAccumulateNum").Text));
            Answer(() => Call(form, "pbResetCount_Click", null, EventArgs.Empty));
            // Confirming the reset clears both the accumulated and the alarm counts.
            WaitFor(() => Get<Label>(form, "lblAccumulateNum").Text == "0" && Get<Label>(form, "lblAlarmNum").Text == "0");
            Close(form);
        }

        [Fact]
        public void AiModeSamplesLeavingFacesThenCorrectsTheReadings()
        {
            // Frame 1 shows the face, frame 2 shows none, and the IR frame reads 306.92 K (33.77
            // °C), so the face appears and then leaves.
            string folder = UseFrames("ai");
            WriteDc(folder, "1", Face);
            WriteDc(folder, "2", Rectangle.Empty);
            WriteIr(folder, "1", FacePatch, 306.92f);
            NORVAVANGlobal.Admin.AlarmMode = AlarmMode.AI;
            try
            {
                var form = OpenAt(37.5m);
                string[] questions = null;
                // Connecting the IR camera and then the IP camera in AI mode has to ask about
                // stable sampling, and the form then starts sampling.
                Answer(() => Call(form, "tsbIRCamera_Click", null, EventArgs.Empty));
                questions = Answer(() => Call(form, "tsbIPCamera_Click", null, EventArgs.Empty));
                Assert.Contains(questions, q => q.Contains(Properties.Resources.StableSampleText));
                Assert.True(Ui(() => form.IsSample));

                // Sampling can take long, so the wait allows up to 40 s for the completion panel.
                WaitFor(() => Get<Panel>(form, "pSampleComplete").Visible, 40000);
                Assert.False(Ui(() => form.IsSample));
                float[] offsets = Get<float[]>(form, "OffsetArray");
                // One bucket of samples: the measured range falls back to the target range, widened by 0.5 K on top.
                Assert.Equal(309.15f, offsets[2], 2);
                Assert.Equal(310.95f, offsets[3], 2);
                // Once the mapping is built, the 306.92 K reading is expected to be corrected to
                // about 307.53 K.
                WaitFor(() => Faces(form).Any(f => Math.Abs(f.CorrectedTemperature - 307.53f) < 0.02f));
                Close(form);
            }
            finally
            {
                NORVAVANGlobal.Admin.AlarmMode = AlarmMode.Threshold;
            }
        }

        [Fact]
        public void AiModeWithoutSamplesReportsTheRawReading()
        {
            Scene("ai-raw", 306.92f);
            NORVAVANGlobal.Admin.AlarmMode = AlarmMode.AI;
            try
            {
                var form = OpenAt(37.5m);
                Answer(() => Call(form, "tsbIRCamera_Click", null, EventArgs.Empty));
                // Cancel keeps the calibration, which is none yet: no measured range to map from.
                Answer(() => Call(form, "tsbIPCamera_Click", null, EventArgs.Empty),
                    dialog => dialog.DialogResult = dialog is NORVAVANReSampleForm ? DialogResult.Cancel : DialogResult.OK);
                Assert.False(Ui(() => form.IsSample));
                WaitFor(() => Faces(form).Any(f => Math.Abs(f.Temperature - 306.9f) < 0.01f));
                // With no measured range, the corrected temperature must equal the raw temperature
                // for each face.
                Assert.All(Ui(() => Faces(form)), f => Assert.Equal(f.Temperature, f.CorrectedTemperature));
            }
            finally
            {
                NORVAVANGlobal.Admin.AlarmMode = AlarmMode.Threshold;
            }
        }

        [Fact]
        public void AiMappingRangesFollowTheSamples()
        {
            // Each case writes a sample map directly and builds the AI parameters, without any
            // camera. Map keys are tenths of a kelvin: 3086 is 308.6 K.
            var form = OpenAt(37.5m);
            var cases = new[]
            {
                // counts 6, 3, 1: the buckets up to 80 % are kept; 308.6..309.0 is narrower than 1.3 K and is widened.
                Tuple.Create(new Dictionary<int, int> { { 3086, 6 }, { 3090, 3 }, { 3200, 1 } }, 307.95f, 310.15f),
                // wide enough: used as it is.
                Tuple.Create(new Dictionary<int, int> { { 3050, 5 }, { 3080, 5 } }, 305.0f, 308.5f),
                // only the minimum inside 26..45 °C: 1.3 K upward from it.
                Tuple.Create(new Dictionary<int, int> { { 3000, 5 }, { 3190, 5 } }, 300.0f, 301.8f),
            };
            // In case 1 the kept range is 308.6 to 309.0, only 0.4 K wide. Each end moves out by
            // 0.65 K to span 1.3 K (307.95 to 309.65), and 0.5 K on top gives 310.15. In case 3,
            // 3190 is 319.0 K (45.85 °C), out of range, so 300.0 + 1.3 + 0.5 = 301.8.
            foreach (var c in cases)
            {
                Ui(() =>
                {
                    form.IsSample = true;
                    form.CurrentSampleMap = c.Item1;
                    Call(form, "BuildAIAlarmParam");
                });
                float[] offsets = Get<float[]>(form, "OffsetArray");
                Assert.Equal(c.Item2, offsets[2], 2);
                Assert.Equal(c.Item3, offsets[3], 2);
                // Building the parameters ends sampling. The counts in each case add up to 10, the
                // value SampleCount is checked against.
                Assert.False(form.IsSample);
                Assert.Equal(10, form.SampleCount);
            }
            Close(form);
        }

        [Fact]
        public void BlackbodyPatchShiftsTheOffsetAndTooSmallAPatchIsNotFound()
        {
            NORVAVANGlobal.Admin.BlackCaliEnabled = true;
            // The blackbody is set to 35 °C, which is 308.15 K.
            NORVAVANGlobal.Admin.BlackTemperature = 35f;
            try
            {
                // The patch shows up only after the first pass has read a frame without it.
                string folder = UseFrames("blackbody");
                // Frame 1 has no patch and is read by the first pass.
                WriteIr(folder, "1", Rectangle.Empty, 308.65f);
                var form = OpenMainForm();
                Answer(() => Call(form, "tsbIRCamera_Click", null, EventArgs.Empty));
                System.Threading.Thread.Sleep(2000);
                // A 20 × 20 patch reads 308.65 K, 0.5 K above the blackbody's 308.15 K.
                WriteIr(folder, "2", new Rectangle(20, 20, 20, 20), 308.65f);
                File.Delete(Path.Combine(folder, "ir", "1.raw"));
                var camera = Ui(() => Get<OWBIRCameraAdapter>(form, "IRCamera"));
                // Raw values run 100 per kelvin (30865 is 308.65 K), so 0.5 K is an offset of -50.
                WaitFor(() => camera.OffsetADValue == -50);
                // With the offset applied, the patch's raw value 30865 must read the blackbody's
                // 308.15 K.
                Assert.Equal(308.15f, camera.ADToTemperature(30865), 2);
                Close(form);

                folder = UseFrames("small-blackbody");
                // A 5 × 5 patch is too small to be taken as the blackbody.
                WriteIr(folder, "1", new Rectangle(20, 20, 5, 5), 308.65f);
                form = OpenMainForm();
                Answer(() => Call(form, "tsbIRCamera_Click", null, EventArgs.Empty));
                // The warning that no blackbody was found shows in a corner notice, and the offset
                // stays at 0.
                WaitFor(() => Application.OpenForms.OfType<NORVAVANPopupMessageBox>().Any(p => Texts(p).Contains(Properties.Resources.Warn_BlackNotFound)));
                Assert.Equal(0, Ui(() => Get<OWBIRCameraAdapter>(form, "IRCamera").OffsetADValue));
                Close(form);
            }
            finally
            {
                // Blackbody calibration is switched off again for the tests that follow.
                NORVAVANGlobal.Admin.BlackCaliEnabled = false;
            }
        }
    }
}
