/*
 * Handles global-settings queries. Encode writes the request header plus the indexes that some
 * kinds need. Decode reads a reply header, then creates and decodes the payload type that Kind
 * selects. Command and Action default to the 16-zone settings command and Get, but Decode
 * overwrites both with whatever the reply carries and does not check them.
 */
using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    public class GetGlobalSettings : ICodec
    {
        public SystemCommand Command { get; set; } = SystemCommand.Zone16GlobalSettings;
        public SettingsAction Action { get; set; } = SettingsAction.Get;
        public SettingsKind Kind { get; set; }
        public byte DeviceIndex { get; set; }
        public byte GroupIndex { get; set; }
        public ICodec Payload { get; set; }

        public void Decode(BinaryReader r)
        {
            Command = (SystemCommand)r.ReadByte();
            Action = (SettingsAction)r.ReadByte();
            Kind = (SettingsKind)r.ReadByte();

            // RemoteMic and unknown kinds throw InvalidDataException before any payload bytes are
            // read.
            switch (Kind)
            {
                case SettingsKind.System:
                    Payload = new SystemSettings();
                    break;
                case SettingsKind.Emergency:
                    Payload = new EmergencySettings();
                    break;
                case SettingsKind.IPAddress:
                    Payload = new IPAddressSettings();
                    break;
                case SettingsKind.Group:
                    Payload = new GroupSettings();
                    break;
                case SettingsKind.MAC:
                    Payload = new MacSettings();
                    break;
                default:
                    throw new InvalidDataException();
            }
            Payload.Decode(r);
        }

        public void Encode(BinaryWriter w)
        {
            w.Write((byte)Command);
            w.Write((byte)Action);
            w.Write((byte)Kind);
            // Emergency requests carry two extra bytes and Group requests carry one, while a
            // System request is just the three header bytes. Any other kind throws after the
            // header has been written.
            switch (Kind)
            {
                case SettingsKind.Emergency:
                    w.Write(DeviceIndex);
                    w.Write(GroupIndex);
                    break;
                case SettingsKind.Group:
                    w.Write(GroupIndex);
                    break;
                case SettingsKind.System:
                case SettingsKind.IPAddress:
                case SettingsKind.MAC:
                    break;
                default:
                    throw new InvalidDataException();
            }
        }
    }
}
