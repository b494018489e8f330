/*
 * Holds one host name for the host list and notifies bindings when it changes.
 */
using System;
using GalaSoft.MvvmLight;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 主机列表使用的model
    /// </summary>
    public class HostListModel : ViewModelBase
    {
        #region ==========属性==========

        private String HostName;
        /// <summary>
        /// Raises the property name "hostName", matching this lower-case property rather than the
        /// field.
        /// </summary>
        public String hostName { get { return HostName; } set { HostName = value; RaisePropertyChanged("hostName"); } }
        #endregion ==========属性==========
    }
}
