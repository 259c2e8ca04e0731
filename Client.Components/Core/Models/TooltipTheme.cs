/*
 * Two tooltip colour choices, Light and Dark.
 */
namespace Client.Components.Models
{
    public enum TooltipTheme
    {
        Light,
        Dark
    }
}
