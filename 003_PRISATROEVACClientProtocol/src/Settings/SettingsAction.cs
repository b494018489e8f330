/*
 * Action byte of a global-settings command: Config 0, Get 1, Return 2.
 */
namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    /// <summary>
    /// 全局设置功能码
    /// </summary>
    public enum SettingsAction : byte
    {
        Config = 0x00,
        Get = 0x01,
        Return = 0x02
    }
}
