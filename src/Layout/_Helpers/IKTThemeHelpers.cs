/*
 * Declares methods to add or remove an attribute or a CSS class on the document body.
 */
using Microsoft.JSInterop;

namespace Layout._Helpers
{
    public interface IKTThemeHelpers
    {
        void addBodyAttribute(string attribute, string value);
        void removeBodyAttribute(string attribute);
        void addBodyClass(string className);
        void removeBodyClass(string className);
    }
}
