/*
 * Backs the control-host page. It holds the host state list, the selected host, and the flags that
 * show or disable parts of the page. The constructor wires three commands and then calls
 * SetSystem, which sets MainState, Enabled and Vis from EvacClient.SystemType. SelectHostCommand
 * sets CurHost. ModifyRelayCommand then takes CurHost's position in HostsState as the row of a 20
 * by 16 relay grid and toggles one relay through EvacClient.Default. ModifyRelayCommandEnable
 * stays false while that relay call is pending.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using PRISATRO.EVAC.Client;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 控制主机页面view，需要显示：当前选中控制主机状态和所有主机状态
    /// </summary>
    public class ConHostStateViewModel : ViewModelBase
    {
        #region ==========属性==========

        /// <summary>当前选中控制主机</summary>
        public HostStateViewModel CurHost
        {
            get { return _cur_host; }
            // The setter is private, so CurHost changes only through SelectHost. It starts as a
            // new HostStateViewModel that is not in HostsState.
            private set { _cur_host = value; RaisePropertyChanged("CurHost"); }
        }
        /// <summary>界面卡片中是否可以按钮点击——防止操作过程中退回</summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; RaisePropertyChanged("Enabled"); }
        }
        /// <summary>Vis</summary>
        public Visibility Vis
        {
            get { return _vis; }
            set { _vis = value; RaisePropertyChanged("Vis"); }
        }
        public Visibility MainState
        {
            get { return _mainState; }
            set { _mainState = value; RaisePropertyChanged("MainState"); }
        }
        /// <summary>
        /// 响应控制继电器按钮可用
        /// </summary>
        public bool ModifyRelayCommandEnable
        {
            get { return _modify_relay_command_enable; }
            set { _modify_relay_command_enable = value; RaisePropertyChanged("ModifyRelayCommandEnable"); }
        }
        /// <summary>选中控制主机列表</summary>
        public ObservableCollection<HostStateViewModel> HostsState { get; private set; }
            = new ObservableCollection<HostStateViewModel>();
        #endregion
        #region ==========构造==========

        public ConHostStateViewModel()
        {
            // Select and unselect take the HostStateViewModel of the clicked card as their
            // parameter. The relay command takes the relay index as text.
            SelectHostCommand = new RelayCommand<HostStateViewModel>(SelectHost);
            UnselectHostCommand = new RelayCommand<HostStateViewModel>(UnselectHost);
            ModifyRelayCommand = new RelayCommand<string>(ModifyRelay);
            #region ==========load in designer==========
            if(IsInDesignMode)
            {
                // Design-time data only: 21 sample hosts named Host 00 to Host 20. Each gets a
                // Normal zone 1 line A so the card layout can be previewed.
                for(int i = 0; i < 21; i++)
                {
                    var host = new HostStateViewModel() { EquipmentName = "Host " + i.ToString("00") };
                    host.Zone1LineState.LineA = Client.Protocol.LineState.Normal;
                    HostsState.Add(host);
                }
            }
            #endregion ==========load in designer==========
            #region ==========更改界面权限==========
            SetSystem();
            #endregion ==========更改界面权限==========
        }
        #endregion ==========构造==========

        #region ==========UI绑定回调==========
        #region ==========Command==========

        /// <summary>选中控制主机响应</summary>
        public ICommand SelectHostCommand { get; private set; }

        /// <summary>取消选中控制主机响应</summary>
        public ICommand UnselectHostCommand { get; private set; }

        /// <summary>控制继电器</summary>
        public ICommand ModifyRelayCommand { get; private set; }
        #endregion ==========Command==========
        #endregion ==========UI绑定回调==========

        #region ==========私有成员==========

        private HostStateViewModel _cur_host = new HostStateViewModel();
        private bool _enabled = true;
        private bool _modify_relay_command_enable = true;
        private Visibility _vis;
        private Visibility _mainState;

        /// <summary>
        /// 根据系统授权，控制界面权限
        /// </summary>
        public void SetSystem()
        {
            // Only SystemType values 2, 3 and 4 are handled. Any other value leaves the three
            // properties as they were. On a new instance that means MainState and Vis Visible (the
            // Visibility default) and Enabled true.
            switch(Client.EvacClient.SystemType)
            {
                case 2:
                    MainState = Visibility.Visible;
                    Enabled = true;
                    Vis = Visibility.Visible;
                    break;
                case 3:
                    MainState = Visibility.Collapsed;
                    Enabled = false;
                    Vis = Visibility.Visible;
                    break;
                case 4:
                    MainState = Visibility.Collapsed;
                    Enabled = false;
                    Vis = Visibility.Collapsed;
                    break;
            }
        }
        #endregion ==========私有成员==========

        #region ==========私有方法==========

        private void SelectHost(HostStateViewModel hvm)
        {
            // The previously selected host keeps IsSelected true. Only UnselectHostCommand clears
            // it, and HostStateViewModel.IsSelected raises no change notification.
            hvm.IsSelected = true;
            CurHost = hvm;
        }
        private void UnselectHost(HostStateViewModel hvm)
        {
            hvm.IsSelected = false;
        }
        private async void ModifyRelay(string s_relay_index)
        {
            // Disabled first so the relay button cannot be pressed again before the await
            // completes. It is re-enabled after the call returns or after an exception is
            // swallowed below.
            ModifyRelayCommandEnable = false;
            Int32 relay_index = 0;
            // If parsing fails, TryParse leaves relay_index at 0, so the first relay of the host
            // is targeted.
            Int32.TryParse(s_relay_index, out relay_index);
            bool[,] relays = new bool[20, 16];
            //选中的控制主机id
            Int32 hid = 0;
            // hid becomes the zero-based position of CurHost in HostsState. If CurHost is not in
            // the list, as with the initial instance, hid ends at HostsState.Count. Example:
            // CurHost is the third card, so hid is 2.
            foreach(var hmv in HostsState)
            {
                if(hmv == CurHost)
                    break;
                ++hid;
            }
            for(int i = 0; i < 20; ++i)
            {
                for(int j = 0; j < 8; j++)
                {
                    relays[i, j] = false;
                }
            }
            // Example: hid 2 with text "5" sets relays[2, 5] to true. The whole grid is then sent
            // with only that cell set. If hid is 20 or more, no cell is set and an all-false grid
            // is sent.
            if(hid < 20 && relay_index < 16)
                relays[hid, relay_index] = true;
            try
            {
                // This toggles the relay: an output whose State is false is opened, otherwise it
                // is closed. The index selects from CurHost.Outputs, where index 0 is Output1. An
                // index of 16 or more throws here, and the catch-all below swallows it, so no
                // relay call is made.
                if(CurHost.Outputs[relay_index].State == false)
                    await Client.EvacClient.Default.OpenRelayAsync(relays);
                else
                    await Client.EvacClient.Default.CloseRelayAsync(relays);
            }
            catch(TimeoutException) { }
            catch(Exception) { }
            ModifyRelayCommandEnable = true;
        }
        #endregion ==========私有方法==========
    }
}
