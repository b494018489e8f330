/*
 * Binding state for one zone cell: a nullable line state and a selected flag. Each raises
 * PropertyChanged under its own name on every set, including sets that leave the value unchanged.
 */
using GalaSoft.MvvmLight;
using PRISATRO.EVAC.Client.Protocol;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 分区单元格：分区状态和是否选中
    /// </summary>
    public class ZoneCellViewModel : ViewModelBase
    {
        private LineState? _state;
        private bool _isSelected;

        public LineState? State
        {
            get { return _state; }
            set { _state = value; RaisePropertyChanged("State"); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; RaisePropertyChanged("IsSelected"); }
        }
    }
}
