namespace PRISATRO.EVAC.Client.Protocol.ReportDatas
{
    /// <summary>
    /// Only Auto, zero, makes the emergency report carry input and output states; other modes send
    /// no more bytes.
    /// </summary>
    public enum TriggerMode : byte
    {
        /// <summary>
        /// 手自动模式
        /// </summary>
        Auto = 0x00,

        /// <summary>
        /// 手动模式
        /// </summary>
        Manual = 0x01,

        /// <summary>
        /// 火警联动模式
        /// </summary>
        FireAlarm = 0x02,

        /// <summary>
        /// 系统故障模式
        /// </summary>
        SystemFault = 0x03,

        /// <summary>
        /// 紧急复位
        /// </summary>
        Reset = 0x04,

        /// <summary>
        /// 故障复位
        /// </summary>
        FaultReset = 0x05,
    }
}
