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
        /// whether it is online. An answer sets HostState; any failure of the query clears it and,
        /// when it was set, raises HostOffLineEvent. The loop goes on whatever fails.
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
                    catch (Exception)
                    {
                        bool wasOnline = HostState;
                        HostState = false;
                        if (wasOnline)
                        {
                            try
                            {
                                HostOffLineEvent?.Invoke();
                            }
                            catch (Exception ex)
                            {
                                LogHelper.MyLog.Error(ex);
                            }
                        }
                    }
                    await Task.Delay(TimeSpan.FromSeconds(3));
                }
            });
        }
    }
}
