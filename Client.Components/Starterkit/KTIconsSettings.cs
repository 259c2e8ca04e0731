using Microsoft.Extensions.Configuration;

namespace Starterkit._keenthemes.libs
{
    /// <summary>
    /// The icon settings read at start from _keenthemes/config/icons.json: for each duotone icon
    /// name, the number of its paths.
    /// </summary>
    public static class KTIconsSettings
    {
        public static Dictionary<string, int> Config { get; private set; } = new();

        public static void init(IConfigurationRoot configuration)
        {
            Config = configuration.GetSection("duotone-paths").Get<Dictionary<string, int>>() ?? new();
        }
    }
}
