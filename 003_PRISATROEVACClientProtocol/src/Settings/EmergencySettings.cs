/*
 * Payload types for global settings. Each one encodes its fields in a fixed order, and its Decode
 * must read them in that same order. EmergencySettings carries linkage data for eight of the 16
 * inputs per package. GroupSettings, IPAddressSettings and MacSettings are short fixed-size
 * records, and SystemSettings is the system-wide block. BinaryReader and BinaryWriter handle
 * multi-byte numbers, so they are little-endian.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    public class EmergencySettings : ICodec
    {
        /// <summary>
        /// Selects which block of eight inputs the package covers; only 0 and 1 fit the 16-slot
        /// array.
        /// </summary>
        public byte PackageIndex { get; set; }
        public byte DeviceIndex { get; set; }
        /// <summary>
        /// Slots start out null and are filled by Decode or by the caller. Encode needs all eight
        /// slots of its block to be set.
        /// </summary>
        public LinkedData[] InputLinkedData { get; private set; } = new LinkedData[16];

        public void Decode(BinaryReader r)
        {
            // Any failure, such as a short stream, is printed to the console and swallowed, which
            // leaves the slots decoded so far filled.
            try
            {
                PackageIndex = r.ReadByte();
                DeviceIndex = r.ReadByte();

                // m is the highest input in the block. PackageIndex 0 gives 7, so the loop fills
                // slots 7 down to 0; PackageIndex 1 fills 15 down to 8.
                int m = (PackageIndex + 1) * 8 - 1;
                for (int k = m; k >= m - 7; k--)
                {
                    LinkedData data = new LinkedData();
                    // Each entry is 85 bytes: two 40-byte arrays, a two-byte delay and three
                    // single bytes. A whole package is therefore 2 + 8 × 85 = 682 bytes.
                    data.HostOutputArray = Tools.BytesToArray2D(r.ReadBytes(5 * 8));
                    data.HostZoneArray = Tools.BytesToArray2D(r.ReadBytes(5 * 8));
                    data.Delay = r.ReadInt16();
                    data.AudioSource = (EMGAudioSource)r.ReadByte();
                    data.Mode = (PlayMode)r.ReadByte();
                    data.AudioSourceIndex = r.ReadByte();
                    // The stream runs in descending order, so the first entry read lands in the
                    // highest slot of the block.
                    InputLinkedData[k] = data;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        public void Encode(BinaryWriter w)
        {
            w.Write(PackageIndex);
            w.Write(DeviceIndex);
            // This uses the same index walk as Decode, so the byte order round-trips. Nothing
            // catches errors here, so a PackageIndex above 1 throws IndexOutOfRangeException.
            int m = (PackageIndex + 1) * 8 - 1;
            for (int k = m; k >= m - 7; k--)
            {
                // A slot left null throws NullReferenceException.
                LinkedData data = InputLinkedData[k];
                w.Write(Tools.Array2DToBytes(data.HostOutputArray));
                w.Write(Tools.Array2DToBytes(data.HostZoneArray));
                w.Write(data.Delay);
                w.Write((byte)data.AudioSource);
                w.Write((byte)data.Mode);
                w.Write(data.AudioSourceIndex);
            }
        }
    }

    public class LinkedData
    {
        /// <summary>
        /// Each array is 20 by 16 cells, and 40 bytes gives exactly one bit per cell.
        /// </summary>
        public bool[,] HostOutputArray { get; set; } = new bool[5 * 4, 16];
        public bool[,] HostZoneArray { get; set; } = new bool[5 * 4, 16];
        public short Delay { get; set; }
        public EMGAudioSource AudioSource { get; set; }
        public PlayMode Mode { get; set; }
        public byte AudioSourceIndex { get; set; }

        public LinkedData()
        {
        }
    }

    public class GroupSettings : ICodec
    {
        public byte GroupIndex { get; set; }
        public bool[,] HostZones { get; set; }

        public void Decode(BinaryReader r)
        {
            GroupIndex = r.ReadByte();
            // 16 / 8 * 5 * 4 uses integer arithmetic: 2 × 5 × 4 = 40 bytes for the zone matrix.
            HostZones = Tools.BytesToArray2D(r.ReadBytes(16 / 8 * 5 * 4));
        }

        public void Encode(BinaryWriter w)
        {
            w.Write(GroupIndex);
            w.Write(Tools.Array2DToBytes(HostZones));
        }
    }

    [Serializable]
    public class IPAddressSettings : ICodec
    {
        public byte[] IP { get; set; } = new byte[4];
        public ushort Port { get; set; }
        public byte[] SubnetMask { get; set; } = new byte[4];
        public byte[] Gateway { get; set; } = new byte[4];

        /// <summary>
        /// The record is 14 bytes in all: four IP bytes, a two-byte port, four mask bytes and four
        /// gateway bytes.
        /// </summary>
        public void Encode(BinaryWriter w)
        {
            // Arrays are written at their own length, so any length other than four shifts every
            // later field for the reader.
            w.Write(IP);
            w.Write(Port);
            w.Write(SubnetMask);
            w.Write(Gateway);
        }

        public void Decode(BinaryReader r)
        {
            // At the end of the stream, ReadBytes returns a shorter array instead of throwing.
            IP = r.ReadBytes(4);
            Port = r.ReadUInt16();
            SubnetMask = r.ReadBytes(4);
            Gateway = r.ReadBytes(4);
        }
    }

    public class MacSettings : ICodec
    {
        public byte[] MAC { get; set; } = new byte[6];

        public void Decode(BinaryReader r)
        {
            MAC = r.ReadBytes(6);
        }

        public void Encode(BinaryWriter w)
        {
            w.Write(MAC);
        }
    }

    public class SystemSettings : ICodec
    {
        public byte HostCount { get; set; }
        public byte RemoteMicCount { get; set; }
        public byte EmRemoteMicCount { get; set; }
        public bool[,] ZoneEnabled { get; set; } = new bool[20, 16];
        public bool[] SpareArmplifter { get; set; } = new bool[20];
        /// <summary>
        /// Holds 44 priority bytes by default. Decode reads as many bytes as the list holds at that
        /// moment.
        /// </summary>
        public List<byte> AudioPriority { get; set; } = new byte[11 * 4].ToList();
        public bool PTTVoiceSwitch { get; set; }
        public byte PTTVoiceSwitch1 { get; set; }
        public byte PTTVoiceSwitch2 { get; set; }
        public byte GroupCount { get; set; }
        public bool PromptVoiceSwitch { get; set; }
        public byte PushVoiceIndex { get; set; }
        public byte ReleaseVoiceIndex { get; set; }
        public EnumMicrophoneLine MicrophoneLine { get; set; }
        public byte Impedance { get; set; }
        /// <summary>
        /// The property is static, so all SystemSettings instances share one value and each Decode
        /// overwrites it for all of them.
        /// </summary>
        public static EnumFireMode FireContactMode { get; set; }
        public uint ImpedanceTime { get; set; }
        public bool ImpedanceTimeMode { get; set; }
        public bool[] DCPower { get; set; } = new bool[20];
        public byte PromptVoiceCount { get; set; }
        public byte EvacVoiceCount { get; set; }
        public byte AlertVoiceCount { get; set; }
        public byte MusicCount { get; set; }
        public bool PartitionDetectionSwitch { get; set; }

        public void Encode(BinaryWriter w)
        {
            w.Write(HostCount);
            w.Write(RemoteMicCount);
            w.Write(EmRemoteMicCount);
            // GroupCount is written fourth, before the zone matrix, even though it is declared
            // later. Each bool takes one byte.
            w.Write(GroupCount);
            w.Write(Tools.Array2DToBytes(ZoneEnabled));
            for (var i = 0; i < SpareArmplifter.Length; i++)
            {
                w.Write(SpareArmplifter[i]);
            }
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
            w.Write(PartitionDetectionSwitch);
            w.Write(ImpedanceTimeMode);
            w.Write(ImpedanceTime);
            for (var i = 0; i < DCPower.Length; i++)
            {
                w.Write(DCPower[i]);
            }
        }

        /// <summary>
        /// Reads 147 bytes: the fields Encode writes, in the same order, plus four trailing count
        /// bytes.
        /// </summary>
        public void Decode(BinaryReader r)
        {
            HostCount = r.ReadByte();
            RemoteMicCount = r.ReadByte();
            EmRemoteMicCount = r.ReadByte();
            GroupCount = r.ReadByte();
            ZoneEnabled = Tools.BytesToArray2D(r.ReadBytes(16 / 8 * 5 * 4));
            for (var i = 0; i < SpareArmplifter.Length; i++)
            {
                SpareArmplifter[i] = r.ReadBoolean();
            }
            // If the stream was short, the list shrinks, and the next Decode reads fewer priority
            // bytes.
            AudioPriority = r.ReadBytes(AudioPriority.Count).ToList();
            PTTVoiceSwitch = r.ReadBoolean();
            PTTVoiceSwitch1 = r.ReadByte();
            PTTVoiceSwitch2 = r.ReadByte();
            PromptVoiceSwitch = r.ReadBoolean();
            PushVoiceIndex = r.ReadByte();
            ReleaseVoiceIndex = r.ReadByte();
            MicrophoneLine = (EnumMicrophoneLine)r.ReadByte();
            Impedance = r.ReadByte();
            FireContactMode = (EnumFireMode)r.ReadByte();
            PartitionDetectionSwitch = r.ReadBoolean();
            ImpedanceTimeMode = r.ReadBoolean();
            ImpedanceTime = r.ReadUInt32();
            for (var i = 0; i < DCPower.Length; i++)
            {
                DCPower[i] = r.ReadBoolean();
            }
            // Encode does not write these four counts; they are only read.
            PromptVoiceCount = r.ReadByte();
            EvacVoiceCount = r.ReadByte();
            AlertVoiceCount = r.ReadByte();
            MusicCount = r.ReadByte();
        }
    }
}
