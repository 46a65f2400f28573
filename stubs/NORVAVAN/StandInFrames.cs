// Part of the stand-ins for the cameras: where their frames come from, and which addresses they answer.
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace NORVAVAN
{
    public static class StandInFrames
    {
        /// <summary>
        /// The folder named by WLIR_FRAMES, else "frames" beside the program. ir/ and dc/ hold the frames.
        /// </summary>
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("WLIR_FRAMES");
                return string.IsNullOrEmpty(folder) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "frames") : folder;
            }
        }

        /// <summary>
        /// The frame files of ir (*.raw) or dc (*.png, *.jpg, *.jpeg), in name order.
        /// </summary>
        public static string[] Files(string sub)
        {
            string folder = Path.Combine(Folder, sub);
            if (!Directory.Exists(folder))
            {
                return new string[0];
            }
            string[] extensions = sub == "ir" ? new[] { ".raw" } : new[] { ".png", ".jpg", ".jpeg" };
            return Directory.GetFiles(folder).Where(f => extensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// True for an address on this machine: localhost, 127.x.x.x, ::1 or the host name, with or without scheme, port
        /// and path.
        /// </summary>
        public static bool IsLocalAddress(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }
            string host = address.Trim();
            Uri uri;
            if (host.Contains("://") && Uri.TryCreate(host, UriKind.Absolute, out uri))
            {
                host = uri.Host;
            }
            else if (host.Count(c => c == ':') == 1)
            {
                host = host.Substring(0, host.IndexOf(':'));
            }
            host = host.Trim('[', ']');
            IPAddress ip;
            if (IPAddress.TryParse(host, out ip))
            {
                return IPAddress.IsLoopback(ip);
            }
            return string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                || string.Equals(host, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True for a USB camera address: a camera index such as "0", or a name starting with "usb".
        /// </summary>
        public static bool IsUsbAddress(string address)
        {
            uint index;
            return !string.IsNullOrEmpty(address)
                && (uint.TryParse(address.Trim(), out index) || address.Trim().StartsWith("usb", StringComparison.OrdinalIgnoreCase));
        }
    }
}
