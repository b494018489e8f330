/*
 * Decodes a device-state reply by reading the command byte and passing the rest of the reader to
 * the preallocated DeviceStateNew payload. Encoding is not supported.
 */
using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
	public class ResponseDeviceStateNew : ICodec
	{
		public SystemCommand Command { get; set; }

		public DeviceStateNew Payload { get; set; } = new DeviceStateNew();

		#region ICodec

		public void Decode(BinaryReader r)
		{
			Command = (SystemCommand)r.ReadByte();
			Payload.Decode(r);
		}

		public void Encode(BinaryWriter w)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
