using Microsoft.Extensions.Configuration;

namespace Starterkit._keenthemes.libs
{
    /// <summary>
    /// The theme settings read at start from _keenthemes/config/themesettings.json (section
    /// "theme").
    /// </summary>
    public static class KTThemeSettings
    {
        public static KTThemeBase Config { get; private set; } = new KTThemeBase();

        public static void init(IConfigurationRoot configuration)
        {
            Config = configuration.GetSection("theme").Get<KTThemeBase>() ?? new KTThemeBase();
        }
    }
}
