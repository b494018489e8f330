/*
 * Decodes one device status record and chooses the payload decoder from its leading index byte.
 * Index 0 is the master host, 1–19 are other hosts, 32–63 are microphones and 64–95 are emergency
 * microphones. Hosts get a HostStateNew and microphones get a MicrophoneState, and each decoder
 * reads the rest of the record from the same reader.
 */
using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
	public class DeviceStateNew: DeviceState,ICodec
	{
		public override void Decode(BinaryReader r)
		{

            DeviceIndex = r.ReadByte();

            if (DeviceIndex == 0)
            {
                Kind = DeviceKind.Master;
                var d = new HostStateNew();
                d.Decode(r);
                d.IsMaster = true;
                Payload = d;
                return;
            }

            if (DeviceIndex >= 1 && DeviceIndex <= 19)
            {
                Kind = DeviceKind.Host;
                var d = new HostStateNew();
                d.Decode(r);
                Payload = d;
                return;
            }

            if (DeviceIndex >= 32 && DeviceIndex <= 63)
            {
                Kind = DeviceKind.Microphone;
                var d = new MicrophoneState();
                d.Decode(r);
                Payload = d;
                return;
            }

            if (DeviceIndex >= 64 && DeviceIndex <= 95)
            {
                Kind = DeviceKind.EmMicrophone;
                var d = new MicrophoneState();
                d.Decode(r);
                Payload = d;
                return;
            }
            // Indexes 20–31 and indexes above 95 have no decoder, so decoding stops here.
            throw new NotSupportedException();
		}

		public override void Encode(BinaryWriter w)
		{
			throw new NotSupportedException();
		}
	}
}
