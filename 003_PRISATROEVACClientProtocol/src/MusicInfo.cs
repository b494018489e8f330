using System;
using System.IO;
using PRISATRO.EVAC.Client.Protocol.Settings;

namespace PRISATRO.EVAC.Client.Protocol
{
    public class MusicInfo : ICodec
    {
        /// <summary>
        /// 命令码
        /// </summary>
        public SystemCommand Command { get; private set; }

        /// <summary>
        /// 播放模式
        /// </summary>
        public PlayMode PlayMode { get; set; }

        /// <summary>
        /// 音乐序号
        /// </summary>
        public byte MusicIndex { get; set; }

        /// <summary>
        /// 选中的主机
        /// </summary>
        public bool[,] HostZones { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public MusicInfo()
        {
            Command = SystemCommand.MusicControl;
            //主机及分区数目
            HostZones = new bool[20, 8];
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
            //命令码
            w.Write((byte)Command);
            //参数长度
            w.Write((byte)(0));
            //播放模式
            w.Write((byte)PlayMode);
            //音乐序号
            w.Write(MusicIndex);
            //主机区域
            var zones = Tools.Array2DToBytes(HostZones);
            w.Write(zones);
        }
    }
}
