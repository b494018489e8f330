using System;
using System.Collections.Generic;
using PRISATRO.EVAC.Client.Protocol.Settings;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// Serializable root of the saved configuration. The array sizes (20 emergency inputs, 16
    /// groups, 3 group zones) are fixed at construction, and code that indexes them relies on these
    /// lengths.
    /// </summary>
    [Serializable]
    public class SystemConfig
    {
        public ParamterInfo Paramter { get; set; } = new ParamterInfo();
        public EmergencyInfo[] Emergency { get; set; } = new EmergencyInfo[20];
        public GroupInfo[] Group { get; set; } = new GroupInfo[16];
        public GroupInfo[] GroupZone { get; set; } = new GroupInfo[3];
        /// <summary>
        /// Starts empty. Keys and string arrays are not validated, so adding a duplicate key
        /// through Add throws.
        /// </summary>
        public Dictionary<int, string[]> CDictionary { get; set; } = new Dictionary<int, string[]>();

        /// <summary>
        /// Fills every array slot with a new object so that no element is null after construction.
        /// If the array lengths above change, the loop bounds must change with them, or slots stay
        /// null or the loops index past the end.
        /// </summary>
        public SystemConfig()
        {
            for (int i = 0; i < 16; i++)
            {
                Group[i] = new GroupInfo();
            }
            for (int i = 0; i < 20; i++)
            {
                Emergency[i] = new EmergencyInfo();
            }
            for (int i = 0; i < 3; i++)
            {
                GroupZone[i] = new GroupInfo();
            }
        }
    }

    [Serializable]
    public class ParamterInfo
    {
        public enum EnumMicrophoneLine : byte
        {
            Microphone = 1,//麦克风
            Line = 2,//线输入
            Mix = 3,//混合
        }
        /// <summary>
        /// 主机数量
        /// </summary>
        public byte HostCount { get; set; }
        public byte RemoteMicCount { get; set; }
        /// <summary>
        /// 分区区号开关 0：不启用 1：启用
        /// </summary>
        public bool PartitionDetectionSwitch { get; set; }
        #region Select
        /// <summary>
        /// 紧故广播区域使用
        /// </summary>
        public byte EmRemoteMicCount { get; set; }
        /// <summary>
        /// 分区分组数量
        /// </summary>
        public byte GroupCount { get; set; }
        /// <summary>
        /// 分组布防设置
        /// </summary>
        public bool[,] ZoneEnabled { get; set; } = new bool[20, 8];
        #endregion
        /// <summary>
        /// 提示音开关
        /// </summary>
        public bool PromptVoiceSwitch { get; set; }
        /// <summary>
        /// PTT提示音开关
        /// </summary>
        public bool PTTVoiceSwitch { get; set; }
        /// <summary>
        /// PTT提示音开关
        /// </summary>
        public byte PTTVoiceSwitch1 { get; set; }
        /// <summary>
        /// PTT提示音开关
        /// </summary>
        public byte PTTVoiceSwitch2 { get; set; }
        /// <summary>
        /// 按下ptt后提示音段落
        /// </summary>
        public byte PushVoiceIndex { get; set; }
        /// <summary>
        /// 松开ptt后提示音段落
        /// </summary>
        public byte ReleaseVoiceIndex { get; set; }
        /// <summary>
        /// 提示音数量
        /// </summary>
        public byte PromptVoiceCount { get; set; }
        /// <summary>
        /// 麦克风/线输入选择
        /// </summary>
        public byte MicrophoneLine { get; set; }
        /// <summary>
        /// 对线阻值
        /// </summary>
        public byte Impedance { get; set; }
        /// <summary>
        /// 分区音频优先级设置数组(顺序可调整)
        /// </summary>
        public List<byte> AudioPriority { get; set; } = new List<byte>();
        /// <summary>
        /// 警戒音段数
        /// </summary>
        public byte AlertVoiceCount { get; set; }
        /// <summary>
        /// 疏散音段数
        /// </summary>
        public byte EvacVoiceCount { get; set; }
        /// <summary>
        /// 背景音音乐总段数
        /// </summary>
        public byte MusicCount { get; set; }
        /// <summary>
        /// 备用功放（第N个为备用功放)		
        /// false 无备用功放 true 有备用功放
        /// </summary>
        public bool[] SpareArmplifter { get; set; } = new bool[20];
        /// <summary>
        /// 功放DC输出（第N个为功放有DC,选择DC输出的功放无备用功放）
        /// false 无DC输出 true 有DC输出（默认次项）
        /// </summary>
        public bool[] DCPower { get; set; } = new bool[20];
        /// <summary>
        /// 消防接点模式
        /// 0x00：无效 0x01：常开 0x02：反极（默认）
        /// </summary>
        public byte FireContactMode { get; set; }
        /// <summary>
        /// 对线检测时间
        /// </summary>
        public UInt32 ImpedanceTime { get; set; }
        /// <summary>
        /// 对线阻值检测方式 0：定时检测；1：定次检测；
        /// </summary>
        public bool ImpedanceTimeMode { get; set; }
    }

    [Serializable]
    public class EmergencyInfo
    {
        /// <summary>
        /// 输入口索引
        /// </summary>
        public byte DeviceIndex { get; set; }
        /// <summary>
        /// Sixteen contact entries per emergency input, each created in the constructor so none is
        /// null.
        /// </summary>
        public ContactData[] ContactInfo { get; set; } = new ContactData[16];
        public EmergencyInfo()
        {
            for (int i = 0; i < 16; i++)
            {
                ContactInfo[i] = new ContactData();
            }
        }
    }

    [Serializable]
    public class GroupInfo
    {
        /// <summary>
        /// 组名
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// 包含区域,1：包含 0：不包含
        /// </summary>
        public bool[,] HostZones { get; set; } = new bool[20, 8];
    }

    [Serializable]
    public class ContactData
    {
        /// <summary>
        /// 延时
        /// </summary>
        public short Delay { get; set; }
        /// <summary>
        /// 音频来源
        /// </summary>
        public EMGAudioSource AudioSource { get; set; }
        /// <summary>
        /// 播放模式 1：单次 2：循环
        /// </summary>
        public PlayMode Mode { get; set; }
        /// <summary>
        /// 音频来源索引
        /// </summary>
        public byte AudioSourceIndex { get; set; }
        /// <summary>
        /// 广播输出阵列:某几主机，输出某几通道
        /// </summary>
        public bool[,] HostOutputArray { get; set; } = new bool[20, 16];
        /// <summary>
        /// 广播区域阵列:某几主机，广播某几区域
        /// </summary>
        public bool[,] HostZoneArray { get; set; } = new bool[20, 16];
    }
}
