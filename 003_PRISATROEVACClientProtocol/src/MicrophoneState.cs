using System;
using System.Collections;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 话筒状态
    /// /// </summary>
    public class MicrophoneState : ICodec
    {
        public bool All { get; set; }

        /// <summary>
        /// 话筒的在线状态，标志话筒是否在线( 一体化)
        /// </summary>
        public bool State { get; set; }

        /// <summary>
        /// 话筒工作状态
        /// </summary>
        public bool Source { get; set; }

        /// <summary>
        /// 话筒是否正 忙标志话筒是否 正在被使用
        /// </summary>
        public bool IsBusy { get; set; }

        /// <summary>
        /// 话筒是否在线 标志话筒是否在 线，话筒与所接 入的分机是否连接
        /// </summary>
        public bool Online { get; set; }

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
        public void Decode(BinaryReader r)
        {
            BitArray t = new BitArray(r.ReadBytes(1));

            Online = t[0];
            IsBusy = t[1];
            Source = t[2];
            State = t[3];
            All = t[4];
        }
    }
}
