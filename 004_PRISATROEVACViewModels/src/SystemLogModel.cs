/*
 * Plain data for one row of the log table. The properties are settable and raise no change
 * notifications, so later edits don't reach a bound view on their own.
 */
using System;

namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 日志表格的一行，列的顺序：序号，设备号，设备，时间，类型
    /// </summary>
    public class SystemLogModel
    {
        public int Index { get; set; }

        public int ID { get; set; }

        public string Device { get; set; }

        public DateTime Time { get; set; }

        /// <summary>
        /// LogKind 的本地化文本
        /// </summary>
        public string Kind { get; set; }
    }
}
