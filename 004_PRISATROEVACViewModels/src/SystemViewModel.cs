/*
 * Holds the state of the system screen for binding: three collections of hosts and groups, two
 * status flags, and two commands that select or unselect a group. The collections are created once
 * and have private setters, so views keep binding to the same instances and only their contents
 * change. Each flag raises PropertyChanged on every set, even when the value is unchanged.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 系统主界面：主机、分组，以及紧急和故障状态
    /// </summary>
    public class SystemViewModel : ViewModelBase
    {
        private bool _isEmergency;
        private bool _isFault;

        public ObservableCollection<HostViewModel> Hosts { get; private set; }
            = new ObservableCollection<HostViewModel>();

        /// <summary>编号分组</summary>
        public ObservableCollection<GroupViewModel> Groups { get; private set; }
            = new ObservableCollection<GroupViewModel>();

        /// <summary>固定分组 PTT、ALERT、EVAC</summary>
        public ObservableCollection<GroupViewModel> GroupsNew { get; private set; }
            = new ObservableCollection<GroupViewModel>();

        public bool IsEmergency
        {
            get { return _isEmergency; }
            set { _isEmergency = value; RaisePropertyChanged("IsEmergency"); }
        }

        public bool IsFault
        {
            get { return _isFault; }
            set { _isFault = value; RaisePropertyChanged("IsFault"); }
        }

        public ICommand SelectGroupCommand { get; private set; }

        public ICommand UnselectGroupCommand { get; private set; }

        public SystemViewModel()
        {
            // Both commands have no CanExecute predicate, so they are always enabled. They change
            // only the group passed as the parameter.
            SelectGroupCommand = new RelayCommand<GroupViewModel>(g => g.IsSelected = true);
            UnselectGroupCommand = new RelayCommand<GroupViewModel>(g => g.IsSelected = false);
        }
    }
}
