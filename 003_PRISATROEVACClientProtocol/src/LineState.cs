/*
 * Line status codes, running from Normal 0 up to UnEnabled 8.
 */
using System;

namespace PRISATRO.EVAC.Client.Protocol
{
    [Flags]
    public enum LineState
    {
        Normal = 0x00,
        Working = 0x01,
        Open = 0x02,
        Short = 0x03,
        Overload = 0x04,
        Fire = 0x05,
        Undefined = 0x06,
        Malfunction = 0x07,
        UnEnabled = 0x08
    }
}
