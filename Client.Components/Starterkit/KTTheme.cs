/*
 * Holds theme state for pages. Mode and direction start from KTThemeSettings.Config and can then
 * change per instance, while asset paths are built from its AssetsDir.
 */
namespace Starterkit._keenthemes.libs
{
    /// <summary>
    /// The theme of the pages, built from KTThemeSettings.
    /// </summary>
    public class KTTheme : IKTTheme
    {
        /// <summary>
        /// Read once when the instance is created, so later changes to the config do not reach an
        /// existing instance.
        /// </summary>
        private string modeDefault = KTThemeSettings.Config.ModeDefault;
        private string direction = KTThemeSettings.Config.Direction;

        /// <summary>
        /// "media/logos/default.svg" gives "/assets/media/logos/default.svg".
        /// </summary>
        public string GetAssetPath(string path)
        {
            var assetsDir = (KTThemeSettings.Config.AssetsDir ?? "assets/").Trim('/');
            return "/" + assetsDir + "/" + (path ?? "").TrimStart('/');
        }

        public string GetModeDefault() => modeDefault;

        public void SetModeDefault(string mode) => modeDefault = mode;

        public string GetDirection() => direction;

        public void SetDirection(string direction) => this.direction = direction;
    }
}
