/*
 * Reads and writes one zone group as its index byte followed by 40 bytes holding the 20x16
 * HostZones grid. Each Decode replaces HostZones with a new grid.
 */
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    public class GroupSettingsNew: ICodec
    {
        public byte GroupIndex { get; set; }

        /// <summary>
        /// 二维数组，20x16
        /// </summary>
        public bool[,] HostZones { get; set; }

        public void Decode(BinaryReader r)
        {
            GroupIndex = r.ReadByte();
            HostZones = Tools.BytesToArray2D(r.ReadBytes(40),20,16);
        }

        public void Encode(BinaryWriter w)
        {
            w.Write(GroupIndex);
            w.Write(Tools.Array2DToBytes(HostZones,20,16));
        }
    }
}
