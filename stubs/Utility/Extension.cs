// Stand-in for the maker's utility library (NORVAVAN.Utility): translation of the program's Chinese texts.
using System;
using System.Windows.Forms;

namespace NORVAVAN.Utility
{
    public static class Extension
    {
        public static string Translate(this string text) => throw new NotImplementedException();
        public static void InitLanguage(this Form form) => throw new NotImplementedException();
    }
}
