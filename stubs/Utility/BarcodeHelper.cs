// Stand-in for the maker's utility library (NORVAVAN.Utility): QR codes through ZXing.Net.
using System;
using System.Drawing;

namespace NORVAVAN.Utility
{
    public static class BarcodeHelper
    {
        public static string GetTextByQRCode(Bitmap bitmap) => throw new NotImplementedException();
    }
}
