using System.Collections;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// Bit packing shared by the codecs. Bits run least significant first, as BitArray reads them.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Packs a [rows, cols] grid row by row, cols / 8 bytes a row: [20,16] gives 40 bytes.
        /// </summary>
        public static byte[] Array2DToBytes(bool[,] array)
        {
            return Array2DToBytes(array, array.GetLength(0), array.GetLength(1));
        }

        public static byte[] Array2DToBytes(bool[,] array, int rows, int cols)
        {
            int rowBytes = cols / 8;
            var bytes = new byte[rows * rowBytes];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    if (array[r, c])
                    {
                        bytes[r * rowBytes + c / 8] |= (byte)(1 << (c % 8));
                    }
                }
            }
            return bytes;
        }

        /// <summary>
        /// Unpacks 40 bytes into a [20,16] grid.
        /// </summary>
        public static bool[,] BytesToArray2D(byte[] bytes)
        {
            return BytesToArray2D(bytes, 20, 16);
        }

        public static bool[,] BytesToArray2D(byte[] bytes, int rows, int cols)
        {
            int rowBytes = cols / 8;
            var array = new bool[rows, cols];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    array[r, c] = (bytes[r * rowBytes + c / 8] & (1 << (c % 8))) != 0;
                }
            }
            return array;
        }

        /// <summary>
        /// Two bits an input, four inputs a byte.
        /// </summary>
        public static InputState[] GetInputStates(byte[] bytes)
        {
            var states = new InputState[bytes.Length * 4];
            for (int i = 0; i < states.Length; i++)
            {
                states[i] = (InputState)((bytes[i / 4] >> (i % 4 * 2)) & 0x03);
            }
            return states;
        }

        /// <summary>
        /// One bit an output.
        /// </summary>
        public static bool[] GetOutputStates(byte[] bytes)
        {
            var states = new bool[bytes.Length * 8];
            new BitArray(bytes).CopyTo(states, 0);
            return states;
        }

        /// <summary>
        /// Byte k holds zone 2k in its low nibble and zone 2k+1 in its high nibble; in a nibble,
        /// bits 0-1 are line A and bits 2-3 line B.
        /// </summary>
        public static ZoneState[] GetZoneStates(byte[] bytes)
        {
            var zones = new ZoneState[bytes.Length * 2];
            for (int z = 0; z < zones.Length; z++)
            {
                int nibble = bytes[z / 2] >> (z % 2 * 4);
                zones[z].LineA = (LineState)(nibble & 0x03);
                zones[z].LineB = (LineState)((nibble >> 2) & 0x03);
            }
            return zones;
        }

        /// <summary>
        /// The first half of the bytes holds line A of every zone, two bits a zone, and the second
        /// half line B.
        /// </summary>
        public static ZoneState[] GetZoneStatesNew(byte[] bytes)
        {
            int half = bytes.Length / 2;
            var zones = new ZoneState[half * 4];
            for (int z = 0; z < zones.Length; z++)
            {
                int shift = z % 4 * 2;
                zones[z].LineA = (LineState)((bytes[z / 4] >> shift) & 0x03);
                zones[z].LineB = (LineState)((bytes[half + z / 4] >> shift) & 0x03);
            }
            return zones;
        }

        public static SdcardState GetSdcardState(bool bit5, bool bit4)
        {
            return (SdcardState)((bit5 ? 2 : 0) + (bit4 ? 1 : 0));
        }
    }
}
