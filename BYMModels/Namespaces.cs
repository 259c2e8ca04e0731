// Namespaces the program imports that hold no type of their own yet.

namespace BYMModels.Extensions
{
    /// <summary>
    /// Declares one empty internal sealed class in each listed namespace, so that every namespace
    /// exists and using directives that name it compile. All the classes share one name, which is
    /// allowed because each sits in a different namespace. They have no members and are internal,
    /// so they add nothing visible outside the assembly. A real type added to one of these
    /// namespaces can live beside its placeholder without conflict.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Api.AlfaPartnerModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Api.Base
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Api.FilterModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Api.Komisyon
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Api.Mail.Outlook
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Api.Stok
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Api.Stok.Depolar
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Api.Tahsilat
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Base
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.BaseModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Bases
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Common
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Custom
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Forms
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Parameters
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Models.Settings
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.PrintUtils
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace BYMModels.Utilities.Results
{
    internal sealed class NamespacePlaceholder
    {
    }
}
