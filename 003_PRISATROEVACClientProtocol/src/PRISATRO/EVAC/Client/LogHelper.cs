/*
 * Gives the whole client one log4net logger, created once and shared.
 */
using log4net;

namespace PRISATRO.EVAC.Client
{
    /// <summary>
    /// 全局日志
    /// </summary>
    public static class LogHelper
    {
        public static ILog MyLog { get; } = LogManager.GetLogger(typeof(LogHelper));
    }
}
