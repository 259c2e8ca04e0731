/*
 * Applies the theme settings to the given theme in a fixed order: colour mode, configured
 * direction, then a direction check. Init must run first; every step does nothing while no theme
 * is set.
 */
namespace Starterkit._keenthemes.libs
{
    /// <summary>
    /// Prepares the theme of a page from the theme settings: colour mode and text direction.
    /// </summary>
    public class BootstrapBase : IBootstrapBase
    {
        private IKTTheme theme;

        public void InitThemeMode()
        {
            // The configured default mode applies only when mode switching is enabled; otherwise
            // the mode is always light.
            theme?.SetModeDefault(KTThemeSettings.Config.ModeSwitchEnabled ? KTThemeSettings.Config.ModeDefault : "light");
        }

        public void InitThemeDirection()
        {
            theme?.SetDirection(KTThemeSettings.Config.Direction);
        }

        public void InitRtl()
        {
            // Any direction other than rtl (case-insensitive), including an empty one, is reset to
            // ltr.
            if (theme != null && !string.Equals(theme.GetDirection(), "rtl", StringComparison.OrdinalIgnoreCase))
                theme.SetDirection("ltr");
        }

        public void InitLayout()
        {
            InitThemeMode();
        }

        public void Init(IKTTheme theme)
        {
            this.theme = theme;
            InitThemeMode();
            InitThemeDirection();
            InitRtl();
            InitLayout();
        }
    }
}
