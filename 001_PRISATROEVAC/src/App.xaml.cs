/*
 * Hosts the WPF application object, which keeps one lazily created instance of each screen and a
 * set of static view models, and keeps them in step with the EVAC controller. On startup it writes
 * default user settings on the first run and exits if another instance already holds the named
 * wait handle. GetData reads, in order, the system settings, each host's state, the numbered
 * groups, the three fixed PTT/ALERT/EVAC groups, the remote microphone states and the
 * alarm-contact settings through EvacClient.Default, and clears and rebuilds the bound collections
 * on each call. The Default_Report handlers, with ReportHost and ReportMic, then apply live device
 * reports to those same view model objects. The enabled zones of each device are parsed from the
 * HostListInfo names into a map keyed by device index plus one, and any zone missing from that map
 * is shown as UnEnabled.
 */
namespace PRISATRO.EVAC
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using PRISATRO.EVAC.Client;
    using PRISATRO.EVAC.Client.Protocol;
    using PRISATRO.EVAC.Client.Protocol.ReportDatas;
    using PRISATRO.EVAC.Client.Protocol.Settings;
    using PRISATRO.EVAC.ViewModels;
    using Loya.Dameer;
    using LogHelper = PRISATRO.EVAC.Client.LogHelper;

    public partial class App : Application
    {
        /// <summary>
        /// Backing fields for the lazily created views. Each one is built the first time its
        /// property is read and then reused for the life of the process, so a screen keeps its
        /// state when the user navigates away from it and back.
        /// </summary>
        private static MainWindow home;
        private static SystemView systemView;
        private static LogsView logsView;
        private static SettingsView settingsView;
        private static ConStatusView constatusView;
        private static ConControlView conControlView;
        private static ConHostStateView conHostStateView;
        private static ConMicStateView conMicStateView;
        private static SysConfigureView sysConfigureView;
        private static SysParamterView sysParamterView;
        private static SysFireModeView sysFireModeView;
        private static SysGroupView sysGroupView;
        private static SysZoneView sysZoneView;
        private static SysPriorityView sysPriorityView;
        private static SetSysInfoView setSysInfoView;
        private static SetLanguage setLanguage;
        private static SetFriUpdateView setFriUpdateView;
        private static SetTimeClbView setTimeClbView;
        private static SetNetworkSetView setNetworkSetView;

        /// <summary>
        /// 添加区域终端映射字典
        /// </summary>
        public static Dictionary<int, string[]> adDictionary;

        /// <summary>
        /// Holds the named wait handle created in OnStartup. Keeping this reference keeps the
        /// handle open, and while it is open any later process that creates the same name is told
        /// the name already exists.
        /// </summary>
        public EventWaitHandle ProgramStarted { get; set; }

        /// <summary>
        /// Runs before the StartupUri login window opens. The presence of config.dll in the current
        /// directory marks an earlier run. When the file is missing it is created empty, and the
        /// user settings are reset to a default user name and password, English, an empty server
        /// and no remembered login, then saved. After a pause the single-instance check runs, and
        /// base.OnStartup is called only when this is the first instance.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            string sPath = Path.Combine(Environment.CurrentDirectory, "config.dll");
            if (!File.Exists(sPath))//判断是否有配置文件
            {
                // File.Create returns an open stream, which is closed at once; later runs only
                // check whether the file exists.
                File.Create(sPath).Close();
                PRISATRO.EVAC.Properties.Settings.Default.Password = "123456";
                PRISATRO.EVAC.Properties.Settings.Default.UserName = "Admin";
                PRISATRO.EVAC.Properties.Settings.Default.Langues = "English";
                PRISATRO.EVAC.Properties.Settings.Default.Server = "";
                PRISATRO.EVAC.Properties.Settings.Default.Remember = false;
                // Save writes the reset values to the user settings store, so they also apply on
                // later runs, not only to this session.
                PRISATRO.EVAC.Properties.Settings.Default.Save();
            }  
                      
            // Blocks the UI thread for three seconds before the instance check, so no window
            // appears during that time.
            Thread.Sleep(3000);
            bool flag;
            // The out flag is false when a wait handle with this name already exists, and that is
            // how a running instance is detected.
            this.ProgramStarted = new EventWaitHandle(false, EventResetMode.AutoReset, "EVAC6200", out flag);
            if (!flag)
            {
                MessageBox.Show(Current.FindResource("runed").ToString());
                Application.Current.Shutdown();
                // Environment.Exit ends the process at once, before base.OnStartup can open the
                // login window.
                Environment.Exit(0);             
            }
            base.OnStartup(e);
        }

        /// <summary>
        /// Gets the current main window.
        /// 主窗口。
        /// </summary>
        public static MainWindow Home
        {
            // Created on first use and returned on every later call. The getters take no lock, so
            // they are meant to run on the UI thread, which must own WPF windows.
            get
            {
                if (home == null)
                {
                    home = new MainWindow();
                }
                return home;
            }
        }

        /// <summary>
        /// 系统概览界面
        /// </summary>
        public static SystemView SystemView
        {
            get
            {
                if (systemView == null)
                {
                    systemView = new SystemView();
                }
                return systemView;
            }
        }

        /// <summary>
        /// 监控状态界面
        /// </summary>
        public static ConStatusView ConStatusView
        {
            get
            {
                if (constatusView == null)
                {
                    constatusView = new ConStatusView();
                }
                return constatusView;
            }
        }

        /// <summary>
        /// 监控控制界面
        /// </summary>
        public static ConControlView ConControlView
        {
            get
            {
                if (conControlView == null)
                {
                    conControlView = new ConControlView();
                }
                return conControlView;
            }
        }
        
        /// <summary>
        /// 监控主机状态界面
        /// </summary>
        public static ConHostStateView ConHostStateView
        {
            get
            {
                if (conHostStateView == null)
                {
                    conHostStateView = new ConHostStateView();
                }
                return conHostStateView;
            }
        }

        /// <summary>
        /// 监控远程话筒状态界面
        /// </summary>
        public static ConMicStateView ConMicStateView
        {
            get
            {
                if (conMicStateView == null)
                {
                    conMicStateView = new ConMicStateView();
                }
                return conMicStateView;
            }
        }

        /// <summary>
        /// 系统配置界面
        /// </summary>
        public static SysConfigureView SysConfigureView
        {
            get
            {
                if (sysConfigureView == null)
                {
                    sysConfigureView = new SysConfigureView();
                }
                return sysConfigureView;
            }
        }
        

        /// <summary>
        /// 系统日志界面
        /// </summary>
        public static LogsView LogsView
        {
            get
            {
                if (logsView == null)
                {
                    logsView = new LogsView();
                }
                return logsView;
            }
        }     
        
        /// <summary>
        /// 应用程序设置界面
        /// </summary>
        public static SettingsView SettingsView
        {
            get
            {
                if (settingsView == null)
                {
                    settingsView = new SettingsView();
                }
                return settingsView;
            }
        }

        /// <summary>
        /// 系统参数界面
        /// </summary>
        public static SysParamterView SysParamterView
        {
            get
            {
                if (sysParamterView == null)
                {
                    sysParamterView = new SysParamterView();
                }
                return sysParamterView;
            }
        }

        /// <summary>
        /// 火警模式界面
        /// </summary>
        public static SysFireModeView SysFireModeView
        {
            get
            {
                if (sysFireModeView == null)
                {
                    sysFireModeView = new SysFireModeView();
                }
                return sysFireModeView;
            }
        }

        /// <summary>
        /// 分组配置界面
        /// </summary>
        public static SysGroupView SysGroupView
        {
            get
            {
                if (sysGroupView == null)
                {
                    sysGroupView = new SysGroupView();
                }
                return sysGroupView;
            }
        }

        /// <summary>
        /// 分区配置界面
        /// </summary>
        public static object SysZoneView
        {
            // Unlike the other view properties this one is typed as object, so callers get the
            // SysZoneView instance without its static type.
            get
            {
                if (sysZoneView == null)
                {
                    sysZoneView = new SysZoneView();
                }
                return sysZoneView;
            }
        }

        /// <summary>
        /// 优先级设置界面
        /// </summary>       
        public static SysPriorityView SysPriorityView
        {
            get
            {
                if (sysPriorityView == null)
                {
                    sysPriorityView = new SysPriorityView();
                }
                return sysPriorityView;
            }
        }

        /// <summary>
        /// 系统信息
        /// </summary>
        public static SetSysInfoView SetSysInfoView
        {
            get
            {
                if (setSysInfoView == null)
                {
                    setSysInfoView = new SetSysInfoView();
                }
                return setSysInfoView;
            }
        }

        /// <summary>
        /// 语言设置
        /// </summary>
        public static SetLanguage SetLanguage
        {
            get
            {
                if (setLanguage == null)
                {
                    setLanguage = new SetLanguage();
                }
                return setLanguage;
            }
        }

        /// <summary>
        /// 固件更新
        /// </summary>
        public static SetFriUpdateView SetFriUpdateView
        {
            get
            {
                if (setFriUpdateView == null)
                {
                    setFriUpdateView = new SetFriUpdateView();
                }
                return setFriUpdateView;
            }
        }

        //时钟校准
        public static SetTimeClbView SetTimeClbView
        {
            get
            {
                if (setTimeClbView == null)
                {
                    setTimeClbView = new SetTimeClbView();
                }
                return setTimeClbView;
            }
        }
        //网络设置
        public static SetNetworkSetView SetNetworkSetView
        {
            get
            {
                if (setNetworkSetView == null)
                {
                    setNetworkSetView = new SetNetworkSetView();
                }
                return setNetworkSetView;
            }
        }

        /// <summary>
        /// Gets the main window view model.
        /// 主窗口视图模型。
        /// </summary>
        public static MainWindowViewModel MainWindowVM { get; } = new MainWindowViewModel();

        /// <summary>
        /// Gets the  view model.
        /// 系统主界面视图模型。
        /// </summary>
        public static ViewModels.SystemViewModel SystemVM { get; } = new ViewModels.SystemViewModel();

        /// <summary>
        /// Gets the statusbar's view model.
        /// 状态栏视图模型。
        /// </summary>
        public static StatusViewModel StatusVM { get; } = new StatusViewModel();

        /// <summary>
        /// Gets the remote mic state view
        /// 远程话筒状态界面
        /// </summary>
        public static ConMicStateViewModel ConMicStateVM { get; } = new ConMicStateViewModel();

        /// <summary>
        /// Gets the host state view
        /// 主机状态界面
        /// </summary>
        public static ConHostStateViewModel ConHostStateVM { get; } = new ConHostStateViewModel();

        /// <summary>
        /// 添加系统参数视图模型
        /// </summary>
        public static SystemConfigViewModel SystemConfigVM { get; set; } = new SystemConfigViewModel();

       

        private int i;

        private bool open;

        /// <summary>
        /// 设备离线上报
        /// </summary>
        public static void Default_ReportDeviceOffline(object sender, ReportEventArgs<DeviceOffline> e)
        {
            // Hosts use device indexes from 0 up to the number of loaded host states, and a match
            // returns at once. Microphones are reported from index 32 upward, so index 35 maps to
            // MicesState[3]. An index in neither range, for example 20 with three hosts loaded,
            // changes nothing.
            if (e.Data.DeviceIndex >= 0 && e.Data.DeviceIndex < ConHostStateVM.HostsState.Count)
            {
                ConHostStateVM.HostsState[e.Data.DeviceIndex].Online = false;
                return;
            }
            if (e.Data.DeviceIndex >= 32 && e.Data.DeviceIndex < ConMicStateVM.MicesState.Count + 32)
            {
                ConMicStateVM.MicesState[e.Data.DeviceIndex - 32].Online = false;
            }
        }

        /// <summary>
        /// 设备状态上报
        /// </summary>
        public static void Default_ReportDeviceState(object sender, ReportEventArgs<DeviceState> e)
        {
            // Hosts and routers share one state layout and both go through ReportHost. The payload
            // is cast with as, so a payload of another type reaches the helper as null. Device
            // kinds other than these three are ignored.
            switch (e.Data.Kind)
            {
                case DeviceKind.Host:
                case DeviceKind.Master:
                    ReportHost(e.Data.DeviceIndex, e.Data.Payload as HostState);
                    break;
                case DeviceKind.Microphone:
                    ReportMic(e.Data.DeviceIndex, e.Data.Payload as MicrophoneState);
                    break;
            }
        }

        /// <summary>
        /// 更新主机状态
        /// </summary>
        private static void ReportHost(int device_index, HostState host)
        {
            ObservableCollection<HostListModel> con = SystemConfigVM.HostListInfo;
            // The enabled-zone map is rebuilt from HostListInfo on every report, so it follows the
            // current host list without needing GetData to run first.
            Dictionary<int, string[]> zoneDictionary = new Dictionary<int, string[]>();
            try
            {
                foreach (HostListModel mt in con)
                {
                    // The Zone resource text is removed from each name, which is then split at an
                    // ASCII or full-width colon. The part before the colon names the device, and
                    // the part after it lists the enabled zone numbers separated by spaces.
                    string[] Chkstr = mt.hostName.Replace(Application.Current.FindResource("Zone").ToString(), "").Split(new char[] { ':', '：' }, StringSplitOptions.None);
                    string[] Chkstr1 = Chkstr[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (Chkstr[0] == Application.Current.FindResource("Host").ToString())
                    {
                        zoneDictionary[1] = Chkstr1;
                    }
                    else
                    {
                        // The Host label maps to key 1, and a Router label followed by n maps to
                        // key n + 1, so every key is the device index plus one. For example, a
                        // router entry numbered 2 that lists 1 3 5 stores key 3 with the zones
                        // "1", "3" and "5".
                        zoneDictionary[int.Parse(Chkstr[0].Replace(Application.Current.FindResource("Router").ToString(), "")) + 1] = Chkstr1;
                    }
                }
            }
            catch (Exception ex)
            {
                // A malformed entry stops the parsing at that point. The report is still applied,
                // using only the keys parsed before the error.
                LogHelper.MyLog.Error(ex);
            }

            // Reports for indexes outside the loaded host list are dropped. This also covers
            // reports that arrive before GetHostData has filled SystemVM.Hosts.
            if (device_index < 0 || device_index >= SystemVM.Hosts.Count)
            {
                return;
            }

            HostViewModel hm = SystemVM.Hosts[device_index];
            if (device_index == 0)
            {
                // Only the main host at index 0 drives the system-wide IsFault flag, which is set
                // to the inverse of its All flag.
                SystemVM.IsFault = !host.All;
            }
            // The overview cells are refreshed only while the host is online, so an offline host
            // keeps its last shown audio and zone states there. The state window further down is
            // updated in either case.
            if (host.Online)
            {
                // The enum value's name is used as a resource key to get the localized label. The
                // PTT and alarm checks below compare against this localized text, not against the
                // enum.
                hm.PlayingAudio = Application.Current.FindResource(host.PlayingAudio.ToString()).ToString();
                for (int j = 0; j < 8; j++)
                {
                    hm.Inputs[j].State = host.Inputs[j];
                    hm.Outputs[j].State = host.Outputs[j];
                    // Zone state is chosen by severity across both lines. Overload or Short on
                    // either line gives Malfunction; otherwise Open on either line gives Open;
                    // otherwise Normal on either line counts as healthy; anything else is
                    // Undefined. For example, LineA Normal with LineB Open shows Open.
                    if (host.Zones[j].LineA == LineState.Overload || host.Zones[j].LineB == LineState.Overload || host.Zones[j].LineA == LineState.Short || host.Zones[j].LineB == LineState.Short)
                    {
                        hm.Zones[j].State = LineState.Malfunction;
                    }
                    else if (host.Zones[j].LineA == LineState.Open || host.Zones[j].LineB == LineState.Open)
                    {
                        hm.Zones[j].State = LineState.Open;
                    }
                    else if (host.Zones[j].LineA == LineState.Normal || host.Zones[j].LineB == LineState.Normal)
                    {
                        // A healthy zone shows Working when the host plays PTT audio. It also
                        // shows Working while the system is in emergency and the host plays
                        // the Alert, Evac or Emergency line or the HOST_LINE3 text. In every other
                        // case it shows Normal.
                        try
                        {
                            string line3 = Application.Current.FindResource("HOST_LINE3").ToString();
                            if (hm.PlayingAudio == Application.Current.FindResource("PTT").ToString())
                            {
                                hm.Zones[j].State = LineState.Working;
                            }
                            else if (SystemVM.IsEmergency
                                && (hm.PlayingAudio == Application.Current.FindResource(AudioLines.ALERT.ToString()).ToString()
                                    || hm.PlayingAudio == Application.Current.FindResource(AudioLines.EVAC.ToString()).ToString()
                                    || hm.PlayingAudio == Application.Current.FindResource(AudioLines.Fire_Line3.ToString()).ToString()
                                    || hm.PlayingAudio == line3))
                            {
                                hm.Zones[j].State = LineState.Working;
                            }
                            else
                            {
                                hm.Zones[j].State = LineState.Normal;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.MyLog.Error(ex);
                        }
                    }
                    else
                    {
                        hm.Zones[j].State = LineState.Undefined;
                    }
                    // This runs after the line-state choice, so a zone that is not enabled always
                    // shows UnEnabled whatever its lines report. Zone numbers are compared as
                    // strings, so zone index 2 is looked up as "3". A device with no map entry
                    // throws here, and the error is only logged.
                    try
                    {
                        if (!zoneDictionary[device_index + 1].Contains((j + 1).ToString()))
                        {
                            hm.Zones[j].State = LineState.UnEnabled;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.MyLog.Error(ex);
                    }
                }
            }

            // The state window list is indexed like SystemVM.Hosts because GetHostData adds one
            // entry to each list for every device, in the same order.
            HostStateViewModel s = ConHostStateVM.HostsState[device_index];
            s.Online = host.Online;
            s.MainAmplifierEnable = host.MainAmplifier;
            s.SpareAmplifierEnable = host.SpareAmplifier;
            s.ACPowerEnable = host.AcPower;
            // DCPowerEnable is a three-way value: 0 when DC power is not configured for this
            // device, otherwise 2 when DC power is present and 1 when it is absent.
            if (SystemConfigVM.SystemConfigInfo.Paramter.DCPower[device_index])
            {
                s.DCPowerEnable = host.DcPower ? 2 : 1;
            }
            else
            {
                s.DCPowerEnable = 0;
            }
            s.StateOutput = host.StateOutput;
            s.EmergencyOutput = host.EmergencyOutput;
            s.PPTEnable = host.PTT;
            s.SDCard = host.Sdcard;
            // The spare amplifier shows NotSet when none is configured. When one is configured,
            // its reported flag selects Normal or Fault.
            if (host.SpareAmplifierSet)
            {
                s.SpareAmplifierState = host.SpareAmplifier ? SpareAmplifierType.Normal : SpareAmplifierType.Fault;
            }
            else
            {
                s.SpareAmplifierState = SpareAmplifierType.NotSet;
            }
            // Unlike the overview, this window keeps each zone's two lines and their impedances
            // separate, with each impedance converted to int.
            for (int j = 0; j < 8; j++)
            {
                s.ZonesLineState[j].LineA = host.Zones[j].LineA;
                s.ZonesLineState[j].ImpedanceA = Convert.ToInt32(host.Impedances[j].LineA);
                s.ZonesLineState[j].LineB = host.Zones[j].LineB;
                s.ZonesLineState[j].ImpedanceB = Convert.ToInt32(host.Impedances[j].LineB);
                s.Inputs[j].State = host.Inputs[j];
                s.Outputs[j].State = host.Outputs[j];
                // Zones that are not enabled have both of their line states replaced with
                // UnEnabled. As in the overview above, a device with no map entry is only logged.
                try
                {
                    if (!zoneDictionary[device_index + 1].Contains((j + 1).ToString()))
                    {
                        s.ZonesLineState[j].LineA = LineState.UnEnabled;
                        s.ZonesLineState[j].LineB = LineState.UnEnabled;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.MyLog.Error(ex);
                }
            }
        }

        /// <summary>
        /// 更新远程话筒状态
        /// </summary>
        private static void ReportMic(int device_index, MicrophoneState mic)
        {
            // Microphones start at device index 32, so index 32 is the first entry. Any index
            // outside the loaded list is ignored.
            int index = device_index - 32;
            if (index >= 0 && index < ConMicStateVM.MicesState.Count)
            {
                ConMicStateVM.MicesState[index].Online = mic.Online;
                ConMicStateVM.MicesState[index].EquipmentStatus = mic.All;
                ConMicStateVM.MicesState[index].PagingStatus = mic.IsBusy;
            }
        }

        /// <summary>
        /// 紧急状态上报
        /// </summary>
        public static void Default_ReportEmergency(object sender, ReportEventArgs<Emergency> e)
        {
            Emergency emergency = e.Data;
            // Input triggers set the emergency flag and copy the reporting host's input and output
            // states into both the overview and the state window. Manual triggers only set the
            // flag. Reset clears the emergency flag, FaultReset clears only the fault flag, and
            // any other mode changes nothing.
            switch (emergency.Mode)
            {
                case TriggerMode.Auto:
                    SystemVM.IsEmergency = true;
                    // The bounds check uses SystemVM.Hosts, and HostsState is indexed the same way
                    // because GetHostData fills both lists per device.
                    if (emergency.DeviceIndex >= 0 && emergency.DeviceIndex < SystemVM.Hosts.Count)
                    {
                        HostViewModel hm = SystemVM.Hosts[emergency.DeviceIndex];
                        HostStateViewModel s = ConHostStateVM.HostsState[emergency.DeviceIndex];
                        for (int j = 0; j < 8; j++)
                        {
                            hm.Inputs[j].State = emergency.Inputs[j];
                            hm.Outputs[j].State = emergency.Outputs[j];
                            s.Inputs[j].State = emergency.Inputs[j];
                            s.Outputs[j].State = emergency.Outputs[j];
                        }
                    }
                    break;
                case TriggerMode.Manual:
                    SystemVM.IsEmergency = true;
                    break;
                case TriggerMode.Reset:
                    SystemVM.IsEmergency = false;
                    break;
                case TriggerMode.FaultReset:
                    SystemVM.IsFault = false;
                    break;
            }
        }

        /// <summary>
        /// 主机全部离线
        /// </summary>
        public static void HostOffLineEvent()
        {
            // Only host entries are marked offline; microphone states and the overview cells keep
            // their current values.
            foreach (HostStateViewModel s in ConHostStateVM.HostsState)
            {
                s.Online = false;
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it or catch its exceptions. An exception is
        /// raised on the captured synchronization context, which on the UI thread reaches
        /// Application_DispatcherUnhandledException.
        /// </summary>
        public static async void GlobalParameterChange()
        {
            await GetData();
        }

        public static void AlarmExecutionChange()
        {
        }

        /// <summary>
        /// Settings are fetched first because GetZoneInfo needs the host count. GetZoneInfo reads
        /// the static adDictionary left by the last GetGroupInfo or GetEmergencyInfo call rather
        /// than building its own.
        /// </summary>
        public static async void GroupZoneConfigurationChange()
        {
            SystemSettings settings = await GetSystemSettings();
            await GetZoneInfo(settings.HostCount);
        }

        /// <summary>
        /// Reloads the settings to get the current group and host counts, then rebuilds both
        /// numbered-group lists from them.
        /// </summary>
        public static async void GroupConfigurationChange()
        {
            SystemSettings settings = await GetSystemSettings();
            await GetGroupInfo(settings.GroupCount, settings.HostCount);
        }

        public static void AudioPriorityChange()
        {
        }

        /// <summary>
        /// 读取全部数据
        /// </summary>
        public static async Task GetData()
        {
            // The order matters. GetSystemSettings supplies the counts and the host-selection
            // lists that later steps parse. GetHostData fills SystemVM.Hosts and IncludeHostInfo,
            // whose zone cells the groups reuse. GetGroupInfo rebuilds the static adDictionary
            // that GetZoneInfo then reads.
            SystemSettings system_settings = await GetSystemSettings();
            await GetHostData(system_settings);
            await GetGroupInfo(system_settings.GroupCount, system_settings.HostCount);
            await GetZoneInfo(system_settings.HostCount);
            await GetRemoteMic(system_settings.RemoteMicCount);
            await GetEmergencyInfo(system_settings.HostCount);
        }
        
        /// <summary>
        /// 监控与主机通讯是否中断
        /// </summary>
        public static bool ff { get; set; }

        /// <summary>
        /// 获得系统设置
        /// 获得硬件参数设置信息
        /// </summary>
        /// <returns>返回</returns>
        public static async Task<SystemSettings> GetSystemSettings()
        {
            // Both host-selection lists are emptied before the controller is queried, so they hold
            // only what this response produces. If the request throws, they stay empty.
            SystemConfigVM.HostZoneEnableInfo.Clear();
            SystemConfigVM.HostListInfo.Clear();
            SystemSettings t = await EvacClient.Default.GetSystemSettingsAsync();
            // The remote microphone count is passed to LoginWindow.InitPriority as soon as the
            // settings arrive, before the priority rows below are filled.
            LoginWindow.InitPriority(t.RemoteMicCount);
            #region 添加配置参数模型
            // The settings are copied into two models. Paramter keeps the controller values as
            // read, and SysParameterMsg holds the values bound to the parameter screen, where a
            // few of them are adjusted.
            SystemConfigVM.SystemConfigInfo.Paramter.HostCount = t.HostCount;
            SystemConfigVM.SystemConfigInfo.Paramter.GroupCount = t.GroupCount;
            SystemConfigVM.SystemConfigInfo.Paramter.Impedance = t.Impedance;
            SystemConfigVM.SystemConfigInfo.Paramter.RemoteMicCount = t.RemoteMicCount;
            SystemConfigVM.SystemConfigInfo.Paramter.AlertVoiceCount = t.AlertVoiceCount;
            SystemConfigVM.SystemConfigInfo.Paramter.EvacVoiceCount = t.EvacVoiceCount;
            SystemConfigVM.SystemConfigInfo.Paramter.MusicCount = t.MusicCount;
            SystemConfigVM.SystemConfigInfo.Paramter.PromptVoiceCount = t.PromptVoiceCount;
            SystemConfigVM.SystemConfigInfo.Paramter.PromptVoiceSwitch = t.PromptVoiceSwitch;
            SystemConfigVM.SystemConfigInfo.Paramter.PTTVoiceSwitch = t.PTTVoiceSwitch;
            SystemConfigVM.SystemConfigInfo.Paramter.PTTVoiceSwitch1 = t.PTTVoiceSwitch1;
            SystemConfigVM.SystemConfigInfo.Paramter.PTTVoiceSwitch2 = t.PTTVoiceSwitch2;
            SystemConfigVM.SystemConfigInfo.Paramter.PushVoiceIndex = t.PushVoiceIndex;
            SystemConfigVM.SystemConfigInfo.Paramter.ReleaseVoiceIndex = t.ReleaseVoiceIndex;
            SystemConfigVM.SystemConfigInfo.Paramter.AudioPriority = t.AudioPriority;
            SystemConfigVM.SystemConfigInfo.Paramter.ZoneEnabled = t.ZoneEnabled;
            // MicrophoneLine is stored one lower than the controller value; for example, 2 becomes
            // 1.
            SystemConfigVM.SystemConfigInfo.Paramter.MicrophoneLine = (byte)(t.MicrophoneLine - 1);
            // FireContactMode is taken from a static member of SystemSettings, not from this
            // response.
            SystemConfigVM.SystemConfigInfo.Paramter.FireContactMode = (byte)SystemSettings.FireContactMode;
            SystemConfigVM.SystemConfigInfo.Paramter.SpareArmplifter = t.SpareArmplifter;
            SystemConfigVM.SystemConfigInfo.Paramter.DCPower = t.DCPower;
            SystemConfigVM.SystemConfigInfo.Paramter.ImpedanceTimeMode = t.ImpedanceTimeMode;
            SystemConfigVM.SystemConfigInfo.Paramter.ImpedanceTime = t.ImpedanceTime;

            // HostCount is stored one lower here, while Paramter keeps it as read, so 3 hosts are
            // stored as 2.
            SystemConfigVM.SysParameterMsg.HostCount = (byte)(t.HostCount - 1);
            SystemConfigVM.SysParameterMsg.GroupCount = t.GroupCount;
            SystemConfigVM.SysParameterMsg.Impedance = t.Impedance;
            SystemConfigVM.SysParameterMsg.RemoteMicCount = t.RemoteMicCount;
            SystemConfigVM.SysParameterMsg.AlertVoiceCount = t.AlertVoiceCount;
            // The minimum selectable alert voice count is 0 when the controller has no alert
            // voices and 1 otherwise. Evac voices follow the same rule below.
            if (t.AlertVoiceCount == 0)
            {
                SystemConfigVM.SysParameterMsg.AlertVoiceMinCount = 0;
            }
            else
            {
                SystemConfigVM.SysParameterMsg.AlertVoiceMinCount = 1;
            }
            SystemConfigVM.SysParameterMsg.EvacVoiceCount = t.EvacVoiceCount;
            if (t.EvacVoiceCount == 0)
            {
                SystemConfigVM.SysParameterMsg.EvacVoiceMinCount = 0;
            }
            else
            {
                SystemConfigVM.SysParameterMsg.EvacVoiceMinCount = 1;
            }
            SystemConfigVM.SysParameterMsg.MusicCount = t.MusicCount;
            SystemConfigVM.SysParameterMsg.PromptVoiceCount = t.PromptVoiceCount;
            SystemConfigVM.SysParameterMsg.PromptVoiceSwitch = t.PromptVoiceSwitch;
            SystemConfigVM.SysParameterMsg.PTTVoiceSwitch = t.PTTVoiceSwitch;
            SystemConfigVM.SysParameterMsg.PTTVoiceSwitch1 = t.PTTVoiceSwitch1;
            SystemConfigVM.SysParameterMsg.PTTVoiceSwitch2 = 
            t.PTTVoiceSwitch2;
            SystemConfigVM.SysParameterMsg.PushVoiceIndex = t.PushVoiceIndex;
            SystemConfigVM.SysParameterMsg.ReleaseVoiceIndex = t.ReleaseVoiceIndex;
            SystemConfigVM.SysParameterMsg.MicrophoneLine = (byte)(t.MicrophoneLine - 1);
            SystemConfigVM.SysParameterMsg.FireContactMode = (byte)SystemSettings.FireContactMode;
            SystemConfigVM.SysParameterMsg.ImpedanceTimeMode = t.ImpedanceTimeMode;
            SystemConfigVM.SysParameterMsg.ImpedanceTime = t.ImpedanceTime;
                #endregion
                // Errors while building the screen models are logged and the settings are still
                // returned, so GetData continues with whatever was filled.
                try
            {
                #region 主机分区启用界面查询选项
                // One HostZoneEnableModel is built per device. Index 0 takes the Host label and
                // index h takes the Router label followed by h, the same naming the zone-map
                // parsers expect.
                for (int h = 0; h < SystemConfigVM.SystemConfigInfo.Paramter.HostCount; h++)
                {
                    HostZoneEnableModel zoneEnable = new HostZoneEnableModel();
                    if (h == 0)
                    {
                        zoneEnable.hostName = Application.Current.FindResource("Host").ToString();
                    }
                    else
                    {
                        zoneEnable.hostName = Application.Current.FindResource("Router") + " " + h;
                    }
                    zoneEnable.SpareArmplifter = SystemConfigVM.SystemConfigInfo.Paramter.SpareArmplifter[h];
                    zoneEnable.DCPower = SystemConfigVM.SystemConfigInfo.Paramter.DCPower[h];
                    zoneEnable.ZonesEnable1 = SystemConfigVM.SystemConfigInfo.Paramter.ZoneEnabled[h, 0];
                    zoneEnable.ZonesEnable2 = SystemConfigVM.SystemConfigInfo.Paramter.ZoneEnabled[h, 1];
                    zoneEnable.ZonesEnable3 = SystemConfigVM.SystemConfigInfo.Paramter.ZoneEnabled[h, 2];
                    zoneEnable.ZonesEnable4 = SystemConfigVM.SystemConfigInfo.Paramter.ZoneEnabled[h, 3];
                    zoneEnable.ZonesEnable5 = SystemConfigVM.SystemConfigInfo.Paramter.ZoneEnabled[h, 4];
                    zoneEnable.ZonesEnable6 = SystemConfigVM.SystemConfigInfo.Paramter.ZoneEnabled[h, 5];
                    zoneEnable.ZonesEnable7 = SystemConfigVM.SystemConfigInfo.Paramter.ZoneEnabled[h, 6];
                    zoneEnable.ZonesEnable8 = SystemConfigVM.SystemConfigInfo.Paramter.ZoneEnabled[h, 7];
                    // SelectAll is true only when all eight zones of the device are enabled.
                    if (zoneEnable.ZonesEnable1 && zoneEnable.ZonesEnable2 && zoneEnable.ZonesEnable3 && zoneEnable.ZonesEnable4 && zoneEnable.ZonesEnable5 && zoneEnable.ZonesEnable6 && zoneEnable.ZonesEnable7 && zoneEnable.ZonesEnable8)
                    {
                        zoneEnable.SelectAll = true;
                    }
                    else
                    {
                        zoneEnable.SelectAll = false;
                    }
                    SystemConfigVM.HostZoneEnableInfo.Add(zoneEnable);
                    SystemConfigVM.SelectHostFun(zoneEnable);
                }
                #endregion

                #region 优先级设置界面查询选项
                // Priority rows do not map one to one onto AudioPriority. Rows 0 and 1 read
                // entries 0 and 1, row 2 is fixed at 3, row 3 reads entry 2, and each later row i
                // reads entry i + 5. So row 4 reads entry 9 and row 6 reads entry 11.
                SystemConfigVM.PriorityInfo[0].Priority = SystemConfigVM.SystemConfigInfo.Paramter.AudioPriority[0];
                SystemConfigVM.PriorityInfo[1].Priority = SystemConfigVM.SystemConfigInfo.Paramter.AudioPriority[1];
                SystemConfigVM.PriorityInfo[2].Priority = 3;
                SystemConfigVM.PriorityInfo[3].Priority = SystemConfigVM.SystemConfigInfo.Paramter.AudioPriority[2];
                for (int i = 4; i < SystemConfigVM.PriorityInfo.Count; i++)
                {
                    SystemConfigVM.PriorityInfo[i].Priority = SystemConfigVM.SystemConfigInfo.Paramter.AudioPriority[i + 5];
                }

                SystemConfigVM.SelectHostEnableDefault();
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.MyLog.Error(ex);
            }
            return t;
        }

        /// <summary>
        /// 获取主机信息（状态以及在线状态等）
        /// </summary>
        public static async Task GetHostData(SystemSettings system_settings)
        {
            // 初始化加载主机界面的数据，放在主机个数for之外，让所有主机数据都在主机for循环中获取
            #region  初始化加载主机界面的数据
            SystemVM.Hosts.Clear();
            // The three host lists are cleared together and refilled in the same loop, so position
            // i refers to the same device in each of them.
            SystemConfigVM.IncludeHostInfo.Clear();
            ConHostStateVM.HostsState.Clear();
            
                // This local map hides the static adDictionary. It is built like the map in
                // ReportHost, except that it also strips the literal Chinese zone text and splits
                // only at the ASCII colon.
                ObservableCollection<HostListModel> con = SystemConfigVM.HostListInfo;
                Dictionary<int, string[]> adDictionary = new Dictionary<int, string[]>();
                foreach (HostListModel mt in con)
                {
                    string[] Chkstr = mt.hostName.Replace("分区", "").Replace(Application.Current.FindResource("Zone").ToString(), "").Split(':');
                    string[] Chkstr1 = Chkstr[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (Chkstr[0] == Application.Current.FindResource("Host").ToString())
                    {
                        adDictionary[1] = Chkstr1;
                    }
                    else
                    {
                        adDictionary[int.Parse(Chkstr[0].Replace(Application.Current.FindResource("Router").ToString(), "")) + 1] = Chkstr1;
                    }

                }
            try
            {
                #region 获取主机状态信息
                // Devices are queried one at a time by index. Indexes above 20 are skipped, so at
                // most 21 hosts are loaded.
                for (int i = 0; i < system_settings.HostCount; ++i)
                {
                    if (i > 20)
                    {
                        continue;
                    }
                    // Any exception, including a failed query or a missing map entry, ends the
                    // whole loop through the catch below. The lists then keep only the devices
                    // loaded before it.
                    HostState t = (await EvacClient.Default.GetDeviceStateAsync((byte)i)).Payload as HostState;
                    if (i == 0)
                    {                      
                        SystemVM.IsFault = !t.All; //获取控制主机故障状态
                        SystemVM.IsEmergency = t.EmergencyOutput; //获取控制主机紧急状态
                    }               
                    HostViewModel hm = new HostViewModel();
                    // hm becomes the overview entry and hm1 a separate entry for the configuration
                    // screens. The group lists later take zone cells from both.
                    HostViewModel hm1 = new HostViewModel();
                    // When the enum name equals the Leisure resource text, that text is used
                    // directly. Otherwise the enum name is looked up as a resource key, as in
                    // ReportHost.
                    if (t.PlayingAudio.ToString() == Application.Current.FindResource("Leisure").ToString())
                    {
                        hm.PlayingAudio = Application.Current.FindResource("Leisure").ToString();
                    }
                    else
                    {
                        hm.PlayingAudio = Application.Current.FindResource(t.PlayingAudio.ToString()).ToString();
                    }
                    // These numbered names are overwritten inside the zone loop below: hm ends up
                    // as Host or Router followed by the index, and hm1 always gets the Host label.
                    hm.Name = Application.Current.FindResource("Host").ToString() + " " + (i + 1).ToString("00");
                    hm1.Name = Application.Current.FindResource("Host").ToString() + " " + (i + 1).ToString("00");

                    #region 给主机模型类赋值
                    for (int j = 0; j < 8; j++)
                    {
                        hm.Inputs[j].State = t.Inputs[j];
                        hm.Outputs[j].State = t.Outputs[j];
                        // Same severity order as in ReportHost, but without the Working case,
                        // which only live reports set.
                        if (t.Zones[j].LineA == LineState.Overload || t.Zones[j].LineB == LineState.Overload || t.Zones[j].LineA == LineState.Short || t.Zones[j].LineB == LineState.Short)
                        {
                            hm.Zones[j].State = LineState.Malfunction;
                            hm1.Zones[j].State = LineState.Malfunction;
                        }
                        else if (t.Zones[j].LineA == LineState.Open || t.Zones[j].LineB == LineState.Open)
                        {
                            hm.Zones[j].State = LineState.Open;
                            hm1.Zones[j].State = LineState.Open;
                        }
                        else if (t.Zones[j].LineA == LineState.Normal || t.Zones[j].LineB == LineState.Normal)
                        {
                            hm.Zones[j].State = LineState.Normal;
                            hm1.Zones[j].State = LineState.Normal;
                        }
                        else
                        {
                            hm.Zones[j].State = LineState.Undefined;
                            hm1.Zones[j].State = LineState.Undefined;
                        }
                        #region 主机分区页面状态设置和彩色条设置                        
                        if (i == 0)
                        {
                            hm.Name = Application.Current.FindResource("Host").ToString();
                            hm1.Name = Application.Current.FindResource("Host").ToString();
                        }
                        else
                        {
                            hm.Name = Application.Current.FindResource("Router") + " " + i;
                            hm1.Name = Application.Current.FindResource("Host").ToString();
                        }
                        // Zones missing from this device's enabled list are shown as UnEnabled and
                        // deselected in both entries.
                        var tempStr = adDictionary[i + 1];
                        if (!tempStr.Contains((j + 1).ToString()))
                        {
                            hm.Zones[j].State = LineState.UnEnabled;
                            hm1.Zones[j].State = LineState.UnEnabled;
                            hm.Zones[j].IsSelected = false;
                            hm1.Zones[j].IsSelected = false;
                        }
                        #endregion
                    }
                    SystemVM.Hosts.Add(hm);
                    SystemConfigVM.IncludeHostInfo.Add(hm1);
                    #endregion
                    #region 给主机状态窗口赋值
                    HostStateViewModel s = new HostStateViewModel();
                    // HostID is one-based, so device 0 is shown as host 1.
                    s.HostID = i + 1;
                    s.IsMaster = t.IsMaster;
                    if (i == 0)
                    {
                        s.EquipmentName = Application.Current.FindResource("Host").ToString();
                    }
                    else
                    {
                        s.EquipmentName = Application.Current.FindResource("Router") + " " + i;
                    }
                    // When MainWindowVM.HostState is false, every host starts offline in the state
                    // window regardless of the reply. Live reports then set the real value through
                    // ReportHost.
                    if (!MainWindowVM.HostState) //如果用户设置隐藏在线主机，那么状态栏符合条件的可以显示
                    {
                        s.Online = false;
                    }
                    else
                    {
                        s.Online = t.Online; ;
                    }
                    s.MainAmplifierEnable = t.MainAmplifier;
                    s.SpareAmplifierEnable = t.SpareAmplifier;
                    s.ACPowerEnable = t.AcPower;
                    // Same three-way DC value as in ReportHost: 0 when not configured, 2 when
                    // present and 1 when absent.
                    if (SystemConfigVM.SystemConfigInfo.Paramter.DCPower[i])
                    {
                        s.DCPowerEnable = t.DcPower ? 2 : 1;
                    }
                    else
                    {
                        s.DCPowerEnable = 0;
                    }
                    s.StateOutput = t.StateOutput;
                    s.EmergencyOutput = t.EmergencyOutput;
               
                    s.PPTEnable = t.PTT;
                    s.SDCard = t.Sdcard;
                    #region 添加分区状态到主机监控界面
                    for (int j = 0; j < 8; j++)
                    {
                        s.ZonesLineState[j].LineA = t.Zones[j].LineA;
                        s.ZonesLineState[j].ImpedanceA = Convert.ToInt32(t.Impedances[j].LineA);
                        s.ZonesLineState[j].LineB = t.Zones[j].LineB;
                        s.ZonesLineState[j].ImpedanceB = Convert.ToInt32(t.Impedances[j].LineB);
                        s.Inputs[j].State = t.Inputs[j];
                        s.Outputs[j].State = t.Outputs[j];
                        // A disabled zone j has both of its own lines set to UnEnabled, as in
                        // ReportHost.
                        var tempStr = adDictionary[i + 1];
                        if (!tempStr.Contains((j + 1).ToString()))
                        {
                            s.ZonesLineState[j].LineA = LineState.UnEnabled;
                            s.ZonesLineState[j].LineB = LineState.UnEnabled;
                        }
                    }
                    #endregion
                    ConHostStateVM.HostsState.Add(s);
                    #endregion
                }
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.MyLog.Error(ex);
            }
        }

        /// <summary>
        /// 查询分区界面
        /// </summary>
        private static async Task GetZoneInfo(int hostCount)
        {
                // Rebuilds the three fixed groups and their configuration copies. The collections
                // are cleared before the try block, so a later failure leaves them partly filled.
                SystemVM.GroupsNew.Clear();
                SystemConfigVM.SysGroupInfoNew.Clear();
                SystemConfigVM.GroupIncludeHostZoneNew.IncludeHostZone.Clear();
                // The order of nameList fixes which label each fixed group gets: group index 16 is
                // PTT, 17 is ALERT and 18 is EVAC.
                List<string> nameList = new List<string>();
                nameList.Add(Application.Current.FindResource("PTT").ToString());
                nameList.Add(Application.Current.FindResource("ALERT").ToString());
                nameList.Add(Application.Current.FindResource("EVAC").ToString());
            try
            {
                for (int g = 0; g < 3; g++)
                {
                    // 根据设备索引获取组设置
                    GroupSettings t = await EvacClient.Default.GetGroupSettingsAsync((byte)(g + 16));
                    GroupViewModel groupNew = new GroupViewModel();
                    GroupViewModel sysGroupNew = new GroupViewModel();

                    // 获取组在系统主窗口显示区域索引单元ID
                        groupNew.GroupID = g + 1;
                        sysGroupNew.GroupID = g + 1;
                    // 通过备注，阅读代码，得知HostZones的值可直接设置
                    // 数量为 主机个数 * 每个主机的分组区域
                    for (int i = 0; i < hostCount; i++)
                    {
                        // temp is a per-device entry for the group's zone-selection grid. Zones
                        // that are not enabled for the device are never shown as selected there.
                        HostViewModel temp = new HostViewModel();

                        if (i == 0)
                        {
                            temp.Name = Application.Current.FindResource("Host").ToString();
                        }
                        else
                        {
                            temp.Name = Application.Current.FindResource("Router") + " " + i;
                        }
                        // Reads the static adDictionary, so GetGroupInfo or GetEmergencyInfo must
                        // have built it. A device with no entry throws, and the catch below ends
                        // the rebuild.
                        var tempStr = adDictionary[i + 1];
                        // HostZones is indexed [device, zone], and its second dimension gives the
                        // number of zones per device.
                        for (int j = 0; j < t.HostZones.GetLength(1); j++)
                        {
                            if (tempStr.Contains((j + 1).ToString()))
                            {
                                temp.Zones[j].IsSelected = t.HostZones[i, j];
                            }
                            else
                            {
                                temp.Zones[j].IsSelected = false;
                            }
                            // Selected zones add the same ZoneCellViewModel objects held by
                            // SystemVM.Hosts and IncludeHostInfo, so live updates to those cells
                            // show in the group without copying. Devices that GetHostData did not
                            // load are skipped.
                            if (t.HostZones[i, j] && i < SystemVM.Hosts.Count)
                            {
                                groupNew.Zones.Add(SystemVM.Hosts[i].Zones[j]);
                                sysGroupNew.Zones.Add(SystemConfigVM.IncludeHostInfo[i].Zones[j]);
                            }
                        }
                        sysGroupNew.IncludeHostZone.Add(temp);
                    }
                    groupNew.Name = nameList[g];
                    sysGroupNew.Name = nameList[g];
                    //添加组区域编号
                    SystemVM.GroupsNew.Add(groupNew);
                    SystemConfigVM.SysGroupInfoNew.Add(sysGroupNew);
                    // The raw selection matrix is kept in SystemConfigInfoNew for the matching
                    // fixed group.
                    SystemConfigVM.SystemConfigInfoNew.Group[g].HostZones = t.HostZones;
                }
                // Second pass: device entry j uses map key j + 1. Every HostViewModel property
                // typed ZoneCellViewModel whose name, with Zone removed, is not in the enabled
                // list is marked UnEnabled; a property named Zone3 would be checked against "3".
                for (int g = 0; g < SystemConfigVM.SysGroupInfoNew.Count; g++)
                {
                    for (int j = 0; j < SystemConfigVM.SysGroupInfoNew[g].IncludeHostZone.Count; j++)
                    {
                        if (adDictionary.Keys.Contains(j + 1))
                        {
                            var tempZoneStr = adDictionary[j + 1];
                            foreach (PropertyInfo item in typeof(HostViewModel).GetProperties(BindingFlags.Instance | BindingFlags.Public))
                            {
                                if (item.PropertyType == typeof(ZoneCellViewModel))
                                {
                                    if (!tempZoneStr.Contains(item.Name.Replace("Zone", "")))
                                    {
                                        var tempZone = item.GetValue(SystemConfigVM.SysGroupInfoNew[g].IncludeHostZone[j], null) as ZoneCellViewModel;
                                        tempZone.State = LineState.UnEnabled;
                                        item.SetValue(SystemConfigVM.SysGroupInfoNew[g].IncludeHostZone[j], tempZone);
                                    }
                                }
                            }
                        }
                    }
                }
                // Slot 4 of the merged dictionaries is the language dictionary that ChangeLanguage
                // replaces. When its source is not the zh-cn file, the device names are rebuilt.
                if (!Application.Current.Resources.MergedDictionaries[4].Source.ToString().Contains("zh-cn"))
                {
                    for (int i = 0; i < SystemConfigVM.SysGroupInfoNew.Count; i++)
                    {
                        for (int j = 0; j < SystemConfigVM.SysGroupInfoNew[i].IncludeHostZone.Count; j++)
                        {
                            string newHostName = Application.Current.FindResource("Router").ToString();
                            string temp = null;
                            if (SystemConfigVM.SysGroupInfoNew[i].IncludeHostZone[j].Name.Contains("Host"))
                            {
                                // Trim removes any leading and trailing '0', '1' and space
                                // characters rather than a substring. So a name ending in " 01"
                                // loses that ending, and a name made of the Host text alone is
                                // unchanged.
                                temp = SystemConfigVM.SysGroupInfoNew[i].IncludeHostZone[j].Name.Trim("01 ".ToCharArray());
                            }
                            else
                            {
                                try
                                {
                                    // For other names, the first run of digits is parsed and
                                    // placed after the Router label, so a name containing 3
                                    // becomes the Router text followed by " 3". A name without
                                    // digits gets 0.
                                    Match match = Regex.Match(SystemConfigVM.SysGroupInfoNew[i].IncludeHostZone[j].Name, @"\d+");
                                    var b = 0;
                                    Int32.TryParse(match.Groups[0].Value, out b);
                                    temp = newHostName + " " + b;
                                }
                                catch (Exception e)
                                {
                                    LogHelper.MyLog.Error(e);
                                }
                            }
                            // If the digit lookup throws, temp stays null and the entry's name
                            // becomes null.
                            SystemConfigVM.SysGroupInfoNew[i].IncludeHostZone[j].Name = temp;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.MyLog.Error(ex);
            }
        }

        /// <summary>
        /// 查询分组界面
        /// </summary>
        public static async Task GetGroupInfo(int groupCount, int hostCount)
        {
                // The group lists are cleared before the try block, so a failure later leaves them
                // holding only the groups read so far.
                SystemVM.Groups.Clear();
                SystemConfigVM.SysGroupInfo.Clear();
                SystemConfigVM.GroupIncludeHostZone.IncludeHostZone.Clear();
            try
            {
                ObservableCollection<HostListModel> con = SystemConfigVM.HostListInfo;
                // Replaces the shared static map, which GetZoneInfo reads afterwards. Parsing
                // matches GetHostData, so names need an ASCII colon, and a parse failure ends the
                // whole method through the catch.
                adDictionary = new Dictionary<int, string[]>();
                foreach (HostListModel mt in con)
                {
                    string[] Chkstr = mt.hostName.Replace("分区", "").Replace(Application.Current.FindResource("Zone").ToString(), "").Split(':');
                    string[] Chkstr1 = Chkstr[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (Chkstr[0] == Application.Current.FindResource("Host").ToString())
                    {
                        adDictionary[1] = Chkstr1;
                    }
                    else
                    {
                        adDictionary[int.Parse(Chkstr[0].Replace(Application.Current.FindResource("Router").ToString(), "")) + 1] = Chkstr1;
                    }
                }
               // Numbered group i is read from group index i, while the fixed groups use 16 and
               // up.
               for (int i = 0; i < groupCount; i++)
                {
                    // 根据设备索引获取组设置
                    GroupSettings t = await EvacClient.Default.GetGroupSettingsAsync((byte)i);
                    GroupViewModel groupNew = new GroupViewModel();
                    GroupViewModel sysGroupNew = new GroupViewModel();

                    // 获取组在系统主窗口显示区域索引单元ID
                    groupNew.GroupID = t.GroupIndex + 1;
                    // GroupID comes from the group index the controller reports, plus one, not
                    // from the loop counter.
                    sysGroupNew.GroupID = t.GroupIndex + 1;
                    // 通过备注，阅读代码，得知HostZones的值可直接设置
                    // 数量为 主机个数 * 每个主机的分组区域
                    for (int j = 0; j < hostCount; j++)
                    {
                        HostViewModel temp = new HostViewModel();

                        if (j == 0)
                        {
                            temp.Name = Application.Current.FindResource("Host").ToString();
                        }
                        else
                        {
                            temp.Name = Application.Current.FindResource("Router") + " " + j;
                        }
                        var tempStr = adDictionary[j + 1];
                        for (int k = 0; k < t.HostZones.GetLength(1); k++)
                        {
                            if (tempStr.Contains((k + 1).ToString()))
                            {
                                temp.Zones[k].IsSelected = t.HostZones[j, k];
                            }
                            else
                            {
                                temp.Zones[k].IsSelected = false;
                            }
                            // As in GetZoneInfo, the group shares the live zone cells of devices
                            // that GetHostData loaded.
                            if (t.HostZones[j, k] && j < SystemVM.Hosts.Count)
                            {
                                groupNew.Zones.Add(SystemVM.Hosts[j].Zones[k]);
                                sysGroupNew.Zones.Add(SystemConfigVM.IncludeHostInfo[j].Zones[k]);
                            }
                        }
                        sysGroupNew.IncludeHostZone.Add(temp);
                    }

                    // The overview name has a space before the two-digit number and the
                    // configuration name does not, giving for example the Group text followed by "
                    // 01" in one and "01" in the other.
                    groupNew.Name = Application.Current.FindResource("Group").ToString() + " " + (i + 1).ToString("00");
                    sysGroupNew.Name = Application.Current.FindResource("Group").ToString() + (i + 1).ToString("00");
                    //添加组区域编号
                    SystemVM.Groups.Add(groupNew);
                    SystemConfigVM.SysGroupInfo.Add(sysGroupNew);

					// Every group has hostCount device entries, so each pass of the outer loop
					// marks the disabled zones of the group just added at index i, and the passes
					// repeat the same writes. Both "Zone" and the localized Zone text are removed
					// from the property name before the lookup.
					for (int r = 0; r < SystemConfigVM.SysGroupInfo.Count; r++)
					{
						for (int s = 0; s < SystemConfigVM.SysGroupInfo[r].IncludeHostZone.Count; s++)
						{
                            if (adDictionary.Keys.Contains(s + 1))
                            {
                                var tempZoneStr = adDictionary[s + 1];
                                foreach (PropertyInfo item in typeof(HostViewModel).GetProperties(BindingFlags.Instance | BindingFlags.Public))
                                {
                                    if (item.PropertyType == typeof(ZoneCellViewModel))
                                    {
                                        if (!tempZoneStr.Contains(item.Name.Replace("Zone", "").Replace(Application.Current.FindResource("Zone").ToString(), "")))
                                        {
                                            var tempZone = item.GetValue(SystemConfigVM.SysGroupInfo[i].IncludeHostZone[s], null) as ZoneCellViewModel;
                                            tempZone.State = LineState.UnEnabled;
                                            item.SetValue(SystemConfigVM.SysGroupInfo[i].IncludeHostZone[s], tempZone);
                                        }
                                    }
                                }
                            }
                        }
					}

					// Keeps the raw matrix for the group at position i of SystemConfigInfo, next
					// to the cell lists built above.
					SystemConfigVM.SystemConfigInfo.Group[i].HostZones = t.HostZones;
                }
            }
            catch (Exception ex)
            {
                LogHelper.MyLog.Error(ex);
            }
        }        
        
        /// <summary>
        /// 查询远程话筒界面 
        /// </summary>
        public static async Task GetRemoteMic(int mic_count)
        {
            // Each microphone is queried at device index 32 plus its position, the same offset
            // that live reports use.
            ConMicStateVM.MicesState.Clear();
            for (int i = 0; i < mic_count; ++i)
            {
                MicrophoneState t = (await EvacClient.Default.GetDeviceStateAsync((byte)(i + 32))).Payload as MicrophoneState;
                MicStateViewModel Mic = new MicStateViewModel();
                // MicID and the displayed number are one-based, so device index 33 is shown as the
                // second microphone.
                Mic.MicID = i + 1;
                Mic.EquipmentName = Application.Current.FindResource("Mic").ToString() + " " + (i + 1).ToString();
                // Every microphone starts offline, and Online changes only through ReportMic or
                // Default_ReportDeviceOffline. A failed query is not caught here and propagates to
                // the caller.
                Mic.Online = false;
                Mic.EquipmentStatus = t.All;
                Mic.PagingStatus = t.IsBusy;
                ConMicStateVM.MicesState.Add(Mic);
            }
        }

        /// <summary>
        /// 添加查询报警按键界面
        /// </summary>
        public static async Task GetEmergencyInfo(int hostCount)
        {
            try
            {
                SystemConfigVM.FireSettingInfo.Clear();
                // The Contact and Host labels are read straight from the language dictionary in
                // slot 4. The Router label goes through FindResource, so it can come from any
                // dictionary.
                string tempContactString = Application.Current.Resources.MergedDictionaries[4]["Contact"] as string;
                string tempHostString = Application.Current.Resources.MergedDictionaries[4]["Host"] as string;
                string newHostName = Application.Current.FindResource("Router") as string;
                ObservableCollection<HostListModel> con = SystemConfigVM.HostListInfo;

                // Rebuilds the shared static map again. Unlike GetGroupInfo, this version does not
                // strip the literal Chinese zone text.
                adDictionary = new Dictionary<int, string[]>();
                foreach (HostListModel mt in con)
                {
                    string[] Chkstr = mt.hostName.Replace(Application.Current.FindResource("Zone").ToString(), "").Split(':');
                    string[] Chkstr1 = Chkstr[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (Chkstr[0] == Application.Current.FindResource("Host").ToString())
                    {
                        adDictionary[1] = Chkstr1;
                    }
                    else
                    {
                        adDictionary[int.Parse(Chkstr[0].Replace(Application.Current.FindResource("Router").ToString(), "")) + 1] = Chkstr1;
                    }
                }

                // 遍历控制器设备
                for (int i = 0; i < hostCount; i++)
                {
                    // 火警系统参数设置界面数据初始化
                    SysFireModel sf = new SysFireModel();

                    // Device 0 takes the Host label and the others take the Router label plus
                    // their index, matching the keys of the zone map.
                    if (i == 0)
                    {
                        sf.HostName = tempHostString;
                    }
                    else
                    {
                        sf.HostName = newHostName + " " + i;
                    }
                    // 设置控制器索引
                    sf.HostIndex = (byte)i;

                    // 根据设备索引获取
                    EmergencySettings t = await EvacClient.Default.GetEmergencySettingsAsync((byte)i);
                    // Each input contact's linkage (zones, outputs, mode, audio source, source
                    // index and delay) is copied into SystemConfigInfo.Emergency[i]. It is also
                    // wrapped in a SysFireContact named Contact 01, Contact 02 and so on, which
                    // also receives the host count and the zone map.
                    for (int j = 0; j < t.InputLinkedData.Length; j++)
                    {
                        SystemConfigVM.SystemConfigInfo.Emergency[i].ContactInfo[j].HostOutputArray = t.InputLinkedData[j].HostOutputArray;
                        SystemConfigVM.SystemConfigInfo.Emergency[i].ContactInfo[j].HostZoneArray = t.InputLinkedData[j].HostZoneArray;
                        SystemConfigVM.SystemConfigInfo.Emergency[i].ContactInfo[j].Mode = t.InputLinkedData[j].Mode;
                        SystemConfigVM.SystemConfigInfo.Emergency[i].ContactInfo[j].AudioSource = t.InputLinkedData[j].AudioSource;
                        SystemConfigVM.SystemConfigInfo.Emergency[i].ContactInfo[j].Delay = t.InputLinkedData[j].Delay;
                        SystemConfigVM.SystemConfigInfo.Emergency[i].ContactInfo[j].AudioSourceIndex = t.InputLinkedData[j].AudioSourceIndex;
                        string sfName = tempContactString + " " + (j + 1).ToString("00");

                        sf.FireContactInfo.Add(new SysFireContact(sfName, t.InputLinkedData[j].HostZoneArray, t.InputLinkedData[j].HostOutputArray, t.InputLinkedData[j].Delay,
                                                                  t.InputLinkedData[j].AudioSourceIndex, (byte)t.InputLinkedData[j].Mode, (byte)t.InputLinkedData[j].AudioSource, hostCount, adDictionary));
                    }
                    SystemConfigVM.FireSettingInfo.Add(sf);
                    sf = null;
                }
                // Final pass over every contact's HostZoneList: entry k is device k with map key k
                // + 1. Zones missing from that device's enabled list are marked UnEnabled and
                // deselected.
                for (int i = 0; i < SystemConfigVM.FireSettingInfo.Count; i++)
                {
                    for (int j = 0; j < SystemConfigVM.FireSettingInfo[i].FireContactInfo.Count; j++)
                    {
                        for (int k = 0; k < SystemConfigVM.FireSettingInfo[i].FireContactInfo[j].HostZoneList.Count; k++)
                        {
                            if (adDictionary.Keys.Contains(k + 1))
                            {
                                var tempZoneStr = adDictionary[k + 1];
                                foreach (PropertyInfo item in typeof(HostViewModel).GetProperties(BindingFlags.Instance | BindingFlags.Public))
                                {
                                    if (item.PropertyType == typeof(ZoneCellViewModel))
                                    {
                                        if (!tempZoneStr.Contains(item.Name.Replace("Zone", "")))
                                        {
                                            var tempZone = item.GetValue(SystemConfigVM.FireSettingInfo[i].FireContactInfo[j].HostZoneList[k], null) as ZoneCellViewModel;
                                            tempZone.State = LineState.UnEnabled;
                                            tempZone.IsSelected = false;
                                            item.SetValue(SystemConfigVM.FireSettingInfo[i].FireContactInfo[j].HostZoneList[k], tempZone);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Called only after FireSettingInfo holds every device and contact.
                SystemConfigVM.SelectAlarmDefault();
                tempContactString = null;
                tempHostString = null;
                newHostName = null;
            }
            catch (Exception ex)
            {
                LogHelper.MyLog.Error(ex);
            }
        }

        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Setting Handled keeps the application running after an exception on the UI thread.
            // The exception is logged.
            e.Handled = true;
            LogHelper.MyLog.Error(e.Exception);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Covers exceptions from other threads. Logging here cannot keep the process from
            // ending.
            LogHelper.MyLog.Error(e.ExceptionObject);
        }

        public App()
        {
            // Log4net reads its appender from the log4net section of App.config.
            log4net.Config.XmlConfigurator.Configure();
            // The AppDomain handler is attached in the constructor, so it is in place before
            // OnStartup runs.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }

        /// <summary>
        /// Changes the language.
        /// 多语言更改，从配置文件读取出来。
        /// </summary>
        /// <param name="lan">指定的语言字符。</param>
        public static void ChangeLanguage(string lan)
        {
            // Builds a dictionary for the named language and puts it in slot 4 of the merged
            // dictionaries, which the rest of this class reads as the language dictionary. Dynamic
            // resource references pick up the new strings, but text already copied out through
            // FindResource keeps the old language until it is reloaded. An unrecognized name
            // installs an empty dictionary.
            ResourceDictionary tmp = new ResourceDictionary();
            switch (lan)
            {
                case "Chinese":
                    tmp.Source = new Uri("Resources\\Language\\zh-cn.xaml", UriKind.Relative);
                    break;
                case "English":
                    tmp.Source = new Uri("Resources\\Language\\en-us.xaml", UriKind.Relative);
                    break;
                default:
                    break;
            }
            Application.Current.Resources.MergedDictionaries[4] = tmp;
        }
    }
}
