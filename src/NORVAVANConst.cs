namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 
    /// </summary>
    public class NORVAVANConst
    {
        /// <summary>
        /// USB 连接类型，表示 USB IR 或者 DC Camera
        /// </summary>
        public const string TYPE_USB = "1";
        /// <summary>
        /// NET 连接类型，表示网络IR
        /// </summary>
        public const string TYPE_NET = "2";
        /// <summary>
        /// PHONE 连接类型，表示手机摄像头
        /// </summary>
        public const string TYPE_PHONE = "3";

        /// <summary>
        /// DC 设备类型
        /// </summary>
        public const string DEVICE_DC = "DC";
        /// <summary>
        /// IR 设备类型
        /// </summary>
        public const string DEVICE_IR = "IR";
    }
}
