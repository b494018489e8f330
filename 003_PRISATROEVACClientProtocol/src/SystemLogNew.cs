/*
 * Requests and decodes the 16-zone system log. Encode sends the command and action bytes, and adds
 * a 2-byte start and 2-byte count only for GetLog; GetTotal and Delete send nothing more, and
 * Return cannot be sent. Decode accepts only Return replies, then reads a kind byte. A LogTotal
 * reply carries a 2-byte total, and a LogContent reply carries a 2-byte start, a one-byte count
 * and that many 17-byte log entries.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    public class SystemLogNew : ICodec
    {
        public SystemCommand Command { get; private set; } = SystemCommand.Zone16SystemLog;

        public SystemLogAction Action { get; set; }

        public SystemLogReturnKind Kind { get; set; }

        public List<LogEntryNew> Logs { get; private set; } = new List<LogEntryNew>();
        public short Total { get; set; }
        public short Start { get; set; }
        public short Count { get; set; }

        public void Encode(BinaryWriter w)
        {
            w.Write((byte)Command);
            w.Write((byte)Action);
            switch (Action)
            {
                case SystemLogAction.GetLog:
                    w.Write(Start);
                    w.Write(Count);
                    break;
                case SystemLogAction.GetTotal:
                    break;
                case SystemLogAction.Delete:
                    break;
                case SystemLogAction.Return:
                    throw new NotSupportedException();
                default:
                    throw new NotSupportedException();
            }
        }

        public void Decode(BinaryReader r)
        {
            Command = (SystemCommand)r.ReadByte();
            Action = (SystemLogAction)r.ReadByte();
            if (Action != SystemLogAction.Return)
            {
                throw new NotSupportedException();
            }

            Kind = (SystemLogReturnKind)r.ReadByte();
            switch (Kind)
            {
                case SystemLogReturnKind.LogTotal:
                    Total = r.ReadInt16();
                    break;

                case SystemLogReturnKind.LogContent:
                    Start = r.ReadInt16();
                    // Here the count is read as one byte although Encode writes it as two, so a
                    // reply holds at most 255 entries.
                    Count = r.ReadByte();
                    for (var i = 0; i < Count; i++)
                    {
                        var item = new LogEntryNew();
                        item.Decode(r);
                        // Logs is never cleared, so decoding twice into one instance appends to
                        // the earlier entries.
                        Logs.Add(item);
                    }
                    break;

                // LogDelete replies are not decoded and throw the same way as unknown kinds.
                case SystemLogReturnKind.LogDelete:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
