namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// Zero means success and any other value counts as a failure.
    /// </summary>
    public enum ResponseResult : byte
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0x00,

        /// <summary>
        /// 失败
        /// </summary>
        Failed = 0x01,
    }
}
