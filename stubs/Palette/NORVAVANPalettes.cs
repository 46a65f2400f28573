// Stand-in for the maker's palette library (NORVAVAN.Palette).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NORVAVAN.Palette
{
    public class NORVAVANPalette
    {
        public string Name { get; }
        public Image ToImage(int width, int height, bool inverted) => throw new NotImplementedException();
    }

    public static class NORVAVANPalettes
    {
        public static List<string> PaletteNames => throw new NotImplementedException();
        public static NORVAVANPalette GetPalette(string name) => throw new NotImplementedException();
    }
}
