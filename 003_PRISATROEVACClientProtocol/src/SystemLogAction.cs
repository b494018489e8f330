/*
 * Action byte codes for system-log commands, from GetTotal 0 to Delete 3.
 */
namespace PRISATRO.EVAC.Client.Protocol
{
    public enum SystemLogAction : byte
    {
        GetTotal = 0x00,
        GetLog = 0x01,
        Return = 0x02,
        Delete = 0x03,
    }
}
