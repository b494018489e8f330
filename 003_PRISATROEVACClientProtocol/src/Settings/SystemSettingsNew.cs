/*
 * Reads and writes the 16-zone system settings block as a fixed sequence of fields. Encode and
 * Decode use the same order up to the DC power flags. After those, Decode reads four more count
 * bytes for prompt voices, evac voices, alert voices and music, which Encode never writes. The
 * array lengths set the wire sizes: 20 spare amplifier bytes, 44 audio priority bytes and 20 DC
 * power bytes, so replacing those arrays with ones of other lengths changes the layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    public class SystemSettingsNew : ICodec
    {
        public byte HostCount { get; set; }

        public byte RemoteMicCount { get; set; }

        public byte EmRemoteMicCount { get; set; }

        /// <summary>
        /// 二维数组，默认20x16的全false数组
        /// </summary>
        public bool[,] ZoneEnabled { get; set; } = new bool[20, 16];

        /// <summary>
        /// 默认20个false
        /// </summary>
        public bool[] SpareArmplifter { get; set; } = new bool[20];

        public bool PTTVoiceSwitch { get; set; }

        public byte PTTVoiceSwitch1 { get; set; }

        public byte PTTVoiceSwitch2 { get; set; }

        public byte GroupCount { get; set; }

        public bool PromptVoiceSwitch { get; set; }

        public byte PushVoiceIndex { get; set; }

        public byte ReleaseVoiceIndex { get; set; }

        public EnumMicrophoneLineNew MicrophoneLine { get; set; }

        public byte Impedance { get; set; }

        /// <summary>
        /// The property is static, so every instance shares one fire contact mode and each Decode
        /// overwrites it for all of them.
        /// </summary>
        public static EnumFireMode FireContactMode { get; set; }

        public bool ZoneCheckSwitch { get; set; }

        public bool ZoneCheckStrictSwitch { get; set; }

        public UInt32 ZoneCheckInterval { get; set; }

        /// <summary>
        /// 默认值44个0
        /// </summary>
        public List<byte> AudioPriority { get; set; } = new byte[44].ToList();

        /// <summary>
        /// Only Decode fills these four counts; Encode leaves them out.
        /// </summary>
        public byte PromptVoiceCount { get; set; }
        public byte EvacVoiceCount { get; set; }
        public byte AlertVoiceCount { get; set; }
        public byte MusicCount { get; set; }

        public bool[] DCPower { get; set; } = new bool[20];
        public void Encode(BinaryWriter w)
        {
            w.Write(HostCount);
            w.Write(RemoteMicCount);
            w.Write(EmRemoteMicCount);

            // GroupCount goes before the zone grid even though its property is declared later, and
            // Decode reads it from the same position.
            w.Write(GroupCount);

            // The 20x16 grid takes 40 bytes at one bit per cell.
            w.Write(Tools.Array2DToBytes(ZoneEnabled, 20, 16));

            for (int i = 0; i < SpareArmplifter.Length; i++)
            {
                // BinaryWriter writes each bool as one byte, so this loop emits 20 bytes.
                w.Write(SpareArmplifter[i]);
            }

            // AudioPriority is written at whatever length it has, and Decode reads back as many
            // bytes as the list currently holds, which is 44 by default.
            w.Write(AudioPriority.ToArray());

            w.Write(PTTVoiceSwitch);
            w.Write(PTTVoiceSwitch1);
            w.Write(PTTVoiceSwitch2);

            w.Write(PromptVoiceSwitch);
            w.Write(PushVoiceIndex);
            w.Write(ReleaseVoiceIndex);

            w.Write((byte)MicrophoneLine);
            w.Write(Impedance);
            w.Write((byte)FireContactMode);

            w.Write(ZoneCheckSwitch);
            w.Write(ZoneCheckStrictSwitch);
            // BinaryWriter writes this as four little-endian bytes.
            w.Write(ZoneCheckInterval);
            for (int i = 0; i < DCPower.Length; i++)
            {
                w.Write(DCPower[i]);
            }
        }

        public void Decode(BinaryReader r)
        {
            HostCount = r.ReadByte();
            RemoteMicCount = r.ReadByte();
            EmRemoteMicCount = r.ReadByte();

            GroupCount = r.ReadByte();

            ZoneEnabled = Tools.BytesToArray2D(r.ReadBytes(40), 20, 16);

            for (int i = 0; i < SpareArmplifter.Length; i++)
            {
                SpareArmplifter[i] = r.ReadBoolean();
            }

            // The read length comes from the current list, so a shorter list set before Decode
            // would shift every field after it.
            AudioPriority = r.ReadBytes(AudioPriority.Count).ToList();

            PTTVoiceSwitch = r.ReadBoolean();
            PTTVoiceSwitch1 = r.ReadByte();
            PTTVoiceSwitch2 = r.ReadByte();

            PromptVoiceSwitch = r.ReadBoolean();
            PushVoiceIndex = r.ReadByte();
            ReleaseVoiceIndex = r.ReadByte();

            MicrophoneLine = (EnumMicrophoneLineNew)r.ReadByte();
            Impedance = r.ReadByte();
            FireContactMode = (EnumFireMode)r.ReadByte();

            ZoneCheckSwitch = r.ReadBoolean();
            ZoneCheckStrictSwitch = r.ReadBoolean();
            ZoneCheckInterval = r.ReadUInt32();
            for (int i = 0; i < DCPower.Length; i++)
            {
                DCPower[i] = r.ReadBoolean();
            }


            PromptVoiceCount = r.ReadByte();
            EvacVoiceCount = r.ReadByte();
            AlertVoiceCount = r.ReadByte();
            MusicCount = r.ReadByte();
        }
    }

    public enum EnumMicrophoneLineNew: byte
    {
        Mix = 0,
        Microphone = 1,
        Line = 2
    }
}
