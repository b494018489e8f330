namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// Only 1 and 2 are defined; zero has no name.
    /// </summary>
    public enum RelayAction
    {
        /// <summary>
        /// 开
        /// </summary>
        Open = 0x01,

        /// <summary>
        /// 关
        /// </summary>
        Close = 0x02,
    }
}
