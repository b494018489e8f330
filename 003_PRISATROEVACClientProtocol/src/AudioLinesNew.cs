namespace PRISATRO.EVAC.Client.Protocol
{
    /// <summary>
    /// Values 0x2D to 0x31 are not defined.
    /// </summary>
    public enum AudioLinesNew: byte
    {
        NORMAL = 0x00,      // 播放正常语言音频。如背景音乐。
        PTT = 0x01,         // PTT通道。
        EVAC = 0x02,        // Evac语音。
        Fire_Line3 = 0x03,    // 火警。
        ALERT = 0x04,       // 警告。
        LINE1 = 0x05,       // 线1
        LINE2 = 0x06,       // 线2
        LINE3 = 0x07,       // 线3
        LINE4 = 0x08,       // 线4
        LINE5 = 0x09,       // 线5
        LINE6 = 0x0A,       // 线6
        MP3 = 0x0B,         // MP3音频。
        MIC1 = 0x0C,        // 麦克风1
        MIC2 = 0x0D,        // 麦克风2
        MIC3 = 0x0E,        // 麦克风3
        MIC4 = 0x0F,        // 麦克风4
        MIC5 = 0x10,        // 麦克风5
        MIC6 = 0x11,        // 麦克风6
        MIC7 = 0x12,        // 麦克风7
        MIC8 = 0x13,        // 麦克风8
        MIC9 = 0x14,        // 麦克风9
        MIC10 = 0x15,       // 麦克风10
        MIC11 = 0x16,       // 麦克风11
        MIC12 = 0x17,       // 麦克风12
        MIC13 = 0x18,       // 麦克风13
        MIC14 = 0x19,       // 麦克风14
        MIC15 = 0x1A,       // 麦克风15
        MIC16 = 0x1B,       // 麦克风16
        MIC17 = 0x1C,       // 麦克风17
        MIC18 = 0x1D,       // 麦克风18
        MIC19 = 0x1E,       // 麦克风19
        MIC20 = 0x1F,       // 麦克风20
        MIC21 = 0x20,       // 麦克风21
        MIC22 = 0x21,       // 麦克风22
        MIC23 = 0x22,       // 麦克风23
        MIC24 = 0x23,       // 麦克风24
        MIC25 = 0x24,       // 麦克风25
        MIC26 = 0x25,       // 麦克风26
        MIC27 = 0x26,       // 麦克风27
        MIC28 = 0x27,       // 麦克风28
        MIC29 = 0x28,       // 麦克风29
        MIC30 = 0x29,       // 麦克风30
        MIC31 = 0x2A,       // 麦克风31
        MIC32 = 0x2B,       // 麦克风32
        Leisure = 0x2C,     // 休闲语音。

        /// <summary>
        /// Load fault codes in the same byte range as audio sources.
        /// </summary>
        SHORT = 0x32,   // 负载短路
        OPEN = 0x33,    // 负载开路
        GND = 0x34,     // 负载接地
    }
}
