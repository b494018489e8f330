/*
 * Builds a global-settings write request: the command, action and kind bytes, followed by the
 * encoded Payload. Decoding is not supported.
 */
using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    public class ConfigGlobalSettings : ICodec
    {
        public SystemCommand Command { get; set; } = SystemCommand.Zone16GlobalSettings;
        public SettingsAction Action { get; set; }
        public SettingsKind Kind { get; set; }
        public ICodec Payload { get; set; }

        public void Decode(BinaryReader r)
        {
            throw new NotSupportedException();
        }

        public void Encode(BinaryWriter w)
        {
            w.Write((byte)Command);
            w.Write((byte)Action);
            w.Write((byte)Kind);

            // The three header bytes are already in the writer when a null Payload throws, so the
            // writer holds a partial request.
            if (Payload == null)
            {
                throw new InvalidOperationException("编解码器未初始化！");
            }
            Payload.Encode(w);
        }
    }
}
