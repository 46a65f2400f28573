// Stand-in for the maker's utility library (NORVAVAN.Utility): translation of the program's Chinese texts
// through the table Language.txt beside the program (Chinese TAB English, one entry per line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace NORVAVAN.Utility
{
    public static class Extension
    {
        private static Dictionary<string, string> _Table;

        /// <summary>
        /// 翻译: the English of text when the UI culture is not Chinese and the table has it, else text itself.
        /// </summary>
        public static string Translate(this string text)
        {
            if (text == null || CultureInfo.CurrentUICulture.Name.StartsWith("zh"))
            {
                return text;
            }
            if (_Table == null)
            {
                Dictionary<string, string> table = new Dictionary<string, string>();
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.txt");
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                        {
                            table[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                _Table = table;
            }
            return _Table.TryGetValue(text, out string english) ? english : text;
        }

        /// <summary>
        /// 多语言: translates the form's text and the texts of its controls and tool strip items.
        /// </summary>
        public static void InitLanguage(this Form form)
        {
            TranslateControl(form);
        }

        private static void TranslateControl(Control control)
        {
            control.Text = control.Text.Translate();
            if (control is ToolStrip toolStrip)
            {
                TranslateItems(toolStrip.Items);
            }
            foreach (Control child in control.Controls)
            {
                TranslateControl(child);
            }
        }

        private static void TranslateItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                item.Text = item.Text.Translate();
                if (item is ToolStripDropDownItem dropDown)
                {
                    TranslateItems(dropDown.DropDownItems);
                }
            }
        }
    }
}
