using System;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// The controller counts seconds from 1970-01-01 on its own clock, which is set from local
    /// time, so no time-zone shift is applied.
    /// </summary>
    public static class UnixTime
    {
        public static DateTime FromUnixTime(int seconds)
        {
            return new DateTime(1970, 1, 1).AddSeconds(seconds);
        }
    }
}
