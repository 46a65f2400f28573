using System;
using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANSystemConfigForm : Form
    {
        public NORVAVANSystemConfigForm() => throw new NotImplementedException();
        public bool IsAlarmModeChanged { get; }
        public bool IsBlackEnabled { get; }
        public bool IsPrivacyChanged { get; }
        public bool ModbusIPChanged { get; }
        public bool IsLanguageParametersChanged { get; }
        public bool IsViewDirectChanged { get; }
    }
}
