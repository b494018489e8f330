using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 包封装
    /// </summary>
    public class Package : ICodec
    {
        /// <summary>
        /// 包头标记
        /// </summary>
        public const ushort MAGIC = 0xAA55;

        /// <summary>
        /// 实际使用指令
        /// 编号
        /// </summary>
        public Int16 Id { get; set; }

        /// <summary>
        /// 包体长度
        /// </summary>
        public Int16 Length { get; set; }

        /// <summary>
        /// 重发次数
        /// </summary>
        public int ResendCount { get; set; }

        /// <summary>
        /// 数据对象
        /// </summary>
        public ICodec Data { get; set; }

        /// <summary>
        /// 编码包头
        /// </summary>
        /// <param name="w"></param>
        public void EncodeHeader(BinaryWriter w)
        {
            w.Write(MAGIC);
            w.Write(Id);
            w.Write(Length);
        }

        /// <summary>
        /// 解码包头
        /// </summary>
        /// <param name="r"></param>
        public void DecodeHeader(BinaryReader r)
        {
            var magic = r.ReadUInt16();
            if (magic != MAGIC)
            {
                throw new InvalidDataException();
            }

            Id = r.ReadInt16();
            Length = r.ReadInt16();
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="w"></param>
        public void Encode(BinaryWriter w)
        {
            EncodeHeader(w);

            if (Data == null)
            {
                throw new InvalidOperationException("编解码器未初始化！");
            }

            Data.Encode(w);
        }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="r"></param>
        public void Decode(BinaryReader r)
        {
            DecodeHeader(r);

            if (Data == null)
            {
                throw new InvalidOperationException("编解码器未初始化！");
            }

            Data.Decode(r);
        }
    }
}
