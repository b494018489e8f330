/*
 * Models one fire contact for display: its name, delay, audio source index, play mode and audio
 * source. It also holds two lists with one HostViewModel per host, carrying the zone and relay
 * selections given as two-dimensional arrays indexed [host, zone]. Host 0 is named from the "Host"
 * resource and each later host from the "Router" resource plus its number. The constructor that
 * takes a dictionary shifts PlayMode and AudioSource down from their raw values and keeps only the
 * zones the dictionary lists for each host. That dictionary is then kept in the static
 * aDictionary1, so instances built later without one reuse the last one given.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PRISATRO.EVAC.ViewModels
{
    public class SysFireContact : ViewModelBase
    {
        /// <summary>
        /// Static, so shared by every instance. Keys are host numbers starting at 1; values list
        /// zone numbers as strings.
        /// </summary>
        public static Dictionary<int, string[]> aDictionary1 = null;
        private string _ContactName;
        private byte _AudioSourceIndex;
        private short _DelayTime;
        private byte _PlayMode;
        private byte _AudioSource;
        private bool _ExpandChild;

        /// <summary>
        /// Filled only by the parameterised constructors, one entry per host that was built without
        /// error. The parameterless constructor leaves both lists empty.
        /// </summary>
        public  ObservableCollection<HostViewModel> HostZoneList { get; private set; } = new ObservableCollection<HostViewModel>();
        public  ObservableCollection<HostViewModel> HostRelayList { get; private set; } = new ObservableCollection<HostViewModel>();

        public SysFireContact()
        {
        }
        public SysFireContact(string name, bool[,] HostZones, bool[,] HostRelay, short DelayTime, byte AudioSourceIndex, byte PlayMode, byte AudioSource, int hostcount, Dictionary<int, string[]> aDictionary = null)
        {
            // Set giá trị ban đầu
            var strHost = Application.Current.Resources.MergedDictionaries[4]["Host"] as string;
            // FindResource throws if no "Router" resource is found, and the line above needs at
            // least five merged dictionaries. A "Host" entry that is not a string leaves host 0
            // with a null name.
            var strZoneRelayHost = Application.Current.FindResource("Router").ToString();

            // Falls back to the dictionary kept from an earlier call, so a null argument still
            // filters zones if one was ever given.
            if (aDictionary == null) { aDictionary = aDictionary1; }
            
            ContactName = name;
            this.DelayTime = DelayTime;
            this.AudioSourceIndex = AudioSourceIndex;
            // The raw play mode is shifted down by two, so 5 becomes 3.
            this.PlayMode = (byte)(PlayMode - 2);
            // A raw audio source of 44 maps to 2, and any other value is shifted down by two, so
            // 10 becomes 8.
            if (AudioSource == 44)
            { this.AudioSource = (byte)(AudioSource - 42); }
            else
            {
                this.AudioSource = (byte)(AudioSource -2);
            }

            // With no dictionary at all, neither passed nor kept, the raw audio source replaces
            // the shifted value: for 10 the property ends as 10, not 8. PlayMode stays shifted.
            if (aDictionary == null)
            {
                this.AudioSource = AudioSource;
            }

            int HostmaxIndex = HostZones.GetLength(0);
            int ZoneMaxIndex = HostZones.GetLength(1);
            // hostcount, not the array length, sets the host count; an out-of-range index throws
            // and the try block drops that host from HostZoneList. A host with no dictionary entry
            // lists no zones, so it is kept with none selected.
            for (int i = 0; i < hostcount; i++)
            {
                try
                {
                    HostViewModel Model = new HostViewModel();
                    if (i == 0)
                    {
                        Model.Name = strHost;
                    }
                    else { Model.Name = $"{strZoneRelayHost} {i}"; }

                    // Host index i is looked up as key i+1, so host 0 uses key 1. Zone index j
                    // matches when the host's list contains the text of j+1, so zone index 2 needs
                    // "3". Listed zones take their flag from HostZones, and all others are forced
                    // off.
                    if (aDictionary !=null && aDictionary.ContainsKey(i + 1))
                    {
                    for (int j = 0; j < ZoneMaxIndex; j++)
                    {
                            var listed = aDictionary[i + 1].Contains((j + 1).ToString());
                            if (listed)
                            {
                                Model.Zones[j].IsSelected = HostZones[i, j];
                            }
                            else
                            {
                                Model.Zones[j].IsSelected = false;
                            }
                    }

                    }
                    HostZoneList.Add(Model);
                }
                catch (Exception)
                {

                }
               
            }


            HostmaxIndex = HostRelay.GetLength(0);
            ZoneMaxIndex = HostRelay.GetLength(1);
            // Unlike the zone loop this one has no try, so a short HostRelay array throws out of
            // the constructor.
            for (int i = 0; i < hostcount; i++)
            {
                HostViewModel Model = new HostViewModel();
                if (i == 0)
                {
                    Model.Name = strHost;
                }
                else { Model.Name = $"{strZoneRelayHost} {i}"; }

                // Relay flags are copied only when a dictionary exists, and unlike zones they are
                // not filtered by it. With no dictionary, every relay host keeps its zones as a
                // new HostViewModel creates them.
                if (aDictionary != null)
                {
                    for (int j = 0; j < ZoneMaxIndex; j++)
                    {
                        Model.Zones[j].IsSelected = HostRelay[i, j];
                    }
                }
                HostRelayList.Add(Model);
            }

            if (aDictionary != null)
            {
                // Keeps the dictionary used here for later instances; a null dictionary never
                // overwrites a stored one.
                aDictionary1 = aDictionary;
            }
        }
        /// <summary>
        /// Stores PlayMode and AudioSource exactly as given, with no shift, and the kept dictionary
        /// does not filter zones here.
        /// </summary>
        public SysFireContact(string name, bool[,] HostZones, bool[,] HostRelay, short DelayTime, byte AudioSourceIndex, byte PlayMode, byte AudioSource,int hostcount,bool i)
        {
            // Set giá trị ban đầu
            var strHost = Application.Current.Resources.MergedDictionaries[4]["Host"] as string;
            var strZoneRelayHost = Application.Current.FindResource("Router").ToString();
            var aDiction = aDictionary1;
            ContactName = name;
            this.DelayTime = DelayTime;
            this.AudioSourceIndex = AudioSourceIndex;
            this.PlayMode = PlayMode;
            this.AudioSource = AudioSource;

            if (aDiction == null)
            {
                this.AudioSource = AudioSource;
            }

            int HostmaxIndex = HostZones.GetLength(0);
            int ZoneMaxIndex = HostZones.GetLength(1);
            for (int h = 0; h < hostcount; h++)
            {
                try
                {
                    HostViewModel Model = new HostViewModel();
                    if (h == 0)
                    {
                        Model.Name = strHost;
                    }
                    else { Model.Name = $"{strZoneRelayHost} {h}"; }
                    for (int j = 0; j < ZoneMaxIndex; j++)
                    {
                        // Copies every zone flag for the host. A second dimension above 16, or a
                        // hostcount above the first dimension, throws, and the catch drops that
                        // host.
                        Model.Zones[j].IsSelected = HostZones[h, j];
                    }
                    HostZoneList.Add(Model);
                }
                catch (Exception)
                {

                }

            }


            HostmaxIndex = HostRelay.GetLength(0);
            ZoneMaxIndex = HostRelay.GetLength(1);
            for (int h = 0; h < hostcount; h++)
            {
                HostViewModel Model = new HostViewModel();
                if (h == 0)
                {
                    Model.Name = strHost;
                }
                else { Model.Name = $"{strZoneRelayHost} {h}"; }
                // No try here, so the same out-of-range cases throw out of the constructor.
                for (int j = 0; j < ZoneMaxIndex; j++)
                {
                    Model.Zones[j].IsSelected = HostRelay[h, j];
                }
                HostRelayList.Add(Model);
            }
        }
        public string ContactName
        {
            get
            {
                return _ContactName;
            }
            set
            {
                _ContactName = value;
                RaisePropertyChanged(nameof(ContactName));
            }
        }
        public byte AudioSourceIndex
        {
            get
            {
                return _AudioSourceIndex;
            }
            set
            {
                _AudioSourceIndex = value;
                RaisePropertyChanged(nameof(AudioSourceIndex));
            }
        }
        public short DelayTime
        {
            get
            {
                return _DelayTime;
            }
            set
            {
                _DelayTime = value;
                RaisePropertyChanged(nameof(DelayTime));
            }
        }
        public byte PlayMode
        {
            get
            {
                return _PlayMode;
            }
            set
            {
                _PlayMode = value;
                RaisePropertyChanged(nameof(PlayMode));
            }
        }
        public byte AudioSource
        {
            get
            {
                return _AudioSource;
            }
            set
            {
                _AudioSource = value;
                RaisePropertyChanged(nameof(AudioSource));
            }
        }

        public bool ExpandChild
        {
            get
            {
                return _ExpandChild;
            }
            set
            {
                _ExpandChild = value;
                RaisePropertyChanged(nameof(ExpandChild));
            }

        }
    }
}
