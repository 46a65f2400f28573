using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANPreviewItem : UserControl
    {
        public NORVAVANPreviewItem(Image image, string title, string rawFilePath) => throw new NotImplementedException();
    }
}
