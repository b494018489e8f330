using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 设备状态响应
    /// </summary>
    public class ResponseDeviceState : ICodec
    {
        /// <summary>
        /// 命令码
        /// </summary>
        public SystemCommand Command { get; set; }

        /// <summary>
        /// 响应对象
        /// </summary>
        public DeviceState Payload { get; set; }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public ResponseDeviceState()
        {
            Payload = new DeviceState();
        }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="r"></param>
        public void Decode(BinaryReader r)
        {
            Command = (SystemCommand)r.ReadByte();
            Payload.Decode(r);
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="w"></param>
        public void Encode(BinaryWriter w)
        {
            throw new NotSupportedException();
        }
    }
}
