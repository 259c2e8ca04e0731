/*
 * A Blazor tab page that loads an incoming e-invoice, lets the user match its lines to ERP stock
 * rows, recalculates row and document totals, and posts the result to the ERP transfer endpoint.
 * OnCreatingPage reads documentId, uuid and fattur from the tab parameters, fills the header
 * fields and DataSource from the server, runs ToplamHesapla, and fetches the invoice HTML in the
 * background. Row edits go through ChangeRowField and KalemHesapla, which call ToplamHesapla so
 * the summary fields follow the grid. Aktar is wired to the footer save button built in
 * OnInitialized. It validates the rows, compares totals against the e-invoice, asks for
 * confirmation, and sends the header, the rows and any selected waybill link.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net;

namespace Client.Pages.EDevlet.EFatura
{
    public partial class ErpAktar : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Inject
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        #endregion

        #region Values
        /// <summary>
        /// Replaced by the localized text in OnInitialized.
        /// </summary>
        public string Title { get; set; } = "ERP Aktar";
        public string Id { get; set; } = "fatura_erpaktar";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Buttons;
        /// <summary>
        /// Callbacks queued for a popup selection. OnPopupItemSelected runs them once, and
        /// ClearPopupSelectedFunctions drops them.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();
        protected string SeciliIrsaliyeBNO { get; set; } = "";
        protected List<ERPAktarListModel> DataSource { get; set; } = [];
        /// <summary>
        /// Holds the e-invoice lines loaded in OnCreatingPage. Aktar sums its satirlar for the
        /// total comparison and sends it back as the invoice field of the request.
        /// </summary>
        protected QUAVINEXModels.Models.Api.GetInvoiceLineRequest invoice { get; set; } = new();
        protected string FaturaGoruntuleMarkupString { get; set; } = "";
        protected string FaturaNo { get; set; } = "";
        protected string FaturaAciklama { get; set; } = "";
        /// <summary>
        /// Sent unchanged as tur in the transfer request; nothing on this page changes it.
        /// </summary>
        protected int FaturaTur { get; set; } = 17;
        /// <summary>
        /// 0 means nothing is chosen: Aktar rejects 0 or null for branch, warehouse and customer.
        /// For seciliDoviz it rejects only null.
        /// </summary>
        protected int? seciliSube { get; set; } = 0;
        protected int? seciliDepo { get; set; } = 0;
        protected int? seciliCari { get; set; } = 0;
        protected int? seciliDoviz { get; set; } = 0;
        /// <summary>
        /// Used as dkur in the request and as the divisor for doviztop; ToplamHesapla treats 0 as
        /// 1.
        /// </summary>
        protected double dovizkur { get; set; } = 1;
        protected DateTime vade { get; set; } = DateTime.Now.GetDate();

        protected Client.Components.General.ToastProvider Toast { get; set; }
        protected Client.Components.General.MessageBox MessageBox { get; set; }
        protected Client.Components.General.GridView FaturaGrid { get; set; }
        protected bool kdvDahil { get; set; }
        protected bool onay { get; set; }
        protected int? proje { get; set; }
        /// <summary>
        /// The summary fields below are written only by ToplamHesapla.
        /// </summary>
        protected double kiskontotoplam { get; set; }
        protected double kdvtoplami { get; set; }
        protected double geneltoplam { get; set; }
        protected double aratoplam { get; set; }
        protected double toplam { get; set; }
        protected double giskontotoplam { get; set; }
        protected double doviztop { get; set; }
        protected double tevkifattutari { get; set; }
        #endregion

        #region Functions
        /// <summary>
        /// Built in OnInitialized and exposed through FooterFragment for the tab layout's footer.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        protected virtual async Task Aktar()
        {
            // The three row checks run in this order, and the first failure shows its toast and
            // stops before any dialog opens.
            if (DataSource.Any(l => string.IsNullOrEmpty(l.a_erp)))
            {
                Toast?.ShowError(Localizer["erpkarsiligisecilmemisfaturalarmevcut"]);
                return;
            }
            if (DataSource.Any(l => l.a_sbrm == 0))
            {
                Toast?.ShowError(Localizer["erpbirimisecilmemisfaturalarmevcut"]);
                return;
            }
            if (DataSource.Any(l => l.a_sbrmmik <= 0))
            {
                Toast?.ShowError(Localizer["erpstokmiktarisifirveyasifirdankucukolamaz"]);
                return;
            }

            // Rebuilds the e-invoice total to compare with the ERP rows. With kdvDahil each line's
            // SatirTutari is taken alone; otherwise its vergiTutari is added.
            double vergininAltindakiTutar = 0;
            var invoce_toplam = DataSource.Sum(l => l.a_strtop);
            foreach (var item in invoice.satirlar)
            {
                if (kdvDahil)
                {
                    vergininAltindakiTutar += item.SatirTutari;
                }
                else
                {
                    vergininAltindakiTutar += item.SatirTutari + item.vergiTutari;
                }
            }

            // An exact mismatch is only a candidate; the check below compares values rounded to 2
            // digits. For example 118.004 against 118.0 rounds to 118.00 on both sides, so the
            // difference is 0 and no warning appears.
            if (vergininAltindakiTutar != invoce_toplam)
            {
                double fark = 0;
                fark = Math.Round(vergininAltindakiTutar, 2) - Math.Round(invoce_toplam, 2);
                fark = Math.Abs(fark);
                if (fark > 0.000001)
                {
                    // With the parameter at 1, only an error toast is shown and execution goes on
                    // to the final confirmation. Any other value asks the user, and answering No
                    // stops the transfer.
                    int belgeToplamKontrolu = parametreler.ERPAktarBelgeToplamKontrolu();
                    if (belgeToplamKontrolu == 1)
                    {
                        Toast?.ShowError($"Aktarılacak fatura tutarı ({Math.Round(invoce_toplam, 2)}) e-Fatura tutarından ({Math.Round(vergininAltindakiTutar, 2)}) farklıdır.");
                    }
                    else
                    {
                        var m = await MessageBox?.ShowQuestion($"Aktarılacak fatura tutarı ({Math.Round(invoce_toplam, 2)}) e-Fatura tutarından ({Math.Round(vergininAltindakiTutar, 2)}) farklıdır. Devam etmek istiyor musunuz?", "Soru");
                        if (m == Client.Components.Utilities.DialogResult.No)
                            return;
                    }
                }
            }

            // Final confirmation, asked even when the totals matched. Answering No stops the
            // transfer.
            var result = await MessageBox?.ShowQuestion(Localizer["faturasistemeaktarilacaktironayliyormusunuz"], "Soru");
            if (result == Client.Components.Utilities.DialogResult.No)
                return;


            // Header fields are checked only after the dialogs. The currency is checked only for
            // null, so 0 passes.
            if (seciliCari == null || seciliCari == 0 || seciliDepo == null || seciliDepo == 0 || seciliDoviz == null || seciliSube == null || seciliSube == 0)
            {
                Toast?.ShowError(Localizer["eksikalanlaridoldurunuz"]);
                return;
            }

            // Api.Send is called without await and its result is read directly. The request
            // carries the header selections, every DataSource row, the e-invoice, and the waybill
            // id and type, which are null when no waybill was chosen.
            var s = Api.Send<bool>(EndPoints.EDevletErpAktarPost, new ERPAktarRequestModel
            {
                aciklama = FaturaAciklama,
                bno = FaturaNo,
                cari = seciliCari.Value,
                depo = seciliDepo.Value,
                did = seciliDoviz.Value,
                dkur = dovizkur,
                invoice = invoice,
                kdvdh = kdvDahil,
                sube = seciliSube.Value,
                tur = FaturaTur,
                vade_tarih = vade,
                detay = DataSource,
                irsaliye_id = SeciliIrsaliyeID,
                irsaliye_tur = SeciliIrsaliyeTur,
                onay = onay,
                proje = proje
            });
            // Success needs both HTTP 200 and a DURUM equal to the BASARILI message. Anything else
            // falls through to the error toast, which uses the server's MESAJ when present.
            if (s.Status == HttpStatusCode.OK)
            {
                if (s.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    Toast?.ShowSuccess(Localizer["belgebasariylaaktarildi"]);
                    return;
                }
            }

            Toast?.ShowError(s.Response?.MESAJ ?? Localizer["birhataolustu"]);
        }

        /// <summary>
        /// Recomputes one row's amounts from quantity, unit price, unit factor, discounts, ÖTV, VAT
        /// and withholding rates, writes them back into the row, then refreshes the document
        /// totals. Example: quantity 2, price 50 and factor 1 give 100. A 10% discount gives a base
        /// of 90, and a further 5% gives 85.5. With 20% VAT this yields 17.1 VAT and a row total of
        /// 102.6.
        /// </summary>
        protected virtual void KalemHesapla(ERPAktarListModel item, string field)
        {
            double isk1tut = 0, isk2tut = 0, isk3tut = 0, isk4tut = 0, isk5tut = 0, kdvtut = 0, oivtut = 0, tevkifatMik = 0,
                   isk = 0, isk1 = 0, isk2 = 0, isk3 = 0, isk4 = 0, isk5 = 0, strtut = 0, strtop = 0, tevoran = 0, kdvor = 0, mik = 0, fiy = 0, tutar = 0, brmcar = 0;


            mik = item.a_sbrmmik;
            fiy = item.a_sbrmfiy;
            brmcar = item.a_sbrm;

            isk = item.a_isk;
            isk1 = item.a_isk1;
            isk2 = item.a_isk2;
            isk3 = item.a_isk3;
            isk4 = item.a_isk4;
            isk5 = item.a_isk5;
            tevoran = item.a_tevoran;

            // The unit factor a_sbrm scales the quantity-times-price amount. A factor of 0 makes
            // every amount on the row 0.
            tutar = mik * fiy * brmcar;
            // Discounts cascade: each rate applies to what remains after the previous ones.
            // isk1tut accumulates the total discount and is rounded with Kurus(2) after every
            // step, and strtut is the discounted base after each step.
            isk1tut = tutar / 100 * isk;
            isk1tut = isk1tut.Kurus(2);
            strtut = tutar - isk1tut;
            isk1tut += strtut / 100 * isk1;
            isk1tut = isk1tut.Kurus(2);
            strtut = tutar - isk1tut;
            isk1tut += strtut / 100 * isk2;
            isk1tut = isk1tut.Kurus(2);
            strtut = tutar - isk1tut;
            isk1tut += strtut / 100 * isk3;
            isk1tut = isk1tut.Kurus(2);
            strtut = tutar - isk1tut;
            isk1tut += strtut / 100 * isk4;
            isk1tut = isk1tut.Kurus(2);
            strtut = tutar - isk1tut;
            isk1tut += strtut / 100 * isk5;
            isk1tut = isk1tut.Kurus(2);
            strtut = tutar - isk1tut;

            // field decides which ÖTV value drives the other. Editing the rate recomputes the
            // amount from the discounted base. Editing the amount recomputes the rate, which is
            // skipped when the base is 0 so there is no division by zero. Any other field keeps
            // both stored values.
            double otvtutr = item.otvtut,
                        otvrann = item.otvor;
            if (field == "otvor")
            {
                otvtutr = strtut * (otvrann / 100);
            }
            else if (field == "otvtut" && strtut != 0)
            {
                otvrann = (otvtutr / strtut) * 100;
            }

            // ÖTV is added to the base before VAT, so VAT is charged on discount-adjusted amount
            // plus ÖTV. For example, a base of 85.5 with 10 ÖTV gets 20% VAT on 95.5, which is
            // 19.1.
            strtut += otvtutr;


            kdvor = item.a_kdvor;
            kdvtut = strtut/100 * kdvor;
            // Withholding is tevoran percent of the VAT amount. For example, 50 with 17.1 VAT
            // gives 8.55.
            if(kdvtut != 0)
            {
                tevkifatMik = ((kdvtut / 100) * tevoran);
            }
            else
            {
                tevkifatMik = 0;
            }

            // Values are stored unrounded. Only the discount chain above is rounded.
            item.a_strtut = strtut;
            item.a_kdvtut = kdvtut;
            item.a_strtop = strtut + kdvtut;
            item.a_tevtut = tevkifatMik;

            item.otvor = otvrann;
            item.otvtut = otvtutr;

            // Passing the row lets ToplamHesapla count it even while the grid has not yet
            // committed it to DataSource.
            StateHasChanged();
            ToplamHesapla(item);
        }

        /// <summary>
        /// Sums the rows into the summary fields. It works on a copy of DataSource, so the real
        /// list is never changed here.
        /// </summary>
        protected virtual void ToplamHesapla(ERPAktarListModel? currentRow = null)
        {
            double kdvtop = 0, kiskonto = 0, giskonto = 0, strtopkd = 0, otvTutari = 0, sttop = 0, geneltop = 0;
            int round = 2;

            var clonedList = DataSource.ToList();

            if (FaturaGrid != null)
            {
                if (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing())
                {
                    // While the grid is editing, the row being edited replaces the committed row
                    // with the same a_sira, or is appended if it is new. This way the totals show
                    // uncommitted values.
                    if (currentRow != null && clonedList.Where(l => l.a_sira == currentRow.a_sira).Any())
                    {
                        clonedList.Remove(clonedList.Where(l => l.a_sira == currentRow.a_sira).First());
                        clonedList = clonedList.Append(currentRow).ToList();
                    }
                    else if (currentRow != null)
                    {
                        clonedList = clonedList.Append(currentRow).ToList();
                    }
                }
            }

            // geneltop, computed just after this loop, is row totals minus VAT plus withholding
            // minus ÖTV. For example, a row total of 102.6 with 17.1 VAT, 8.55 withholding and no
            // ÖTV gives 94.05.
            foreach (var item in clonedList)
            {
                kdvtop += item.a_kdvtut;
                sttop += item.a_strtop;
                strtopkd += item.a_tevtut;
                otvTutari += item.otvtut;
            }

            // Calculate final values
            geneltop = sttop - kdvtop + strtopkd - otvTutari;

            // kiskonto and giskonto stay 0 in this method, so toplam equals geneltop and both
            // discount totals come out 0.
            kiskonto = kiskonto.Kurus(round);
            kdvtop = kdvtop.Kurus(round);
            sttop = sttop.Kurus(round);
            geneltop = geneltop.Kurus(round);
            strtopkd = strtopkd.Kurus(round);
            toplam = geneltop + kiskonto;
            kiskontotoplam = kiskonto - giskonto;
            giskontotoplam = giskonto;
            // aratoplam receives the net figure and geneltoplam the gross sum of row totals.
            aratoplam = geneltop;
            kdvtoplami = kdvtop;
            tevkifattutari = strtopkd;
            geneltoplam = sttop;
            // The gross total in the selected currency; a rate of 0 is treated as 1.
            doviztop = sttop / (dovizkur == 0 ? 1 : dovizkur);

            StateHasChanged();
        }

        /// <summary>
        /// Reacts only to a unit-name change. It looks up the stock's units, takes the matching
        /// unit's conversion factor, and rederives the base quantity and unit price. For example,
        /// a_fatfiy 120 with factor 12 gives a_sbrmfiy 10. Rows without a stock id, or with a unit
        /// name not in the list, are left unchanged.
        /// </summary>
        protected virtual async Task ChangeRowField(ERPAktarListModel row, string fieldName)
        {
            if (fieldName == "a_sbrm_text")
            {
                if (row.a_sid == null)
                    return;

                var list = GetBirimler(row.a_sid).ToList();

                if (list.Any(l => l.a_1birim == row.a_sbrm_text))
                {
                    var updated = list.First(l => l.a_1birim == row.a_sbrm_text);
                    row.a_sbrm = Convert.ToInt32(updated.a_1brmcar);
                    row.a_sbrm_text = updated.a_1birim ?? "";
                    row.a_mik = row.a_sbrmmik * row.a_sbrm;
                    row.a_sbrmfiy = row.a_fatfiy / row.a_sbrm;
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Returns an empty list for a null id, a non-200 status, a DURUM other than BASARILI, or
        /// missing content, so callers never get null.
        /// </summary>
        protected virtual List<StoklotNewModel> GetBirimler(int? stokId)
        {
            if (stokId != null)
            {
                var s = Api.Send<List<StoklotNewModel>>(EndPoints.StokLotGetListNew, ("stokId", stokId.ToString()));
                if (s.Status == HttpStatusCode.OK)
                {
                    if (s.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        return s.Response?.ICERIK?.ToList() ?? [];
                    }
                }
            }
            return [];
        }

        /// <summary>
        /// Pending grid edits are saved first so that the index refers to committed rows. The item
        /// is then removed from DataSource, the selection is cleared, and totals are recalculated
        /// from the remaining rows.
        /// </summary>
        protected async virtual void DeleteFatDet(int index)
        {
            if (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing())
            {
                await FaturaGrid?.SaveChangesAsync();
            }

            var fatdet = (ERPAktarListModel)FaturaGrid.GetDataItem(index);
            DataSource.Remove(fatdet);
            FaturaGrid.DeselectDataItem(fatdet);
            FaturaGrid.DeselectAllOnPage();
            await FaturaGrid.DeselectAllAsync();
            ToplamHesapla();
        }

        /// <summary>
        /// New rows are appended. Edited rows replace the original by its position, found by
        /// reference; if the original is not in DataSource, nothing is stored. Totals are not
        /// recalculated here.
        /// </summary>
        protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            var newItem = (ERPAktarListModel)e.EditModel;
            if (e.IsNew)
            {
                DataSource.Add(newItem);
            }
            else
            {
                int index = DataSource.IndexOf(e.DataItem as ERPAktarListModel);
                if (index >= 0)
                {
                    DataSource[index] = newItem;
                }
            }
        }

        /// <summary>
        /// Double-clicking a waybill row stores its number, id and type for Aktar and closes the
        /// popup.
        /// </summary>
        protected virtual void IrsaliyeGrid_RowDoubleClick(GridRowClickEventArgs e)
        {
            if (e.Grid.GetDataItem(e.VisibleIndex) is FaturaBagliOlmayanIrsaliye seciliSatir)
            {
                SeciliIrsaliyeBNO = seciliSatir.belge_no;
                SeciliIrsaliyeID = seciliSatir.id;
                SeciliIrsaliyeTur = seciliSatir.tur;
                IrsaliyeBaglaPopup?.Close();
            }
        }

        /// <summary>
        /// Takes the grid's selected waybill when the popup closes. With no selection, the earlier
        /// choice stays.
        /// </summary>
        protected virtual void IrsaliyeBaglaPopup_Close()
        {
            if (IrsaliyeBaglaGrid?.SelectedDataItem is FaturaBagliOlmayanIrsaliye seciliSatir)
            {
                SeciliIrsaliyeBNO = seciliSatir.belge_no;
                SeciliIrsaliyeID = seciliSatir.id;
                SeciliIrsaliyeTur = seciliSatir.tur;
                IrsaliyeBaglaPopup?.Close();
            }
        }

        #endregion
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Marks this page as single-instance for the tab layout.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Awaits each queued callback in order, then clears the list so each registration fires
        /// once.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var func in PageSelectBox_PopupSelectFunctions)
            {
                await func(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        public void Dispose()
        {

        }

        /// <summary>
        /// Loads the document only when documentId, uuid and a non-zero fattur are all present;
        /// otherwise the page stays empty. The cast needs authProvider to be a
        /// CustomAuthStateProvider and throws otherwise.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            var userFrm = ((CustomAuthStateProvider)authProvider).UserFrm;

            var documentId = e.Parameters.FirstOrDefault(p => p.Key == "documentId").Value?.ToString();
            var uuid = e.Parameters.FirstOrDefault(p => p.Key == "uuid").Value?.ToString();
            // A missing or non-numeric fattur leaves 0, which skips loading.
            long.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "fattur").Value?.ToString(), out var fattur);

            if (!string.IsNullOrEmpty(documentId) && !string.IsNullOrEmpty(uuid) && fattur != 0)
            {
                var s = Api.Send<ERPAktarModel>(EndPoints.EDevletErpAktarGet, ("documentId", documentId), ("uuid", uuid), ("fattur", fattur.ToString()));
                if (s.Status == HttpStatusCode.OK
                    && s.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI)
                    && s.Response.ICERIK is not null)
                {
                    var item = s.Response.ICERIK;
                    FaturaNo = item.bno ?? "";
                    FaturaAciklama = item.aciklama ?? "";
                    // Branch and warehouse come from the signed-in user's defaults, while the
                    // customer, due date and rows come from the server.
                    seciliSube = userFrm?.SubeId;
                    seciliDepo = userFrm?.DepoId;
                    seciliCari = item.cari;
                    vade = item.vade_tarih;
                    DataSource = item.detay;
                    invoice = item.invoice;
                    IrsaliyeListDataSource = item.irsaliye_listesi;

                    StateHasChanged();

                    // Fills the summary fields for the loaded rows.
                    ToplamHesapla();
                }
                else
                {
                    Toast?.ShowError(s.Response?.MESAJ ?? Localizer["erpaktargetirilirkenbirhataolustu"]);
                }

                // The HTML preview is fetched on a thread-pool task without being awaited, so the
                // page renders before it arrives. A failed request leaves the preview empty and
                // shows no toast.
                _ = Task.Run(() =>
                {
                    var result = Api.Send<string>(EndPoints.EDevletGetDocument, ("contentType", "HTML"),
                        ("uuid", uuid),
                        ("documentType", "EFATURAGELEN"));
                    if (result.Status == HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                        {
                            if (result.Response.ICERIK is not null)
                            {
                                // InvokeAsync moves the update onto the renderer's context, since
                                // this runs off the UI thread.
                                InvokeAsync(() =>
                                {
                                    FaturaGoruntuleMarkupString = result.Response.ICERIK;
                                    StateHasChanged();
                                });
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Sets the localized title and builds the footer: a save button that runs Aktar and a
        /// close button that closes this page through the current tab layout.
        /// </summary>
        protected override void OnInitialized()
        {
            Title = Localizer["erpaktar"];

            _footerFragment = context => builder =>
            {
                // Sequence numbers are fixed constants, as the render tree builder needs stable
                // numbers for diffing.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", (string)Localizer["erpyeaktar"]);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Aktar));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddComponentParameter(8, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // The close button does nothing if no tab layout is found.
                    var currentTabLayout = TabPageManager.GetTabLayout();
                    if (currentTabLayout != null)
                    {
                        await currentTabLayout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            base.OnInitialized();
        }

        #region EIrsaliyeBagla
        protected Client.Components.General.Popup IrsaliyeBaglaPopup { get; set; }
        protected Client.Components.General.GridView IrsaliyeBaglaGrid { get; set; }
        /// <summary>
        /// Filled from irsaliye_listesi in OnCreatingPage and shown in the waybill popup.
        /// </summary>
        protected System.Collections.Generic.List<FaturaBagliOlmayanIrsaliye> IrsaliyeListDataSource { get; set; }
        /// <summary>
        /// Set only by the waybill popup handlers. They stay null until a waybill is chosen and are
        /// sent as irsaliye_id and irsaliye_tur.
        /// </summary>
        protected int? SeciliIrsaliyeID { get; set; }
        protected int? SeciliIrsaliyeTur { get; set; }
        #endregion
    }
}
