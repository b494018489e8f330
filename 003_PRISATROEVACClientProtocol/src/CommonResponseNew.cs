/*
 * Decodes a generic three-byte reply: the first byte is skipped, the second must be the 0xAA
 * marker, and the third is the result code. Encoding is not supported.
 */
using System;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    public class CommonResponseNew : ICodec
    {
        public ResponseResult Result { get; set; }

        public SystemCommand Command { get; set; }

        public void Decode(BinaryReader r)
        {
            r.ReadByte();
            if (r.ReadByte() != 0xAA) throw new InvalidDataException();
            Result = (ResponseResult)r.ReadByte();
        }

        public void Encode(BinaryWriter w)
        {
            throw new NotSupportedException();
        }
    }
}
