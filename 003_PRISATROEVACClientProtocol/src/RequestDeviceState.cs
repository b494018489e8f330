using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 请求设备状态
    /// </summary>
    public class RequestDeviceState : ICodec
    {
        /// <summary>
        /// 命令码
        /// </summary>
        public SystemCommand Command { get; private set; }
        
        /// <summary>
        /// 没备序号
        /// </summary>
        public byte DeviceIndex { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public RequestDeviceState()
        {
            Command = SystemCommand.RequestDevice;
        }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="r"></param>
        public void Decode(BinaryReader r)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="w"></param>
        public void Encode(BinaryWriter w)
        {
            //命令字
            w.Write((byte)Command);
            //参数长度
            w.Write((byte)1);
            //设备序号
            w.Write(DeviceIndex);
        }
    }
}
