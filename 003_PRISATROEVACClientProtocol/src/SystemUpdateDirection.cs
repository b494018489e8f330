namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// OneWay, zero, marks a packet that needs no reply.
    /// </summary>
    public enum SystemUpdateDirection : byte
    {
        OneWay = 0x00,

        /// <summary>
        /// 请求包
        /// </summary>
        Request = 0x01,

        /// <summary>
        /// 应答包
        /// </summary>
        Response = 0x02,
    }
}
