// Stand-in for the maker's visible-light camera SDK (NORVAVAN.DCCamera).
using System;
using System.Drawing;

namespace NORVAVAN.DCCamera
{
    public enum StreamType { VIDEO }

    public enum PlayMode { ByTcp }

    public class DCPlayEventArgs : EventArgs
    {
        public Image Image { get; }
    }

    public abstract class OWBDCCamera
    {
        public event EventHandler<DCPlayEventArgs> Play;
        public bool IsConnected => throw new NotImplementedException();
        public bool LoginCamera(string address, string user, string password) => throw new NotImplementedException();
        public void LogoutCamera() => throw new NotImplementedException();
        public void StreamPlay(IntPtr handle, StreamType streamType, PlayMode playMode) => throw new NotImplementedException();
    }

    public class OWBRTSPDCCamera : OWBDCCamera
    {
        public OWBRTSPDCCamera(int index) => throw new NotImplementedException();
    }

    public class OWBJVSDCCamera : OWBDCCamera
    {
        public OWBJVSDCCamera(int index) => throw new NotImplementedException();
    }
}
