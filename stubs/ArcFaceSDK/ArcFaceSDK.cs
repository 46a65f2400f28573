// Stand-in for the face SDK (ArcFaceSDK): finds skin-coloured regions as faces; its licence check always refuses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using ArcFaceSDK.Entity;
using ArcFaceSDK.SDKModels;

namespace ArcFaceSDK.SDKModels
{
    public struct MRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}

namespace ArcFaceSDK.Entity
{
    using ArcFaceSDK.SDKModels;

    public class MultiFaceInfo
    {
        public int faceNum;
        public MRECT[] faceRects;
        public int[] faceID;
    }
}

namespace ArcFaceSDK
{
    public class FaceEngine
    {
        /// <summary>
        /// The code of a refused licence.
        /// </summary>
        private const int LicenceRefused = 1;
        private static int _Count;
        private readonly int _Number = Interlocked.Increment(ref _Count);

        /// <summary>
        /// A face is at least the image's long edge / DetectScale wide and high.
        /// </summary>
        internal int DetectScale = 16;
        /// <summary>
        /// The faces of the previous frame and the next free ID.
        /// </summary>
        internal List<KeyValuePair<Rectangle, int>> LastFaces = new List<KeyValuePair<Rectangle, int>>();
        internal int NextID = 1;

        public IntPtr GetEngine() => new IntPtr(_Number);

        /// <summary>
        /// Describes this machine: host name, OS, processors, user.
        /// </summary>
        public static int ASFGetActiveDeviceInfo(ref string deviceInfo)
        {
            deviceInfo = string.Format("{0};{1};{2} processors;{3};{4}", Environment.MachineName, Environment.OSVersion,
                Environment.ProcessorCount, Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit", Environment.UserName);
            return 0;
        }

        /// <summary>
        /// The licence check: no key is accepted here, it always refuses.
        /// </summary>
        public int ASFOnlineActivation(string appId, string sdkKey, string activeKey) => LicenceRefused;
    }

    public static class FaceUtil
    {
        public static FaceEngine CreateVideoFaceEngine(int detectScale, ref int ret)
        {
            ret = 0;
            return new FaceEngine { DetectScale = Math.Max(1, detectScale) };
        }

        /// <summary>
        /// Faces are connected regions of skin-coloured pixels (at most 10, largest first), found on a grid of at most
        /// 320 along the long edge. A face overlapping one of the engine's previous frame keeps its ID.
        /// </summary>
        public static MultiFaceInfo DetectFace(FaceEngine engine, Image image)
        {
            int longEdge = Math.Max(image.Width, image.Height);
            double scale = Math.Max(1.0, longEdge / 320.0);
            int gw = Math.Max(1, (int)(image.Width / scale)), gh = Math.Max(1, (int)(image.Height / scale));
            double sx = (double)image.Width / gw, sy = (double)image.Height / gh;
            bool[] skin = new bool[gw * gh];
            using (Bitmap grid = new Bitmap(image, gw, gh))
            {
                BitmapData data = grid.LockBits(new Rectangle(0, 0, gw, gh), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                int[] pixels = new int[gw * gh];
                for (int y = 0; y < gh; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * gw, gw);
                }
                grid.UnlockBits(data);
                for (int i = 0; i < pixels.Length; i++)
                {
                    // A common RGB skin rule.
                    int r = (pixels[i] >> 16) & 0xFF, g = (pixels[i] >> 8) & 0xFF, b = pixels[i] & 0xFF;
                    skin[i] = r > 95 && g > 40 && b > 20 && r > g && r > b && r - g > 15 && r - Math.Min(g, b) > 15;
                }
            }

            // Regions by flood fill (4-connected): box and pixel count.
            List<KeyValuePair<Rectangle, int>> regions = new List<KeyValuePair<Rectangle, int>>();
            Stack<int> stack = new Stack<int>();
            double minSize = (double)longEdge / engine.DetectScale;
            for (int start = 0; start < skin.Length; start++)
            {
                if (!skin[start])
                {
                    continue;
                }
                skin[start] = false;
                stack.Push(start);
                int left = gw, top = gh, right = 0, bottom = 0, count = 0;
                while (stack.Count > 0)
                {
                    int i = stack.Pop(), x = i % gw, y = i / gw;
                    count++;
                    left = Math.Min(left, x); right = Math.Max(right, x);
                    top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    foreach (int n in new[] { x > 0 ? i - 1 : -1, x < gw - 1 ? i + 1 : -1, i - gw, i + gw })
                    {
                        if (n >= 0 && n < skin.Length && skin[n])
                        {
                            skin[n] = false;
                            stack.Push(n);
                        }
                    }
                }
                Rectangle box = Rectangle.FromLTRB((int)(left * sx), (int)(top * sy),
                    Math.Min(image.Width, (int)Math.Ceiling((right + 1) * sx)), Math.Min(image.Height, (int)Math.Ceiling((bottom + 1) * sy)));
                if (box.Width >= minSize && box.Height >= minSize)
                {
                    regions.Add(new KeyValuePair<Rectangle, int>(box, count));
                }
            }

            // The largest 10; each takes the ID of the previous face it overlaps most, else a new one.
            List<KeyValuePair<Rectangle, int>> faces = new List<KeyValuePair<Rectangle, int>>();
            List<KeyValuePair<Rectangle, int>> last = new List<KeyValuePair<Rectangle, int>>(engine.LastFaces);
            foreach (Rectangle box in regions.OrderByDescending(r => r.Value).Take(10).Select(r => r.Key))
            {
                var match = last.Where(f => f.Key.IntersectsWith(box))
                    .OrderByDescending(f => { Rectangle o = Rectangle.Intersect(f.Key, box); return (long)o.Width * o.Height; })
                    .FirstOrDefault();
                int id = match.Value;
                if (id == 0)
                {
                    id = engine.NextID++;
                }
                else
                {
                    last.Remove(match);
                }
                faces.Add(new KeyValuePair<Rectangle, int>(box, id));
            }
            engine.LastFaces = faces;
            return new MultiFaceInfo
            {
                faceNum = faces.Count,
                faceRects = faces.Select(f => new MRECT { left = f.Key.Left, top = f.Key.Top, right = f.Key.Right, bottom = f.Key.Bottom }).ToArray(),
                faceID = faces.Select(f => f.Value).ToArray()
            };
        }
    }
}
