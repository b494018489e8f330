namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    /// <summary>
    /// Sent as one byte in the system settings.
    /// </summary>
    public enum EnumFireMode : byte
    {
        /// <summary>
        /// 短路干接点
        /// </summary>
        ShortCircuit = 0x00,

        /// <summary>
        /// 高低电平
        /// </summary>
        LevelContact = 0x01,
    }
}
