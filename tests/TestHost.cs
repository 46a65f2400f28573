using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Configuration;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NORVAVAN.WLIR_IR.Tests
{
    /// <summary>
    /// Runs the program's windows on one UI thread, behind the licence check as the program's own start does before it,
    /// with the application data and the stand-in cameras' frames in a folder of the test run.
    /// </summary>
    public static class TestHost
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "wlir-tests-" + Guid.NewGuid().ToString("N"));
        private static readonly Control Invoker;

        static TestHost()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("WLIR_WARMUP_SECONDS", "0");
            UseFrames("default");
            var ready = new ManualResetEvent(false);
            Control invoker = null;
            var thread = new Thread(() =>
            {
                Application.ThreadException += (sender, e) => File.AppendAllText(Path.Combine(Root, "ui-errors.txt"), e.Exception + "\n");
                invoker = new Control();
                invoker.CreateControl();
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                Program.Initialize();
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            Invoker = invoker;
        }

        /// <summary>Points the stand-in cameras at a frames folder of this run and returns it.</summary>
        public static string UseFrames(string name)
        {
            string folder = Path.Combine(Root, "frames", name);
            Directory.CreateDirectory(Path.Combine(folder, "ir"));
            Directory.CreateDirectory(Path.Combine(folder, "dc"));
            Environment.SetEnvironmentVariable("WLIR_FRAMES", folder);
            return folder;
        }

        /// <summary>An IR frame: the background at 295.15 K and a rectangle of IR pixels at the given kelvin.</summary>
        public static void WriteIr(string folder, string name, Rectangle patch, float kelvin)
        {
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, "ir", name + ".raw"))))
            {
                for (int y = 0; y < 288; y++)
                {
                    for (int x = 0; x < 384; x++)
                    {
                        writer.Write((ushort)Math.Round((patch.Contains(x, y) ? kelvin : 295.15f) * 100));
                    }
                }
            }
        }

        /// <summary>A 1920x1080 DC frame with a skin-coloured face in the given rectangle (none when empty).</summary>
        public static void WriteDc(string folder, string name, Rectangle face)
        {
            using (var bitmap = new Bitmap(1920, 1080))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.FromArgb(30, 40, 90));
                if (!face.IsEmpty)
                {
                    g.FillEllipse(new SolidBrush(Color.FromArgb(224, 172, 140)), face);
                }
                bitmap.Save(Path.Combine(folder, "dc", name + ".png"));
            }
        }

        /// <summary>Where the face is in the DC frames, and the IR pixels that the default match puts under it.</summary>
        public static readonly Rectangle Face = new Rectangle(860, 340, 200, 250);
        public static readonly Rectangle FacePatch = new Rectangle(150, 20, 80, 100);

        /// <summary>A frames folder with one DC frame holding a face and one IR frame holding the face at the given kelvin.</summary>
        public static string Scene(string name, float kelvin)
        {
            string folder = UseFrames(name);
            WriteDc(folder, "1", Face);
            WriteIr(folder, "1", FacePatch, kelvin);
            return folder;
        }

        /// <summary>Reads holding registers with a Modbus TCP request (function 3).</summary>
        public static ushort[] ReadRegisters(int port, int start, int count)
        {
            using (var client = new System.Net.Sockets.TcpClient("127.0.0.1", port))
            {
                var stream = client.GetStream();
                byte[] request = { 0, 1, 0, 0, 0, 6, 1, 3, (byte)(start >> 8), (byte)start, 0, (byte)count };
                stream.Write(request, 0, request.Length);
                byte[] response = new byte[9 + count * 2];
                for (int read = 0; read < response.Length;)
                {
                    read += stream.Read(response, read, response.Length - read);
                }
                return Enumerable.Range(0, count).Select(i => (ushort)(response[9 + i * 2] << 8 | response[10 + i * 2])).ToArray();
            }
        }

        /// <summary>Changes a setting in the config file and lets the next read see it (Mono keeps what it read first).</summary>
        public static void SetAppSetting(string key, string value)
        {
            string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            var document = System.Xml.Linq.XDocument.Load(file);
            document.Descendants("add").Single(e => (string)e.Attribute("key") == key).SetAttributeValue("value", value);
            document.Save(file);
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            system?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(system, null);
            Assert.Equal(value, ConfigurationManager.AppSettings[key]);
        }

        public static T Ui<T>(Func<T> func)
        {
            return (T)Invoker.Invoke(func);
        }

        public static void Ui(Action action)
        {
            Invoker.Invoke(action);
        }

        /// <summary>Waits until the condition, read on the UI thread, holds.</summary>
        public static void WaitFor(Func<bool> condition, int milliseconds = 20000, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!Ui(condition))
            {
                Assert.True(DateTime.Now < end, "timed out waiting at line " + line);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and answers each modal dialog that it opens, until the action has returned:
        /// by the given answer, else with OK. Returns the texts shown in the answered dialogs.
        /// </summary>
        public static string[] Answer(Action action, Action<Form> answer = null)
        {
            var texts = new System.Collections.Generic.List<string>();
            bool done = false;
            Exception error = null;
            Invoker.BeginInvoke(new Action(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                finally { done = true; }
            }));
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!Ui(() => done))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Ui(() =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        texts.Add(Texts(dialog));
                        (answer ?? (f => f.DialogResult = DialogResult.OK))(dialog);
                    }
                });
                Thread.Sleep(100);
            }
            if (error != null)
            {
                throw new TargetInvocationException(error);
            }
            return texts.ToArray();
        }

        /// <summary>The texts of a window and all its controls.</summary>
        public static string Texts(Control control)
        {
            return string.Join(" ", AllControls(control).Select(c => c.Text));
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>Connects the IR camera, then the DC camera, from the toolbar, answering the dialogs on the way.</summary>
        public static void Connect(NORVAVANMainForm form)
        {
            Answer(() => Call(form, "tsbIRCamera_Click", null, EventArgs.Empty));
            Answer(() => Call(form, "tsbIPCamera_Click", null, EventArgs.Empty));
        }

        public static System.Collections.Generic.IEnumerable<Control> AllControls(Control control)
        {
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(AllControls));
        }

        /// <summary>Calls a private member of the program, as its own event wiring does.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            PropertyInfo property = type.GetProperty(name, flags);
            return (T)(property != null ? property.GetValue(target) : type.GetField(name, flags).GetValue(target));
        }

        /// <summary>Opens the main window behind the licence check, as the tests begin there.</summary>
        public static NORVAVANMainForm OpenMainForm()
        {
            return Ui(() =>
            {
                var form = new NORVAVANMainForm();
                NORVAVANGlobal.MainForm = form;
                form.Show();
                return form;
            });
        }

        public static void Close(Form form)
        {
            Ui(() => form.Close());
        }

        /// <summary>Closes what a test left open, so that the next test starts without its windows and threads.</summary>
        public static void CloseAll()
        {
            Ui(() =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    form.DialogResult = DialogResult.Cancel;
                }
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.Modal).ToList())
                {
                    form.Close();
                }
            });
        }
    }

    /// <summary>A test of the program's windows: the host is up before it starts, and its windows are closed after it.</summary>
    public abstract class WindowTest : IDisposable
    {
        protected WindowTest()
        {
            Assert.NotNull(TestHost.Root);
        }

        public void Dispose()
        {
            TestHost.CloseAll();
            foreach (string template in new[] { "~Preference.xml", "~DCPreference.xml", "~IRPreference.xml" })
            {
                File.Delete(Path.Combine(NORVAVANApplicationSettings.BaseDirectory, template));
            }
        }
    }
}

namespace NORVAVAN.WLIR_IR.Tests
{
    /// <summary>A local SMTP listener that takes one message.</summary>
    public sealed class SmtpSink : IDisposable
    {
        private readonly System.Net.Sockets.TcpListener _Listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        private readonly ManualResetEvent _Received = new ManualResetEvent(false);
        private string _Message;

        public SmtpSink()
        {
            _Listener.Start();
            // A thread of its own: the program's tasks keep the thread pool busy.
            new Thread(() =>
            {
                using (var client = _Listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true })
                {
                    var message = new System.Text.StringBuilder();
                    writer.WriteLine("220 sink");
                    for (string line; (line = reader.ReadLine()) != null;)
                    {
                        if (line.StartsWith("DATA"))
                        {
                            writer.WriteLine("354 go on");
                            for (string data; (data = reader.ReadLine()) != ".";)
                            {
                                message.AppendLine(data);
                            }
                        }
                        else if (line.StartsWith("QUIT"))
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        writer.WriteLine("250 ok");
                    }
                    _Message = message.ToString();
                    _Received.Set();
                }
            }) { IsBackground = true }.Start();
        }

        public int Port => ((System.Net.IPEndPoint)_Listener.LocalEndpoint).Port;

        public string WaitForMessage()
        {
            Assert.True(_Received.WaitOne(30000), "no mail");
            return _Message;
        }

        public void Dispose()
        {
            _Listener.Stop();
        }
    }
}
