/*
 * Partial code-behind of a Blazor tab page for received sales orders: it holds the page's state
 * (order header, detail rows, linked documents, popup inputs) and handles several user actions on
 * it. A two-step popup creates an invoice or waybill from the order through the API and can then
 * open the new document in another tab. Changing the price list can re-price every detail row
 * through one API call per row. Other actions check that a chosen warehouse allows outgoing stock
 * and open the stock card of the selected grid row. Most handlers read and write the shared
 * `Siparis`, `SiparisDetDataSource`, `SiparisCari` and `SiparisFiyatListesi` fields.
 */
using QUAVINEXModels;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Interfaces;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;


namespace Client.Pages.SatisDagitim.Siparis
{
    public partial class AlinanSiparislerYeni : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region ITabLayoutPage
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = [];
        public string Title { get; set; } = "Alınan Siparişler Yeni Kayıt";
        public string Id { get; set; } = "satisdagitim_siparis_alinansiparislerpage";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Normal;
        public int id { get; set; }
        public int tur { get; set; }
        #endregion

        #region Değişkenler
        /// <summary>
        /// Each tab gets its own GUID, created once per component instance.
        /// </summary>
        protected string TabGuid_Siparis = Extensions.GenerateGuid();
        protected string TabGuid_Detay = Extensions.GenerateGuid();
        protected string TabGuid_Cari = Extensions.GenerateGuid();
        protected string TabGuid_Sevkiyat = Extensions.GenerateGuid();
        protected string TabGuid_BelgeBag = Extensions.GenerateGuid();
        protected Dictionary<int, string> BagliBelgeler_BelgeListesi { get; set; } = new();
        /// <summary>
        /// Key of the chosen document type in `BagliBelgeler_BelgeListesi`; when it is null, the
        /// first popup step does not advance.
        /// </summary>
        protected int? BagliBelgeler_SeciliBelge { get; set; } = 1;
        /// <summary>
        /// This date and the due date below are sent to the API in yyyy-MM-dd form.
        /// </summary>
        protected DateTime BelgeOlusturPopup_FaturaTarihi { get; set; } = DateTime.Now;
        /// <summary>
        /// Step of the document-creation popup: 1 means a document type is being chosen, 2 means
        /// the details are being confirmed.
        /// </summary>
        public int BelgeOlusturPopup_Sira { get; set; } = 1;
        protected DateTime BelgeOlusturPopup_FaturaVade { get; set; } = DateTime.Now;
        protected string BelgeOlusturPopup_FaturaBNO { get; set; } = "";
        protected SiparisBilgiMasterModel Siparis = new SiparisBilgiMasterModel();
        protected List<AlinanSiparisDetayResultModel> SiparisDetDataSource = new List<AlinanSiparisDetayResultModel>();
        protected List<AlinanSiparisDetayResultModel> SiparisSilinenler = new List<AlinanSiparisDetayResultModel>();
        protected List<SiparisBagliBelgeList> SiparisBagliBelgeler = new List<SiparisBagliBelgeList>();
        protected CariModel SiparisCari = new CariModel();
        protected AmbarModel SiparisAmbar = new AmbarModel();
        protected SubeModel SiparisSube = new SubeModel();
        protected MaxIdModel MaxId = new MaxIdModel();
        protected DovizResultModel Doviz = new DovizResultModel();
        protected List<DovizResultModel> DovizList = new List<DovizResultModel>();
        protected PersonelModel Personel = new PersonelModel();
        protected FaturaTurModel FaturaTur = new FaturaTurModel();
        protected FListemModel SiparisFiyatListesi = new FListemModel();
        protected CariAdresModel CariAdres = new CariAdresModel();
        protected List<ZorunluAlanlarModel> ZorunluAlanlarData { get; set; } = new List<ZorunluAlanlarModel>();
        protected List<TevkifatModel> TevkifatList = new List<TevkifatModel>();
        protected TevkifatModel Tevkifat = new TevkifatModel();
        private string TextValue = "";
        private DateTime DateTimeValue = DateTime.Now;
        private List<GridColumnConfig> FaturaGridColumns { get; set; } = new List<GridColumnConfig>();
        protected int GenelIskontoTur { get; set; } = 1;
        //Ondalık hesaplamalarındaki basamak bilgileri;
        private int KBS = 2, BRF_BASAMAK = 2, BASAMAK = 2;
        protected List<int> InvalidTabs { get; set; } = [];
        #endregion

        #region Methods
        /// <summary>
        /// Rejects a warehouse whose `cikis` is 0 by showing an error, clearing the order's
        /// `a_ambar_id` and replacing `SiparisAmbar` with an empty model; a null model or one with
        /// id 0 passes without any check.
        /// </summary>
        private void AmbarCikisKontrol(AmbarModel ambar)
        {
            if (ambar != null && ambar.id != 0)
                if (ambar.cikis == 0)
                {
                    Toast?.ShowError(Localizer["secilandepodangisyapilamaz"]);
                    Siparis.a_ambar_id = null;
                    SiparisAmbar = new AmbarModel();
                }
        }
        #endregion
    }

    public partial class AlinanSiparislerYeni
    {
        #region Events
        /// <summary>
        /// Confirm handler for the two-step document-creation popup; nothing is sent to the API
        /// until the second confirmation.
        /// </summary>
        protected async Task BelgeOlusturPopupOnayla()
        {
            // On the first confirmation the popup moves to step 2 and is reopened for the selected
            // type, then the method returns whether or not a type was selected.
            if (BelgeOlusturPopup_Sira == 1)
            {
                if (BagliBelgeler_SeciliBelge != null) {
                    BelgeOlusturPopup_Sira = 2;
                    await BelgeOlusturPopupAc(BagliBelgeler_SeciliBelge.Value);
                }
                return;
            }
            else
                await BelgeOlusturPopup.Close();

            // The document type is read only after the popup has closed, and the same value picks
            // the page that is opened later.
            int belgeTur = BelgeOlusturPopup_BelgeTur;
            // The call is made without await, and its result is used right away.
            var result = Api.Send<int>(EndPoints.SiparisBelgeBag, ("siparisId", Siparis.a_id.ToString()), ("siparisTur", Siparis.a_tur.ToString()), ("belgeTur", belgeTur.ToString()), ("fatIrsBNO", BelgeOlusturPopup_FaturaBNO), ("fatIrsTarih", BelgeOlusturPopup_FaturaTarihi.ToString("yyyy-MM-dd")), ("fatIrsVadeTarih", BelgeOlusturPopup_FaturaVade.ToString("yyyy-MM-dd")));

            // Success needs both HTTP 200 and a `DURUM` equal to the message of
            // `NUMARATOR.INSERTED`; otherwise the server's `MESAJ` is shown, or a generic error if
            // there is none.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.INSERTED))
            {
                // `ICERIK` carries the new document's id, so 0 is treated as a failure.
                if (result.Response.ICERIK == 0)
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                    return;
                }
                // If the user answers with `DialogResult.Right`, the new document is opened; any
                // other answer re-runs `OnAfterRenderAsync` as a first render.
                if (await MessageBox?.ShowQuestion(Localizer["belgeolusturuldubelgeyegitmekistermisiniz"], "Soru") == DialogResult.Right)
                {
                    if (TabPageManager.GetTabLayout() is { } layout)
                    {
                        Type? belgeType = null;
                        // Types 11, 75 and 70 open the sales invoice page, and 41 and 96 open the
                        // sales waybill page; for any other type nothing is opened.
                        if (belgeTur == 11 || belgeTur == 75 || belgeTur == 70)
                        {
                            belgeType = typeof(global::Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni);
                        }
                        else if (belgeTur == 41 || belgeTur == 96)
                        {
                            belgeType = typeof(global::Client.Pages.SatisDagitim.İrsaliye.SatisIrsaliyesiYeni);
                        }

                        if (belgeType != null)
                        {
                            // The target page type is known only at run time, so the layout's
                            // `OpenPage` overload that takes one `(string, object)[]` parameter is
                            // found by reflection; if there is no such overload, no page is
                            // opened.
                            var genericMethod = layout.GetType().GetMethods()
                                .Where(m => m.Name == "OpenPage")
                                .FirstOrDefault(m => m.GetParameters().Length == 1 &&
                                                     m.GetParameters()[0].ParameterType == typeof((string, object)[]));

                            if (genericMethod != null)
                            {
                                var method = genericMethod.MakeGenericMethod(belgeType);
                                // The generic method is made for `belgeType` and invoked with `id`
                                // set to the new document's id and `tur` set to its type, and the
                                // returned Task is awaited.
                                await (Task)method.Invoke(layout,
                                [
                                    new[] { ("id", (object)result.Response.ICERIK), ("tur", (object) belgeTur) }
                                ])!;
                            }
                        }
                    }
                }
                else
                    await OnAfterRenderAsync(true);
            }
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailkarsilastimluftendahasonratekrardeneyiniz"]);
        }

        /// <summary>
        /// Runs when a price list is picked: it stores the list and, if the user agrees, re-prices
        /// every detail row from it.
        /// </summary>
        protected async Task GetFlistemFromPopupSelectBox(SelectBoxSelectingEventArgs<FListemModel> flistem)
        {
            // A null selection is stored as an empty `FListemModel`, so `SiparisFiyatListesi.id`
            // can still be read below.
            this.SiparisFiyatListesi = flistem.Model ?? new FListemModel();

            // Emin misin?
            if (this.SiparisDetDataSource.Count > 0)
            {
                // The question is asked only when there are rows, and any row still being edited
                // in the grid is saved first so it is re-priced too.
                if (await this.MessageBox?.ShowQuestion("Satırlara seçilen fiyat bilgisi uygulansın mı?", "Soru") == DialogResult.Right)
                {
                    //Satırlara uygulanması;
                    if (SiparisGrid.IsEditingNewRow() || SiparisGrid.IsEditing())
                        await SiparisGrid?.SaveChangesAsync();

                    foreach (var detay in this.SiparisDetDataSource)
                    {
                        // Each row makes its own API call with its stock id and code, "SAT", the
                        // order type, the price list, the customer id and code, the branch and the
                        // order date in dd.MM.yyyy form.
                        RequestResultModel<FaturaKalemFiyatGetirModel>? result = Api.Send<FaturaKalemFiyatGetirModel>(
                           EndPoints.GetBelgeKalemFiyat,
                           ("sid", detay.StokId.ToString()),
                           ("skod", detay.SKod.ToString()),
                           ("alSat", "SAT"),
                           ("tur", this.Siparis.a_tur.ToString()),
                           ("flistId", this.SiparisFiyatListesi.id.ToString()),
                           ("cariId", this.SiparisCari.id.ToString()),
                           ("cariKod", this.SiparisCari.kod),
                           ("subeId", this.Siparis.a_sube_id.ToString()),
                           ("islTarih", this.Siparis.a_tarih.ToString("dd.MM.yyyy")));

                        // The first failed row stops the loop; rows already updated keep their new
                        // prices, and `StateHasChanged` is not called.
                        if (result.Response == null || result.Response.ICERIK == null)
                        {
                            Toast?.ShowError(Localizer["stokkalemfiyatbilgisigetirilirkenbirhataolustu"]);
                            return;
                        }

                        // The returned discounts are moved down one name: `RET_Isk1` goes to
                        // `Isk`, `RET_Isk2` to `Isk1`, and so on up to `RET_Isk6`. `KalemHesapla`
                        // then recalculates the row from these values.
                        detay.SatirBirimFiyat = result.Response.ICERIK.RET_Fiyat;
                        detay.Isk = result.Response.ICERIK.RET_Isk1;
                        detay.Isk1 = result.Response.ICERIK.RET_Isk2;
                        detay.Isk2 = result.Response.ICERIK.RET_Isk3;
                        detay.Isk3 = result.Response.ICERIK.RET_Isk4;
                        detay.Isk4 = result.Response.ICERIK.RET_Isk5;
                        detay.Isk5 = result.Response.ICERIK.RET_Isk6;
                        KalemHesapla(detay);
                    }

                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Opens the stock card for the first selected grid row, or for the focused row when none
        /// is selected, and only when that row's `StokId` is greater than 0.
        /// </summary>
        protected async Task OpenPageStokKartiEOnSaatlikCikisStokKart()
        {
            var selectedStok = SiparisGrid?.GetSelectedDatas<AlinanSiparisDetayResultModel>()?.FirstOrDefault()
                        ?? SiparisGrid?.GetFocusedDataItem() as AlinanSiparisDetayResultModel;

            if (selectedStok != null && (selectedStok.StokId is { } stokId && stokId > 0))
            {
                if (TabPageManager.GetTabLayout() is { } layout)
                {
                    await layout.OpenPage<Stok.StokKart.Stok>(("id", selectedStok.StokId));
                }
            }
        }
        #endregion
    }
}
