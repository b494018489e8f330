using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 系统时间
    /// </summary>
    public class SystemTiming : ICodec
    {
        /// <summary>
        /// 命令码
        /// </summary>
        public SystemCommand Command { get; private set; }

        /// <summary>
        /// 
        /// 构造函
        /// 数
        /// </summary>
        public SystemTiming()
        {
            Command = SystemCommand.SystemTiming;
        }

        /// <summary>
        /// 年
        /// </summary>
        public byte Year { get; set; }

        /// <summary>
        /// 月
        /// </summary>
        public byte Month { get; set; }

        /// <summary>
        /// 日
        /// </summary>
        public byte Day { get; set; }

        /// <summary>
        /// 星期
        /// </summary>
        public byte DayOfWeek { get; set; }

        /// <summary>
        /// 时
        /// </summary>
        public byte Hour { get; set; }

        /// <summary>
        /// 分
        /// </summary>
        public byte Minute { get; set; }

        /// <summary>
        /// 秒 
        /// </summary>
        public byte Second { get; set; }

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
            //年
            w.Write(Year);
            //月
            w.Write(Month);
            //日
            w.Write(Day);
            //星种
            w.Write(DayOfWeek);
            //时
            w.Write(Hour);
            //分
            w.Write(Minute);
            //秒
            w.Write(Second);
        }
    }
}
