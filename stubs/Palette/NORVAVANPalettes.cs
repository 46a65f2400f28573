// Stand-in for the maker's palette library (NORVAVAN.Palette).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;

namespace NORVAVAN.Palette
{
    /// <summary>
    /// A colour ramp of 256 colours, from cold (0) to hot (255).
    /// </summary>
    public class NORVAVANPalette
    {
        private int[] _Colors;

        internal NORVAVANPalette(string name, params int[] stops)
        {
            Name = name;
            _Colors = new int[256];
            for (int i = 0; i < 256; i++)
            {
                // Linear between the neighbouring stops (RGB values).
                float pos = i * (stops.Length - 1) / 255f;
                int k = Math.Min((int)pos, stops.Length - 2);
                float t = pos - k;
                Func<int, int> mix = shift => (int)Math.Round(((stops[k] >> shift) & 0xFF) * (1 - t) + ((stops[k + 1] >> shift) & 0xFF) * t) << shift;
                _Colors[i] = mix(16) | mix(8) | mix(0);
            }
        }

        public string Name { get; }

        /// <summary>
        /// The same ramp, hot and cold swapped.
        /// </summary>
        internal NORVAVANPalette Invert()
        {
            NORVAVANPalette palette = (NORVAVANPalette)MemberwiseClone();
            palette._Colors = _Colors.Reverse().ToArray();
            return palette;
        }

        /// <summary>
        /// A width x height image whose pixel (x, y) has the colour at index(x, y) (0..255).
        /// </summary>
        internal Bitmap Render(int width, int height, byte alpha, Func<int, int, int> index)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            int[] pixels = new int[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    pixels[y * width + x] = (alpha << 24) | _Colors[index(x, y)];
                }
            }
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>
        /// A swatch: the ramp from hot (top) to cold (bottom), or the other way when inverted.
        /// </summary>
        public Image ToImage(int width, int height, bool inverted)
        {
            return Render(width, height, 0xFF, (x, y) => { int i = height > 1 ? y * 255 / (height - 1) : 0; return inverted ? i : 255 - i; });
        }
    }

    public static class NORVAVANPalettes
    {
        private static readonly List<NORVAVANPalette> _Palettes = new List<NORVAVANPalette>
        {
            new NORVAVANPalette("Iron", 0x000000, 0x20008C, 0xB4009A, 0xFF5A00, 0xFFC800, 0xFFFFFF),
            new NORVAVANPalette("Rain", 0x000080, 0x0000FF, 0x00FFFF, 0x00FF00, 0xFFFF00, 0xFF0000, 0xFFFFFF),
            new NORVAVANPalette("Rainbow", 0x8000FF, 0x0000FF, 0x00FFFF, 0x00FF00, 0xFFFF00, 0xFF8000, 0xFF0000),
            new NORVAVANPalette("White Hot", 0x000000, 0xFFFFFF),
            new NORVAVANPalette("Black Hot", 0xFFFFFF, 0x000000),
        };

        /// <summary>
        /// The names of all palettes.
        /// </summary>
        public static List<string> PaletteNames => _Palettes.Select(p => p.Name).ToList();

        /// <summary>
        /// The palette of that name, or null.
        /// </summary>
        public static NORVAVANPalette GetPalette(string name) => _Palettes.FirstOrDefault(p => p.Name == name);
    }
}
