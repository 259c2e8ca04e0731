/*
 * Gives static access to the app's ConfigurationManager. SetConfig must run first, and it also
 * hands the same configuration to the components' config manager.
 */
using System.ComponentModel;

namespace Client.Utilities
{
    public static class ConfigManager
    {
        static ConfigurationManager? Config { get; set; }

        public static int ExcelMaxSize
        {
            get
            {
                // A missing or non-integer value yields 0; for example, "abc" gives 0.
                if (int.TryParse(Get("Custom:FileImport:ExcelMaxSize"), out int result))
                    return result;
                else
                    return 0;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetConfig(ConfigurationManager config)
        {
            Config = config;
            Components.Utilities.ComponentConfigManager.SetConfig(config);
        }

        /// <summary>
        /// Before SetConfig is called, Get returns "" and Set does nothing.
        /// </summary>
        public static string Get(string key) { return Config?[key] ?? ""; }
        public static void Set(string key, string value) { if (Config != null) { Config[key] = value; } }
    }
}
