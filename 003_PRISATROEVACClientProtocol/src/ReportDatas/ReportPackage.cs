/*
 * Decodes incoming report frames. Each frame has a header of magic word, Id, Length and command
 * byte, followed by a payload object that the command selects and that decodes from the same
 * reader. Only emergency reports, 16-zone device reports and device-offline reports have a payload
 * type, and every other command throws NotSupportedException. Neither class here supports
 * encoding.
 */
using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol.ReportDatas
{
    public class ReportPackage : ICodec
    {
        public const ushort MAGIC = Package.MAGIC;
        public short Id { get; set; }
        public short Length { get; set; }
        public SystemCommand Command { get; set; }
        public ICodec Data { get; set; }

        public void Decode(BinaryReader r)
        {
            var magic = r.ReadUInt16();
            // A wrong magic word throws InvalidDataException before any other header field is
            // read.
            if (magic != MAGIC)
            {
                throw new InvalidDataException();
            }
            Id = r.ReadInt16();
            // Length is stored, but it does not limit how many bytes the payload decoder reads.
            Length = r.ReadInt16();
            Command = (SystemCommand)r.ReadByte();
            switch (Command)
            {
                case SystemCommand.ReportEmergency:
                    Data = new Emergency();
                    break;
                case SystemCommand.Zone16ReportDevice:
                    Data = new DeviceState();
                    break;
                case SystemCommand.Zone16GlobalSettings:
                    throw new NotSupportedException();
                case SystemCommand.Zone16Control:
                    throw new NotSupportedException();
                case SystemCommand.MusicControl:
                    throw new NotSupportedException();
                case SystemCommand.SystemLog:
                    throw new NotSupportedException();
                case SystemCommand.RelayControl:
                    throw new NotSupportedException();
                case SystemCommand.QueryHostOnline:
                    throw new NotSupportedException();
                case SystemCommand.SystemUpdate:
                    throw new NotSupportedException();
                case SystemCommand.SystemTiming:
                    throw new NotSupportedException();
                case SystemCommand.RequestDevice:
                    throw new NotSupportedException();
                case SystemCommand.ReportDeviceOffline:
                    Data = new DeviceOffline();
                    break;
                case SystemCommand.SystemVersion:
                    throw new NotSupportedException();
                default:
                    throw new NotSupportedException();
            }
            // Every case that reaches this line has set Data, because all the other cases throw.
            Data.Decode(r);
        }

        public void Encode(BinaryWriter w)
        {
            throw new NotSupportedException();
        }
    }

    public class DeviceOffline : ICodec
    {
        public byte DeviceIndex { get; set; }

        /// <summary>
        /// The payload is two bytes: the first is read and discarded, and the second is the device
        /// index.
        /// </summary>
        public void Decode(BinaryReader r)
        {
            r.ReadByte();
            DeviceIndex = r.ReadByte();
        }

        public void Encode(BinaryWriter w)
        {
            throw new NotSupportedException();
        }
    }
}
