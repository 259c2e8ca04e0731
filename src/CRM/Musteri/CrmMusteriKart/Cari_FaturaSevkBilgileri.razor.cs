/*
 * Lets the user edit a customer's invoice and shipping address fields by writing straight into the
 * CariModel the parent passes in, so the card sees every edit with no copy step. The copy action
 * overwrites all eight shipping fields with the matching invoice fields.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Resources;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    /// <summary>
    /// CRM müşteri kartının fatura ve sevk adresi sekmesi; alanlar doğrudan kartın modeline yazılır.
    /// </summary>
    public partial class Cari_FaturaSevkBilgileri : ComponentBase
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

        [Parameter] public CariModel Cari { get; set; }
        [Parameter] public CrmMusteriKart Page { get; set; }

        private bool BelgeKilit { get; set; } = true;

        protected override void OnInitialized()
        {
            // A null Cari parameter is replaced by an empty model so the bindings have something
            // to write to. Edits then land in that new model, not in any object the parent holds.
            Cari ??= new CariModel();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
                Page?.CloseLoader();
        }

        private void FaturaAdresiniKopyala()
        {
            // Every shipping field is overwritten, including with null or empty invoice values, so
            // a shipping address typed earlier is lost field by field.
            Cari.sadres1 = Cari.fadres1;
            Cari.sadres2 = Cari.fadres2;
            Cari.sadres3 = Cari.fadres3;
            Cari.ssehir = Cari.fsehir;
            Cari.spkod = Cari.fpkod;
            Cari.stel = Cari.ftel;
            Cari.sgsm = Cari.fgsm;
            Cari.semail = Cari.femail;
        }
    }
}
