using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANMatchForm : Form
    {
        public NORVAVANMatchForm(Image irImage, Image dcImage) => throw new NotImplementedException();
    }
}
