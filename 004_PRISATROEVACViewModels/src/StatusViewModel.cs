/*
 * Empty bindable class; it adds nothing to ViewModelBase.
 */
using GalaSoft.MvvmLight;
using PRISATRO.EVAC.Client.Protocol;

namespace PRISATRO.EVAC.ViewModels
{
    public class StatusViewModel: ViewModelBase
    {
    }
}
