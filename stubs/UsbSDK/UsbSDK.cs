// Stand-in for the maker's USB camera detectors (NORVAVAN.UsbSDK and NORVAVAN.ZUsbSDK).
using System;
using System.Collections.Generic;

namespace NORVAVAN.UsbSDK
{
    public class NORVAVANUsb2Node
    {
        public string Name { get; set; }
    }

    public class NORVAVANUsb2Detector
    {
        public static NORVAVANUsb2Detector GetInstance() => throw new NotImplementedException();
        public List<NORVAVANUsb2Node> DetectUsbDevice() => throw new NotImplementedException();
    }
}

namespace NORVAVAN.ZUsbSDK
{
    public class OWBZUsbNode
    {
        public string Address { get; set; }
    }

    public static class OWBZUsbSDK
    {
        public static List<OWBZUsbNode> DetectUsbDevice() => throw new NotImplementedException();
    }
}
