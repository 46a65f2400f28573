// Stand-in for the maker's infrared camera SDK (NORVAVAN.IRVision).
using System;
using System.Drawing;
using NORVAVAN.Palette;

namespace NORVAVAN.IRVision
{
    public enum IRCameraType { InValid = 0, MG200 = 1, ZUsb = MG200, UsbUVC = 2, Usb2 = UsbUVC, P2P = 3, GigE = P2P }

    public enum ScaleMode { FixedScale, AutoScale, IntelligentScale }

    public class FrameChangedEventArgs : EventArgs
    {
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

    public class OWBIRFrame
    {
        public OWBIRFrame(OWBIRFrame frame, bool copy) => throw new NotImplementedException();
        public int Width => throw new NotImplementedException();
        public int Height => throw new NotImplementedException();
        public bool IsValid() => throw new NotImplementedException();
        public ushort[,] GetValues() => throw new NotImplementedException();
        public bool GetRectangleAD(Rectangle rectangle, ref NORVAVANMarkerADPoint point) => throw new NotImplementedException();
        public float[,] GetSrcTValues(OWBIRCameraAdapter camera) => throw new NotImplementedException();
        public Image ToImage(OWBIRCameraAdapter camera) => throw new NotImplementedException();
        public static Image ToImage(NORVAVANPalette palette, ushort maxAD, ushort minAD, byte alpha, ushort[,] values) => throw new NotImplementedException();
    }

    public class OWBIRCameraAdapter
    {
        public OWBIRCameraAdapter(int index) => throw new NotImplementedException();

        public event EventHandler<FrameChangedEventArgs> FrameChanged;
        public event EventHandler ScaleModeChanged;

        public int Width => throw new NotImplementedException();
        public int Height => throw new NotImplementedException();
        public bool IsConnected => throw new NotImplementedException();
        public string CameraSeriesNo => throw new NotImplementedException();

        public bool LoginCamera(IRCameraType type, string address, int port, string user, string password) => throw new NotImplementedException();
        public void LogoutCamera() => throw new NotImplementedException();
        public void StreamPlay() => throw new NotImplementedException();
        public bool IsCameraStable() => throw new NotImplementedException();

        public float Emissivity { get; set; }
        public float AtmosphericTemperature { get; set; }
        public float ReflectedTemperature { get; set; }
        public float Distance { get; set; }
        public float RelativeHumidity { get; set; }
        public float OffsetTemperature { get; set; }
        public float ExternalOpticsTemperature { get; set; }
        public float ExternalOpticsTransmission { get; set; }
        public int OffsetADValue { get; set; }

        public float ADToTemperature(ushort ad) => throw new NotImplementedException();
        public ushort TemperatureToAD(float kelvin) => throw new NotImplementedException();
        public ushort TemperatureToMaxAD(float kelvin) => throw new NotImplementedException();
        public ushort TemperatureToMinAD(float kelvin) => throw new NotImplementedException();
        public float[] GetFactoryLUT() => throw new NotImplementedException();

        public ScaleMode ScaleMode { get; set; }
        public float ScaleMax { get; set; }
        public float ScaleMin { get; set; }
        public string PaletteName { get; set; }
        public bool InvertedPalette { get; set; }
        public NORVAVANPalette Palette => throw new NotImplementedException();
        public bool AutoCalibrate { get; set; }

        public void DoCalibrate() => throw new NotImplementedException();
        public void DoAutoFocus() => throw new NotImplementedException();
        public bool IsSupportAutoFocus() => throw new NotImplementedException();
        public void SetAutoPowerOffMode(bool flag) => throw new NotImplementedException();
        public bool GetAutoPowerOffMode() => throw new NotImplementedException();
    }
}
