using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// 查询主机是否在线
    /// </summary>
    public class QueryHostOnline : ICodec
    {
        /// <summary>
        /// 命令码
        /// </summary>
        public SystemCommand Command { get; private set; }

        /// <summary>
        /// 是否在线
        /// </summary>
        public bool IsOnline { get; set; }

        /// <summary>
        /// 主机类型 0 : master, 1 : host, 2 : 116, 3 : 116s, 4 : 864, 5 : 864s
        /// </summary>
        public static int SysTemType { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public QueryHostOnline()
        {
            Command = SystemCommand.QueryHostOnline;
        }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="r"></param>
        public void Decode(BinaryReader r)
        {
            r.ReadByte();
            byte type = r.ReadByte();
            if (type == 2)
            {
                SysTemType = 2;
            }
            else if (type == 3)
            {
                SysTemType = 3;
            }
            else if (type == 4)
            {
                SysTemType = 4;
            }
            else if (type == 5)
            {
                SysTemType = 5;
            }
            IsOnline = true;
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="w"></param>
        public void Encode(BinaryWriter w)
        {
            w.Write((byte)Command);
            w.Write((byte)0);
        }
    }
}
