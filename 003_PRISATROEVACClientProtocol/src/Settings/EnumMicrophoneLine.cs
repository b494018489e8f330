namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    /// <summary>
    /// There is no zero value, so a zeroed byte decodes to no named member.
    /// </summary>
    public enum EnumMicrophoneLine : byte
    {
        Microphone = 0x01,
        Line = 0x02,
        Mix = 0x03,
    }
}
