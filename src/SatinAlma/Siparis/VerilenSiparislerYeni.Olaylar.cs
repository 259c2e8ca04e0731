/*
 * Holds part of the purchase order page. OnCreatingPage either loads an existing order by id
 * through synchronous Api.Send calls or prepares a new one. Keyboard and grid events keep the line
 * list up to date and recalculate it through KalemHesapla and ToplamHesapla. The remaining methods
 * supply the pickers' lists and the footer's actions. They all share Siparis, SiparisCari,
 * SiparisDetDataSource and editContext; editContext is tied to one Siparis instance, so it has to
 * be rebuilt whenever Siparis is replaced.
 */
using System.Net;
using System.Reflection;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Pages.FinansYonetimi.Cari;
using Client.Utilities;
using Microsoft.AspNetCore.Components.Forms;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Web;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;

namespace Client.Pages.SatinAlma.Siparis
{
    /// <summary>
    /// The purchase order's opening by id, the grid's keys and line events, the pickers' lists
    /// and the footer's actions, as on the sales order, dispatch note and quote pages.
    /// </summary>
    public partial class VerilenSiparislerYeni
    {
        private QuavinexPageSelectBox<CariModel, CariAra> cariSecimi;
        protected double tevkifattutari { get; set; }

        /// <summary>The form is drawn before the tab layout hands the page its parameters.</summary>
        protected override void OnInitialized()
        {
            // The EditContext wraps the current Siparis object so the form can render before
            // OnCreatingPage runs.
            editContext = new EditContext(Siparis);
            // The line grid's columns, as the purchase invoice builds its own on initialising.
            InitializeColumnConfigs();
            base.OnInitialized();
        }

        /// <summary>
        /// Loads the order named by the "id" and "tur" parameters with its lines and linked
        /// documents; without an id the page is a new order of type "tur" (34 when none is given).
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // The tab's parameters, GUID and parent are stored for the page's later use.
            PageParameters = e.Parameters;
            GUID = e.GUID;
            Parent = e.Parent;
            _cariDataSource = modernSelectBoxGridDataSources.Cari();
            _ambarDataSource = modernSelectBoxGridDataSources.Ambar();
            _personelDataSource = modernSelectBoxGridDataSources.Personel();
            editContext = new EditContext(Siparis);

            // A failed or missing parse leaves 0. A missing "tur" becomes 34, and a missing or
            // invalid id leads to the new-order branch.
            int.TryParse(PageParameters?.GetValueOrDefault("tur")?.ToString(), out int belgeTur);
            long.TryParse(PageParameters?.GetValueOrDefault("id")?.ToString(), out long belgeId);
            Siparis.a_tur = belgeTur > 0 ? belgeTur : 34;
            // The date is set only while it still has its default value, so a date already present
            // is kept.
            if (Siparis.a_tarih == default)
                Siparis.a_tarih = DateTime.Now;

            if (belgeId > 0)
            {
                // The request uses a_tur as set just above, so a missing "tur" parameter looks the
                // order up as type 34.
                var param = new List<SiparisBilgiRequestModel>() { new SiparisBilgiRequestModel() { siparis_id = belgeId, siparis_tur = Siparis.a_tur } };
                var siparis = Api.Send<SiparisBilgiModel>(EndPoints.GetSiparisBilgi, param);
                // All three checks must pass: an OK status, a success message in DURUM, and at
                // least one order. If ICERIK is null, the count comparison is false and the error
                // toast is shown.
                if (siparis.Status == HttpStatusCode.OK && siparis.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı) && siparis.Response.ICERIK?.siparisList.Count > 0)
                {
                    Siparis = siparis.Response.ICERIK.siparisList.First();
                    // Rebuilt because Siparis is now a different object; the old context would
                    // validate the discarded one.
                    editContext = new EditContext(Siparis);
                    // The account, lines and linked documents are each requested separately, and a
                    // failure in one just leaves that part as it was.
                    var cari = Api.Send<CariModel>(EndPoints.CariGet, new { id = Siparis.a_cari_id });
                    if (cari.Status == HttpStatusCode.OK && cari.Response?.ICERIK != null)
                        SiparisCari = cari.Response.ICERIK;
                    var detaylar = Api.Send<List<AlinanSiparisDetayResultModel>>(EndPoints.GetAlinanSiparisDetay, new { id = Siparis.a_id, sip_tur = Siparis.a_tur });
                    if (detaylar.Status == HttpStatusCode.OK && detaylar.Response?.ICERIK != null)
                    {
                        SiparisDetDataSource = detaylar.Response.ICERIK;
                        // Each loaded line is recalculated before the totals are taken further
                        // down.
                        SiparisDetDataSource.ForEach(KalemHesapla);
                    }
                    var belgeler = Api.Send<List<SiparisBagliBelgeList>>(EndPoints.SiparisBagliBelgeListesi, ("siparisId", Siparis.a_id.ToString()), ("siparisTur", Siparis.a_tur.ToString()));
                    if (belgeler.Status == HttpStatusCode.OK && belgeler.Response?.ICERIK != null)
                        SiparisBagliBelgeler = belgeler.Response.ICERIK;
                }
                else
                    Toast?.ShowError(Localizer["siparisbilgilerineerisilmedi"]);
            }
            else
            {
                // A new order takes its transaction and document numbers as the purchase request does.
                Siparis.a_kod = ApiManager.GetFaturaKod(Api, Siparis.a_tur);
                BelgeNoGetir();
            }
            // Totals are computed on both paths, for a loaded order and for a new one.
            ToplamHesapla();
            // The save buttons follow the form's validity, as in the purchase request.
            editContext.OnFieldChanged += (sender, args) =>
            {
                // Each field change validates the whole form and refreshes the footer buttons from
                // the result.
                isFormValid = editContext.Validate();
                SetFooterButtons();
            };
            // The first validation runs here so the buttons are right before any edit.
            isFormValid = editContext.Validate();
            SetFooterButtons();
            ShortcutManager.Pressed += PressedKey;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// F2 saves the order.
        /// </summary>
        private async void PressedKey(object sender, ShortcutEventArgs e)
        {
            // F2 is ignored while the document is locked (BelgeKilit); otherwise it saves with
            // false passed to SiparisKaydet.
            if (e.Key == "F2" && !BelgeKilit)
                await SiparisKaydet(false);
        }

        protected virtual dynamic StokGet(int? val = null, int? key = null)
        {
            // val is used before key. With val, the result is the stock code ("" when the id is 0
            // or nothing is found); with only key, it is the StokModel or null. For example,
            // StokGet(val: 5) returns stock 5's kod, while StokGet(key: 5) returns the model
            // itself.
            var stokId = val ?? key;
            if (stokId is null or 0)
                return val != null ? "" : null;
            var sonuc = Api.Send<StokModel>(EndPoints.StokGet, ("id", stokId.ToString()));
            var stok = sonuc.Status == HttpStatusCode.OK ? sonuc.Response?.ICERIK : null;
            if (val != null)
                return stok?.kod ?? "";
            return stok;
        }

        /// <summary>
        /// Adds the line to the order while the numbering template's line limit allows and fills it
        /// from the picked stock with the page's own line fill (StokKaydet: price, currency,
        /// discounts, groups).
        /// </summary>
        protected virtual void KalemEkle(AlinanSiparisDetayResultModel row, StokModel stok, double Miktar)
        {
            // The Contains check keeps a row that is already in the list from being added a second
            // time.
            if (!SiparisDetDataSource.Contains(row))
                SiparisDetDataSource.Add(row);
            StokKaydet(stok, Miktar, row);
            InvokeAsync(StateHasChanged);
        }

        protected virtual Task<bool> AboneSatiriSilinebilirMi(AlinanSiparisDetayResultModel satir)
            => Task.FromResult(satir.Kapamik <= 0);

        protected virtual async Task Grid_Stok_OnKeyUp(KeyboardEventArgs key)
        {
            if (key.Key == "Delete" && SiparisGrid?.GetFocusedDataItem() is AlinanSiparisDetayResultModel satir)
            {
                // The focused line is located by its position in the data source; IndexOf returns
                // -1 for a row not in the list, and the delete is then skipped.
                int index = SiparisDetDataSource.IndexOf(satir);
                if (index >= 0)
                    DeleteSiparisDet(index);
            }
            await Task.CompletedTask;
        }

        protected virtual async Task Grid_BrFiyat_OnKeyUp(KeyboardEventArgs key)
        {
            if (key.Key == "Enter" && SiparisGrid?.GetFocusedDataItem() is AlinanSiparisDetayResultModel satir)
                KalemHesapla(satir);
            await Task.CompletedTask;
        }

        /// <summary>
        /// Insert (or Shift+Enter) saves the line in edit and starts a new one; blank lines, whose id
        /// is null or 0, are dropped first.
        /// </summary>
        protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, Client.Components.Grid.YGrid<TList> grid, string idPropertyName, Type type)
        {
            // Keys do nothing while the document is locked or when there is no grid.
            if (BelgeKilit || grid == null)
                return;
            if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
            {
                // A pending edit is saved first, so it passes through the grid's save event before
                // blank rows are removed.
                if (grid.IsEditingNewRow() || grid.IsEditing())
                    await grid.SaveChangesAsync();
                // The id property is found by name, ignoring case; if no such property exists, no
                // rows are removed.
                var idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                if (idProperty is not null)
                    dataSource.RemoveAll(p => idProperty.GetValue(p) == null || idProperty.GetValue(p)?.Equals(0) == true);
                await grid.StartEditNewRowAsync();
            }
        }

        protected virtual void OnGridCustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew && e.EditModel is AlinanSiparisDetayResultModel satir)
            {
                satir.Sira = SiparisDetDataSource.Count > 0 ? SiparisDetDataSource.Max(p => p.Sira) + 1 : 1;
                SiparisSiraDuzelt(satir);
            }
        }

        protected virtual void OnGridEditModelSaving(GridEditModelSavingEventArgs e)
        {
            if (e.EditModel is AlinanSiparisDetayResultModel satir)
            {
                // The saved line is recalculated first, then the totals with that row.
                KalemHesapla(satir);
                ToplamHesapla(satir);
            }
        }

        protected virtual async Task OnGridContextMenu(RowContextMenuArgs e)
        {
            await Task.CompletedTask;
            // The "sil" item is enabled only while the document is not locked; it deletes the row
            // at the clicked visible index and then recalculates the totals.
            GridHelper.AddCustomItem(e, Localizer["sil"], () =>
            {
                DeleteSiparisDet(e.VisibleIndex);
                ToplamHesapla();
            }, "fas fa-x", !BelgeKilit);
        }

        protected virtual async Task<IEnumerable<SipAlturModel>> GetIletisimTurList()
        {
            var sonuc = Api.Send<List<SipAlturModel>>(EndPoints.SipAlturGetList);
            // The status is not checked; missing content gives an empty list.
            return await Task.FromResult(sonuc.Response?.ICERIK ?? new List<SipAlturModel>());
        }

        protected virtual List<CariAdresModel> GetCariAdresList()
        {
            // Without a selected account, an empty list is returned and no request is made.
            if (SiparisCari?.id == null)
                return [];
            var sonuc = Api.Send<List<CariAdresModel>>(EndPoints.CariAdresGetList, ("cariId", SiparisCari.id.ToString()));
            return sonuc.Status == HttpStatusCode.OK ? sonuc.Response?.ICERIK ?? [] : [];
        }

        protected virtual CariAdresModel GetCariAdres(int sira)
        {
            // Without an account, an empty address is returned instead of null.
            if (SiparisCari?.id == null)
                return new CariAdresModel();
            var sonuc = Api.Send<CariAdresModel>(EndPoints.CariAdresGet, ("cariId", SiparisCari.id.ToString()), ("sira", sira.ToString()));
            return sonuc.Response?.ICERIK ?? new CariAdresModel();
        }

        protected virtual List<GruplarModel> SelectBox_GetOzelKodList(int gruptur)
        {
            var sonuc = Api.Send<List<GruplarModel>>(EndPoints.OzelKodGetList, ("gruptur", gruptur.ToString()));
            return sonuc.Response?.ICERIK ?? new List<GruplarModel>();
        }

        /// <summary>
        /// A project picked on the header is written to every line when the user agrees.
        /// </summary>
        protected virtual async Task MasterProjeChanged(SelectBoxSelectingEventArgs<ProjeModel> e)
        {
            if (e.Model == null)
                return;
            // Lines change only on Yes; a project id that does not parse as an int clears the
            // project on every line.
            if (await MessageBox.ShowQuestion(Localizer["satirlarinprojebilgisiguncellensinmi"], "Soru") == DialogResult.Yes)
                foreach (var satir in SiparisDetDataSource)
                    satir.proje = int.TryParse(e.Model.id, out var proje) ? proje : null;
        }

        /// <summary>
        /// The general discount: type 1 a percentage (at most 100) on every line, types 2 and 3 an
        /// amount spread as the percentage it makes of the net (type 3: of the net with VAT).
        /// </summary>
        protected virtual void GenelIskontoUygula(double val, int isktur)
        {
            Siparis.a_giskonto = val;
            foreach (var row in SiparisDetDataSource)
            {
                // The general discount is cleared and each line recalculated first, so the sums
                // below are taken without the previous general discount.
                row.GsIsko = 0;
                KalemHesapla(row);
            }
            double oran = 0;
            if (isktur == 1)
                oran = Math.Min(val, 100);
            else if (isktur == 2 || isktur == 3)
            {
                double tutar = SiparisDetDataSource.Sum(r => r.Tutar);
                double kdv = SiparisDetDataSource.Sum(r => r.TutKdv);
                double isk = SiparisDetDataSource.Sum(r => r.TutIsk);
                // Example for type 2: an amount of 50 with a line total of 1000 and line discounts
                // of 0 gives a base of 1000 and a rate of 50 * 100 / 1000 = 5, so every line gets
                // a 5 percent GsIsko.
                double taban = isktur == 2 ? tutar - isk : tutar + kdv - isk;
                // A base of 0 or less leaves the rate at 0, which avoids dividing by zero; any
                // other discount type also leaves 0, and the lines then keep no general discount.
                if (taban > 0)
                    oran = val * 100 / taban;
            }
            if (oran > 0)
                foreach (var row in SiparisDetDataSource)
                {
                    row.GsIsko = oran;
                    KalemHesapla(row);
                }
            ToplamHesapla();
        }

        protected virtual async Task BelgeOlusturPopupAc(int belgeTur)
        {
            // An unsaved order (a_id 0) only gets a warning.
            if (Siparis.a_id == 0)
            {
                Toast?.ShowWarning(Localizer["oncebelgeyikaydediniz"]);
                return;
            }
            BelgeOlusturPopup_BelgeTur = belgeTur;
            // The popup always starts at step 1.
            BelgeOlusturPopup_Sira = 1;
            await BelgeOlusturPopup.Show();
        }

        /// <summary>
        /// Opens only when BelgeOnay is set, reusing the document type stored by the last opening.
        /// </summary>
        protected virtual Task BelgeOlusturPopup1Ac() => BelgeOnay ? BelgeOlusturPopupAc(BelgeOlusturPopup_BelgeTur) : Task.CompletedTask;

        /// <summary>
        /// Opens the order list of the given type (34 purchase, 33 sales orders) for this account.
        /// </summary>
        protected virtual async Task SiparislerAc(int siparisTur)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout == null)
                return;
            // Any type other than 33 opens VerilenSiparisler; the account id is 0 when no account
            // is chosen.
            if (siparisTur == 33)
                await layout.OpenPage<Client.Pages.SatisDagitim.Siparis.AlinanSiparisler>(("tur", siparisTur), ("cari", SiparisCari?.id ?? 0));
            else
                await layout.OpenPage<VerilenSiparisler>(("tur", siparisTur), ("cari", SiparisCari?.id ?? 0));
        }

        protected virtual async Task FaturalarAc()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.OpenPage<Client.Pages.SatinAlma.Fatura.AlisFaturasiKayit>(("tur", 17), ("cari", SiparisCari?.id ?? 0));
        }

        protected virtual void StokHareketKaydiAc()
        {
            // Works only with a focused line, passing its stock, the account (0 if none) and the
            // order type.
            if (SiparisGrid?.GetFocusedDataItem() is AlinanSiparisDetayResultModel satir)
                StokHareketKayitlariPopup?.Init(satir.StokId, SiparisCari?.id ?? 0, Siparis.a_tur);
        }

        protected virtual void EkNotlarAc()
        {
            if (Siparis.a_id != 0)
                EkNotlar?.Init(Siparis.a_id, Siparis.a_tur);
        }

        protected virtual async Task RevizyonAc()
        {
            var layout = TabPageManager.GetTabLayout();
            if (Siparis.a_id != 0 && layout != null)
                await layout.OpenPage<Client.Pages.SatisDagitim.Siparis.SiparisRevizyonDetay>(("id", Siparis.a_id), ("tur", Siparis.a_tur));
        }

        protected virtual async Task TeklifAktar()
        {
            // Unlike the other actions, this one runs for unsaved orders too, passing 0 for a
            // missing account, branch or warehouse.
            TeklifBagla?.Init(Siparis.a_id, Siparis.a_tur, SiparisCari?.id ?? 0, Siparis.a_sube_id ?? 0, Siparis.a_ambar_id ?? 0);
            await Task.CompletedTask;
        }

        protected virtual async Task FaturaKapatAc()
        {
            // Unsaved orders are skipped; Init runs before Show so the popup opens already holding
            // this order.
            if (Siparis.a_id == 0)
                return;
            FaturaKapat?.Init(Siparis.a_id, Siparis.a_tur);
            await FaturaKapatPopup.Show();
        }
    }
}
