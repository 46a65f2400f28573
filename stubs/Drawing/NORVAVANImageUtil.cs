// Stand-in for the maker's drawing helpers (NORVAVAN.Drawing).
using System;
using System.Drawing;

namespace NORVAVAN.Drawing
{
    public static class NORVAVANImageUtil
    {
        public static Bitmap Cut(Image image, Rectangle rectangle) => throw new NotImplementedException();
    }
}
