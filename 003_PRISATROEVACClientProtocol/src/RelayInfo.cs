using System;
using System.IO;
using PRISATRO.EVAC.Client.Protocol.Settings;

namespace PRISATRO.EVAC.Client.Protocol
{
    public class RelayInfo : ICodec
    {
        /// <summary>
        /// 命令码
        /// </summary>
        public SystemCommand Command { get; set; } = SystemCommand.RelayControl;

        /// <summary>
        /// 继电器动作
        /// </summary>
        public RelayAction Action { get; set; }

        /// <summary>
        /// 读取继电器当前状态
        /// </summary>
        public bool[,] HostRelays { get; set; }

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
            //命令码
            w.Write((byte)Command);
           //参数长度
            w.Write((byte)(0));
            //继电器动作
            w.Write((byte)Action);
            //继电器状态
            var relays = Tools.Array2DToBytes(HostRelays);
            w.Write(relays);
        }
    }
}
