using System;
using System.Drawing;
using System.Windows.Forms;
using NORVAVAN.IRVision;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANHighLowForm : Form
    {
        public NORVAVANHighLowForm(HighLowType type, OWBIRCameraAdapter camera) => throw new NotImplementedException();
        public void Show(Control control, Point point) => throw new NotImplementedException();
    }
}
