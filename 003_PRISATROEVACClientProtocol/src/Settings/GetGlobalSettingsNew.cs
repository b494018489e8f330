/*
 * Carries a 16-zone global settings exchange. Encode writes the command, action and kind bytes,
 * then the device index for Emergency or the group index for Group, and nothing further for
 * System, IPAddress or MAC. Decode reads the same three header bytes, then chooses a payload
 * decoder by kind, and that decoder consumes the rest of the reader. Any other kind throws
 * InvalidDataException in either direction.
 */
using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    public class GetGlobalSettingsNew : ICodec
    {
        public SystemCommand Command { get; set; } = SystemCommand.Zone16GlobalSettings;

        public SettingsAction Action { get; set; } = SettingsAction.Get;

        public SettingsKind Kind { get; set; }

        public byte DeviceIndex { get; set; }

        public byte GroupIndex { get; set; }

        public ICodec Payload { get; set; }

        public void Decode(BinaryReader r)
        {
            Command= (SystemCommand)r.ReadByte();
            Action = (SettingsAction)r.ReadByte();
            Kind = (SettingsKind)r.ReadByte();
            // The payload is created here so its type follows the received kind; for example, kind
            // Group gives a GroupSettingsNew, whose Decode reads a group index and 40 zone bytes.
            switch (Kind)
            {
                case SettingsKind.System:
                    Payload = new SystemSettingsNew();
                    break;

                case SettingsKind.Emergency:
                    Payload = new EmergencySettingsNew();
                    break;

                case SettingsKind.IPAddress:
                    Payload = new IPAddressSettings();
                    break;

                case SettingsKind.Group:
                    Payload = new GroupSettingsNew();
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

            // Encode never writes Payload itself, only the header and this selector byte.
            switch (Kind)
            {
                case SettingsKind.Emergency:
                    w.Write(DeviceIndex);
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
