// Namespaces the screens import (with "using") that hold no type of the library. An empty
// namespace does not exist for the compiler, so each gets an internal marker type.

namespace Client.Components.Resources.Data
{
    internal sealed class CoreNamespaceMarker
    {
    }
}
namespace Client.Components.DevExpressChart.Format
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.DevExpressChart.DxChartLoadingIndicatorSettings
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Service
{
    internal sealed class CoreNamespaceMarker
    {
    }
}
