/*
 * Input conditions with implicit values, from Normal 0 to NotSet 4.
 */
namespace PRISATRO.EVAC.Client.Protocol
{
    public enum InputState
    {
        Normal, Short, Open, Trigger, NotSet
    }
}
