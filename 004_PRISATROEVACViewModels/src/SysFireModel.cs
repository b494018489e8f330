/*
 * Bindable group of fire contacts for one host. It holds an index, a name, and expanded and
 * parent-selected flags that raise a notice on every set, plus a FireContactInfo collection
 * created on first read. Nothing here ties IsSelectParent to the contacts it holds.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;

namespace PRISATRO.EVAC.ViewModels
{
    public class SysFireModel : ViewModelBase
    {
        private byte _HostIndex;
        private string _HostName;
        private bool _isExpand;
        private bool _IsSelectParent;
        private ObservableCollection<SysFireContact> _fireContactInfo;
        public byte HostIndex
        {
            get
            {
                return _HostIndex;
            }
            set
            {
                _HostIndex = value;
                RaisePropertyChanged(nameof(HostIndex));
            }
        }
        public string HostName
        {
            get
            {
                return _HostName;
            }
            set
            {
                _HostName = value;
                RaisePropertyChanged(nameof(HostName));
            }
        }
        public bool IsExpand
        {
            get
            {
                return _isExpand;
            }
            set
            {
                _isExpand = value;
                RaisePropertyChanged(nameof(IsExpand));
            }
        }

        public bool IsSelectParent
        {
            get
            {
                return _IsSelectParent;
            }
            set
            {
                _IsSelectParent = value;
                RaisePropertyChanged(nameof(IsSelectParent));
            }
        }

        /// <summary>
        /// The getter creates an empty collection on first read, and again after null is assigned,
        /// so readers never get null. The setter raises no notice, so a replaced collection is not
        /// pushed to bindings that already read the old one.
        /// </summary>
        public ObservableCollection<SysFireContact> FireContactInfo
        {
            get
            {
                if (_fireContactInfo == null)
                {
                    _fireContactInfo = new ObservableCollection<SysFireContact>();
                }

                return _fireContactInfo;
            }
            set
            {
                _fireContactInfo = value;
            }
        }
    }
}
