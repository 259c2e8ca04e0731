/*
 * Invoice and shipping address tab of the account card. It works on the CariModel the card passes
 * in, and creates an empty one if none arrives. Edit rights are read once at start, and the card's
 * loader is closed after the first render.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Resources;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    /// <summary>
    /// Cari kartın fatura ve sevk adresi sekmesi; alanlar doğrudan kartın modeline yazılır.
    /// </summary>
    public partial class Cari_FaturaSevkBilgileri : ComponentBase
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }

        [Parameter] public CariModel Cari { get; set; }
        [Parameter] public Cari Page { get; set; }

        private bool BelgeKilit { get; set; } = true;

        protected override void OnInitialized()
        {
            // BelgeKilit starts true and becomes false only when the user lacks the card edit
            // permission. It is decided once and never rechecked.
            if (!permissionManager.HasPermission("Finans.Cari.Kart.Duzenle"))
                BelgeKilit = false;
            Cari ??= new CariModel();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
                Page?.CloseLoader();
        }

        /// <summary>
        /// Overwrites all eight shipping fields with their invoice counterparts, including empty
        /// ones, so a blank invoice phone also clears the shipping phone.
        /// </summary>
        private void FaturaAdresiniKopyala()
        {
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
