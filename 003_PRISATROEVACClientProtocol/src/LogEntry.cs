using System;
using System.Collections.Generic;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 日志实体
    /// </summary>
    public class LogEntry : ICodec
    {
        /// <summary>
        /// 日期日志发生的时间
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// 序号主机号或一体化宽带话筒地址： 0：机箱内主机 1-20：选配主机组织内主机 32-63：一体化宽带话筒 64-95：嵌入式话筒
        /// </summary>
        public byte DeviceIndex { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public LogKind Kind { get; set; }

        /// <summary>
        /// 区域状态
        /// </summary>
        public ZoneState[] Zones { get; protected set; }

        /// <summary>
        /// 输入端口状态
        /// </summary>
        public InputState[] Inputs { get; protected set; }

        /// <summary>
        /// 输出端口状态
        /// </summary>
        public bool[] Outputs { get; protected set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public LogEntry()
        {
            Zones = new ZoneState[16];
            Inputs = new InputState[16];
            Outputs = new bool[16];
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="w"></param>
        public void Encode(BinaryWriter w)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="r"></param>
        public virtual void Decode(BinaryReader r)
        {
            int seconds = BitConverter.ToInt32(r.ReadBytes(4), 0);
            Date = UnixTime.FromUnixTime(seconds);

            Tools.GetZoneStates(r.ReadBytes(8)).CopyTo(this.Zones, 0);
            Tools.GetInputStates(r.ReadBytes(4)).CopyTo(this.Inputs, 0);
            Tools.GetOutputStates(r.ReadBytes(2)).CopyTo(this.Outputs, 0);

            DeviceIndex = r.ReadByte();
            Kind = (LogKind)r.ReadByte();
        }
    }
}
