/*
 * Byte codes for play modes, from Order 0 to RepeatAll 3.
 */
namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    public enum PlayMode : byte
    {
        Order = 0,
        Once = 1,
        RepeatSingle = 2,
        RepeatAll = 3,
    }
}
