using Microsoft.Extensions.Configuration;

namespace Client.Components.Utilities
{
    /// <summary>
    /// The program's configuration, shared with the component library. Until SetConfig runs Get
    /// returns "".
    /// </summary>
    public static class ComponentConfigManager
    {
        static IConfiguration Config { get; set; }

        public static void SetConfig(IConfiguration config)
        {
            Config = config;
        }

        public static string Get(string key) => Config?[key] ?? "";
    }
}
