// Theme namespaces the screens import (with "using") that hold no theme type. An empty namespace
// does not exist for the compiler, so each gets an internal marker type.

namespace Starterkit.Components
{
    /// <summary>
    /// This class has no members and is internal and sealed, so it adds nothing to the assembly's
    /// public surface and cannot be derived from. The same simple name is repeated in every
    /// namespace below without clashing, because each full name differs.
    /// </summary>
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit.Extensions
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit.GlobalAttributes
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit.Helpers
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit.Interfaces
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit.Metronic.Pages
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit.Partials.Header
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit.Partials.HeaderMenuRev2
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit.Partials.SidebarMenu
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit.Utilities
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit._keenthemes.libs.Middlewares.Models.Settings
{
    /// <summary>
    /// Deleting or renaming any of these markers without adding another type to its namespace makes
    /// every using directive for that namespace fail to compile.
    /// </summary>
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit._keenthemes.partials
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit._keenthemes.layout
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit.components._base
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}

namespace Starterkit.util.extensions
{
    internal sealed class ThemeNamespaceMarker
    {
    }
}
