/*
 * Builds a 16-zone control request from the command byte, a fixed 0x00 byte, and the mode and
 * audio source bytes. OpenZone and CloseZone then append the 40-byte 20x16 HostZones grid, while
 * every other mode appends only GroupIndex. Decoding is not supported.
 */
using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
	public class ZoneInfoNew : ICodec
	{


        public SystemCommand Command { get; private set; } = SystemCommand.Zone16Control;

        public ZoneControlMode Mode { get; set; }

        public AudioLinesNew Source { get; set; }

        /// <summary>
        /// 二维数组，默认为20x16的全false数组
        /// </summary>
        public bool[,] HostZones { get; set; } = new bool[20, 16];

        public byte GroupIndex { get; set; }

		#region ICodec


        public void Encode(BinaryWriter w)
        {
            w.Write((byte)Command);
            w.Write((byte)0x00);

            w.Write((byte)Mode);
            w.Write((byte)Source);

            // With mode OpenZone the request is 44 bytes long; with any mode other than OpenZone
            // or CloseZone it is 5 bytes.
            if (Mode == ZoneControlMode.OpenZone || Mode == ZoneControlMode.CloseZone)
            {
                var bytes = Tools.Array2DToBytes(HostZones, 20, 16);
                w.Write(bytes);
            }
            else
            {
                w.Write(GroupIndex);
            }
        }

        public void Decode(BinaryReader r)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
