// Stand-in for the maker's window library (NORVAVAN.Windows.Forms): self-closing notices.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORVAVAN.Windows.Forms
{
    public class PopupMessageBoxEventArgs : EventArgs
    {
        public string Text { get; }
    }

    public class NORVAVANPopupMessageBox : Form
    {
        public static void ShowMessage(string text) => throw new NotImplementedException();
        public static void ShowMessage(Image image, string text, Form owner, EventHandler<PopupMessageBoxEventArgs> click) => throw new NotImplementedException();
    }
}
