/*
 * Device types numbered 0 to 3, stored as int rather than byte.
 */
namespace PRISATRO.EVAC.Client.Protocol
{
    public enum DeviceKind
    {
        Master = 0x00,
        Host = 0x01,
        Microphone = 0x02,
        EmMicrophone = 0x03,
    }
}
