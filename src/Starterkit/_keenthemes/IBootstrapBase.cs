/*
 * Interface of five theme setup methods; only Init takes an argument, an IKTTheme.
 */
using Microsoft.JSInterop;

namespace Starterkit._keenthemes
{
    public interface IBootstrapBase
    {
        void InitThemeMode();
        void InitThemeDirection();
        void InitRtl();
        void InitLayout();
        void Init(libs.IKTTheme theme);
    }
}
