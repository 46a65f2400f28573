using System;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            throw new NotImplementedException();
        }
    }
}
