namespace PRISATRO.EVAC.ViewModels
{
    /// <summary>
    /// 无参数通知
    /// </summary>
    public delegate void EventHandle();

    /// <summary>
    /// 语言切换通知，参数为语言名（"Chinese" 或 "English"）
    /// </summary>
    public delegate void LanguageHandle(string language);
}
