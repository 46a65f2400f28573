// Stand-in for the maker's infrared camera SDK (NORVAVAN.IRVision): a 384x288 camera that plays the raw frames of ir/.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using NORVAVAN.Palette;
using NORVAVAN.ZUsbSDK;

namespace NORVAVAN.IRVision
{
    public enum IRCameraType { InValid = 0, MG200 = 1, ZUsb = MG200, UsbUVC = 2, Usb2 = UsbUVC, P2P = 3, GigE = P2P }

    public enum ScaleMode { FixedScale, AutoScale, IntelligentScale }

    public class FrameChangedEventArgs : EventArgs
    {
        internal FrameChangedEventArgs(OWBIRFrame frame)
        {
            Frame = frame;
        }

        public OWBIRFrame Frame { get; }
    }

    public class NORVAVANADPoint
    {
        public ushort Value { get; set; }
    }

    public class NORVAVANMarkerADPoint
    {
        public NORVAVANADPoint Max { get; set; }
    }

    /// <summary>
    /// One infrared frame: AD values (kelvin x 100) as [x, y].
    /// </summary>
    public class OWBIRFrame
    {
        private ushort[,] _Values;

        internal OWBIRFrame(ushort[,] values)
        {
            _Values = values;
        }

        /// <summary>
        /// A copy of frame (its values are shared unless copy); a null frame gives an invalid frame.
        /// </summary>
        public OWBIRFrame(OWBIRFrame frame, bool copy)
        {
            _Values = frame == null || frame._Values == null ? null : copy ? (ushort[,])frame._Values.Clone() : frame._Values;
        }

        /// <summary>
        /// Reads a raw file (Width x Height little-endian UInt16, row by row); null when it cannot be read or has another size.
        /// </summary>
        internal static OWBIRFrame Load(string file, int width, int height)
        {
            byte[] data;
            try
            {
                data = File.ReadAllBytes(file);
            }
            catch (IOException)
            {
                return null;
            }
            if (data.Length != width * height * 2)
            {
                return null;
            }
            ushort[,] values = new ushort[width, height];
            for (int i = 0; i < width * height; i++)
            {
                values[i % width, i / width] = (ushort)(data[2 * i] | data[2 * i + 1] << 8);
            }
            return new OWBIRFrame(values);
        }

        public int Width => _Values == null ? 0 : _Values.GetLength(0);
        public int Height => _Values == null ? 0 : _Values.GetLength(1);
        public bool IsValid() => _Values != null;

        /// <summary>
        /// The AD values as [x, y] (the frame's own array).
        /// </summary>
        public ushort[,] GetValues() => _Values;

        /// <summary>
        /// Sets point.Max to the hottest pixel of the part of rectangle inside the frame; false when there is no such part.
        /// </summary>
        public bool GetRectangleAD(Rectangle rectangle, ref NORVAVANMarkerADPoint point)
        {
            Rectangle rect = Rectangle.Intersect(rectangle, new Rectangle(0, 0, Width, Height));
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return false;
            }
            ushort max = 0;
            for (int y = rect.Top; y < rect.Bottom; y++)
            {
                for (int x = rect.Left; x < rect.Right; x++)
                {
                    max = Math.Max(max, _Values[x, y]);
                }
            }
            point.Max = new NORVAVANADPoint { Value = max };
            return true;
        }

        /// <summary>
        /// The source temperatures (kelvin, AD / 100, without the camera's offsets) as [x, y].
        /// </summary>
        public float[,] GetSrcTValues(OWBIRCameraAdapter camera)
        {
            if (_Values == null)
            {
                return null;
            }
            float[,] values = new float[Width, Height];
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    values[x, y] = _Values[x, y] / 100f;
                }
            }
            return values;
        }

        /// <summary>
        /// Renders the frame with the camera's palette between its ScaleMin and ScaleMax.
        /// </summary>
        public Image ToImage(OWBIRCameraAdapter camera)
        {
            return _Values == null ? null : ToImage(camera.Palette, camera.TemperatureToMaxAD(camera.ScaleMax), camera.TemperatureToMinAD(camera.ScaleMin), 0xFF, _Values);
        }

        /// <summary>
        /// Colours AD values ([x, y]) with palette: minAD and below the coldest colour, maxAD and above the hottest.
        /// </summary>
        public static Image ToImage(NORVAVANPalette palette, ushort maxAD, ushort minAD, byte alpha, ushort[,] values)
        {
            int range = Math.Max(1, maxAD - minAD);
            return palette.Render(values.GetLength(0), values.GetLength(1), alpha, (x, y) => Math.Max(0, Math.Min(255, (values[x, y] - minAD) * 255 / range)));
        }
    }

    /// <summary>
    /// The infrared camera. After StreamPlay it plays ir/*.raw in name order, looped, about 5 frames a second.
    /// </summary>
    public class OWBIRCameraAdapter
    {
        private int _Index;
        private bool _Connected;
        private volatile int _Generation;
        private DateTime? _PlayStart;
        private ScaleMode _ScaleMode = ScaleMode.AutoScale;
        private bool _AutoPowerOff;

        public OWBIRCameraAdapter(int index)
        {
            _Index = index;
        }

        public event EventHandler<FrameChangedEventArgs> FrameChanged;
        public event EventHandler ScaleModeChanged;

        public int Width => 384;
        public int Height => 288;
        public bool IsConnected => _Connected;

        /// <summary>
        /// The device's serial: stable for this machine and camera index.
        /// </summary>
        public string CameraSeriesNo => "IR384-" + Environment.MachineName.Aggregate((uint)_Index + 17, (h, c) => h * 31 + c).ToString("X8");

        /// <summary>
        /// Connects to a USB address that the detectors report (ZUsb/Usb2), or to an address on this machine (GigE/P2P)
        /// while ir/ has frames.
        /// </summary>
        public bool LoginCamera(IRCameraType type, string address, int port, string user, string password)
        {
            LogoutCamera();
            _Connected = StandInFrames.Files("ir").Length > 0 && (type == IRCameraType.ZUsb || type == IRCameraType.Usb2
                ? OWBZUsbSDK.DetectUsbDevice().Exists(n => n.Address == address)
                : type == IRCameraType.GigE && StandInFrames.IsLocalAddress(address));
            return _Connected;
        }

        /// <summary>
        /// Stops the stream and disconnects.
        /// </summary>
        public void LogoutCamera()
        {
            _Connected = false;
            _PlayStart = null;
            _Generation++;
        }

        /// <summary>
        /// Starts playing on a background thread. FrameChanged is raised through the SynchronizationContext of the caller
        /// when there is one, else on that thread.
        /// </summary>
        public void StreamPlay()
        {
            if (!_Connected || _PlayStart != null)
            {
                return;
            }
            _PlayStart = DateTime.Now;
            int generation = ++_Generation;
            SynchronizationContext context = SynchronizationContext.Current;
            new Thread(() => Play(generation, context)) { IsBackground = true, Name = "IR stand-in" }.Start();
        }

        private void Play(int generation, SynchronizationContext context)
        {
            for (int index = 0; generation == _Generation; index++)
            {
                DateTime due = DateTime.Now.AddMilliseconds(200);
                string[] files = StandInFrames.Files("ir");
                OWBIRFrame frame = files.Length == 0 ? null : OWBIRFrame.Load(files[index % files.Length], Width, Height);
                if (frame != null && context != null)
                {
                    try
                    {
                        context.Post(state => Raise(generation, frame), null);
                    }
                    catch (InvalidOperationException)
                    {
                        return; // the receiving thread is gone
                    }
                }
                else if (frame != null)
                {
                    Raise(generation, frame);
                }
                Thread.Sleep(Math.Max(0, (int)(due - DateTime.Now).TotalMilliseconds));
            }
        }

        private void Raise(int generation, OWBIRFrame frame)
        {
            if (generation != _Generation)
            {
                return;
            }
            if (_ScaleMode != ScaleMode.FixedScale)
            {
                ushort[,] values = frame.GetValues();
                ushort min = ushort.MaxValue, max = 0;
                foreach (ushort value in values)
                {
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                }
                ScaleMin = ADToTemperature(min);
                ScaleMax = ADToTemperature(max);
            }
            FrameChanged?.Invoke(this, new FrameChangedEventArgs(frame));
        }

        /// <summary>
        /// False while disconnected and during the warm-up after StreamPlay (3 s, or WLIR_WARMUP_SECONDS).
        /// </summary>
        public bool IsCameraStable()
        {
            double seconds;
            if (!double.TryParse(Environment.GetEnvironmentVariable("WLIR_WARMUP_SECONDS"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
            {
                seconds = 3;
            }
            DateTime? start = _PlayStart;
            return _Connected && start != null && DateTime.Now >= start.Value.AddSeconds(seconds);
        }

        public float Emissivity { get; set; } = 0.98f;
        public float AtmosphericTemperature { get; set; } = 298.15f;
        public float ReflectedTemperature { get; set; } = 298.15f;
        public float Distance { get; set; } = 1f;
        public float RelativeHumidity { get; set; } = 0.5f;
        public float OffsetTemperature { get; set; }
        public float ExternalOpticsTemperature { get; set; } = 298.15f;
        public float ExternalOpticsTransmission { get; set; } = 1f;
        public int OffsetADValue { get; set; }

        /// <summary>
        /// Kelvin of an AD value: (AD + OffsetADValue) / 100 + OffsetTemperature.
        /// </summary>
        public float ADToTemperature(ushort ad) => (ad + OffsetADValue) / 100f + OffsetTemperature;

        /// <summary>
        /// The AD value of a temperature (kelvin), the inverse of ADToTemperature, rounded.
        /// </summary>
        public ushort TemperatureToAD(float kelvin) => ToAD(Math.Round(RawAD(kelvin)));

        /// <summary>
        /// As TemperatureToAD, rounded up.
        /// </summary>
        public ushort TemperatureToMaxAD(float kelvin) => ToAD(Math.Ceiling(RawAD(kelvin) - 0.01));

        /// <summary>
        /// As TemperatureToAD, rounded down.
        /// </summary>
        public ushort TemperatureToMinAD(float kelvin) => ToAD(Math.Floor(RawAD(kelvin) + 0.01));

        private double RawAD(float kelvin) => ((double)kelvin - OffsetTemperature) * 100 - OffsetADValue;

        private static ushort ToAD(double ad) => (ushort)Math.Max(0, Math.Min(ushort.MaxValue, ad));

        /// <summary>
        /// The AD-to-kelvin table (index AD, value kelvin, 65536 entries).
        /// </summary>
        public float[] GetFactoryLUT() => Enumerable.Range(0, 65536).Select(ad => ad / 100f).ToArray();

        /// <summary>
        /// FixedScale keeps ScaleMin and ScaleMax; AutoScale and IntelligentScale follow each frame's lowest and highest
        /// reading. ScaleModeChanged is raised on a change.
        /// </summary>
        public ScaleMode ScaleMode
        {
            get { return _ScaleMode; }
            set
            {
                if (_ScaleMode != value)
                {
                    _ScaleMode = value;
                    ScaleModeChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The temperature range (kelvin) that the palette spans.
        /// </summary>
        public float ScaleMax { get; set; } = 313.15f;
        public float ScaleMin { get; set; } = 293.15f;
        public string PaletteName { get; set; } = "Rain";
        public bool InvertedPalette { get; set; }

        /// <summary>
        /// The palette of PaletteName, inverted when InvertedPalette.
        /// </summary>
        public NORVAVANPalette Palette
        {
            get
            {
                NORVAVANPalette palette = NORVAVANPalettes.GetPalette(PaletteName) ?? NORVAVANPalettes.GetPalette("Rain");
                return InvertedPalette ? palette.Invert() : palette;
            }
        }

        public bool AutoCalibrate { get; set; }

        /// <summary>
        /// Shutter calibration; the stand-in has nothing to correct.
        /// </summary>
        public void DoCalibrate()
        {
        }

        /// <summary>
        /// Focuses; the stand-in's picture is always sharp.
        /// </summary>
        public void DoAutoFocus()
        {
        }

        public bool IsSupportAutoFocus() => true;
        public void SetAutoPowerOffMode(bool enabled) => _AutoPowerOff = enabled;
        public bool GetAutoPowerOffMode() => _AutoPowerOff;
    }
}
