using System;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANSearchForm : Form
    {
        public NORVAVANSearchForm() => throw new NotImplementedException();
    }
}
