namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// The Zone16 codes from 0x20 onward run alongside the older codes from 0x00 to 0x0F; the
    /// settings codecs default to Zone16GlobalSettings.
    /// </summary>
    public enum SystemCommand : byte
    {
        /// <summary>
        /// 上报紧急联动状态（TCP）
        /// </summary>
        ReportEmergency = 0x00,

        /// <summary>
        /// 上报已上线设备状态（UDP）
        /// </summary>
        ReportDevice = 0x01,

        /// <summary>
        /// 全局设置
        /// </summary>
        GlobalSettings = 0x02,

        /// <summary>
        /// 区域控制
        /// </summary>
        ZoneControl = 0x03,

        /// <summary>
        /// 音乐控制
        /// </summary>
        MusicControl = 0x04,

        /// <summary>
        /// 系统日志
        /// </summary>
        SystemLog = 0x05,

        /// <summary>
        /// 继电器控制
        /// </summary>
        RelayControl = 0x06,

        /// <summary>
        /// 查询主机在线设备
        /// </summary>
        QueryHostOnline = 0x07,

        /// <summary>
        /// 系统更新
        /// </summary>
        SystemUpdate = 0x08,

        /// <summary>
        /// 系统校时
        /// </summary>
        SystemTiming = 0x09,

        /// <summary>
        /// 请求设备类型
        /// </summary>
        RequestDevice = 0x0A,

        /// <summary>
        /// 上报主机设备下线
        /// </summary>
        ReportDeviceOffline = 0x0B,

        /// <summary>
        /// 查询单个设备状态
        /// </summary>
        SystemVersion = 0x0C,

        /// <summary>
        /// 关闭低电量蜂鸣警报
        /// </summary>
        CloseBuzzer = 0x0D,

        /// <summary>
        /// 紧急模式控制
        /// </summary>
        EmergencyModeControl = 0x0E,

        /// <summary>
        /// 监听控制
        /// </summary>
        MonitorControl = 0x0F,

        /// <summary>
        /// ReportPackage decodes this one as device state, not ReportDevice.
        /// </summary>
        Zone16ReportDevice = 0x20,

        Zone16GlobalSettings = 0x21,

        Zone16Control = 0x22,

        Zone16SystemLog = 0x23,

        /// <summary>
        /// Not described in this file; keep the 0xCC value exactly as it stands.
        /// </summary>
        DeleteFireWare = 0xCC,

        /// <summary>
        /// 主机软重启
        /// </summary>
        SoftReboot = 0xDD,
    }
}
