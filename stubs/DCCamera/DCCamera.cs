// Stand-in for the maker's visible-light camera SDK (NORVAVAN.DCCamera): plays the images of the frames folder's dc/.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace NORVAVAN.DCCamera
{
    public enum StreamType { VIDEO }

    public enum PlayMode { ByTcp }

    public class DCPlayEventArgs : EventArgs
    {
        internal DCPlayEventArgs(Image image) { Image = image; }

        /// <summary>
        /// The frame, a new Bitmap for each event.
        /// </summary>
        public Image Image { get; }
    }

    public abstract class OWBDCCamera
    {
        /// <summary>
        /// The thread that plays the frames; null while not playing.
        /// </summary>
        private Thread _PlayThread;
        private readonly Dictionary<string, Bitmap> _Cache = new Dictionary<string, Bitmap>();

        /// <summary>
        /// Raised for each frame (about 5 a second), through the SynchronizationContext of StreamPlay's caller if any.
        /// </summary>
        public event EventHandler<DCPlayEventArgs> Play;

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Connects when dc/ has frames and the address is a USB camera or names this machine (RTSP address too).
        /// </summary>
        public bool LoginCamera(string address, string user, string password)
        {
            IsConnected = StandInFrames.Files("dc").Length > 0
                && (StandInFrames.IsUsbAddress(address) || StandInFrames.IsLocalAddress(address));
            return IsConnected;
        }

        public void LogoutCamera()
        {
            _PlayThread = null;
            IsConnected = false;
        }

        /// <summary>
        /// Plays dc/ in name order, looped. Nothing is drawn into handle; frames arrive through Play.
        /// </summary>
        public void StreamPlay(IntPtr handle, StreamType streamType, PlayMode playMode)
        {
            if (!IsConnected)
            {
                return;
            }
            SynchronizationContext context = SynchronizationContext.Current;
            Thread thread = null;
            thread = new Thread(() =>
            {
                while (_PlayThread == thread)
                {
                    foreach (string file in StandInFrames.Files("dc"))
                    {
                        if (_PlayThread != thread)
                        {
                            break;
                        }
                        Bitmap cached;
                        if (!_Cache.TryGetValue(file, out cached))
                        {
                            try
                            {
                                using (Bitmap loaded = new Bitmap(file))
                                {
                                    cached = _Cache[file] = new Bitmap(loaded);
                                }
                            }
                            catch (ArgumentException)
                            {
                                continue;
                            }
                        }
                        DCPlayEventArgs args = new DCPlayEventArgs(new Bitmap(cached));
                        SendOrPostCallback raise = state =>
                        {
                            if (_PlayThread == thread)
                            {
                                Play?.Invoke(this, args);
                            }
                        };
                        if (context != null)
                        {
                            context.Post(raise, null);
                        }
                        else
                        {
                            raise(null);
                        }
                        Thread.Sleep(200);
                    }
                    Thread.Sleep(10);
                }
            }) { IsBackground = true };
            _PlayThread = thread;
            thread.Start();
        }
    }

    public class OWBRTSPDCCamera : OWBDCCamera
    {
        public OWBRTSPDCCamera(int index) { }
    }

    public class OWBJVSDCCamera : OWBDCCamera
    {
        public OWBJVSDCCamera(int index) { }
    }
}
