/*
 * Contract for types that write themselves to and read themselves from binary streams.
 */
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    public interface ICodec
    {
        void Encode(BinaryWriter w);

        void Decode(BinaryReader r);
    }
}
