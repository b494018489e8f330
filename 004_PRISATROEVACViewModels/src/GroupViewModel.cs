/*
 * Describes one group on the grouping page: an id, an editable name, a selection flag that
 * notifies the view, and two observable lists for the zones and host-zone entries shown in the
 * edit box.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 分组页面中每个分组的view
    /// </summary>
    public class GroupViewModel : ViewModelBase
    {
        #region ==========属性==========

        /// <summary>Group id，一个分组内唯一，构成编辑返回前分组的唯一标识</summary>
        public Int32 GroupID { get; set; }

        /// <summary>名称，可以编辑</summary>
        public String Name { get; set; }

        /// <summary>是否当前选中的Group</summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            // Only IsSelected raises PropertyChanged. GroupID and Name are plain auto-properties,
            // so later changes to them are not pushed to bound views.
            set { _isSelected = value; RaisePropertyChanged("IsSelected"); }
        }

        /// <summary>编辑框中分组Zone列表</summary>
        public ObservableCollection<ZoneCellViewModel> Zones { get; private set; }
            = new ObservableCollection<ZoneCellViewModel>();

        /// <summary>编辑框中被包含的主机-分区列表</summary>
        public ObservableCollection<HostViewModel> IncludeHostZone { get; private set; }
            = new ObservableCollection<HostViewModel>();
        #endregion ==========属性==========

        #region ==========私有成员==========

        /// <summary>
        /// Backing field for IsSelected; a new group starts unselected.
        /// </summary>
        private bool _isSelected;
        #endregion ==========私有成员==========
    }
}
