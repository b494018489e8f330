/*
 * Decodes one device status record. The leading index byte chooses both the device kind and the
 * payload decoder, and that decoder then reads the rest of the record from the same reader.
 */
using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 设备状态
    /// </summary>
    public class DeviceState : ICodec
    {
        /// <summary>
        /// 设备序号
        /// </summary>
        public byte DeviceIndex { get; set; }

        public DeviceKind Kind { get; set; }

        public ICodec Payload { get; set; }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="r"></param>
        public virtual void Decode(BinaryReader r)
        {
            // Indices 21–31 and 97–255 fall through to NotSupportedException, which leaves Kind
            // and Payload as they were.
            DeviceIndex = r.ReadByte();

            // Index 0 is the master host. It uses the same host layout as indices 1–20 but is
            // flagged afterwards, because HostState.Decode never sets IsMaster.
            if (DeviceIndex == 0)
            {
                Kind = DeviceKind.Master;
                var m = new HostState();
                m.Decode(r);
                m.IsMaster = true;
                Payload = m;
            }
            else if (DeviceIndex >= 1 && DeviceIndex <= 20)
            {
                Kind = DeviceKind.Host;
                var m = new HostState();
                m.Decode(r);
                Payload = m;
            }
            else if (DeviceIndex >= 32 && DeviceIndex <= 63)
            {
                // Both microphone ranges share one payload layout and only Kind differs: for
                // example, index 40 gives Microphone and index 70 gives EmMicrophone.
                Kind = DeviceKind.Microphone;
                var m = new MicrophoneState();
                m.Decode(r);
                Payload = m;
            }
            else if (DeviceIndex >= 64 && DeviceIndex <= 96)
            {
                Kind = DeviceKind.EmMicrophone;
                var m = new MicrophoneState();
                m.Decode(r);
                Payload = m;
            }
            else
                throw new NotSupportedException();
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="w"></param>
        public virtual void Encode(BinaryWriter w)
        {
            throw new NotSupportedException();
        }
    }
}
