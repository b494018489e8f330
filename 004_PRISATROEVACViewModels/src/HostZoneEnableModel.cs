/*
 * Holds bindable switches for one host and zone: the names, the SpareArmplifter and DCPower flags,
 * sixteen ZonesEnable flags and a SelectAll flag. Each is stored in a private field whose setter
 * raises a change notice on every assignment. Separately, HostZonesEnable is a plain eight-element
 * array that the constructor sets all true. Nothing in this class links these parts: setting
 * SelectAll changes no ZonesEnable flag, and the array and the sixteen properties are read and
 * written independently. Any syncing between them is up to the code that uses this model.
 */
using GalaSoft.MvvmLight;

namespace PRISATRO.EVAC.ViewModels
{
    public class HostZoneEnableModel : ViewModelBase
    {
        /// <summary>
        /// These two capitalised names are private fields, not properties; the public lowercase
        /// hostName and zoneName wrap them. Both start null until assigned.
        /// </summary>
        string HostName;
        string ZoneName;

        /// <summary>
        /// All flag fields start false. A new instance therefore reports every ZonesEnable flag,
        /// SpareArmplifter, DCPower and SelectAll as off, while HostZonesEnable starts all on.
        /// </summary>
        private bool _spareArmplifter;
        private bool _DCPower;
        private bool _zonesEnable1;
        private bool _zonesEnable2;
        private bool _zonesEnable3;
        private bool _zonesEnable4;
        private bool _zonesEnable5;
        private bool _zonesEnable6;
        private bool _zonesEnable7;
        private bool _zonesEnable8;
        private bool _zonesEnable9;
        private bool _zonesEnable10;
        private bool _zonesEnable11;
        private bool _zonesEnable12;
        private bool _zonesEnable13;
        private bool _zonesEnable14;
        private bool _zonesEnable15;
        private bool _zonesEnable16;
        private bool _selectAll;


        /// <summary>
        /// Eight entries, indexes 0 to 7; reading index 8 or more throws IndexOutOfRangeException.
        /// Changing an element or assigning a new array raises no change notice, so bound views are
        /// not told of the change.
        /// </summary>
        public bool[] HostZonesEnable { get; set; } = new bool[8];
        /// <summary>
        /// Turns on all eight array entries, since a new bool array starts all false. The sixteen
        /// ZonesEnable properties are left false.
        /// </summary>
        public HostZoneEnableModel()
        {
            HostZonesEnable[0] = true;
            HostZonesEnable[1] = true;
            HostZonesEnable[2] = true;
            HostZonesEnable[3] = true;
            HostZonesEnable[4] = true;
            HostZonesEnable[5] = true;
            HostZonesEnable[6] = true;
            HostZonesEnable[7] = true;

        }

        /// <summary>
        /// Setting raises a notice even when the value is the same, and accepts null or empty names
        /// without checks.
        /// </summary>
        public string hostName
        {
            get
            {
                return HostName;
            }
            set
            {
                HostName = value;
                RaisePropertyChanged(nameof(hostName));
            }
        }
        public string zoneName
        {
            get
            {
                return ZoneName;
            }
            set
            {
                ZoneName = value;
                RaisePropertyChanged(nameof(zoneName));
            }
        }

        /// <summary>
        /// Plain stored flag; no other member here reads or changes it, and the same holds for
        /// DCPower.
        /// </summary>
        public bool SpareArmplifter
        {
            get
            {
                return _spareArmplifter;
            }
            set
            {
                _spareArmplifter = value;
                RaisePropertyChanged(nameof(SpareArmplifter));
            }
        }
        public bool DCPower
        {
            get
            {
                return _DCPower;
            }
            set
            {
                _DCPower = value;
                RaisePropertyChanged(nameof(DCPower));
            }
        }
        /// <summary>
        /// ZonesEnable1 through ZonesEnable16 each wrap their own field and raise a notice on every
        /// set. None of them reads or writes HostZonesEnable, so ZonesEnable1 and
        /// HostZonesEnable[0] can disagree.
        /// </summary>
        public bool ZonesEnable1
        {
            get
            {
                return _zonesEnable1;
            }
            set
            {
                _zonesEnable1 = value;
                RaisePropertyChanged(nameof(ZonesEnable1));
            }
        }
        public bool ZonesEnable2
        {
            get
            {
                return _zonesEnable2;
            }
            set
            {
                _zonesEnable2 = value;
                RaisePropertyChanged(nameof(ZonesEnable2));
            }
        }
        public bool ZonesEnable3
        {
            get
            {
                return _zonesEnable3;
            }
            set
            {
                _zonesEnable3 = value;
                RaisePropertyChanged(nameof(ZonesEnable3));
            }
        }
        public bool ZonesEnable4
        {
            get
            {
                return _zonesEnable4;
            }
            set
            {
                _zonesEnable4 = value;
                RaisePropertyChanged(nameof(ZonesEnable4));
            }
        }
        public bool ZonesEnable5
        {
            get
            {
                return _zonesEnable5;
            }
            set
            {
                _zonesEnable5 = value;
                RaisePropertyChanged(nameof(ZonesEnable5));
            }
        }
        public bool ZonesEnable6
        {
            get
            {
                return _zonesEnable6;
            }
            set
            {
                _zonesEnable6 = value;
                RaisePropertyChanged(nameof(ZonesEnable6));
            }
        }
        public bool ZonesEnable7
        {
            get
            {
                return _zonesEnable7;
            }
            set
            {
                _zonesEnable7 = value;
                RaisePropertyChanged(nameof(ZonesEnable7));
            }
        }
        public bool ZonesEnable8
        {
            get
            {
                return _zonesEnable8;
            }
            set
            {
                _zonesEnable8 = value;
                RaisePropertyChanged(nameof(ZonesEnable8));
            }
        }
        public bool ZonesEnable9
        {
            get
            {
                return _zonesEnable9;
            }
            set
            {
                _zonesEnable9 = value;
                RaisePropertyChanged(nameof(ZonesEnable9));
            }
        }
        public bool ZonesEnable10
        {
            get
            {
                return _zonesEnable10;
            }
            set
            {
                _zonesEnable10 = value;
                RaisePropertyChanged(nameof(ZonesEnable10));
            }
        }
        public bool ZonesEnable11
        {
            get
            {
                return _zonesEnable11;
            }
            set
            {
                _zonesEnable11 = value;
                RaisePropertyChanged(nameof(ZonesEnable11));
            }
        }
        public bool ZonesEnable12
        {
            get
            {
                return _zonesEnable12;
            }
            set
            {
                _zonesEnable12 = value;
                RaisePropertyChanged(nameof(ZonesEnable12));
            }
        }
        public bool ZonesEnable13
        {
            get
            {
                return _zonesEnable13;
            }
            set
            {
                _zonesEnable13 = value;
                RaisePropertyChanged(nameof(ZonesEnable13));
            }
        }
        public bool ZonesEnable14
        {
            get
            {
                return _zonesEnable14;
            }
            set
            {
                _zonesEnable14 = value;
                RaisePropertyChanged(nameof(ZonesEnable14));
            }
        }
        public bool ZonesEnable15
        {
            get
            {
                return _zonesEnable15;
            }
            set
            {
                _zonesEnable15 = value;
                RaisePropertyChanged(nameof(ZonesEnable15));
            }
        }
        public bool ZonesEnable16
        {
            get
            {
                return _zonesEnable16;
            }
            set
            {
                _zonesEnable16 = value;
                RaisePropertyChanged(nameof(ZonesEnable16));
            }
        }

        /// <summary>
        /// Setting this only stores the flag and raises its notice. It does not set the ZonesEnable
        /// properties, so a select-all effect has to be applied by whoever reacts to the change.
        /// </summary>
        public bool SelectAll
        {
            get
            {
                return _selectAll;
            }
            set
            {
                _selectAll = value;
                RaisePropertyChanged(nameof(SelectAll));
            }
        }

        
    }
}
