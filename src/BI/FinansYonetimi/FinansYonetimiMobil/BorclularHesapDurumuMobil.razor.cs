/*
 * Component code-behind that only receives an injected string localizer for the shared Resource
 * texts.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil
{
    public partial class BorclularHesapDurumuMobil : ComponentBase
    {
        [Inject] IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
    }
}
