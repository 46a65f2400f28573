// Stand-in for the maker's drawing helpers (NORVAVAN.Drawing).
using System.Drawing;

namespace NORVAVAN.Drawing
{
    public static class NORVAVANImageUtil
    {
        /// <summary>
        /// A new Bitmap of the rectangle's part of the image (clipped to the image).
        /// </summary>
        public static Bitmap Cut(Image image, Rectangle rectangle)
        {
            Rectangle part = Rectangle.Intersect(rectangle, new Rectangle(0, 0, image.Width, image.Height));
            Bitmap bitmap = new Bitmap(part.Width, part.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.DrawImage(image, new Rectangle(0, 0, part.Width, part.Height), part, GraphicsUnit.Pixel);
            }
            return bitmap;
        }
    }
}
