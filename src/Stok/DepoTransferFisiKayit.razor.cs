/*
 * Edits a warehouse transfer slip, whose stock lines move from an exit warehouse to an entry
 * warehouse, with line amounts and header totals kept in Kayit. A new slip starts dated today with
 * one empty line. OnCreatingPage loads a stored slip when the page parameters carry a non-zero id.
 * Picking a stock fills its line, and TutarHesapla and ToplamHesapla keep line amounts and header
 * totals in step. Kaydet checks the warehouses and lines, then inserts or updates by id and closes
 * the tab on success.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Globalization;

namespace Client.Pages.Stok
{
    /// <summary>
    /// Depo transfer fişi: satırlardaki stoklar çıkış deposundan giriş deposuna aktarılır. "id"
    /// verilirse kayıt sunucudan okunup düzenlenir.
    /// </summary>
    public partial class DepoTransferFisiKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private ApiService Api { get; set; }

        public string Title { get; set; } = "Depo Transfer Fişi";
        public string Id { get; set; } = "stok_depo_transfer_fisi_kayit";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// A new slip defaults to today's date.
        /// </summary>
        protected DepoTransferFisiModel Kayit { get; set; } = new DepoTransferFisiModel { tarih = DateTime.Today };

        #region TabLayoutPage
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => false;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; }

        /// <summary>
        /// Callbacks waiting for a popup's result; OnPopupItemSelected runs them once and then
        /// empties the list.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

        public async Task ClearPopupSelectedFunctions() => PageSelectBox_PopupSelectFunctions.Clear();

        public async Task OnPopupItemSelected<TData>(TData data)
        {
            // Iterates over a copy, so a callback that adds to or clears the list does not break
            // the loop.
            foreach (var t in PageSelectBox_PopupSelectFunctions.ToList())
                await t.Invoke(data!);

            // Cleared so that a later popup result does not reach callbacks from an earlier
            // selection.
            PageSelectBox_PopupSelectFunctions.Clear();
            StateHasChanged();
        }
        #endregion

        protected override void OnInitialized()
        {
            _footerFragment = AltButonlar;

            // Guarantees at least one input line on a new slip.
            if (Kayit.detaylar.Count == 0)
                Kayit.detaylar.Add(new DepoTransferFisiDetayModel());

            Title = Localizer["depotransferfisi"];
            base.OnInitialized();
        }

        /// <summary>
        /// The opening parameters (the id of a stored transfer) reach the page after its first
        /// render, so the transfer is loaded here.
        /// </summary>
        public Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // When the "id" key is missing, FirstOrDefault returns a default pair whose Value is
            // null, so id becomes null.
            var id = PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            // A missing, empty or "0" id means a new slip, and nothing is fetched.
            if (!string.IsNullOrEmpty(id) && id != "0")
            {
                var response = Api.Send<DepoTransferFisiModel>(EndPoints.DepoTransferFisiGet, ("id", id));
                if (response.Status == System.Net.HttpStatusCode.OK
                    && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                    && response.Response.ICERIK != null)
                {
                    Kayit = response.Response.ICERIK;
                    // The fetched slip may have null lines; an empty list keeps the Count checks
                    // below working.
                    Kayit.detaylar ??= new List<DepoTransferFisiDetayModel>();
                }
                else
                    Toast?.ShowError(response.Response?.MESAJ ?? Localizer["kayitbulunamadi"]);
            }

            // Runs after a load as well, so a stored slip with no lines still shows one empty
            // line.
            if (Kayit.detaylar.Count == 0)
                Kayit.detaylar.Add(new DepoTransferFisiDetayModel());
            // Needed because the data arrives after the first render.
            StateHasChanged();
            return Task.CompletedTask;
        }

        protected void SatirEkle() => Kayit.detaylar.Add(new DepoTransferFisiDetayModel());

        protected void SatirSil(DepoTransferFisiDetayModel satir)
        {
            Kayit.detaylar.Remove(satir);
            // Totals are recomputed so the header no longer counts the removed line.
            ToplamHesapla();
        }

        /// <summary>
        /// Seçilen stokun kodu, adı, birimi ve alış fiyatı satıra yazılır.
        /// </summary>
        protected void StokSecildi(DepoTransferFisiDetayModel satir, StokModel stok)
        {
            // A null stock clears the code, name and unit and sets the price to 0.
            satir.stok_kodu = stok?.kod;
            satir.stok_adi = stok?.adi;
            satir.birim = stok?.a_birim;
            satir.fiyat = stok?.a_afiyat ?? 0;
            // A chosen stock with no quantity gets 1, so the amount equals the price, for example
            // 12.5 × 1 = 12.5.
            if (satir.miktar == 0)
                satir.miktar = 1;
            TutarHesapla(satir);
        }

        /// <summary>
        /// Parses with the invariant culture: "1,234.5" gives 1234.5 and "12,5" gives 125, because
        /// the comma is read as a thousands separator. Empty or unparsable input gives 0.
        /// </summary>
        protected static double Sayi(ChangeEventArgs e)
            => double.TryParse(e.Value?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0;

        protected void TutarHesapla(DepoTransferFisiDetayModel satir)
        {
            // Rounded to two decimals, for example 3 × 2.456 = 7.368 becomes 7.37.
            satir.tutar = Math.Round(satir.miktar * satir.fiyat, 2);
            ToplamHesapla();
        }

        protected void ToplamHesapla()
        {
            // The header quantity adds up every line's quantity, whatever its unit.
            Kayit.tutar_toplam = Kayit.detaylar.Sum(s => s.tutar);
            Kayit.miktar = Kayit.detaylar.Sum(s => s.miktar);
        }

        protected async Task Kaydet()
        {
            // Both warehouses must be chosen before anything is sent.
            if (Kayit.cikis_depo_id == null || Kayit.giris_depo_id == null)
            {
                Toast?.ShowError(Localizer["deposeciniz"]);
                return;
            }
            // A transfer into the same warehouse it comes from is rejected.
            if (Kayit.cikis_depo_id == Kayit.giris_depo_id)
            {
                Toast?.ShowError(Localizer["cikisvegirisdeposuayniolamaz"]);
                return;
            }
            // Lines with neither a stock nor a quantity are dropped as blank. A line with only one
            // of the two stays, and fails the check below.
            Kayit.detaylar.RemoveAll(s => s.stok_id == null && s.miktar == 0);
            if (Kayit.detaylar.Count == 0 || Kayit.detaylar.Any(s => s.stok_id == null || s.miktar <= 0))
            {
                // An empty line is added back so the form is never left without an input line.
                if (Kayit.detaylar.Count == 0) Kayit.detaylar.Add(new DepoTransferFisiDetayModel());
                Toast?.ShowError(Localizer["stokvemiktarbosolamaz"]);
                return;
            }
            // Totals are recomputed after pruning, so blank lines removed above do not affect
            // them.
            ToplamHesapla();

            bool basarili;
            string mesaj;
            if (Kayit.id == 0)
            {
                var response = Api.Send<int>(EndPoints.DepoTransferFisiInsert, Kayit);
                basarili = response.Status == System.Net.HttpStatusCode.OK
                    && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                    && response.Response.ICERIK != 0;
                // The new id is stored, so a later save of this instance takes the update branch.
                if (basarili) Kayit.id = response.Response.ICERIK;
                mesaj = response.Response?.MESAJ;
            }
            else
            {
                var response = Api.Send<bool>(EndPoints.DepoTransferFisiUpdate, Kayit);
                basarili = response.Status == System.Net.HttpStatusCode.OK
                    && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                    && response.Response.ICERIK;
                mesaj = response.Response?.MESAJ;
            }

            if (basarili)
            {
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                var layout = TabPageManager.GetTabLayout();
                // On success the page closes with false, while Kapat passes true.
                if (layout != null)
                    await layout.ClosePage(this, false);
            }
            else
                Toast?.ShowError(mesaj ?? Localizer["islemtamamlanirkenhataolustu"]);
        }

        protected async Task Kapat()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.ClosePage(this, true);
        }

        public void Dispose()
        {
        }
    }
}
