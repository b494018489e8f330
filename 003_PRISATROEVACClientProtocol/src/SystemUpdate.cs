using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 系统升级
    /// </summary>
    public class SystemUpdate : ICodec
    {
        /// <summary>
        /// 命令码
        /// </summary>
        public SystemCommand Command { get; private set; }

        /// <summary>
        /// 传动方向
        /// </summary>
        public SystemUpdateDirection Direction { get; set; }

        /// <summary>
        /// 动作
        /// </summary>
        public SystemUpdateAction Action { get; set; }

        /// <summary>
        /// 固件类型
        /// </summary>
        public FirmwareKind Firmware { get; set; }

        /// <summary>
        /// 总段数
        /// </summary>
        public ushort SegmentTotal { get; set; }

        /// <summary>
        /// 当前段数
        /// </summary>
        public ushort SegmentCount { get; set; }

        /// <summary>
        /// 固件的 CRC 值
        /// </summary>
        public byte[] CRC { get; private set; }

        /// <summary>
        /// 数据
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SystemUpdate()
        {
            Command = SystemCommand.SystemUpdate;
            CRC = new byte[4];
            Data = new byte[256];
        }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="r"></param>
        public void Decode(BinaryReader r)
        {
            //命令字
            Command = (SystemCommand)r.ReadByte();
            //传输方向
            Direction = (SystemUpdateDirection)r.ReadByte();
            //系统升级动作
            Action = (SystemUpdateAction)r.ReadByte();
            //固件类型
            Firmware = (FirmwareKind)r.ReadByte();

            CRC = r.ReadBytes(4);
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="w"></param>
        public void Encode(BinaryWriter w)
        {
            //命令字 0
            w.Write((byte)Command);
            //传输方向 0
            w.Write((byte)Direction);
            //系统升级动作 1
            w.Write((byte)Action);
            //固件类型 1
            w.Write((byte)Firmware);

            switch (Action)
            {
                case SystemUpdateAction.Upload:
                    w.Write(SegmentTotal);
                    w.Write(SegmentCount);
                    w.Write(Data);
                    break;

                case SystemUpdateAction.Update:
                    w.Write(CRC);
                    break;

                case SystemUpdateAction.Get:
                    break;

                default:
                    throw new NotSupportedException();
            }
        }
    }
}
