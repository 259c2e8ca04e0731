/*
 * Holds theme settings whose defaults stay in place unless a value is assigned: ltr direction,
 * mode switching on, light default mode, "assets/" directory.
 */
namespace Starterkit._keenthemes.libs
{
    /// <summary>
    /// The "theme" section of themesettings.json.
    /// </summary>
    public class KTThemeBase
    {
        public string Direction { get; set; } = "ltr";
        public bool ModeSwitchEnabled { get; set; } = true;
        public string ModeDefault { get; set; } = "light";
        public string AssetsDir { get; set; } = "assets/";
    }
}
