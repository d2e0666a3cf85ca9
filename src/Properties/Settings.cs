/*
 * Typed properties over the settings store, each reading and writing the value kept under its own
 * name. Each default is given as a string that is converted to the property's type.
 * Program.LoadSettingsFile relies on these names matching the setting names in a saved file. All
 * code reaches one shared instance through Default.
 */
using System.Configuration;

namespace JalraLix.Properties
{
    /// <summary>
    /// The user's settings, kept between runs in the user.config that Save writes.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its values can be used from more than one thread; the
        /// form and the tests see the same values.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Loaded as a decimal, so a file value of "3" gives 3m.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("1")]
        public decimal LogLevel
        {
            get { return ((decimal)(this["LogLevel"])); }
            set { this["LogLevel"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string LogFileName
        {
            get { return ((string)(this["LogFileName"])); }
            set { this["LogFileName"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("False")]
        public bool LogToFile
        {
            get { return ((bool)(this["LogToFile"])); }
            set { this["LogToFile"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("False")]
        public bool DisableDiffScrollDown
        {
            get { return ((bool)(this["DisableDiffScrollDown"])); }
            set { this["DisableDiffScrollDown"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("False")]
        public bool DontAskForTerminate
        {
            get { return ((bool)(this["DontAskForTerminate"])); }
            set { this["DontAskForTerminate"] = value; }
        }

        /// <summary>
        /// The settings file is read at start only when AutoLoadSettings is true and this path is
        /// not empty.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string AutoLoadSettingsFilePath
        {
            get { return ((string)(this["AutoLoadSettingsFilePath"])); }
            set { this["AutoLoadSettingsFilePath"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("False")]
        public bool AutoLoadSettings
        {
            get { return ((bool)(this["AutoLoadSettings"])); }
            set { this["AutoLoadSettings"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string ArticleListSource
        {
            get { return ((string)(this["ArticleListSource"])); }
            set { this["ArticleListSource"] = value; }
        }

        /// <summary>
        /// Entries are joined by '\0', e.g. "A\0B\0C" for three entries.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string SelectSourceHistory
        {
            get { return ((string)(this["SelectSourceHistory"])); }
            set { this["SelectSourceHistory"] = value; }
        }

        /// <summary>
        /// The default "en" becomes "en.wikipedia.org/w" through Wiki.URL.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("en")]
        public string Wiki
        {
            get { return ((string)(this["Wiki"])); }
            set { this["Wiki"] = value; }
        }
    }
}
