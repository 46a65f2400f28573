using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANReminderItem : UserControl
    {
        public NORVAVANReminderItem(Image image, string title, string happenTime, string rawFilePath) => throw new NotImplementedException();
    }
}
