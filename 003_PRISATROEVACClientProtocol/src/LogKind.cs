namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// One byte per log entry type; codes run from 1 to 0x0b, and 0 is not used.
    /// </summary>
    public enum LogKind : byte
    {
        /// <summary>
        /// 上线
        /// </summary>
        Online = 1,

        /// <summary>
        /// 下线
        /// </summary>
        Offline = 2,

        /// <summary>
        /// 火警联动
        /// </summary>
        FireAlarm = 3,

        /// <summary>
        /// 线路故障
        /// </summary>
        LineFault = 4,

        /// <summary>
        /// 主功放故障
        /// </summary>
        MainAmplifierFault = 5,

        /// <summary>
        /// 备用功放故障
        /// </summary>
        SpareAmplifierFault = 6,

        /// <summary>
        /// 直流电源故障
        /// </summary>
        DcPowerFault = 7,

        /// <summary>
        /// 交流电源故障
        /// </summary>
        AcPowerFault = 8,

        /// <summary>
        /// SD卡故障
        /// </summary>
        SdcardFault = 9,

        /// <summary>
        /// PTT故障
        /// </summary>
        PttFault = 0x0a,

        /// <summary>
        /// 远程话筒故障
        /// </summary>
        RemoteMicFault = 0x0b
    }
}
