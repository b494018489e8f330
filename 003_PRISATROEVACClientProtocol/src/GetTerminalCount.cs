/*
 * Requests the terminal counts with a single command byte and decodes the reply. The reply has one
 * skipped byte, then four count bytes for hosts, remote mics, emergency remote mics and IAP mics.
 */
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    public class GetTerminalCount : ICodec
    {
        public byte HostCount { get; set; }
        public byte RemoteMicCount { get; set; }
        public byte EmRemoteMicCount { get; set; }
        public byte IAPMicCount { get; set; }

        public SystemCommand Command { get; private set; } = SystemCommand.GetTerminalCount;

        public bool IsEnable=false;

        public void Decode(BinaryReader r)
        {
            r.ReadByte();
            HostCount = r.ReadByte();
            RemoteMicCount = r.ReadByte();
            EmRemoteMicCount = r.ReadByte();
            IAPMicCount = r.ReadByte();

            // IsEnable is true when any of the four counts is nonzero, so counts of 0,0,1,0 give
            // true; all zeros give false.
            if (HostCount!=0||RemoteMicCount!=0||EmRemoteMicCount!=0|| IAPMicCount!=0)
            {
                IsEnable = true;
            }
            else
            {
                IsEnable = false;
            }

        }

        public void Encode(BinaryWriter w)
        {
            w.Write((byte)Command);
        }
    }


}
