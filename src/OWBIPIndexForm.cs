using System;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    public class OWBIPIndexForm : Form
    {
        public OWBIPIndexForm() => throw new NotImplementedException();
    }
}
