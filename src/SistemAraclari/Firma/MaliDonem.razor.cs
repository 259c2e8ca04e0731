/*
 * Declares the localizer and API service that the markup of this period page uses.
 */
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.SistemAraclari.Firma
{
    public partial class MaliDonem
    {
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private ApiService Api { get; set; }
    }
}
