using System;
using System.Drawing;
using System.Windows.Forms;
using NORVAVAN.IRVision;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANParamForm : Form
    {
        public NORVAVANParamForm(OWBIRCameraAdapter camera, OWBIRFrame frame) => throw new NotImplementedException();
        public void Show(Control control, Point point) => throw new NotImplementedException();
    }
}
