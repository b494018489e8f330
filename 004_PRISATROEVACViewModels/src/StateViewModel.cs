/*
 * Generic bindable holder for a single state value. HostViewModel uses it with InputState for
 * inputs and bool for outputs, and every set raises a State notice.
 */
using GalaSoft.MvvmLight;
using PRISATRO.EVAC.Client.Protocol;

namespace PRISATRO.EVAC.ViewModels
{
    /*
     * 
     * ViewModel cho Input, Output
     * 
     */
    public class StateViewModel<T> : ViewModelBase
    {

        T state;

        public T State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
                RaisePropertyChanged(nameof(State));
            }
        }
    }
}
