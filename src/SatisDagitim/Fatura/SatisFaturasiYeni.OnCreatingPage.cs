using System.Net;
using System.Reflection;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;

namespace Client.Pages.SatisDagitim.Fatura
{
    /// <summary>
    /// Results of the document checks (BelgeDogrula / LocalBelgeDogrula): 0 blocks the save, 1
    /// passes, 2 asks a question the user must confirm.
    /// </summary>
    public static class GecerlilikDurum
    {
        public const int Gecersiz = 0;
        public const int Gecerli = 1;
        public const int Beklemede = 2;
    }

    /// <summary>
    /// The sales invoice's page events (opening, first render, shortcuts) and its header, line
    /// and e-document handlers, in the purchase invoice's shape.
    /// </summary>
    public partial class SatisFaturasiYeni
    {
        protected Client.Pages.SatisDagitim.Components.FaturaSiparisBag FaturaSiparisBag;

        public virtual async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            var parameters = e.Parameters ??= new Dictionary<string, object>();
            PageParameters = parameters;
            // The copy page reads its source invoice itself (SatisFaturasiKopyala.OnAfterRenderAsync):
            // that invoice is neither locked nor opened for editing.
            if (this is SatisFaturasiKopyala)
                return;
            long.TryParse(parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out long id);
            long.TryParse(parameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out long tur);
            var userFrm = ((CustomAuthStateProvider)authProvider).UserFrm;
            // Opened from the menu without a type: a new wholesale sales invoice (type 11, as the
            // account card names it; 10 is the retail invoice, whose prices include VAT).
            if (id == 0 && tur == 0)
                tur = 11;

            if (id != 0 && tur != 0)
            {
                // A "lock" entry means this page already holds the lock (a reload after approval).
                if (parameters.ContainsKey("lock"))
                    parameters.Remove("lock");
                else if (!permissionManager.HasPermission("SatisDagitim.SatisFaturasi.Duzenle"))
                {
                    BelgeKilit = true;
                    _belgeKullanimda = true;
                }
                else
                {
                    var kilitRequest = Api.Send<BelgeKilitModel>(EndPoints.KilitGet, ("tur", tur.ToString()), ("id", id.ToString()));
                    if (kilitRequest.Status == HttpStatusCode.OK && kilitRequest.Response != null && kilitRequest.Response.ICERIK != null)
                    {
                        BelgeKapat = true;
                        _belgeKullanimda = true;
                    }
                    else
                    {
                        _ = Task.Run(() => ApiManager.BelgeKilitle(Api, "FATURA", Convert.ToInt32(tur), Convert.ToInt32(id), Id));
                    }
                }
            }

            var basamak = parametreler.GetBirimFiyatKurusHassasiyet().Replace("N", "");
            BASAMAK = Convert.ToInt32(basamak);
            BRF_BASAMAK = Convert.ToInt32(basamak);

            if (id != 0)
            {
                var faturaBilgi = Api.Send<FaturaBilgiModel>(EndPoints.GetFaturaBilgi, new List<FaturaBilgiRequestModel>
                {
                    new FaturaBilgiRequestModel { fatura_id = id, fatura_tur = tur }
                });
                if (faturaBilgi.Status == HttpStatusCode.OK && faturaBilgi.Response?.ICERIK != null && faturaBilgi.Response.ICERIK.faturaList?.Count > 0)
                {
                    SFat = faturaBilgi.Response.ICERIK.faturaList.First();
                    // The account is read whole: the checks before the save read its code.
                    SFatCari = Api.Send<CariModel>(EndPoints.CariGet, new { id = SFat.a_cari_id }).Response?.ICERIK ?? new CariModel { id = SFat.a_cari_id };
                    SFatAmbar.id = SFat.a_ambar_id ?? 0;
                    if (SFat.a_sube_id != null && SFat.a_sube_id != 0)
                        SFatSube.id = (int)SFat.a_sube_id;
                    BelgeOnay = SFat.a_kesin == 1;
                    GetFaturaDetay();
                }
                else
                {
                    Toast?.ShowError(Localizer["boylebirkayitbulunamadi"]);
                }
            }
            else
            {
                // A new invoice takes the user's warehouse and branch.
                SFat.a_ambar_id = userFrm?.DepoId ?? 0;
                SFat.a_sube_id = userFrm?.SubeId ?? 0;
                SFat.a_did = 0;
                SFat.a_tarih = DateTime.Now;
                SFat.a_saat = DateTime.Now;
                SFat.a_tur = Convert.ToInt32(tur);
                SFat.a_fl_id = 0;
                SFat.a_kod = ApiManager.GetFaturaKod(Api, SFat.a_tur);
                NumaratorAl();
                BelgeKilit = false;
                // Opened from an account card: the invoice starts with that customer.
                if (int.TryParse(parameters.FirstOrDefault(p => p.Key == "cari").Value?.ToString(), out int cariId) && cariId != 0)
                {
                    var cari = Api.Send<CariModel>(EndPoints.CariGet, new { id = cariId });
                    if (cari.Status == HttpStatusCode.OK && cari.Response?.ICERIK != null)
                        CariSecildi(cari.Response.ICERIK);
                }
            }

            // The depot the invoice starts on, as the checks before the save read it (SFatAmbar.kod).
            if ((SFat.a_ambar_id ?? 0) != 0)
            {
                var ambar = Api.Send<AmbarModel>(EndPoints.AmbarGet, ("id", SFat.a_ambar_id.ToString()));
                if (ambar.Status == HttpStatusCode.OK && ambar.Response?.ICERIK != null)
                    SFatAmbar = ambar.Response.ICERIK;
            }

            await FaturaHazirlikBilgileriniYukle(SFat.a_tur, SFat.a_id);
            Tevkifat = TevkifatList?.Find(l => l.id == SFat.a_tevtur) ?? new TevkifatModel();
            await SetFooterButtons();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// A new invoice's document number from the numbering template of its type, branch and
        /// warehouse (as the purchase invoice takes it); the template id goes with the save.
        /// </summary>
        protected virtual void NumaratorAl()
        {
            var sonuc = Api.Send<NumaratorGetModel>(EndPoints.NumaratorGetNo, ("tur", SFat.a_tur.ToString()), ("fp", "p"), ("cari", (SFatCari.id ?? 0).ToString()), ("sube", (SFat.a_sube_id ?? 0).ToString()), ("depo", (SFat.a_ambar_id ?? 0).ToString()));
            if (sonuc.Status == HttpStatusCode.OK && sonuc.Response?.DURUM == EnumsHelper.GetMessage(ISLEM_SONUC.BASARILI))
            {
                SFat.a_bno = sonuc.Response.ICERIK?.numara ?? "";
                NumSablon = sonuc.Response.ICERIK?.id ?? 0;
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                if (BelgeKapat)
                    Toast?.ShowError(Localizer["belgebaskakullanicitarafindankullanilmaktaduzenlenemez"]);
                // Subscribed once per page, so one key press never runs the handler twice.
                if (!keyPressedInitalized)
                {
                    ShortcutManager.Pressed += PressedKey;
                    keyPressedInitalized = true;
                }
                // Component references exist only after the first render.
                if (FaturaKapat != null && SFat.a_id != 0)
                {
                    FaturaKapat.bno = SFat.a_bno;
                    FaturaKapat.maxid_adi = MaxId.Adi;
                    FaturaKapat.Init(SFat.a_id, SFat.a_tur);
                }
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Shortcuts act only on the active tab, since every open tab receives the same event.
        /// Insert starts a new line on the invoice grid.
        /// </summary>
        private async void PressedKey(object sender, ShortcutEventArgs e)
        {
            if (BelgeKilit)
                return;
            var tabPageLayout = TabPageManager.GetTabLayout();
            if (tabPageLayout != null && tabPageLayout.GetActivePage() == this && e.Key == "Insert")
                await InvokeAsync(async () => await FaturaGrid?.AddNewRow());
        }

        /// <summary>
        /// The customer picked on the header: its name, address and tax number go to the invoice (as the
        /// waybill takes them) and the e-document state is worked out again from the tax number.
        /// </summary>
        protected virtual void CariSecildi(CariModel cari)
        {
            SFatCari = cari ?? new CariModel();
            SFat.a_cari_id = SFatCari.id;
            SFat.a_fcari = SFatCari.adi;
            SFat.a_fadres1 = SFatCari.fadres1?.Trim();
            SFat.a_fadres2 = SFatCari.fadres2?.Trim();
            SFat.a_fvno = SFatCari.vn?.Trim();
            SFat.a_fvda = SFatCari.vd?.Trim();
            _ = MukellefSorgula();
        }

        /// <summary>
        /// A line field changed in the grid: the line, then the totals are worked out again.
        /// </summary>
        protected virtual async Task SatirDegisti(SatisFaturasiDetayModel row, string fieldName)
        {
            await ChangeRowField(row, fieldName);
            await ToplamHesapla(row);
        }

        /// <summary>
        /// A stock picked by id (the grid's picker) comes back as the record, one asked for by text
        /// as its code.
        /// </summary>
        protected virtual dynamic StokGet(int? val = null, int? id = null)
        {
            var stokId = val ?? id;
            if (stokId is null or 0)
                return val != null ? "" : null;
            var sonuc = Api.Send<StokModel>(EndPoints.StokGet, ("id", stokId.ToString()));
            var stok = sonuc.Status == HttpStatusCode.OK ? sonuc.Response?.ICERIK : null;
            if (val != null)
                return stok?.kod ?? "";
            return stok;
        }

        /// <summary>
        /// Insert (or Shift+Enter) saves the line in edit and starts a new one; blank lines, whose id
        /// is null or 0, are dropped first.
        /// </summary>
        protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, Client.Components.Grid.YGrid<TList> grid, string idPropertyName, Type type)
        {
            if (BelgeKilit || grid == null)
                return;
            if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
            {
                if (grid.IsEditingNewRow() || grid.IsEditing())
                    await grid.SaveChangesAsync();

                var idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Instance | BindingFlags.Public);
                if (idProperty is not null)
                    dataSource.RemoveAll(p => idProperty.GetValue(p) == null || idProperty.GetValue(p)?.Equals(0) == true);

                await grid.StartEditNewRowAsync();
            }
        }

        protected virtual void OnGridCustomizeEditModel(DevExpress.Blazor.GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew && e.EditModel is SatisFaturasiDetayModel satir)
            {
                satir.sira = FaturaDetDataSource.Concat(SFatSilinenler).Select(p => p.sira).DefaultIfEmpty(0).Max() + 1;
                FaturaSiraDuzelt(satir);
            }
        }

        /// <summary>
        /// Keeps the e-document kind in step with the chosen e-document type: its etur (1 is an
        /// e-invoice), or 0 when the type is not in the list.
        /// </summary>
        protected virtual async Task TurKontrol()
        {
            EBelge.ebelge = EBelgeList?.ebelge_tip_list?.FirstOrDefault(l => l.id == EBelge.ebelge_tip)?.etur ?? 0;
            EFaturaDurum = EBelge.ebelge == 1;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Sets the e-document defaults from the company's e-invoice/e-archive use and whether the
        /// customer is an e-invoice taxpayer.
        /// </summary>
        protected virtual void EFaturaInputGuncelle()
        {
            // A company not using e-invoicing turns both flags off but leaves the EBelge values.
            if (Firma == null || Firma.efatura != 1)
            {
                EBelgeDurum = false;
                EFaturaDurum = false;
                return;
            }
            // With no customer selected, the previous e-document state is kept.
            if (SFatCari == null || SFatCari.id == null)
                return;
            if (SFatCari.efat == 1)
            {
                EBelgeDurum = true;
                EFaturaDurum = true;
                EBelge.ebelge = 1;
                // A missing or zero efatkontrol becomes scenario 1.
                EBelge.ebelge_senaryo = SFatCari.efatkontrol != null && SFatCari.efatkontrol != 0 ? SFatCari.efatkontrol ?? 1 : 1;
                EBelge.ebelge_tip = 4;
                EBelge.ebelge_sekli = 1;
            }
            else if (Firma.earsiv == 1)
            {
                // With e-archive, a customer who is not an e-invoice taxpayer gets an e-archive
                // invoice.
                EBelgeDurum = true;
                EFaturaDurum = false;
                EBelge.ebelge = 2;
                EBelge.ebelge_senaryo = 5;
                EBelge.ebelge_tip = 14;
                EBelge.ebelge_sekli = 1;
            }
            else
            {
                EBelgeDurum = false;
                EFaturaDurum = false;
                EBelge.ebelge = 0;
                EBelge.ebelge_senaryo = 0;
                EBelge.ebelge_tip = 0;
                EBelge.ebelge_sekli = 0;
            }
            StateHasChanged();
        }
    }
}
