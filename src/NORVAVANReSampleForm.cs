using System;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANReSampleForm : Form
    {
        public NORVAVANReSampleForm(string text) => throw new NotImplementedException();
    }
}
