namespace ProLEED.Properties
{
    /// <summary>
    /// The user settings of Settings.settings: the saved base theme and primary colour.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("Light")]
        public global::MaterialDesignThemes.Wpf.BaseTheme BaseThemeSettings
        {
            get { return (global::MaterialDesignThemes.Wpf.BaseTheme)this["BaseThemeSettings"]; }
            set { this["BaseThemeSettings"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("Blue")]
        public global::MaterialDesignColors.PrimaryColor PrimaryColorSettings
        {
            get { return (global::MaterialDesignColors.PrimaryColor)this["PrimaryColorSettings"]; }
            set { this["PrimaryColorSettings"] = value; }
        }
    }
}
