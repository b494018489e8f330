using System;

namespace PRISATRO.EVAC.Client
{
    /// <summary>
    /// 上报事件参数，Data 为解码后的上报内容
    /// </summary>
    public class ReportEventArgs<T> : EventArgs
    {
        public T Data { get; set; }
    }
}
