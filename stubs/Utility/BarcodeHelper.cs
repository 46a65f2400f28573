// Stand-in for the maker's utility library (NORVAVAN.Utility): QR codes through ZXing.Net.
using System.Collections.Generic;
using System.Drawing;
using ZXing;

namespace NORVAVAN.Utility
{
    public static class BarcodeHelper
    {
        /// <summary>
        /// 识别图片中的二维码; null when there is none.
        /// </summary>
        public static string GetTextByQRCode(Bitmap bitmap)
        {
            BarcodeReader reader = new BarcodeReader();
            reader.Options.PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE };
            reader.Options.TryHarder = true;
            return reader.Decode(bitmap)?.Text;
        }
    }
}
