/*
 * Checks the main window's start: its toolbar lists and layout, that the program's start refuses
 * activation and returns the activation window, and that values changed in one main window are
 * written on closing and restored by the next. The main window is opened directly through
 * OpenMainForm, since the program's own start stops at the activation window. WindowTest deletes
 * the written preference templates after each test, so none carries over.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using NORVAVAN.IRVision;
using Xunit;
using static NORVAVAN.WLIR_IR.Tests.TestHost;

namespace NORVAVAN.WLIR_IR.Tests
{
    public class StartTests : WindowTest
    {
        [Fact]
        public void MainWindowOpensLaidOutBehindTheLicenceCheck()
        {
            var form = OpenMainForm();
            Ui(() =>
            {
                var palettes = Get<ToolStripDropDownButton>(form, "tsddbPalette").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToList();
                Assert.Contains("Rain", palettes);
                var matches = Get<ToolStripSplitButton>(form, "tssbSelectedMatch").DropDownItems.Cast<ToolStripMenuItem>().ToList();
                // The first three match entries are the distances in this order.
                Assert.Equal(new[] { "2M", "2.5M", "3M" }, matches.Select(i => i.Text).Take(3));
                // Exactly one entry is checked, and it is the current global match.
                Assert.Equal(NORVAVANGlobal.Match.Name, matches.Single(i => i.Checked).Text);
                var view = Get<Panel>(form, "pView");
                // The view panel must be large, below the toolbar and left of the right-hand
                // panel.
                Assert.True(view.Width > 500 && view.Height > 300);
                Assert.True(Get<ToolStrip>(form, "tsMain").Bottom <= view.Top);
                Assert.True(Get<Panel>(form, "pRight").Left >= view.Right);
                Assert.False(Get<Panel>(form, "pSampleComplete").Visible);
                // Before connecting, the IR button offers to connect.
                Assert.Equal("Connect IR", Get<ToolStripButton>(form, "tsbIRCamera").Text);
                // A press on the title panel starts a drag on Windows; here it must not throw.
                Call(form, "pTop_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            });
            Close(form);
        }

        [Fact]
        public void StartRefusesActivationAndOpensTheActivationWindow()
        {
            // Without an activation the start form is an ActiveForm; it is disposed without being
            // shown.
            Form start = Ui(() => Program.CreateStartForm());
            Assert.IsType<ActiveForm>(start);
            Ui(() => start.Dispose());
        }

        [Fact]
        public void ClosingWritesTheTemplatesThatTheNextStartRestores()
        {
            Scene("templates", 300f);
            var form = OpenMainForm();
            // The IR camera must be connected before its emissivity, distance and offset can be
            // set.
            Answer(() => Call(form, "tsbIRCamera_Click", null, EventArgs.Empty));
            Ui(() =>
            {
                Get<NumericUpDown>(form, "nudAlarmTemperature").Value = 37.3m;
                Call(form, "SetAccumulateNum", "12");
                Call(form, "SetAlarmNum", "3");
                var camera = Get<OWBIRCameraAdapter>(form, "IRCamera");
                camera.Emissivity = 0.95f;
                camera.Distance = 2.5f;
                camera.OffsetTemperature = 0.4f;
            });
            // Closing writes the templates that the next OpenMainForm reads back.
            Close(form);

            form = OpenMainForm();
            Ui(() =>
            {
                Assert.Equal(37.3m, Get<NumericUpDown>(form, "nudAlarmTemperature").Value);
                Assert.Equal("12", Get<Label>(form, "lblAccumulateNum").Text);
                Assert.Equal(3, Get<NORVAVANFaceMarkerCollection>(form, "FaceMarkerCollection").ReminderCount);
            });
            // The camera values are checked only after reconnecting, since they belong to the
            // connected camera adapter.
            Answer(() => Call(form, "tsbIRCamera_Click", null, EventArgs.Empty));
            Ui(() =>
            {
                var camera = Get<OWBIRCameraAdapter>(form, "IRCamera");
                Assert.Equal(0.95f, camera.Emissivity);
                Assert.Equal(2.5f, camera.Distance);
                Assert.Equal(0.4f, camera.OffsetTemperature);
            });
            Close(form);
        }
    }
}
