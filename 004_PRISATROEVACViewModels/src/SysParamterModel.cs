/*
 * Holds the system parameter values as a bindable view model built on MvvmLight's ViewModelBase.
 * Each property keeps its own private backing field and raises PropertyChanged with its name after
 * every assignment, so bound views refresh. The setters have no equality check, so assigning the
 * same value still raises the notification. Impedance is the only property that validates its
 * input: values that are not multiples of five are silently ignored. The property names match
 * those of ParamterInfo in SystemConfig.cs.
 */
using GalaSoft.MvvmLight;

namespace PRISATRO.EVAC.ViewModels
{
    public class SysParamterModel : ViewModelBase
    {
        private byte _HostCount;
        public byte HostCount
        {
            get { return _HostCount; }
            // The string passed to RaisePropertyChanged must match the property name exactly,
            // because a misspelled name leaves bindings stale without any error. The same rule
            // holds for every setter below.
            set { _HostCount = value; RaisePropertyChanged("HostCount"); }
        }

        private byte _RemoteMicCount;
        public byte RemoteMicCount {
            get { return _RemoteMicCount; }
            set { _RemoteMicCount = value; RaisePropertyChanged("RemoteMicCount"); }
        }

        private byte _emRemoteMicCount;
        public byte EmRemoteMicCount
        {
            get { return _emRemoteMicCount; }
            set { _emRemoteMicCount = value; RaisePropertyChanged("EmRemoteMicCount"); }
        }

        private bool partitionDetectionSwitch;
        public bool PartitionDetectionSwitch
        {
            get { return partitionDetectionSwitch; }
            set { partitionDetectionSwitch = value; RaisePropertyChanged("PartitionDetectionSwitch"); }
        }

        private byte _GroupCount;
        public byte GroupCount
        {
            get { return _GroupCount; }
            set { _GroupCount = value; RaisePropertyChanged("GroupCount"); }
        }

        private byte _MicrophoneLine;
        /// <summary>
        /// The byte is stored without a range check. ParamterInfo.EnumMicrophoneLine defines 1, 2
        /// and 3 for microphone, line and mix, but values outside that set are kept as they are.
        /// </summary>
        public byte MicrophoneLine
        {
            get { return _MicrophoneLine; }
            set { _MicrophoneLine = value; RaisePropertyChanged("MicrophoneLine"); }
        }

        private byte _FireContactMode;
        /// <summary>
        /// ParamterInfo documents 0x00 as invalid, 0x01 as normally open and 0x02 as reverse
        /// polarity. This setter accepts any byte.
        /// </summary>
        public byte FireContactMode
        {
            get { return _FireContactMode; }
            set { _FireContactMode = value; RaisePropertyChanged("FireContactMode"); }
        }

        /// <summary>
        /// The default of 15 is a multiple of five, so it already satisfies the rule the setter
        /// enforces.
        /// </summary>
        private byte _Impedance = 15;
        public byte Impedance
        {
            get { return _Impedance; }
            set
            {
                // When a value is rejected, the setter returns before both the assignment and the
                // notification, so the old value stays and views get no signal. For example,
                // setting 17 leaves 15, while setting 20 stores 20. Zero passes because 0 % 5 is
                // 0, so the accepted values are 0, 5, 10, … 255.
                if (value % 5 != 0) { return; }
                _Impedance = value;
                RaisePropertyChanged("Impedance");
            }
        }

        private byte _PushVoiceIndex;
        public byte PushVoiceIndex
        {
            get { return _PushVoiceIndex; }
            set { _PushVoiceIndex = value; RaisePropertyChanged("PushVoiceIndex"); }
        }

        private byte _ReleaseVoiceIndex;
        public byte ReleaseVoiceIndex
        {
            get { return _ReleaseVoiceIndex; }
            set { _ReleaseVoiceIndex = value; RaisePropertyChanged("ReleaseVoiceIndex"); }
        }

        private bool _PromptVoiceSwitch;
        public bool PromptVoiceSwitch
        {
            get { return _PromptVoiceSwitch; }
            set { _PromptVoiceSwitch = value; RaisePropertyChanged("PromptVoiceSwitch"); }
        }
        private bool _PTTVoiceSwitch;
        public bool PTTVoiceSwitch
        {
            get { return _PTTVoiceSwitch; }
            set { _PTTVoiceSwitch = value; RaisePropertyChanged("PTTVoiceSwitch"); }
        }
        private byte _PTTVoiceSwitch1;
        public byte PTTVoiceSwitch1
        {
            get { return _PTTVoiceSwitch1; }
            set { _PTTVoiceSwitch1 = value; RaisePropertyChanged("PTTVoiceSwitch1"); }
        }
        private byte _PTTVoiceSwitch2;
        public byte PTTVoiceSwitch2
        {
            get { return _PTTVoiceSwitch2; }
            set { _PTTVoiceSwitch2 = value; RaisePropertyChanged("PTTVoiceSwitch2"); }
        }

        private byte _PromptVoiceCount;
        public byte PromptVoiceCount
        {
            get { return _PromptVoiceCount; }
            set { _PromptVoiceCount = value; RaisePropertyChanged("PromptVoiceCount"); }
        }

        private byte _AlertVoiceCount;
        public byte AlertVoiceCount
        {
            get { return _AlertVoiceCount; }
            set { _AlertVoiceCount = value; RaisePropertyChanged("AlertVoiceCount"); }
        }

        private byte _EvacVoiceCount;
        public byte EvacVoiceCount
        {
            get { return _EvacVoiceCount; }
            set { _EvacVoiceCount = value; RaisePropertyChanged("EvacVoiceCount"); }
        }

        private byte _AlertVoiceMinCount;
        public byte AlertVoiceMinCount
        {
            get { return _AlertVoiceMinCount; }
            set { _AlertVoiceMinCount = value; RaisePropertyChanged("AlertVoiceMinCount"); }
        }

        private byte _EvacVoiceMinCount;
        public byte EvacVoiceMinCount
        {
            get { return _EvacVoiceMinCount; }
            set { _EvacVoiceMinCount = value; RaisePropertyChanged("EvacVoiceMinCount"); }
        }

        private bool _ImpedanceTimeMode;
        /// <summary>
        /// ParamterInfo documents false as timed detection and true as detection by count. That
        /// choice decides how ImpedanceTime is read.
        /// </summary>
        public bool ImpedanceTimeMode
        {
            get { return _ImpedanceTimeMode; }
            set { _ImpedanceTimeMode = value; RaisePropertyChanged("ImpedanceTimeMode"); }
        }

        private uint _ImpedanceTime;
        /// <summary>
        /// This is the only property wider than a byte, so values up to uint.MaxValue are kept
        /// without truncation.
        /// </summary>
        public uint ImpedanceTime
        {
            get { return _ImpedanceTime; }
            set { _ImpedanceTime = value; RaisePropertyChanged("ImpedanceTime"); }
        }

        private byte _MusicCount;
        public byte MusicCount
        {
            get { return _MusicCount; }
            set { _MusicCount = value; RaisePropertyChanged("MusicCount"); }
        }
    }
}
