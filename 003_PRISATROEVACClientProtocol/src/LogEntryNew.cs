/*
 * Decodes one 17-byte log record: a 4-byte Unix timestamp, 8 bytes of zone states, 2 of input
 * states, 1 of output states, then the device index and log kind bytes. The constructor sizes the
 * arrays for 16 zones, 8 inputs and 8 outputs.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    public class LogEntryNew : LogEntry
    {
        public LogEntryNew()
        {
            Zones = new ZoneState[16];
            Inputs = new InputState[8];
            Outputs = new bool[8];
        }

        public override void Decode(BinaryReader r)
        {
            var t = BitConverter.ToInt32(r.ReadBytes(4),0);
            Date = UnixTime.FromUnixTime(t);

            Tools.GetZoneStatesNew(r.ReadBytes(8)).CopyTo(Zones, 0);
            Tools.GetInputStates(r.ReadBytes(2)).CopyTo(Inputs, 0);
            Tools.GetOutputStates(r.ReadBytes(1)).CopyTo(Outputs, 0);

            DeviceIndex = r.ReadByte();
            Kind = (LogKind)r.ReadByte();
        }
    }
}
