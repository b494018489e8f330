/*
 * Holds the state of the system configuration screen as bindable models and collections, and turns
 * user picks into changes of that state. Selecting a group copies its host zones into one of two
 * display groups, and choosing a language only raises LanguageChange for subscribers to act on.
 * SelectHostFun adds a host-and-zones text line, and the two Select...Default methods set first
 * selections, so they work only after their collections are filled.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using PRISATRO.EVAC.ViewModels.Models;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 系统配置界面：参数、火警联动、分组、分区、优先级和网络设置
    /// </summary>
    public class SystemConfigViewModel : ViewModelBase
    {
        private HostZoneEnableModel _selectedHostZoneEnable;

        public SystemConfig SystemConfigInfo { get; set; } = new SystemConfig();

        /// <summary>固定分组 PTT、ALERT、EVAC 的配置</summary>
        public SystemConfig SystemConfigInfoNew { get; set; } = new SystemConfig();

        public SysParamterModel SysParameterMsg { get; set; } = new SysParamterModel();

        public NetWorkModel SystemSettingInfo { get; set; } = new NetWorkModel();

        /// <summary>
        /// The setter is private and nothing here replaces the collection, so views stay bound to
        /// one instance that is filled and cleared in place.
        /// </summary>
        public ObservableCollection<GroupViewModel> SysGroupInfo { get; private set; }
            = new ObservableCollection<GroupViewModel>();

        public ObservableCollection<GroupViewModel> SysGroupInfoNew { get; private set; }
            = new ObservableCollection<GroupViewModel>();

        /// <summary>选中分组包含的主机分区</summary>
        public GroupViewModel GroupIncludeHostZone { get; private set; } = new GroupViewModel();

        public GroupViewModel GroupIncludeHostZoneNew { get; private set; } = new GroupViewModel();

        public ObservableCollection<PriorityViewModel> PriorityInfo { get; private set; }
            = new ObservableCollection<PriorityViewModel>();

        /// <summary>固定优先级</summary>
        public ObservableCollection<PriorityViewModel> PriorityInfo_GD { get; private set; }
            = new ObservableCollection<PriorityViewModel>();

        /// <summary>主机名与已启用分区，格式：主机名:分区1 分区2 ...</summary>
        public ObservableCollection<HostListModel> HostListInfo { get; private set; }
            = new ObservableCollection<HostListModel>();

        public ObservableCollection<HostZoneEnableModel> HostZoneEnableInfo { get; private set; }
            = new ObservableCollection<HostZoneEnableModel>();

        public ObservableCollection<HostZoneEnableModel> HostZoneEnableInfoBack { get; private set; }
            = new ObservableCollection<HostZoneEnableModel>();

        public ObservableCollection<HostViewModel> IncludeHostInfo { get; private set; }
            = new ObservableCollection<HostViewModel>();

        public ObservableCollection<SysFireModel> FireSettingInfo { get; private set; }
            = new ObservableCollection<SysFireModel>();

        public HostZoneEnableModel SelectedHostZoneEnable
        {
            get { return _selectedHostZoneEnable; }
            // Raises the change so the bound list shows the new selection.
            set { _selectedHostZoneEnable = value; RaisePropertyChanged("SelectedHostZoneEnable"); }
        }

        public event EventHandle GlobalParameterChange;
        public event EventHandle AlarmExecutionChange;
        public event EventHandle GroupConfigurationChange;
        public event EventHandle GroupZoneConfigurationChange;
        public event EventHandle AudioPriorityChange;
        /// <summary>
        /// Raised by ChangeLanguageCommand with the command parameter; with no subscriber the ?.
        /// makes the command do nothing.
        /// </summary>
        public event LanguageHandle LanguageChange;

        public ICommand SelectGroupCommand { get; private set; }

        public ICommand SelectGroupZoneCommand { get; private set; }

        /// <summary>参数为 "Chinese" 或 "English"</summary>
        public ICommand ChangeLanguageCommand { get; private set; }

        public SystemConfigViewModel()
        {
            // Both commands share one helper and differ only in the display group they fill; the
            // second one fills GroupIncludeHostZoneNew.
            SelectGroupCommand = new RelayCommand<GroupViewModel>(g => ShowIncludeHostZone(GroupIncludeHostZone, g));
            SelectGroupZoneCommand = new RelayCommand<GroupViewModel>(g => ShowIncludeHostZone(GroupIncludeHostZoneNew, g));
            ChangeLanguageCommand = new RelayCommand<string>(language => LanguageChange?.Invoke(language));
        }

        /// <summary>
        /// Clears the shown list and copies the group's hosts in one at a time, keeping the same
        /// collection object so bound views update.
        /// </summary>
        private static void ShowIncludeHostZone(GroupViewModel shown, GroupViewModel group)
        {
            shown.IncludeHostZone.Clear();
            foreach (var host in group.IncludeHostZone)
            {
                shown.IncludeHostZone.Add(host);
            }
        }

        /// <summary>
        /// Adds the host and its enabled zones to HostListInfo as the host name, ':' and the
        /// localized Zone text with each zone number, separated by spaces.
        /// </summary>
        public void SelectHostFun(HostZoneEnableModel model)
        {
            // FindResource throws if no resource dictionary holds the Zone key; the text comes
            // from the resources loaded at the time of the call.
            string zone = Application.Current.FindResource("Zone").ToString();
            // Only eight zone flags are read, so zones above 8 never appear in the line.
            var enabled = new List<bool>
            {
                model.ZonesEnable1, model.ZonesEnable2, model.ZonesEnable3, model.ZonesEnable4,
                model.ZonesEnable5, model.ZonesEnable6, model.ZonesEnable7, model.ZonesEnable8,
            };
            // Select keeps each flag's index, so numbers are 1-based and gaps remain: if the
            // resource text is Zone and zones 1 and 3 are on, the zones read Zone1 Zone3.
            var zones = enabled.Select((on, i) => on ? zone + (i + 1) : null).Where(z => z != null);
            // Each call appends a new line, so the same host picked twice is listed twice; with no
            // zone enabled the line ends in the colon.
            HostListInfo.Add(new HostListModel { hostName = model.hostName + ":" + string.Join(" ", zones) });
        }

        public void SelectHostEnableDefault()
        {
            // Null when the list is empty, which clears the selection.
            SelectedHostZoneEnable = HostZoneEnableInfo.FirstOrDefault();
        }

        public void SelectAlarmDefault()
        {
            // Does nothing on an empty list; otherwise the first fire-setting item is expanded and
            // marked as selected.
            var first = FireSettingInfo.FirstOrDefault();
            if (first != null)
            {
                first.IsExpand = true;
                first.IsSelectParent = true;
            }
        }
    }
}
