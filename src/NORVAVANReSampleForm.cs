using System.Windows.Forms;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 询问是否采样的窗体：确定开始采样，取消保留当前的标定。
    /// Asks whether to sample; OK starts sampling, Cancel keeps the calibration.
    /// </summary>
    public class NORVAVANReSampleForm : NORVAVANMessageBox
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="text">询问的文字。</param>
        public NORVAVANReSampleForm(string text)
            : base(text, "采样", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)
        {
            this.Name = "NORVAVANReSampleForm";
        }
    }
}
