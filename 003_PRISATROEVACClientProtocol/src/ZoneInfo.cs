using System;
using System.IO;
using PRISATRO.EVAC.Client.Protocol.Settings;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 16分区控制
    /// </summary>
    public class ZoneInfo : ICodec
    {
        /// <summary>
        /// 命令码
        /// </summary>
        public SystemCommand Command { get; private set; }

        /// <summary>
        /// 16 分区控制模式：0:开启区域;1:关闭区域;2 分组开启;3 分组关闭
        /// </summary>
        public ZoneControlMode Mode { get; set; }

        /// <summary>
        /// 控制源[MASTER 机]:0:MIC;5:背景;6:状态;8:报警
        /// </summary>
        public AudioLines Source { get; set; }

        /// <summary>
        /// 分组序号 0：分组 0,可设置；1：分组 1, 呼叫更多(MIC All)；2：分组 2, 一区；3:分组 3, 二区；4：分组 4, 三区；5：分组 5, 四区；6：分组 6, 一二区；7：分组 7,二三区；8：分组 8, 一三区；9：分组 9, 一二三区
        /// </summary>
        public byte GroupIndex { get; set; }

        //要控制的16分区主机
        public bool[,] HostZones { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ZoneInfo()
        {
            Command = SystemCommand.Zone16Control;
            //主机及分区数目
            HostZones = new bool[20, 16];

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

            //模式
            w.Write((byte)Mode);
            //源
            w.Write((byte)Source);

            if (Mode == ZoneControlMode.OpenZone || Mode == ZoneControlMode.CloseZone)
            {
                //分区
                var zones = Tools.Array2DToBytes(HostZones);
                w.Write(zones);
            }
            else
            {
                //分组
                w.Write(GroupIndex);
            }
        }
        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="r"></param>
        public void Decode(BinaryReader r)
        {
            throw new NotSupportedException();
        }
    }
}
