/*
 * Settings kind byte. RemoteMic 6 has no payload type in GetGlobalSettings.
 */
namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    public enum SettingsKind : byte
    {
        System = 0x01,
        Emergency = 0x02,
        IPAddress = 0x03,
        Group = 0x04,
        MAC = 0x05,
        RemoteMic = 0x06
    }
}
