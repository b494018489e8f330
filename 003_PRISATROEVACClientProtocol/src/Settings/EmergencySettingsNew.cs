/*
 * Reads and writes one device's emergency links as a device index byte followed by eight 65-byte
 * link records. Each record holds 20 output bytes, 40 zone bytes, a 2-byte delay, and one byte
 * each for audio source, play mode and source index. Records travel in reverse order in both
 * directions, with slot 7 first and slot 0 last. Each decoded link is also stored in the static
 * InputLinkedDataTemp, which all instances share.
 */
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    public class EmergencySettingsNew:ICodec
    {
        public byte DeviceIndex { get; set; }
        public LinkedDataNew[] InputLinkedData { get; private set;  } = new LinkedDataNew[8];

        /// <summary>
        /// Shared by all instances; holds the last decoded links.
        /// </summary>
        public static LinkedDataNew[] InputLinkedDataTemp { get; private set; } = new LinkedDataNew[8];

        public void Decode(BinaryReader r)
        {
            DeviceIndex = r.ReadByte();
            for (int i = 8 - 1; i >= 0; i--)
            {
                var obj = new LinkedDataNew();

                // The byte counts match one bit per cell: a 20x8 grid is 160 bits, or 20 bytes,
                // and a 20x16 grid is 320 bits, or 40 bytes.
                obj.HostOutputArray = Tools.BytesToArray2D(r.ReadBytes(20), 20, 8);
                

                obj.HostZoneArray = Tools.BytesToArray2D(r.ReadBytes(40), 20, 16);
             

                obj.Delay =r.ReadInt16();
                obj.AudioSource = (AudioLinesNew)r.ReadByte();
                obj.Mode = (PlayMode)r.ReadByte();
                obj.AudioSourceIndex = r.ReadByte();

                InputLinkedData[i] = obj;
                InputLinkedDataTemp[i] = obj;
            }

        }
        public void Encode(BinaryWriter w)
        {

            w.Write(DeviceIndex);

            for (int i = InputLinkedData.Length-1; i >= 0; i--)
            {
                var l = InputLinkedData[i];
                if (l == null)
                {
                    // An empty slot goes out as a link with no outputs, no zones and no delay.
                    l = new LinkedDataNew();
                }
                w.Write(Tools.Array2DToBytes(l.HostOutputArray, 20, 8));

                w.Write(Tools.Array2DToBytes(l.HostZoneArray, 20, 16));

                w.Write(l.Delay);
                w.Write((byte)l.AudioSource);
                w.Write((byte)l.Mode);
                w.Write(l.AudioSourceIndex);
            }
        }
    }
}
