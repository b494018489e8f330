namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// Values 0 to 3; only Normal means the card can be used.
    /// </summary>
    public enum SdcardState
    {
        /// <summary>
        /// 未插入
        /// </summary>
        None = 0x00,

        /// <summary>
        /// 发生故障（SD卡设备不可用）
        /// </summary>
        Error = 0x01,

        /// <summary>
        /// 不支持的制式，或格式未知
        /// </summary>
        NotSupported = 0x02,

        /// <summary>
        /// 正常
        /// </summary>
        Normal = 0x03,
    }
}
