using GalaSoft.MvvmLight;

namespace PRISATRO.EVAC.ViewModels
{
    public class PriorityViewModel : ViewModelBase
    {

        byte _priority;

        public string Name { get; set; }           // Tên cho thao tác được gán mức ưu tiên đó

        /// <summary>
        /// Stored as a byte, so values run 0 to 255; Name raises no change notice.
        /// </summary>
        public byte Priority             // Mức ưu tiên được chọn
        {
            get
            {
                return _priority;
            }
            set
            {
                _priority = value;
                RaisePropertyChanged(nameof(Priority));
            }
        }
    }
}
