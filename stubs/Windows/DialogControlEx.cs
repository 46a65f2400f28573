// Stand-in for the maker's window library (NORVAVAN.Windows.Controls): the alarm popup.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORVAVAN.Windows.Controls
{
    public class DialogControlEx : Form
    {
        public int AlarmName { get; set; }
        public static DialogControlEx ShowAlarm(string text, Image image, int faceID) => throw new NotImplementedException();
    }
}
