using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 系统版本
    /// </summary>
    public class SystemVersion : ICodec
    {
        /// <summary>
        /// 命令码
        /// </summary>
        public SystemCommand Command { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SystemVersion()
        {
            Command = SystemCommand.SystemVersion;
        }

        /// <summary>
        /// 版本号
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="r"></param>
        public void Decode(BinaryReader r)
        {
            //命令码
            Command = (SystemCommand)r.ReadByte();
            r.ReadByte();

            r.ReadByte();
            
            long length = r.BaseStream.Length - r.BaseStream.Position;

            var buff = r.ReadBytes((int)length);

            Version = System.Text.Encoding.Default.GetString(buff);
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="w"></param>
        public void Encode(BinaryWriter w)
        {
            //命令码
            w.Write((byte)Command);
            w.Write((byte)0);
        }
    }
}
