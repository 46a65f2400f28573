using System;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANMessageBox : Form
    {
        public static DialogResult ShowMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => throw new NotImplementedException();
        public static NORVAVANMessageBox ShowMessageForm(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => throw new NotImplementedException();
    }
}
