/*
 * Builds the delete-terminal request as the command byte, a 0xAA marker and the terminal type,
 * which is 255 unless set. It reads the reply's result code from the third byte and skips the
 * first two bytes unchecked.
 */
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    public class DeleteTerminal : ICodec
    {
        public ResponseResult Result { get; set; }

        public SystemCommand Command { get; private set; } = SystemCommand.DeleteTerminal;

        public byte TerminalType=255;


        public void Decode(BinaryReader r)
        {
            r.ReadByte();
            r.ReadByte();
            Result = (ResponseResult)r.ReadByte();
        }

        public void Encode(BinaryWriter w)
        {
            w.Write((byte)Command);
            w.Write((byte)0xAA);
            w.Write(TerminalType);
        }
    }
}
