/*
 * Byte codes for the two firmware types: microphone 1 and host 2.
 */
namespace PRISATRO.EVAC.Client.Protocol
{
    public enum FirmwareKind : byte
    {
        Microphone = 0x01,
        Host = 0x02
    }
}
