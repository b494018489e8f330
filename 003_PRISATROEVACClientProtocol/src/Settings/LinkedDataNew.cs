/*
 * Holds one emergency link: 20x8 output and 20x16 zone grids, all false by default, plus delay,
 * audio source, play mode and source index.
 */
namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    public class LinkedDataNew
    {
        public bool[,] HostOutputArray { get; set; } = new bool[20, 8];

        public bool[,] HostZoneArray { get; set; } = new bool[20, 16];

        public short Delay { get; set; }

        public AudioLinesNew AudioSource { get; set; }

        public PlayMode Mode { get; set; }

        public byte AudioSourceIndex { get; set; }
    }
}
