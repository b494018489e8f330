namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// Codes 1 and 2 act on single zones, 3 and 4 on groups.
    /// </summary>
    public enum ZoneControlMode : byte
    {
        /// <summary>
        /// 打开区域
        /// </summary>
        OpenZone = 0x01,

        /// <summary>
        /// 关闭区域
        /// </summary>
        CloseZone = 0x02,

        /// <summary>
        /// 打开分组
        /// </summary>
        OpenGroup = 0x03,

        /// <summary>
        /// 关闭分组
        /// </summary>
        CloseGroup = 0x04
    }
}
