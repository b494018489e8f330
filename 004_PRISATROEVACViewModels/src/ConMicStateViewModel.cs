/*
 * Backs the control microphone page with an observable list of microphone state view models; only
 * the designer path below fills it.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 控制mic页面view，需要显示：全部控制mic状态列表
    /// </summary>
    public class ConMicStateViewModel : ViewModelBase
    {
        #region ==========属性==========

        /// <summary>控制mic状态列表</summary>
        public ObservableCollection<MicStateViewModel> MicesState { get; private set; }
            = new ObservableCollection<MicStateViewModel>();
        #endregion ==========属性==========

        #region ==========构造==========

        public ConMicStateViewModel()
        {
            #region ==========load in designer==========
            // Design-time data only: four offline sample microphones with MicID 0 to 3, named mic
            // 00 to mic 03. At run time the list starts empty and has to be filled from outside
            // this class.
            if(IsInDesignMode)
            {
                for(int i = 0; i < 4; i++)
                {
                    // Online is set to false explicitly so the designer preview shows the offline
                    // look.
                    var mic = new MicStateViewModel()
                    {
                        MicID = i,
                        Online = false,
                        EquipmentName = "mic " + i.ToString("00")
                    };
                    this.MicesState.Add(mic);
                }
            }
            #endregion ==========load in designer==========
        }
        #endregion ==========构造==========
    }
}
