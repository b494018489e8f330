using System;
using System.Collections;
using System.IO;

namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// /// 主机状态响应数据结构详细
    /// </summary>
    public class HostState : ICodec
    {
        /// <summary>
        /// 是否为机箱内主机
        /// </summary>
        public bool IsMaster { get; set; }

        /// <summary>
        /// 区域序州值是否全部选中
        /// </summary>
        public bool All { get; set; }

        /// <summary>
        /// 主机SD卡状态
        /// </summary>
        public SdcardState Sdcard { get; set; }

        /// <summary>
        /// 主机PTT是否动作
        /// </summary>
        public bool PTT { get; set; }

        /// <summary>
        /// 主机是否在线，即：通信是否正常
        /// </summary>
        public bool Online { get; set; }

        /// <summary>
        /// 主机DC电源输入连接状态
        /// </summary>
        public bool DcPower { get; set; }

        /// <summary>
        /// 主机AC电源输入连接状态
        /// </summary>
        public bool AcPower { get; set; }

        /// <summary>
        /// 主机DC电源输出状态
        /// </summary>
        public bool DcPowerOutput { get; set; }

        /// <summary>
        /// 主机状态输出状态
        /// </summary>
        public bool StateOutput { get; set; }

        /// <summary>
        /// 主机紧急 输出状态
        /// </summary>
        public bool EmergencyOutput { get; set; }

        /// <summary>
        /// 输入端口状态
        /// </summary>
        public InputState[] Inputs { get; private set; }

        /// <summary>
        /// 输出端口状态
        /// </summary>
        public bool[] Outputs { get; private set; }

        /// <summary>
        /// 主机主功放工作状态
        /// </summary>
        public bool MainAmplifier { get; set; }

        /// <summary>
        /// 主机备用功放工作状态
        /// </summary>
        public bool SpareAmplifier { get; set; }

        /// <summary>
        /// 主机设置的备用功狄状态
        /// </summary>
        public bool SpareAmplifierSet { get; set; }

        /// <summary>
        /// 区域状态
        /// </summary>
        public ZoneState[] Zones { get; protected set; }

        /// <summary>
        /// 当前正在进行播放的音源
        /// </summary>
        public AudioLines PlayingAudio { get; set; }

        /// <summary>
        /// 当前主机所播放的背景音源状态
        /// </summary>
        public AudioLines BackgroundAudio { get; set; }

        /// <summary>
        /// 各区域阻抗值
        /// </summary>
        public LineImpedance[] Impedances { get; protected set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HostState()
        {
          
            Inputs = new InputState[16];
            Outputs = new bool[16];
            Zones = new ZoneState[16];
            Impedances = new LineImpedance[16];
        }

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
        public virtual void Decode(BinaryReader r)
        {
            //用一个字节构造，倒过来才是0010110 AC110 DC1 在线 1 PTT触发 1
            //SD卡状态 00SD卡正在被读取或写入 SD卡已被加载，未被读取或写入备用
            BitArray t = new BitArray(r.ReadBytes(1));
            //主机 AC输入电源连接在线状态 bit0
            AcPower = t[0];
            //主机 DC输入电源连接在线状态 bit1
            DcPower = t[1];
            //主机在线状态 ，通信是否正常 bit2
            Online = t[2];
            //主机PTT动作
            PTT = t[3];
            //主机SD卡状态
            Sdcard = Tools.GetSdcardState(t[5], t[4]);
            //是否选中
            All = t[6];

            //主机 DC电源输出状态 bit0  DC断开，标志为1（好象是反向的）
            t = new BitArray(r.ReadBytes(1));
            DcPowerOutput = !t[0];
            //主机状态输出 bit1 紧急输出 bit2 
            StateOutput = t[1];
            EmergencyOutput = t[2];

            //主机输入端口状态 主机输入端口状态 2bit/电源状态
            Tools.GetInputStates(r.ReadBytes(4)).CopyTo(this.Inputs, 0);


            //主机输出继电器状态
            Tools.GetOutputStates(r.ReadBytes(2)).CopyTo(this.Outputs, 0);


            //主机功放工作状态
            t = new BitArray(r.ReadBytes(1));

            //主功放工作状态 bit 0
            MainAmplifier = t[0];
            //备用状态输出 bit 1
            SpareAmplifier = t[1];
            //备用功放设置状态 == bit 2
            SpareAmplifierSet = t[2];


            //主机区域状态 主机区域状态 2bit/区域
            Tools.GetZoneStates(r.ReadBytes(8)).CopyTo(this.Zones, 0);


            //当前正在进行播放的音源
            PlayingAudio = (AudioLines)r.ReadByte();

            //当前主机所播 放的背景音源状态
            BackgroundAudio = (AudioLines)r.ReadByte();

            //各区域阻抗值
            for (int i = 0; i < this.Impedances.Length; i++)
            {
                Impedances[i].LineA = r.ReadUInt16();
                Impedances[i].LineB = r.ReadUInt16();
            }

            //阻抗状态处理  短路状态下阻抗值在 100-160 之间视为过载

            for (int i = 0; i < this.Zones.Length; i++)
            {
                if (Zones[i].LineA == LineState.Short)
                {
                    if (100 < Impedances[i].LineA && Impedances[i].LineA < 160)
                        Zones[i].LineA = LineState.Overload;
                }

                if (Zones[i].LineB == LineState.Short)
                {
                    if (100 < Impedances[i].LineB && Impedances[i].LineB < 160)
                        Zones[i].LineB = LineState.Overload;
                }

            }

        }

    }

    public struct ZoneState
    {
        /// <summary>
        /// A线状态 
        /// </summary>
        public LineState LineA { get; set; }

        /// <summary>
        /// B线状态 
        /// </summary>
        public LineState LineB { get; set; }

        public override string ToString()
        {
            return string.Format("{0},{1}", LineA, LineB);
        }
    }

    public struct LineImpedance
    {
        /// <summary>
        /// A线阻抗值0档位
        /// </summary>
        public UInt16 LineA { get; set; }

        /// <summary>
        /// B线阻抗值0档位
        /// </summary>
        public UInt16 LineB { get; set; }

        public override string ToString()
        {
            return string.Format("{0},{1}", LineA, LineB);
        }
    }

}
