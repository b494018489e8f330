/*
 * Byte codes for audio sources and line conditions: NORMAL 0 through Leisure 44, then SHORT, OPEN
 * and GND as 50 to 52.
 */
namespace PRISATRO.EVAC.Client.Protocol
{
    public enum AudioLines : byte
    {
        NORMAL = 0,
        PTT = 1,
        EVAC = 2,
        Fire_Line3 = 3,
        ALERT = 4,
        LINE1 = 5,
        LINE2 = 6,
        LINE3 = 7,
        LINE4 = 8,
        LINE5 = 9,
        LINE6 = 10,
        MP3 = 11,
        MIC1 = 12,
        MIC2 = 13,
        MIC3 = 14,
        MIC4 = 15,
        MIC5 = 16,
        MIC6 = 17,
        MIC7 = 18,
        MIC8 = 19,
        MIC9 = 20,
        MIC10 = 21,
        MIC11 = 22,
        MIC12 = 23,
        MIC13 = 24,
        MIC14 = 25,
        MIC15 = 26,
        MIC16 = 27,
        MIC17 = 28,
        MIC18 = 29,
        MIC19 = 30,
        MIC20 = 31,
        MIC21 = 32,
        MIC22 = 33,
        MIC23 = 34,
        MIC24 = 35,
        MIC25 = 36,
        MIC26 = 37,
        MIC27 = 38,
        MIC28 = 39,
        MIC29 = 40,
        MIC30 = 41,
        MIC31 = 42,
        MIC32 = 43,
        Leisure = 44,
		
		/// <summary>
		/// Bytes 45 to 49 match no member, so casting one of them gives an unnamed enum value
		/// instead of failing.
		/// </summary>
		SHORT = 50,
		OPEN = 51,
		GND = 52
    }
}
