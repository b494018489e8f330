namespace PRISATRO.EVAC.Properties
{
    using System.Configuration;

    /// <summary>
    /// User settings of Settings.settings: login, language, controller address and clock sync.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("123456")]
        public string Password
        {
            get { return (string)this["Password"]; }
            set { this["Password"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Admin")]
        public string UserName
        {
            get { return (string)this["UserName"]; }
            set { this["UserName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("English")]
        public string Langues
        {
            get { return (string)this["Langues"]; }
            set { this["Langues"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Server
        {
            get { return (string)this["Server"]; }
            set { this["Server"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Remember
        {
            get { return (bool)this["Remember"]; }
            set { this["Remember"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Time
        {
            get { return (bool)this["Time"]; }
            set { this["Time"] = value; }
        }
    }
}
