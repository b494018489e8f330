/*
 * Three states of a spare amplifier; Normal is the default value 0.
 */
namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 备用功放状态：正常，故障，未设置
    /// </summary>
    public enum SpareAmplifierType
    {
        Normal,
        Fault,
        NotSet
    }
}
