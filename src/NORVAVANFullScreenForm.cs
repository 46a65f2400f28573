using System;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANFullScreenForm : Form
    {
        public NORVAVANFullScreenForm() => throw new NotImplementedException();
    }
}
