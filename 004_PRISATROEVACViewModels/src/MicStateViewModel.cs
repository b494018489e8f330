/*
 * Defines two mic state classes, EMicStateViewModel and MicStateViewModel, with the same members
 * and behaviour. In each, MicID and EquipmentName are plain properties with no change notice, so
 * later changes to them are not pushed to bindings. Online, EquipmentStatus and PagingStatus are
 * bindable flags that raise a notice on every assignment, whether or not the value changed.
 */
using GalaSoft.MvvmLight;
namespace PRISATRO.EVAC.ViewModels
{
    public class EMicStateViewModel : ViewModelBase
    {

        private bool _online;    // Mic có trực tuyến không
        private bool _equipment_status;
        private bool _paging_status;

        /// <summary>
        /// No range check is made; the value is zero until assigned.
        /// </summary>
        public int MicID { get; set; }                 // Số thứ tự của Mic

        public string EquipmentName { get; set; }       // Tên gọi của Mic

        public bool Online          // Mic có trực tuyến không
        {
            get
            {
                return _online;
            }
            set
            {
                _online = value;
                RaisePropertyChanged(nameof(Online));
            }
        }


        /// <summary>
        /// Starts false like the other flags; it is only stored and announced, and no other member
        /// here reads it.
        /// </summary>
        public bool EquipmentStatus
        {
            get
            {
                return _equipment_status;
            }
            set
            {
                _equipment_status = value;
                RaisePropertyChanged(nameof(EquipmentStatus));
            }
        }

        public bool PagingStatus
        {
            get
            {
                return _paging_status;
            }
            set
            {
                _paging_status = value;
                RaisePropertyChanged(nameof(PagingStatus));
            }
        }

    }
    /// <summary>
    /// Same members and behaviour as EMicStateViewModel, but a separate type, so an instance of one
    /// cannot be used where the other is expected.
    /// </summary>
    public class MicStateViewModel : ViewModelBase
    {

        private bool _online;    // Mic có trực tuyến không
        private bool _equipment_status;
        private bool _paging_status;

        public int MicID { get; set; }                 // Số thứ tự của Mic

        public string EquipmentName { get; set; }       // Tên gọi của Mic

        public bool Online          // Mic có trực tuyến không
        {
            get
            {
                return _online;
            }
            set
            {
                _online = value;
                RaisePropertyChanged(nameof(Online));
            }
        }


        public bool EquipmentStatus
        {
            get
            {
                return _equipment_status;
            }
            set
            {
                _equipment_status = value;
                RaisePropertyChanged(nameof(EquipmentStatus));
            }
        }

        public bool PagingStatus
        {
            get
            {
                return _paging_status;
            }
            set
            {
                _paging_status = value;
                RaisePropertyChanged(nameof(PagingStatus));
            }
        }

    }
}
