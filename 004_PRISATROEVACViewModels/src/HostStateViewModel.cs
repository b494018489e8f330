/*
 * Holds the live status of one control host for binding: 16 zone line states, 16 inputs, 16
 * outputs, amplifier, power, PPT and SD card values, and a computed Warnning visibility. The
 * constructor adds the numbered zone, input and output objects to ZonesLineState, Inputs and
 * Outputs in order. List index i is therefore the same instance as the member numbered i + 1.
 * Warnning is recomputed on every read from zones 1–8, inputs 1–8 and the status values. Most
 * status setters also raise a change for Warnning so bound views read it again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GalaSoft.MvvmLight;
using PRISATRO.EVAC.Client.Protocol;
using PRISATRO.EVAC.Client.Protocol.Settings;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 控制主机状态view，需要显示：总线状态，该主机对应16个继电器状态，该主机对应16个外部输入输出状态
    /// </summary>
    public class HostStateViewModel : ViewModelBase
    {
        #region ==========属性==========

        /// <summary>是否当前选中控制主机</summary>
        public bool IsSelected
        {
            // Plain storage with no PropertyChanged. ConHostStateViewModel sets it through its
            // select and unselect commands.
            get { return _is_selected; }
            set { _is_selected = value; }
        }

        /// <summary>是否主主机</summary>
        public bool IsMaster { get; set; }

        /// <summary>主机id(0 - 19)</summary>
        public Int32 HostID { get; set; }
        /// <summary>
        /// An auto-property with no change notification, so a name set after binding is not pushed
        /// to the view.
        /// </summary>
        public String EquipmentName { get; set; }
        /// <summary>主机是否在线，false表示通信连接不成功，xnet</summary>
        public bool Online
        {
            get { return _online; }
            // Online also raises Warnning, and false alone makes Warnning Visible. Nothing in this
            // class raises Warnning when a zone line changes. The view re-reads Warnning only when
            // one of the setters that raise it runs.
            set { _online = value; RaisePropertyChanged("Online"); RaisePropertyChanged("Warnning"); }
        }

        /// <summary>所有分区状态数组</summary>
        public List<ZoneLineState> ZonesLineState { get; private set; } = new List<ZoneLineState>();
        /// <summary>分区1状态，如果包含无线，使用line a状态</summary>
        public ZoneLineState Zone1LineState { get; private set; } = new ZoneLineState();
        /// <summary>
        /// Zone2LineState to Zone16LineState have private setters. The instances placed in
        /// ZonesLineState by the constructor therefore stay the ones these properties return.
        /// </summary>
        public ZoneLineState Zone2LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone3LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone4LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone5LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone6LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone7LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone8LineState { get; private set; } = new ZoneLineState();
        /// <summary>
        /// Zones 9 to 16 are tracked and listed in ZonesLineState, but Warnning reads only zones 1
        /// to 8.
        /// </summary>
        public ZoneLineState Zone9LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone10LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone11LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone12LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone13LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone14LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone15LineState { get; private set; } = new ZoneLineState();
        public ZoneLineState Zone16LineState { get; private set; } = new ZoneLineState();

        /// <summary>
        /// 所有输入状态绑定vm数组
        /// </summary>
        public List<StateViewModel<InputState>> Inputs { get; private set; } = new List<StateViewModel<InputState>>();
        /// <summary>
        /// The input members have public setters. Assigning a new instance after construction
        /// leaves Inputs holding the old object, while Warnning reads the new one.
        /// </summary>
        public StateViewModel<InputState> Input1 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input2 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input3 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input4 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input5 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input6 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input7 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input8 { get; set; } = new StateViewModel<InputState>();
        /// <summary>
        /// Inputs 9 to 16 are listed in Inputs, but the Warnning expression reads only inputs 1 to
        /// 8.
        /// </summary>
        public StateViewModel<InputState> Input9 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input10 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input11 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input12 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input13 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input14 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input15 { get; set; } = new StateViewModel<InputState>();
        public StateViewModel<InputState> Input16 { get; set; } = new StateViewModel<InputState>();

        /// <summary>
        /// 所有输出状态绑定vm数组
        /// </summary>
        public List<StateViewModel<bool>> Outputs { get; private set; } = new List<StateViewModel<bool>>();
        /// <summary>
        /// Outputs have private setters. ConHostStateViewModel reads Outputs[relay index].State to
        /// decide whether to open or close a relay, so Outputs[0] must stay Output1.
        /// </summary>
        public StateViewModel<bool> Output1 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output2 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output3 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output4 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output5 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output6 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output7 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output8 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output9 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output10 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output11 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output12 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output13 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output14 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output15 { get; private set; } = new StateViewModel<bool>();
        public StateViewModel<bool> Output16 { get; private set; } = new StateViewModel<bool>();
        /// <summary>主放大器是否可用，主放大器指定时使用</summary>
        public bool MainAmplifierEnable
        {
            get { return _main_amplifier_enable; }
            // Raises Warnning as well. MainAmplifierEnable must be true for Warnning to be Hidden.
            set { _main_amplifier_enable = value; RaisePropertyChanged("MainAmplifierEnable"); RaisePropertyChanged("Warnning"); }
        }
        /// <summary>备用放大器是否可用，备用放大器指定时使用</summary>
        public bool SpareAmplifierEnable
        {
            get { return _spare_amplifier_enbale; }
            // Raises Warnning, but the Warnning expression reads SpareAmplifierState rather than
            // this flag.
            set { _spare_amplifier_enbale = value; RaisePropertyChanged("SpareAmplifierEnable"); RaisePropertyChanged("Warnning"); }
        }
        /// <summary>AC输入是否有效</summary>
        public bool ACPowerEnable
        {
            get { return _ac_power_enable; }
            // Raises Warnning; a false AC input makes the warning Visible.
            set { _ac_power_enable = value; RaisePropertyChanged("ACPowerEnable"); RaisePropertyChanged("Warnning"); }
        }
        /// <summary>DC是否有效，状态：正常，异常，未安装</summary>
        public Int32 DCPowerEnable
        {
            get { return _dc_power_enable; }
            // Treated as a three-way status. In Warnning only the value 1 fails; 0, 2 or any other
            // value passes that check.
            set { _dc_power_enable = value; RaisePropertyChanged("DCPowerEnable"); RaisePropertyChanged("Warnning"); }
        }
        /// <summary>状态输出</summary>
        public bool StateOutput
        {
            get { return _state_output; }
            // Raises only its own name; the Warnning expression does not read StateOutput.
            set { _state_output = value; RaisePropertyChanged("StateOutput"); }
        }
        /// <summary>应急输出</summary>
        public bool EmergencyOutput
        {
            get { return _emergency_output; }
            // Raises only its own name; the Warnning expression does not read EmergencyOutput.
            set { _emergency_output = value; RaisePropertyChanged("EmergencyOutput"); }
        }
        /// <summary>主机PPT插入是否完好</summary>
        public bool PPTEnable
        {
            get { return _PPT_enable; }
            // Raises Warnning; PPTEnable must be true for Warnning to be Hidden.
            set { _PPT_enable = value; RaisePropertyChanged("PPTEnable"); RaisePropertyChanged("Warnning"); }
        }
        /// <summary>主机SD卡是否插入且正常</summary>
        public SdcardState SDCard
        {
            get { return _SD_card; }
            // Raises Warnning. Only SdcardState.Normal passes; every other SD card state makes the
            // warning Visible.
            set { _SD_card = value; RaisePropertyChanged("SDCard"); RaisePropertyChanged("Warnning"); }
        }
        /// <summary>备用放大器配置异常时的状态值</summary>
        public SpareAmplifierType SpareAmplifierState
        {
            // Read by Warnning only when EvacClient.SystemType is 2, where Normal or NotSet
            // passes. For any other system type this value has no effect on the warning.
            get { return _SpareAmplifierState; }
            // Warnning is Hidden only when every check passes, otherwise Visible. Line A and line
            // B of zones 1–8 must be Normal, UnEnabled or Working. Inputs 1–8 must be Normal or
            // NotSet, a check skipped when SystemSettings.FireContactMode is ShortCircuit. The
            // spare amplifier check above must hold and SDCard must be Normal. PPTEnable,
            // ACPowerEnable, MainAmplifierEnable and Online must be true, and DCPowerEnable must
            // not be 1. Example: if only Zone3 line B is in another state, Warnning is Visible.
            set { _SpareAmplifierState = value; RaisePropertyChanged("SpareAmplifierState"); RaisePropertyChanged("Warnning"); }
        }
        /// <summary>用来显示错误警告框</summary>
        public Visibility Warnning => (Zone1LineState.LineA == LineState.Normal ||
                                      Zone1LineState.LineA == LineState.UnEnabled ||
                                      Zone1LineState.LineA == LineState.Working) &&
                                      (Zone2LineState.LineA == LineState.Normal ||
                                      Zone2LineState.LineA == LineState.UnEnabled ||
                                      Zone2LineState.LineA == LineState.Working) &&
                                      (Zone3LineState.LineA == LineState.Normal ||
                                      Zone3LineState.LineA == LineState.UnEnabled ||
                                      Zone3LineState.LineA == LineState.Working) &&
                                      (Zone4LineState.LineA == LineState.Normal ||
                                      Zone4LineState.LineA == LineState.UnEnabled ||
                                      Zone4LineState.LineA == LineState.Working) &&
                                      (Zone5LineState.LineA == LineState.Normal ||
                                      Zone5LineState.LineA == LineState.UnEnabled ||
                                      Zone5LineState.LineA == LineState.Working) &&
                                      (Zone6LineState.LineA == LineState.Normal ||
                                      Zone6LineState.LineA == LineState.UnEnabled ||
                                      Zone6LineState.LineA == LineState.Working) &&
                                      (Zone7LineState.LineA == LineState.Normal ||
                                      Zone7LineState.LineA == LineState.UnEnabled ||
                                      Zone7LineState.LineA == LineState.Working) &&
                                      (Zone8LineState.LineA == LineState.Normal ||
                                      Zone8LineState.LineA == LineState.UnEnabled ||
                                      Zone8LineState.LineA == LineState.Working) &&

                                      (Zone1LineState.LineB == LineState.Normal ||
                                      Zone1LineState.LineB == LineState.UnEnabled ||
                                      Zone1LineState.LineB == LineState.Working) &&
                                      (Zone2LineState.LineB == LineState.Normal ||
                                      Zone2LineState.LineB == LineState.UnEnabled ||
                                      Zone2LineState.LineB == LineState.Working) &&
                                      (Zone3LineState.LineB == LineState.Normal ||
                                      Zone3LineState.LineB == LineState.UnEnabled ||
                                      Zone3LineState.LineB == LineState.Working) &&
                                      (Zone4LineState.LineB == LineState.Normal ||
                                      Zone4LineState.LineB == LineState.UnEnabled ||
                                      Zone4LineState.LineB == LineState.Working) &&
                                      (Zone5LineState.LineB == LineState.Normal ||
                                      Zone5LineState.LineB == LineState.UnEnabled ||
                                      Zone5LineState.LineB == LineState.Working) &&
                                      (Zone6LineState.LineB == LineState.Normal ||
                                      Zone6LineState.LineB == LineState.UnEnabled ||
                                      Zone6LineState.LineB == LineState.Working) &&
                                      (Zone7LineState.LineB == LineState.Normal ||
                                      Zone7LineState.LineB == LineState.UnEnabled ||
                                      Zone7LineState.LineB == LineState.Working) &&
                                      (Zone8LineState.LineB == LineState.Normal ||
                                      Zone8LineState.LineB == LineState.UnEnabled ||
                                      Zone8LineState.LineB == LineState.Working) &&

                                      (SystemSettings.FireContactMode == EnumFireMode.ShortCircuit ||
                                      ((Input1.State == InputState.Normal ||
                                      Input1.State == InputState.NotSet) &&
                                      (Input2.State == InputState.Normal ||
                                      Input2.State == InputState.NotSet) &&
                                      (Input3.State == InputState.Normal ||
                                      Input3.State == InputState.NotSet) &&
                                      (Input4.State == InputState.Normal ||
                                      Input4.State == InputState.NotSet) &&
                                      (Input5.State == InputState.Normal ||
                                      Input5.State == InputState.NotSet) &&
                                      (Input6.State == InputState.Normal ||
                                      Input6.State == InputState.NotSet) &&
                                      (Input7.State == InputState.Normal ||
                                      Input7.State == InputState.NotSet) &&
                                      (Input8.State == InputState.Normal ||
                                      Input8.State == InputState.NotSet))) &&
                                      ((
                                          Client.EvacClient.SystemType == 2 ? 
                                          ((SpareAmplifierState == SpareAmplifierType.Normal || 
                                              SpareAmplifierState == SpareAmplifierType.NotSet)) : true
                                      ) && SDCard == SdcardState.Normal && PPTEnable &&
                                      DCPowerEnable != 1 && ACPowerEnable &&
                                      MainAmplifierEnable && Online) ?
                                      Visibility.Hidden : Visibility.Visible;
        #endregion ==========属性==========

        #region ==========构造==========

        /// <summary>
        /// Adds each numbered member to its list exactly once, in ascending order.
        /// ZonesLineState[0] is Zone1LineState, and the Inputs and Outputs lists follow the same
        /// rule.
        /// </summary>
        public HostStateViewModel()
        {
            // ZonesLineState gets Zone1 to Zone16, so index i is the zone numbered i + 1.
            this.ZonesLineState.Add(this.Zone1LineState);
            this.ZonesLineState.Add(this.Zone2LineState);
            this.ZonesLineState.Add(this.Zone3LineState);
            this.ZonesLineState.Add(this.Zone4LineState);
            this.ZonesLineState.Add(this.Zone5LineState);
            this.ZonesLineState.Add(this.Zone6LineState);
            this.ZonesLineState.Add(this.Zone7LineState);
            this.ZonesLineState.Add(this.Zone8LineState);
            this.ZonesLineState.Add(this.Zone9LineState);
            this.ZonesLineState.Add(this.Zone10LineState);
            this.ZonesLineState.Add(this.Zone11LineState);
            this.ZonesLineState.Add(this.Zone12LineState);
            this.ZonesLineState.Add(this.Zone13LineState);
            this.ZonesLineState.Add(this.Zone14LineState);
            this.ZonesLineState.Add(this.Zone15LineState);
            this.ZonesLineState.Add(this.Zone16LineState);

            // Inputs gets Input1 to Input16 in order, so Inputs[7] is Input8.
            this.Inputs.Add(this.Input1);
            this.Inputs.Add(this.Input2);
            this.Inputs.Add(this.Input3);
            this.Inputs.Add(this.Input4);
            this.Inputs.Add(this.Input5);
            this.Inputs.Add(this.Input6);
            this.Inputs.Add(this.Input7);
            this.Inputs.Add(this.Input8);
            this.Inputs.Add(this.Input9);
            this.Inputs.Add(this.Input10);
            this.Inputs.Add(this.Input11);
            this.Inputs.Add(this.Input12);
            this.Inputs.Add(this.Input13);
            this.Inputs.Add(this.Input14);
            this.Inputs.Add(this.Input15);
            this.Inputs.Add(this.Input16);

            // Outputs gets Output1 to Output16 in order, matching the relay column index used by
            // ConHostStateViewModel.ModifyRelay.
            this.Outputs.Add(this.Output1);
            this.Outputs.Add(this.Output2);
            this.Outputs.Add(this.Output3);
            this.Outputs.Add(this.Output4);
            this.Outputs.Add(this.Output5);
            this.Outputs.Add(this.Output6);
            this.Outputs.Add(this.Output7);
            this.Outputs.Add(this.Output8);
            this.Outputs.Add(this.Output9);
            this.Outputs.Add(this.Output10);
            this.Outputs.Add(this.Output11);
            this.Outputs.Add(this.Output12);
            this.Outputs.Add(this.Output13);
            this.Outputs.Add(this.Output14);
            this.Outputs.Add(this.Output15);
            this.Outputs.Add(this.Output16);
        }
        #endregion ==========构造==========

        #region ==========私有成员==========

        private bool _is_selected;
        /// <summary>
        /// Defaults to false, so a new host shows Warnning Visible until Online and the other
        /// status values are set.
        /// </summary>
        private bool _online;
        private bool _main_amplifier_enable;
        private bool _spare_amplifier_enbale;
        private bool _ac_power_enable;
        /// <summary>
        /// Defaults to 0, which passes the DC check in Warnning because only 1 fails.
        /// </summary>
        private Int32 _dc_power_enable;
        private bool _state_output;
        private bool _emergency_output;
        private bool _PPT_enable;
        private SdcardState _SD_card;
        /// <summary>
        /// Defaults to the enum's zero value; SDCard likewise starts at its enum's zero value.
        /// </summary>
        private SpareAmplifierType _SpareAmplifierState;
        #endregion ==========私有成员==========
    }
}
