/*
 * Holds the bindable state of one host: sixteen zone cells, sixteen input states and sixteen
 * on/off outputs, plus a name and the audio line being played. Each item exists both as a numbered
 * property for direct binding and as an entry in an ordered list for access by index. The
 * constructor fills Zones, Inputs and Outputs from the numbered properties, so both paths reach
 * the same objects. SysFireContact creates one instance per host and sets zone selections through
 * Zones[j]. Only PlayingAudio raises a change notice from this class; Name is a plain property, so
 * a later change to it is not pushed to bindings.
 */
using GalaSoft.MvvmLight;
using PRISATRO.EVAC.Client.Protocol;
using System.Collections.Generic;
using System.Windows;

/*******
 * 
 * ViewModel cho các Zone của Host
 * 
 *******/
namespace PRISATRO.EVAC.ViewModels
{
    public class HostViewModel : ViewModelBase
    {
        /// <summary>
        /// Empty until the constructor runs; afterwards index j holds Zone(j+1), so Zones[0] is
        /// Zone1 and Zones[15] is Zone16. An index of 16 or more throws
        /// ArgumentOutOfRangeException. As a List it raises no collection-change notice, so adding
        /// or removing entries later would not refresh bound lists.
        /// </summary>
        public List<ZoneCellViewModel> Zones { get; private set; } = new List<ZoneCellViewModel>();
        /// <summary>
        /// Each numbered zone property is created once at construction and, with its setter
        /// private, cannot be replaced from outside. That keeps it the same object as the matching
        /// Zones entry, so a change made through either path is seen by both.
        /// </summary>
        public ZoneCellViewModel Zone1 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone2 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone3 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone4 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone5 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone6 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone7 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone8 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone9 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone10 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone11 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone12 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone13 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone14 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone15 { get; private set; } = new ZoneCellViewModel();
        public ZoneCellViewModel Zone16 { get; private set; } = new ZoneCellViewModel();

        /*******
         * 
         * List các inputs trong EVAC máy trạm
         * 
         *******/
        public List<StateViewModel<InputState>> Inputs { get; private set; }
            = new List<StateViewModel<InputState>>();

        /// <summary>
        /// Input1 to Input16 pair with Inputs[0] to Inputs[15] in the same way as the zones. Each
        /// holds an InputState value and keeps that type's default until State is set.
        /// </summary>
        public StateViewModel<InputState> Input1 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input2 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input3 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input4 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input5 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input6 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input7 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input8 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input9 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input10 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input11 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input12 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input13 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input14 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input15 { get; private set; }
            = new StateViewModel<InputState>();

        public StateViewModel<InputState> Input16 { get; private set; }
            = new StateViewModel<InputState>();

        /*******
         * 
         * List các outputs trong EVAC máy trạm
         * 
         *******/
        public List<StateViewModel<bool>> Outputs { get; private set; }
            = new List<StateViewModel<bool>>();

        /// <summary>
        /// Output1 to Output16 pair with Outputs[0] to Outputs[15]. Each state is a bool and starts
        /// false, so every output reads off until something sets it.
        /// </summary>
        public StateViewModel<bool> Output1 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output2 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output3 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output4 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output5 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output6 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output7 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output8 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output9 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output10 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output11 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output12 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output13 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output14 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output15 { get; private set; }
            = new StateViewModel<bool>();

        public StateViewModel<bool> Output16 { get; private set; }
            = new StateViewModel<bool>();


        /*******
         * 
         * Khởi tạo
         * 
         *******/
        public HostViewModel()
        {
            // The Add order fixes the index mapping. Moving or dropping one call would shift which
            // zone a given index reaches, and SysFireContact, which walks Zones by index, would
            // then set the wrong cell.
            Zones.Add(Zone1);
            Zones.Add(Zone2);
            Zones.Add(Zone3);
            Zones.Add(Zone4);
            Zones.Add(Zone5);
            Zones.Add(Zone6);
            Zones.Add(Zone7);
            Zones.Add(Zone8);
            Zones.Add(Zone9);
            Zones.Add(Zone10);
            Zones.Add(Zone11);
            Zones.Add(Zone12);
            Zones.Add(Zone13);
            Zones.Add(Zone14);
            Zones.Add(Zone15);
            Zones.Add(Zone16);

            // Same ordering rule as Zones: Inputs[k] must stay Input(k+1) for readers by index and
            // the numbered bindings to agree.
            Inputs.Add(Input1);
            Inputs.Add(Input2);
            Inputs.Add(Input3);
            Inputs.Add(Input4);
            Inputs.Add(Input5);
            Inputs.Add(Input6);
            Inputs.Add(Input7);
            Inputs.Add(Input8);
            Inputs.Add(Input9);
            Inputs.Add(Input10);
            Inputs.Add(Input11);
            Inputs.Add(Input12);
            Inputs.Add(Input13);
            Inputs.Add(Input14);
            Inputs.Add(Input15);
            Inputs.Add(Input16);

            // Outputs follows the same ordering, so Outputs[k] and Output(k+1) are one object.
            Outputs.Add(Output1);
            Outputs.Add(Output2);
            Outputs.Add(Output3);
            Outputs.Add(Output4);
            Outputs.Add(Output5);
            Outputs.Add(Output6);
            Outputs.Add(Output7);
            Outputs.Add(Output8);
            Outputs.Add(Output9);
            Outputs.Add(Output10);
            Outputs.Add(Output11);
            Outputs.Add(Output12);
            Outputs.Add(Output13);
            Outputs.Add(Output14);
            Outputs.Add(Output15);
            Outputs.Add(Output16);
        }

        /*******
         * 
         * Tên Host
         * 
         *******/
        public string Name { get; set; }

        /*******
         * 
         * Tên track dg pha
         * 
         *******/
        private string _playing_audio = AudioLines.LINE1.ToString();
        /// <summary>
        /// Starts as the text of AudioLines.LINE1; any string is accepted and raises a change
        /// notice even when unchanged.
        /// </summary>
        public string PlayingAudio
        {
            get
            {
                return _playing_audio;
            }
            set
            {
                _playing_audio = value;
                // The notice uses nameof, so renaming the property keeps the raised name equal to
                // the property name.
                RaisePropertyChanged(nameof(PlayingAudio));
            }
        }
    }
}
