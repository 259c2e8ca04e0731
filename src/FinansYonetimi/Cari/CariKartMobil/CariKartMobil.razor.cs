/*
 * Small-screen view of the account card, opening on the ticari tab. Each button press becomes an
 * (action, CariData) pair for the card to handle, since nothing is saved here.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Resources;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.FinansYonetimi.Cari.CariKartMobil
{
    /// <summary>
    /// Cari kartın küçük ekran görünümü: genel bilgiler, sekmeler ve kartın kaydet/bilgi/sil/kapat işlemleri (OnItemClick ile karta bildirilir).
    /// </summary>
    public partial class CariKartMobil : ComponentBase
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

        [Parameter] public EventCallback<(string, CariModel)> OnItemClick { get; set; }
        [Parameter] public CariKart.Cari CariPage { get; set; }
        [Parameter] public CariModel CariData { get; set; }
        [Parameter] public bool IsFormValid { get; set; }

        private string seciliSekme = "ticari";

        /// <summary>
        /// Rebuilt on every read so labels follow the current localizer; the B2B label is fixed
        /// text.
        /// </summary>
        private List<(string, string)> Sekmeler => new()
        {
            ("ticari", Localizer["ticaribilgiler"]),
            ("faturasevk", Localizer["faturasevkbilgileri"]),
            ("b2b", "B2B & B2C"),
            ("gorusmeler", Localizer["gorusmeler"])
        };

        private async Task Tikla(string islem)
        {
            // Without a subscriber the click is ignored.
            if (OnItemClick.HasDelegate)
                await OnItemClick.InvokeAsync((islem, CariData));
        }
    }
}
