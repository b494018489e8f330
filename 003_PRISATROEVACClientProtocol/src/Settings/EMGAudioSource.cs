/*
 * Emergency audio source byte codes: EVC 2, ALERT 3 and LINE3 44.
 */
namespace PRISATRO.EVAC.Client.Protocol.Settings
{
    public enum EMGAudioSource : byte
    {
        EVC = 2,
        ALERT = 3,
        LINE3 = 44
    }
}
