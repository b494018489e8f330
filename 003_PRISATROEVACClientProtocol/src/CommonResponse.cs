/*
 * Parses a three-byte acknowledgement reply: the first byte is skipped, the second must be 0xAA,
 * and the third becomes the result code; encoding is not supported.
 */
using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    public class CommonResponse : ICodec
    {
        /// <summary>
        /// 应答结果，0：执行成功
        /// </summary>
        public ResponseResult Result { get; set; }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="r"></param>
        public void Decode(BinaryReader r)
        {
            r.ReadByte();

            // Any other marker byte aborts with InvalidDataException before Result is touched.
            if (r.ReadByte() != 0XAA)
            {
                throw new InvalidDataException();
            }

            Result = (ResponseResult)r.ReadByte();
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="w"></param>
        public void Encode(BinaryWriter w)
        {
            throw new NotSupportedException();
        }
    }
}
