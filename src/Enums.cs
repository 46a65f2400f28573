namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 日志级别
    /// </summary>
    public enum LogWarnLevel
    {
        错误 = 0,
        警告 = 1,
        信息 = 2
    }

    /// <summary>
    /// 主界面显示类型
    /// </summary>
    public enum MainViewType
    {
        IR_DC,
        IR,
        DC,
        IR_DC_V
    }

    /// <summary>
    /// 双画面排列方向
    /// </summary>
    public enum ViewDirect
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// 报警模式
    /// </summary>
    public enum AlarmMode
    {
        Threshold = 0,
        AI = 1
    }

    /// <summary>
    /// 人脸类型
    /// </summary>
    public enum NORVAVANFaceType
    {
        Normal = 0,
        NearUnWear = 1
    }

    /// <summary>
    /// 高低温窗体类型
    /// </summary>
    public enum HighLowType
    {
        FixedScale
    }
}
