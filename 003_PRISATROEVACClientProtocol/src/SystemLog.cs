/*
 * Builds system log requests and parses their replies. Encode writes the command and action bytes,
 * and adds a start and count only when fetching entries. Decode accepts only Return replies, which
 * carry either the log total or a run of LogEntry records read back to back from the same reader.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 系统日志
    /// </summary>
    public class SystemLog : ICodec
    {
        /// <summary>
        /// 命令码
        /// </summary>
        public SystemCommand Command { get; private set; }

        /// <summary>
        /// 动作
        /// </summary>
        public SystemLogAction Action { get; set; }

        /// <summary>
        /// 返回类型
        /// </summary>
        public SystemLogReturnKind Kind { get; set; }

        /// <summary>
        /// 日志总数
        /// </summary>
        public Int16 Total { get; set; }

        /// <summary>
        /// 起始编号/已删除数
        /// </summary>
        public Int16 Start { get; set; }

        /// <summary>
        /// 要获取的日志数/已获取的日志数
        /// </summary>
        public Int16 Count { get; set; }

        /// <summary>
        /// 获取到的日志
        /// </summary>
        public List<LogEntry> Logs { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SystemLog()
        {
            Command = SystemCommand.Zone16SystemLog;
            // The list is created once here and never cleared, so decoding twice on one instance
            // appends to the earlier entries.
            Logs = new List<LogEntry>();
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="w"></param>
        public void Encode(BinaryWriter w)
        {
            //命令字
            w.Write((byte)Command);
            //动作
            w.Write((byte)Action);

            switch (Action)
            {
                case SystemLogAction.GetLog:
                    // BinaryWriter writes each Int16 as two little-endian bytes, so a GetLog
                    // request carries four bytes after the action.
                    w.Write(Start);
                    w.Write(Count);
                    break;

                case SystemLogAction.GetTotal:
                    break;

                // Return only appears in replies, so encoding it is refused.
                case SystemLogAction.Return:
                    throw new NotSupportedException();

                case SystemLogAction.Delete:
                    break;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="r"></param>
        public void Decode(BinaryReader r)
        {
            Command = (SystemCommand)r.ReadByte();
            Action = (SystemLogAction)r.ReadByte();

            // Any request-type action found in an incoming reply aborts decoding here.
            if (Action != SystemLogAction.Return)
                throw new NotSupportedException();

            Kind = (SystemLogReturnKind)r.ReadByte();

            switch (Kind)
            {
                case SystemLogReturnKind.LogTotal:
                    Total = r.ReadInt16();
                    break;

                case SystemLogReturnKind.LogContent:
                    Start = r.ReadInt16();
                    // Count is a single byte on this path, so at most 255 entries follow; for
                    // example, a count of 3 decodes three consecutive LogEntry blocks.
                    Count = r.ReadByte();
                    for (int i = 0; i < Count; i++)
                    {
                        var x = new LogEntry();
                        x.Decode(r);
                        Logs.Add(x);
                    }
                    break;

                // Unknown return kinds throw before any further bytes are read.
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
