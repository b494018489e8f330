using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using PRISATRO.EVAC.Client;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 主窗口：与主机的连接状态
    /// </summary>
    public class MainWindowViewModel : ViewModelBase
    {
        private bool _hostState;
        private string _curConnectIP;

        /// <summary>主机是否在线</summary>
        public bool HostState
        {
            get { return _hostState; }
            set { _hostState = value; RaisePropertyChanged("HostState"); }
        }

        /// <summary>当前连接的主机地址</summary>
        public string CurConnectIP
        {
            get { return _curConnectIP; }
            set { _curConnectIP = value; RaisePropertyChanged("CurConnectIP"); }
        }

        /// <summary>主机由在线变为离线</summary>
        public event EventHandle HostOffLineEvent;

        /// <summary>
        /// Starts a background loop and returns at once: every few seconds the controller is asked
        /// whether it is online. An answer sets HostState; a timeout clears it and, when it was
        /// set, raises HostOffLineEvent.
        /// </summary>
        public void CheckOnline()
        {
            Task.Run(async () =>
            {
                while (true)
                {
                    try
                    {
                        HostState = await EvacClient.Default.GetHostOnlineAsync();
                    }
                    catch (TimeoutException)
                    {
                        bool wasOnline = HostState;
                        HostState = false;
                        if (wasOnline)
                        {
                            HostOffLineEvent?.Invoke();
                        }
                    }
                    await Task.Delay(TimeSpan.FromSeconds(3));
                }
            });
        }
    }
}
