/*
 * Holds the state and impedance of a zone's A and B lines, raising a change for each property it
 * sets. HostStateViewModel keeps 16 of these, and its Warnning property reads LineA and LineB of
 * the first eight.
 */
using System;
using GalaSoft.MvvmLight;
using PRISATRO.EVAC.Client.Protocol;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 分区线路状态，包含a、b两条线路的状态和阻抗
    /// </summary>
    public class ZoneLineState : ViewModelBase
    {
        #region ==========属性==========

        /// <summary>line a状态</summary>
        public LineState LineA
        {
            get { return _line_a; }
            // Raises only "LineA" on this object. The owning host's Warnning binding is not told
            // about the change.
            set { _line_a = value; RaisePropertyChanged("LineA"); }
        }
        /// <summary>line b状态</summary>
        public LineState LineB
        {
            get { return _line_b; }
            // Raises only "LineB" on this object, as with LineA.
            set { _line_b = value; RaisePropertyChanged("LineB"); }
        }
        /// <summary>line a阻抗</summary>
        public Int32 ImpedanceA
        {
            get { return _impedance_line_a; }
            // The impedance values are stored and notified only; nothing in the Warnning
            // calculation reads them.
            set { _impedance_line_a = value; RaisePropertyChanged("ImpedanceA"); }
        }
        /// <summary>line b阻抗</summary>
        public Int32 ImpedanceB
        {
            get { return _impedance_line_b; }
            set { _impedance_line_b = value; RaisePropertyChanged("ImpedanceB"); }
        }
        #endregion ==========属性==========

        #region ==========私有成员==========

        /// <summary>
        /// Both lines start as Normal, so a new zone passes the zone checks in
        /// HostStateViewModel.Warnning.
        /// </summary>
        private LineState _line_a = LineState.Normal;
        private LineState _line_b = LineState.Normal;
        /// <summary>
        /// The impedances start at 0 until a value is assigned.
        /// </summary>
        private Int32 _impedance_line_a;
        private Int32 _impedance_line_b;
        #endregion ==========私有成员==========
    }
}
