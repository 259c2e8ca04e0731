/*
 * Edits one stock entry or exit slip: the header in Kayit plus a list of detail rows whose amounts
 * and total are recalculated as rows change. OnInitialized only prepares a blank slip with one
 * empty row. OnCreatingPage applies the page parameters: it sets the slip type, loads an existing
 * slip by id and recomputes the title. The slip type chooses the title key from BelgeTurleri and
 * whether a picked stock fills the row with its purchase or its sale price. Kaydet checks the
 * depot and rows, inserts when id is 0 and updates otherwise, and closes the page only on success.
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

namespace Client.Pages.Stok.StokGirisIslemleriKayit
{
    /// <summary>
    /// Stok giriş ve çıkış fişi. "tur" parametresi fişin türüdür (6 mal girişi, 7 sair giriş,
    /// 8 sayım girişi, 9 devir girişi, 51 üretimden giriş; diğerleri çıkış türleri), "id" verilirse
    /// kayıt sunucudan okunup düzenlenir.
    /// </summary>
    public partial class StokGirisIslemleriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private ApiService Api { get; set; }

        public string Title { get; set; } = "Stok Fişi";
        public string Id { get; set; } = "stok_giris_islemleri_kayit";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// Starts as an unsaved slip dated today; OnCreatingPage may replace the whole object with
        /// a stored one.
        /// </summary>
        protected StokIslemModel Kayit { get; set; } = new StokIslemModel { tarih = DateTime.Today };

        /// <summary>
        /// Maps slip type to a localization key; types 1 and 4 share "malcikisi", and any type not
        /// listed falls back to "stokfisi" in BelgeTuruAdi.
        /// </summary>
        private static readonly Dictionary<int, string> BelgeTurleri = new()
        {
            { 1, "malcikisi" }, { 2, "firecikisi" }, { 3, "saircikis" }, { 4, "malcikisi" }, { 5, "sairciktisi" },
            { 45, "sayimcikisi" }, { 52, "uretimecikis" },
            { 6, "malgirisi" }, { 7, "sairgirisi" }, { 8, "sayimgirisi" }, { 9, "devirgirisi" }, { 51, "uretimdengiris" }
        };

        protected string BelgeTuruAdi => BelgeTurleri.TryGetValue(Kayit.tur, out var anahtar) ? Localizer[anahtar] : Localizer["stokfisi"];

        #region TabLayoutPage
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// False here, unlike the list pages, which return true.
        /// </summary>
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
        /// Callbacks waiting for a popup selection; OnPopupItemSelected hands the chosen data to
        /// each of them once and then empties the list.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

        public async Task ClearPopupSelectedFunctions() => PageSelectBox_PopupSelectFunctions.Clear();

        public async Task OnPopupItemSelected<TData>(TData data)
        {
            // ToList iterates over a copy, so a callback that adds or removes entries does not
            // break the loop.
            foreach (var t in PageSelectBox_PopupSelectFunctions.ToList())
                await t.Invoke(data!);

            PageSelectBox_PopupSelectFunctions.Clear();
            StateHasChanged();
        }
        #endregion

        protected override void OnInitialized()
        {
            _footerFragment = AltButonlar;

            // Guarantees at least one input row even before any parameters arrive.
            if (Kayit.detaylar.Count == 0)
                Kayit.detaylar.Add(new StokIslemDetayModel());

            Title = BelgeTuruAdi;
            base.OnInitialized();
        }

        /// <summary>
        /// The opening parameters (the slip type and the id of a stored slip) reach the page after
        /// its first render, so the slip is set up here.
        /// </summary>
        public Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // Convert.ToInt32 accepts a boxed number or a numeric string, e.g. "6" makes this a
            // goods entry slip; without the parameter the type keeps its current value.
            if (PageParameters != null && PageParameters.TryGetValue("tur", out var tur) && tur != null)
                Kayit.tur = Convert.ToInt32(tur);

            // A missing "id" key yields a default pair with a null Value, so id is null; both null
            // and "0" leave the slip as a new record.
            var id = PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(id) && id != "0")
            {
                // On success the loaded slip replaces Kayit, including its own tur, which
                // overrides the "tur" parameter; on failure the new slip stays and only a message
                // is shown.
                var response = Api.Send<StokIslemModel>(EndPoints.GetStokIslem, ("id", id));
                if (response.Status == System.Net.HttpStatusCode.OK
                    && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                    && response.Response.ICERIK != null)
                {
                    Kayit = response.Response.ICERIK;
                    // Guards against a stored slip coming back without a detail list, since the
                    // code below and the row methods use it directly.
                    Kayit.detaylar ??= new List<StokIslemDetayModel>();
                }
                else
                    Toast?.ShowError(response.Response?.MESAJ ?? Localizer["kayitbulunamadi"]);
            }

            if (Kayit.detaylar.Count == 0)
                Kayit.detaylar.Add(new StokIslemDetayModel());

            // The title is worked out again here because only now is the slip type known.
            Title = BelgeTuruAdi;
            StateHasChanged();
            return Task.CompletedTask;
        }

        protected void SatirEkle() => Kayit.detaylar.Add(new StokIslemDetayModel());

        protected void SatirSil(StokIslemDetayModel satir)
        {
            // The total is recomputed at once so it never includes a removed row.
            Kayit.detaylar.Remove(satir);
            ToplamHesapla();
        }

        /// <summary>
        /// Seçilen stokun kodu, adı, birimi ve fiyatı satıra yazılır; fiyat giriş fişinde alış,
        /// çıkış fişinde satış fiyatıdır.
        /// </summary>
        protected void StokSecildi(StokIslemDetayModel satir, StokModel stok)
        {
            // A null stok clears code, name and unit and sets the price to 0 through the ??
            // fallback.
            satir.stok_kodu = stok?.kod;
            satir.stok_adi = stok?.adi;
            satir.birim = stok?.a_birim;
            // Example: on slip type 6 a stock with a_afiyat 12.5 and a_sfiyat 15 gets price 12.5;
            // on type 1 it gets 15.
            satir.fiyat = (GirisFisi ? stok?.a_afiyat : stok?.a_sfiyat) ?? 0;
            // A quantity already typed is kept; only an empty row defaults to 1, so picking a
            // stock gives a non-zero amount at once.
            if (satir.miktar == 0)
                satir.miktar = 1;
            TutarHesapla(satir);
        }

        protected bool GirisFisi => Kayit.tur is 6 or 7 or 8 or 9 or 51;

        /// <summary>
        /// Parses with invariant culture and NumberStyles.Any, so "1234.5" and "1,234.5" both give
        /// 1234.5; text that does not parse gives 0.
        /// </summary>
        protected static double Sayi(ChangeEventArgs e)
            => double.TryParse(e.Value?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0;

        protected void TutarHesapla(StokIslemDetayModel satir)
        {
            // Example: quantity 3 at price 12.5 gives 37.5; Math.Round without a mode rounds exact
            // midpoints to the even digit.
            satir.tutar = Math.Round(satir.miktar * satir.fiyat, 2);
            ToplamHesapla();
        }

        /// <summary>
        /// Sums the already rounded row amounts without rounding again.
        /// </summary>
        protected void ToplamHesapla() => Kayit.tutar_toplam = Kayit.detaylar.Sum(s => s.tutar);

        protected async Task Kaydet()
        {
            if (Kayit.depo_id == null)
            {
                Toast?.ShowError(Localizer["deposeciniz"]);
                return;
            }
            // Blank rows, those with no stock and zero quantity, are dropped before checking, so
            // an untouched last line does not block the save.
            Kayit.detaylar.RemoveAll(s => s.stok_id == null && s.miktar == 0);
            // Any remaining row without a stock or with a quantity of zero or less stops the save,
            // e.g. a stock picked and its quantity cleared to 0.
            if (Kayit.detaylar.Count == 0 || Kayit.detaylar.Any(s => s.stok_id == null || s.miktar <= 0))
            {
                // An empty list gets its blank row back so the form still has an input line after
                // the error.
                if (Kayit.detaylar.Count == 0) Kayit.detaylar.Add(new StokIslemDetayModel());
                Toast?.ShowError(Localizer["stokvemiktarbosolamaz"]);
                return;
            }
            // Recomputed so the total sent always matches the rows left after cleanup.
            ToplamHesapla();

            bool basarili;
            string mesaj;
            // An id of 0 means the slip was never saved, so it is inserted; anything else is
            // updated.
            if (Kayit.id == 0)
            {
                var response = Api.Send<int>(EndPoints.InsertStokIslem, Kayit);
                basarili = response.Status == System.Net.HttpStatusCode.OK
                    && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                    && response.Response.ICERIK != 0;
                // The returned id is stored, so a later save of the same object updates the record
                // instead of inserting it again.
                if (basarili) Kayit.id = response.Response.ICERIK;
                mesaj = response.Response?.MESAJ;
            }
            else
            {
                var response = Api.Send<bool>(EndPoints.UpdateStokIslem, Kayit);
                basarili = response.Status == System.Net.HttpStatusCode.OK
                    && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                    && response.Response.ICERIK;
                mesaj = response.Response?.MESAJ;
            }

            // On success the page closes with false; on failure it stays open with the server's
            // message or a general error text.
            if (basarili)
            {
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                var layout = TabPageManager.GetTabLayout();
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
