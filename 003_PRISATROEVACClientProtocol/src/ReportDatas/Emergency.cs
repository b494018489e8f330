/*
 * Parses an emergency report: a device index and a trigger mode, then, only in Auto mode, 16 input
 * states from four bytes and 16 output flags from two. Encoding is not supported.
 */
using System;
using System.Collections;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol.ReportDatas
{
    public class Emergency : ICodec
    {
        public byte DeviceIndex { get; set; }
        public TriggerMode Mode { get; set; }
        public InputState[] Inputs { get; private set; } = new InputState[16];
        public bool[] Outputs { get; private set; } = new bool[16];

        public void Encode(BinaryWriter w)
        {
            throw new NotSupportedException();
        }

        public void Decode(BinaryReader r)
        {
            DeviceIndex = r.ReadByte();
            Mode = (TriggerMode)r.ReadByte();
            // Any other mode ends the payload after two bytes and leaves Inputs and Outputs as
            // they were.
            if (Mode == TriggerMode.Auto)
            {
                Tools.GetInputStates(r.ReadBytes(4)).CopyTo(Inputs, 0);
                BitArray Output = new BitArray(r.ReadBytes(2));
                // BitArray takes the low bit of byte 0 first, so the bytes 0x01, 0x80 set
                // Outputs[0] and Outputs[15].
                Output.CopyTo(Outputs, 0);
            }
        }
    }
}
