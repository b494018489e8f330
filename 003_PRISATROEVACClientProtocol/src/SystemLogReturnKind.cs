/*
 * Byte codes for what a system-log return carries, with values 0 to 2.
 */
namespace PRISATRO.EVAC.Client.Protocol
{
    public enum SystemLogReturnKind : byte
    {
        LogTotal = 0x00,
        LogContent = 0x01,
        LogDelete = 0x02,
    }
}
