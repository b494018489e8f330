/*
 * Encodes the close-buzzer request as two bytes, the command code followed by a zero parameter
 * length; calling Decode throws NotSupportedException.
 */
using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 关闭低电量蜂鸣警报，应答为 CommonResponse
    /// </summary>
    public class Buzzer : ICodec
    {
        /// <summary>
        /// 命令码
        /// </summary>
        public SystemCommand Command { get; private set; } = SystemCommand.CloseBuzzer;

        public void Decode(BinaryReader r)
        {
            throw new NotSupportedException();
        }

        public void Encode(BinaryWriter w)
        {
            //命令码
            w.Write((byte)Command);
            //参数长度
            w.Write((byte)0);
        }
    }
}
