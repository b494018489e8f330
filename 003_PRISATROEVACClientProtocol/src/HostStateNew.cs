/*
 * Decodes a host's status block into HostState fields in a fixed byte order. The block holds
 * status flag bytes, 2 bytes of input states, 1 byte of output states, an amplifier flag byte, 8
 * bytes of zone states, two audio line codes and 16 impedance pairs. After reading, a zone line
 * reported as short is relabelled as overload when its impedance lies strictly between 100 and
 * 160.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
	public class HostStateNew : HostState, ICodec
	{
		/// <summary>
		/// Zones and Impedances hold 16 entries each, which sets how many impedance pairs Decode
		/// reads.
		/// </summary>
		public HostStateNew()
		{
			Zones = new ZoneState[16];
			Impedances = new LineImpedance[16];
		}

		public override void Decode(BinaryReader r)
		{
			// BitArray treats the byte's least significant bit as index 0, so flags[0] is the 0x01
			// bit.
			var flags = new BitArray(r.ReadBytes(1));
			AcPower = flags[0];
			DcPower = flags[1];
			Online = flags[2];
			PTT = flags[3];
			Sdcard = Tools.GetSdcardState(flags[5], flags[4]);
			All = flags[6];

			flags = new BitArray(r.ReadBytes(1));
			DcPowerOutput = flags[0];
			StateOutput = flags[1];
			EmergencyOutput = flags[2];

			Tools.GetInputStates(r.ReadBytes(2)).CopyTo(Inputs, 0);
			Tools.GetOutputStates(r.ReadBytes(1)).CopyTo(Outputs, 0);


			flags = new BitArray(r.ReadBytes(1));
			MainAmplifier = flags[0];
			SpareAmplifier = flags[1];
			SpareAmplifierSet = flags[2];

		
            Tools.GetZoneStatesNew(r.ReadBytes(8)).CopyTo(Zones, 0);


            // Both audio lines are stored as AudioLines, whose byte codes are the same as AudioLinesNew.
            PlayingAudio = (AudioLines)r.ReadByte();
			BackgroundAudio = (AudioLines)r.ReadByte();

			for (int i = 0; i < Impedances.Length; i++)
			{
                Impedances[i].LineA = r.ReadUInt16();
                Impedances[i].LineB = r.ReadUInt16();
			}

            for (int i = 0; i < Zones.Length; i++)
            {
                // A short on LineA with impedance 120 becomes Overload, but at exactly 100 or 160
                // it stays Short.
                if(Zones[i].LineA== LineState.Short&&Impedances[i].LineA>100&& Impedances[i].LineA<160)
                {
                    Zones[i].LineA = LineState.Overload;
                }
                if (Zones[i].LineB == LineState.Short && Impedances[i].LineB > 100 && Impedances[i].LineB < 160)
                {
                    Zones[i].LineB = LineState.Overload;
                }
            }
		}
    }
}
