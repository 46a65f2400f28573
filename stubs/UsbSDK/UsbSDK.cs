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
        private static readonly NORVAVANUsb2Detector _Instance = new NORVAVANUsb2Detector();

        public static NORVAVANUsb2Detector GetInstance() => _Instance;

        /// <summary>
        /// The stand-in infrared camera "usb:0" while ir/ has frames, else nothing.
        /// </summary>
        public List<NORVAVANUsb2Node> DetectUsbDevice()
        {
            List<NORVAVANUsb2Node> nodes = new List<NORVAVANUsb2Node>();
            if (StandInFrames.Files("ir").Length > 0)
            {
                nodes.Add(new NORVAVANUsb2Node { Name = "usb:0" });
            }
            return nodes;
        }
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
        /// <summary>
        /// The stand-in infrared camera "usb:0" while ir/ has frames, else nothing.
        /// </summary>
        public static List<OWBZUsbNode> DetectUsbDevice()
        {
            List<OWBZUsbNode> nodes = new List<OWBZUsbNode>();
            if (StandInFrames.Files("ir").Length > 0)
            {
                nodes.Add(new OWBZUsbNode { Address = "usb:0" });
            }
            return nodes;
        }
    }
}
