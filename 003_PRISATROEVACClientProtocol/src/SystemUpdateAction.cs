namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// Byte codes 1 to 3; zero is not defined.
    /// </summary>
    public enum SystemUpdateAction : byte
    {
        /// <summary>
        /// 获取隔行指定数量的数据（每隔256字节）
        /// </summary>
        Get = 0x01,

        /// <summary>
        /// 上报字节块，16KB一块，记得计算CRC16
        /// </summary>
        Upload = 0x02,

        /// <summary>
        /// 开始更新
        /// </summary>
        Update = 0x03
    }
}
