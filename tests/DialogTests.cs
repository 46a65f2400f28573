/*
 * Drives the main form's dialogs and thumbnail panels through private members reached by name on
 * the UI thread. Each test then checks what the form shows and what ends up in the database, the
 * app settings or the IR camera adapter. Tests that change shared global state put it back in
 * finally blocks so that later tests start from the defaults: the admin record, the temperature
 * unit, the selected match and the app settings.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORVAVAN.IRVision;
using NORVAVAN.WLIR_IR.Database;
using Xunit;
using static NORVAVAN.WLIR_IR.Tests.TestHost;

namespace NORVAVAN.WLIR_IR.Tests
{
    public class DialogTests : WindowTest
    {
        /// <summary>
        /// Builds a scene at 300 K, turns the IR camera on from the toolbar and returns the form's
        /// IR camera adapter so tests can read its scale and conversion state.
        /// </summary>
        private static NORVAVANMainForm OpenWithIRCamera(out OWBIRCameraAdapter camera)
        {
            Scene("dialogs", 300f);
            var form = OpenMainForm();
            Answer(() => Call(form, "tsbIRCamera_Click", null, EventArgs.Empty));
            camera = Ui(() => Get<OWBIRCameraAdapter>(form, "IRCamera"));
            return form;
        }

        [Fact]
        public void FixedScalePopupSetsTheRangeTheIRViewIsColouredIn()
        {
            var form = OpenWithIRCamera(out OWBIRCameraAdapter camera);
            Ui(() => Call(form, "tsbScaleMode_Click", null, EventArgs.Empty));
            var popup = Ui(() => Application.OpenForms.OfType<NORVAVANHighLowForm>().Single());
            Ui(() =>
            {
                Find<NumericUpDown>(popup, "nudHigh").Value = 40m;
                Find<NumericUpDown>(popup, "nudLow").Value = 30m;
            });
            // The camera's scale is read only after a 600 ms pause following the value changes.
            System.Threading.Thread.Sleep(600);
            Assert.Equal(ScaleMode.FixedScale, camera.ScaleMode);
            // 40 °C and 30 °C are expected in kelvin: 40 + 273.15 = 313.15 and 30 + 273.15 =
            // 303.15.
            Assert.Equal(313.15f, camera.ScaleMax, 2);
            Assert.Equal(303.15f, camera.ScaleMin, 2);
        }

        [Fact]
        public void ParameterPopupChangesTheNextReading()
        {
            var form = OpenWithIRCamera(out OWBIRCameraAdapter camera);
            Ui(() => Call(form, "tsbParam_Click", null, EventArgs.Empty));
            var popup = Ui(() => Application.OpenForms.OfType<NORVAVANParamForm>().Single());
            Ui(() => Find<NumericUpDown>(popup, "nudOffset").Value = 1.5m);
            // A raw value of 30000 is expected to read 300.0 K before the offset, so a 1.5 offset
            // gives 301.5 K.
            Assert.Equal(301.5f, camera.ADToTemperature(30000), 2);
        }

        [Fact]
        public void ThumbnailsShowNewestFirstUpToWhatThePanelsHoldAndClear()
        {
            var form = OpenMainForm();
            Ui(() =>
            {
                // Twelve of each are added, more than the panels hold, so the oldest ones have to
                // be dropped.
                for (int index = 1; index <= 12; index++)
                {
                    Call(form, "AddPreview", new PreviewFaceInfo(new Bitmap(10, 10), "P" + index, string.Empty));
                    Call(form, "AddReminder", new ReminderFaceInfo(new Bitmap(10, 10), "R" + index, "12-14 08:00:00", string.Empty));
                }
                var previews = Get<FlowLayoutPanel>(form, "flpPreview").Controls.Cast<Control>().ToList();
                var reminders = Get<FlowLayoutPanel>(form, "flpReminder").Controls.Cast<Control>().ToList();
                Assert.Equal(Get<int>(form, "_PreviewItemMaxCount"), previews.Count);
                Assert.Equal(Get<int>(form, "_ReminderItemMaxCount"), reminders.Count);
                // Newest first: the last added item, number 12, is at index 0.
                Assert.Equal("P12", Find<Label>(previews[0], "lblTitle").Text);
                Assert.Equal("R12", Find<Label>(reminders[0], "lblTitle").Text);
                // If the panel holds 5 items, they are R12 down to R8, and 13 - 5 = 8 names the
                // last one.
                Assert.Equal("R" + (13 - reminders.Count), Find<Label>(reminders.Last(), "lblTitle").Text);

                // The clear menu handlers must leave both panels empty.
                Call(form, "tsmiRemovePreview_Click", null, EventArgs.Empty);
                Call(form, "tsmiRemoveReminder_Click", null, EventArgs.Empty);
                Assert.Empty(Get<FlowLayoutPanel>(form, "flpPreview").Controls);
                Assert.Empty(Get<FlowLayoutPanel>(form, "flpReminder").Controls);
            });
        }

        [Fact]
        public void FullScreenTakesTheViewAndGivesItBack()
        {
            var form = OpenMainForm();
            var view = Ui(() => Get<Panel>(form, "pView"));
            // The check runs inside the full-screen dialog's callback while the view panel is
            // reparented into it. Pressing Escape through the form's key handler has to give the
            // panel back to the main form.
            Answer(() => Call(form, "tsmiIRFullScreen_Click", null, EventArgs.Empty), dialog =>
            {
                Assert.IsType<NORVAVANFullScreenForm>(dialog);
                Assert.Same(dialog, view.Parent);
                Assert.Equal(dialog.ClientSize, view.Size);
                Call(form, "IRFullScreenForm_KeyDown", dialog, new KeyEventArgs(Keys.Escape));
            });
            Assert.Same(form, Ui(() => view.Parent));
        }

        [Fact]
        public void SettingsChangeTheAlarmModeAndTheUnitAndAreStored()
        {
            var form = OpenMainForm();
            // A threshold of 38.0 °C is set first, so the unit change can be checked by the
            // converted value.
            Ui(() => Get<NumericUpDown>(form, "nudAlarmTemperature").Value = 38.0m);
            try
            {
                Answer(() => Call(form, "tsbSystemConfig_Click", null, EventArgs.Empty), dialog =>
                {
                    if (dialog is NORVAVANSystemConfigForm)
                    {
                        // The combo boxes are indexed by the enum values, so an enum cast picks
                        // the item.
                        Find<ComboBox>(dialog, "cbAlarmMode").SelectedIndex = (int)AlarmMode.AI;
                        Find<ComboBox>(dialog, "cbTemperatureUnit").SelectedIndex = (int)TemperatureUnit.F;
                        Find<Button>(dialog, "btnOK").PerformClick();
                    }
                });
                Ui(() =>
                {
                    Assert.Equal(TemperatureUnit.F, NORVAVANTemperature.Unit);
                    // 38.0 °C in Fahrenheit is 38 × 9 / 5 + 32 = 100.4.
                    Assert.Equal(100.4m, Get<NumericUpDown>(form, "nudAlarmTemperature").Value);
                    Assert.Equal("℉", Get<Label>(form, "lblAlarmTemperatureUnit").Text);
                    Assert.Equal(Properties.Resources.Alarm_AI_Text, Get<Label>(form, "lblAlarm_Threshold").Text);
                });
                // A fresh admin object read by key shows the settings were written to the
                // database, not only kept in memory.
                var stored = new NORVAVANAdminObject(NORVAVANGlobal.Connection);
                Assert.True(stored.GetObjectByKey());
                Assert.Equal(AlarmMode.AI, stored.AlarmMode);
                Assert.Equal(TemperatureUnit.F, stored.TemperatureUnit);
            }
            finally
            {
                // Threshold mode and Celsius are restored in the stored record and in
                // NORVAVANTemperature, since both are shared with later tests.
                NORVAVANGlobal.Admin.AlarmMode = AlarmMode.Threshold;
                NORVAVANGlobal.Admin.TemperatureUnit = TemperatureUnit.C;
                NORVAVANGlobal.Admin.UpdateObject();
                NORVAVANTemperature.Unit = TemperatureUnit.C;
            }
        }

        [Fact]
        public void SettingsWriteTheViewDirectionAndTheLanguageToTheConfigAndAskForARestart()
        {
            var form = OpenMainForm();
            // Answers the config dialog with the given combo indexes and OK. Any other dialog that
            // appears, such as a confirmation, is answered with OK. The helper returns the texts
            // Answer collected.
            Func<int, int, string[]> set = (language, viewDirect) => Answer(() => Call(form, "tsbSystemConfig_Click", null, EventArgs.Empty), dialog =>
            {
                if (dialog is NORVAVANSystemConfigForm)
                {
                    Find<ComboBox>(dialog, "cbLanguage").SelectedIndex = language;
                    Find<ComboBox>(dialog, "cbViewDirect").SelectedIndex = viewDirect;
                    Find<Button>(dialog, "btnOK").PerformClick();
                }
                else
                {
                    // Dialogs other than the config form are accepted so the handler can run to
                    // its end.
                    dialog.DialogResult = DialogResult.OK;
                }
            });
            try
            {
                set(0, 1);
                // View direction index 1 alone lays the form out as IR_DC_V without a restart.
                Assert.Equal(MainViewType.IR_DC_V, Ui(() => Get<MainViewType>(form, "ViewType")));
                // Both change at once: the window closes for the restart and lays nothing out any more.
                string[] texts = set(1, 0);
                Assert.Contains(texts, t => t.Contains(Properties.Resources.RestartAfterLanguageChanged));
                Assert.True(Ui(() => form.IsDisposed));
                // Language index 1 is stored as zh-CN in the app settings.
                Assert.Equal("zh-CN", System.Configuration.ConfigurationManager.AppSettings["Language"]);
                // Rewriting the configuration file has to keep the dllmap entry for user32.dll.
                Assert.Contains("<dllmap dll=\"user32.dll\"", System.IO.File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile));
            }
            finally
            {
                // The app settings are written back to English and horizontal for the tests that
                // follow.
                SetAppSetting("Language", "en-US");
                SetAppSetting("ViewDirect", "Horizontal");
            }
        }

        [Fact]
        public void MatchDialogSavesANewMatchAndSelectsIt()
        {
            var form = OpenMainForm();
            // The selected match is global state, so the test saves it and restores it in finally.
            var original = NORVAVANGlobal.Match;
            try
            {
                Answer(() => Call(form, "tsbMatch_Click", null, EventArgs.Empty), dialog =>
                {
                    if (dialog is NORVAVANMatchForm)
                    {
                        Find<TextBox>(dialog, "tbMatchName").Text = "gate";
                        Find<NumericUpDown>(dialog, "nudWidth").Value = 50m;
                        Find<NumericUpDown>(dialog, "nudHeight").Value = 40m;
                        Find<NumericUpDown>(dialog, "nudX").Value = 25m;
                        Find<NumericUpDown>(dialog, "nudY").Value = 30m;
                        Find<Button>(dialog, "btnSave").PerformClick();
                    }
                });
                Assert.Equal("gate", NORVAVANGlobal.Match.Name);
                var stored = new NORVAVANMatchObject(NORVAVANGlobal.Connection) { ID = NORVAVANGlobal.Match.ID };
                Assert.True(stored.GetObjectByKey());
                // The dialog values 25, 30, 50 and 40 are stored as fractions: 25 / 100 = 0.25,
                // and so on for Y, width and height.
                Assert.Equal(new[] { 0.25f, 0.3f, 0.5f, 0.4f }, new[] { stored.PInPX, stored.PInPY, stored.PInPWidth, stored.PInPHeight });
                // The new match has to be the one checked item in the toolbar's match drop-down.
                var item = Ui(() => Get<ToolStripSplitButton>(form, "tssbSelectedMatch").DropDownItems.Cast<ToolStripMenuItem>().Single(i => i.Checked));
                Assert.Equal("gate", item.Text);
            }
            finally
            {
                NORVAVANGlobal.Match = original;
            }
        }

        [Fact]
        public void SearchListsTheRecordsOfAlarmsInTheTimeRange()
        {
            // 311.2 K (38.05 °C) is above the 310.65 K alarm temperature and flagged as an alarm;
            // 309.2 K (36.05 °C) is below it and not flagged.
            NORVAVANGlobal.FaceDetectToDB(9101, 311.2f, 311.2f, 310.65f, true, DateTime.Now, "alarm.jpg");
            NORVAVANGlobal.FaceDetectToDB(9102, 309.2f, 309.2f, 310.65f, false, DateTime.Now, "normal.jpg");
            var form = Ui(() => { var f = new NORVAVANSearchForm(); f.Show(); return f; });
            Ui(() =>
            {
                // With the alarm-only filter on, the search must list 9101 with its file path and
                // leave 9102 out.
                Find<CheckBox>(form, "chkAlarmOnly").Checked = true;
                Find<Button>(form, "btnSearch").PerformClick();
                var rows = Find<DataGridView>(form, "dgvResult").Rows.Cast<DataGridViewRow>().ToList();
                Assert.Contains(rows, r => r.Cells["colFaceID"].Value.ToString() == "9101" && r.Cells["colFilePath"].Value.ToString() == "alarm.jpg");
                Assert.DoesNotContain(rows, r => r.Cells["colFaceID"].Value.ToString() == "9102");
            });
        }
    }
}
