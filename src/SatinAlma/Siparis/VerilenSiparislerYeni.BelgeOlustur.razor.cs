/*
 * Part of a purchase order page that turns the loaded order into a linked document, rejects
 * warehouses that do not allow outgoing stock, and reprices detail rows from a price list.
 * Document creation runs as a two-call flow: the first call opens a popup, and the second posts
 * the popup's number and dates to the server. It can then open the new document in a tab through
 * reflection. Repricing asks the server for each detail row's price and discounts in turn, using
 * the order header and the selected account.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Integration;
using QUAVINEXModels.Utilities;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Localization;
using System.Diagnostics.CodeAnalysis;
using QUAVINEXModels.Enums;
using DevExpress.Blazor.PdfViewer;
using DevExpress.XtraPrinting;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using System.Net;
using System.Reflection;
using System.Security.Claims;
using DevExpress.Xpo.DB.Helpers;
using System.Runtime.CompilerServices;
using static DevExpress.Xpo.DB.DataStoreLongrunnersWatch;
using DevExpress.XtraReports.UserDesigner;



namespace Client.Pages.SatinAlma.Siparis
{
    public partial class VerilenSiparislerYeni : ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Captured once when the component is built, as hours to ten-millionths of a second;
        /// FFFFFFF drops trailing zero digits, so the length can vary.
        /// </summary>
        protected string bas = DateTime.Now.ToString("HH:mm:ss:FFFFFFF"), bas2 = "", bit = "";
        /// <summary>
        /// Each tab identifier is generated once per component instance and kept for its lifetime.
        /// </summary>
        protected string TabGuid_Siparis = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Detay = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Cari = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Sevkiyat = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_BelgeBag = Client.Utilities.Extensions.GenerateGuid();

        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();
        protected Dictionary<int, string> BagliBelgeler_BelgeListesi { get; set; } = new();
        /// <summary>
        /// Defaults to 1, so the first step of BelgeOlustur has a value to pass to
        /// BelgeOlusturPopupAc unless this is set to null.
        /// </summary>
        protected int? BagliBelgeler_SeciliBelge { get; set; } = 1;
        /// <summary>
        /// Only the date part reaches the server, because BelgeOlustur formats both dates as
        /// yyyy-MM-dd.
        /// </summary>
        protected DateTime BelgeOlusturPopup_FaturaTarihi { get; set; } = DateTime.Now;
        protected DateTime BelgeOlusturPopup_FaturaVade { get; set; } = DateTime.Now;
        protected string BelgeOlusturPopup_FaturaBNO { get; set; } = "";

        protected SiparisBilgiMasterModel Siparis = new();
        protected List<AlinanSiparisDetayResultModel> SiparisDetDataSource = new();
        protected List<AlinanSiparisDetayResultModel> SiparisSilinenler = new();
        protected List<SiparisBagliBelgeList> SiparisBagliBelgeler = new();
        protected CariModel SiparisCari = new();
        protected AmbarModel SiparisAmbar = new();
        protected SubeModel SiparisSube = new();
        protected MaxIdModel MaxId = new();
        protected DovizResultModel Doviz = new();
        protected List<DovizResultModel> DovizList = new();
        protected PersonelModel Personel = new();
        protected FaturaTurModel FaturaTur = new();
        protected FListemModel SiparisFiyatListesi = new();
        protected CariAdresModel CariAdres = new();
        protected List<TevkifatModel> TevkifatList = new();
        protected TevkifatModel Tevkifat = new();

        private string TextValue = "";
        private DateTime DateTimeValue = DateTime.Now;
        private int KBS = 2;
        private int BRF_BASAMAK = 2;
        private int BASAMAK = 2;

        protected List<ZorunluAlanlarModel> ZorunluAlanlarData { get; set; } = new();
        protected List<int> InvalidTabs { get; set; } = new();
        protected int GenelIskontoTur { get; set; } = 1;
        /// <summary>
        /// Step counter for BelgeOlustur: 1 means the popup has not been opened yet, any other
        /// value means the next call submits.
        /// </summary>
        public int BelgeOlusturPopup_Sira { get; set; } = 1;
        public string Title { get; set; } = "Verilen Siparişler Yeni Kayıt";
        public string Id { get; set; } = "satinalma_siparis_verilensiparislerpage";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.All;
        private List<GridColumnConfig> FaturaGridColumns { get; set; } = new();

        /// <summary>
        /// The same handler serves both the open action and the confirm action, and it branches on
        /// BelgeOlusturPopup_Sira.
        /// </summary>
        protected async Task BelgeOlustur()
        {
            if (BelgeOlusturPopup_Sira == 1)
            {
                if (BagliBelgeler_SeciliBelge.HasValue)
                {
                    BelgeOlusturPopup_Sira = 2;
                    await BelgeOlusturPopupAc(BagliBelgeler_SeciliBelge.Value);
                }
                // Returns even when no document is selected, so the step stays 1 and nothing
                // happens.
                return;
            }

            // The popup is closed before the request, so it is already gone when an error toast
            // appears.
            await BelgeOlusturPopup.Close();
            int belgeTur = BelgeOlusturPopup_BelgeTur;
            // The call is not awaited, and its Status and Response are read straight afterwards.
            var sonuc = Api.Send<int>(EndPoints.SiparisBelgeBag, new (string, string)[]
            {
                ("siparisId", Siparis.a_id.ToString()),
                ("siparisTur", Siparis.a_tur.ToString()),
                ("belgeTur", belgeTur.ToString()),
                ("fatIrsBNO", BelgeOlusturPopup_FaturaBNO),
                ("fatIrsTarih", BelgeOlusturPopup_FaturaTarihi.ToString("yyyy-MM-dd")),
                ("fatIrsVadeTarih", BelgeOlusturPopup_FaturaVade.ToString("yyyy-MM-dd"))
            });

            // Both checks must pass: an HTTP OK status alone is not enough if DURUM differs from
            // the success message; the server's MESAJ is preferred over the localized fallback.
            if (sonuc.Status != HttpStatusCode.OK || sonuc.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                Toast?.ShowError(sonuc.Response?.MESAJ ?? Localizer["birhatailkarsilastimluftendahasonratekrardeneyiniz"].Value);
                return;
            }

            // ICERIK carries the new document's id; 0 is treated as a failure even though the
            // status was successful.
            if (sonuc.Response.ICERIK == 0)
            {
                Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                return;
            }

            var cevap = await MessageBox?.ShowQuestion(Localizer["belgeolusturuldubelgeyegitmekistermisiniz"], "Soru");
            if (cevap != DialogResult.Yes)
            {
                // When the user stays on the page, the first-render logic runs again instead of
                // navigating away.
                await OnAfterRenderAsync(true);
                return;
            }

            var layout = TabPageManager.GetTabLayout();
            if (layout is null)
                return;

            Type? sayfaTipi = null;
            // Only these codes map to a page; for any other code the document is still created,
            // and the method ends without opening a tab.
            if (belgeTur == 11 || belgeTur == 75 || belgeTur == 70)
            {
                sayfaTipi = typeof(Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni);
            }
            else if (belgeTur == 41 || belgeTur == 96)
            {
                sayfaTipi = typeof(Client.Pages.SatisDagitim.İrsaliye.SatisIrsaliyesiYeni);
            }
            if (sayfaTipi == null)
                return;

            // Picks the OpenPage overload whose only parameter is a (string, object)[];
            // MakeGenericMethod below requires this overload to be generic with one type
            // parameter, otherwise it throws.
            var openPage = layout.GetType().GetMethods()
                .Where(m => m.Name == "OpenPage")
                .FirstOrDefault(l => l.GetParameters().Length == 1 && l.GetParameters()[0].ParameterType == typeof((string, object)[]));
            if (openPage == null)
                return;

            var genericOpenPage = openPage.MakeGenericMethod(sayfaTipi);
            (string, object)[] parametreler = { ("id", sonuc.Response.ICERIK), ("tur", belgeTur) };
            // Invoke returns the method's result as object, so it is cast back to Task to await
            // the page opening.
            await (Task)genericOpenPage.Invoke(layout, new object[] { parametreler })!;
        }

        private void AmbarSelected(AmbarModel ambar)
        {
            // A null warehouse or one with id 0 is ignored; only a real warehouse whose cikis is 0
            // is rejected.
            if (ambar is not null && ambar.id != 0)
            {
                if (ambar.cikis == 0)
                {
                    Toast?.ShowError(Localizer["secilandepodangisyapilamaz"]);
                    // Both the order's warehouse id and the bound model are cleared, so the
                    // selection does not survive.
                    Siparis.a_ambar_id = null;
                    SiparisAmbar = new();
                }
            }
        }

        protected async Task FiyatListesiChanged(SelectBoxSelectingEventArgs<FListemModel>? flistem)
        {
            // A null Model is replaced with an empty model, so later reads of SiparisFiyatListesi
            // do not hit null.
            SiparisFiyatListesi = flistem.Model ?? new();
            // With no detail rows there is nothing to reprice, so the question is not shown.
            if (SiparisDetDataSource.Count <= 0)
                return;

            var cevap = await MessageBox?.ShowQuestion("Satırlara seçilen fiyat bilgisi uygulansın mı?", "Soru");
            if (cevap != DialogResult.Yes)
                return;

            // Pending grid edits are committed first, so the row being edited is repriced along
            // with the others.
            if (SiparisGrid.IsEditingNewRow() || SiparisGrid.IsEditing())
            {
                await SiparisGrid?.SaveChangesAsync();
            }

            foreach (var detay in SiparisDetDataSource)
            {
                // One server request per row; note that the date is sent as dd.MM.yyyy here,
                // unlike the yyyy-MM-dd used in BelgeOlustur.
                var fiyat = Api.Send<FaturaKalemFiyatGetirModel>(EndPoints.GetBelgeKalemFiyat, new (string, string)[]
                {
                    ("sid", detay.StokId.ToString()),
                    ("skod", detay.SKod.ToString()),
                    ("alSat", "AL"),
                    ("tur", Siparis.a_tur.ToString()),
                    ("flistId", Siparis.a_fl_id.ToString()),
                    ("cariId", SiparisCari.id.ToString()),
                    ("cariKod", SiparisCari.kod),
                    ("subeId", Siparis.a_sube_id.ToString()),
                    ("islTarih", Siparis.a_tarih.ToString("dd.MM.yyyy"))
                });

                // Stops at the first failed row; rows already processed keep their new prices, and
                // StateHasChanged is skipped.
                if (fiyat.Response is null || fiyat.Response.ICERIK is null)
                {
                    Toast?.ShowError(Localizer["stokkalemfiyatbilgisigetirilirkenbirhataolustu"]);
                    return;
                }

                detay.SatirBirimFiyat = fiyat.Response.ICERIK.RET_Fiyat;
                // The mapping is offset by one: RET_Isk1 goes to Isk, RET_Isk2 to Isk1, and so on
                // until RET_Isk6 goes to Isk5.
                detay.Isk = fiyat.Response.ICERIK.RET_Isk1;
                detay.Isk1 = fiyat.Response.ICERIK.RET_Isk2;
                detay.Isk2 = fiyat.Response.ICERIK.RET_Isk3;
                detay.Isk3 = fiyat.Response.ICERIK.RET_Isk4;
                detay.Isk4 = fiyat.Response.ICERIK.RET_Isk5;
                detay.Isk5 = fiyat.Response.ICERIK.RET_Isk6;
                // Each updated row is passed to KalemHesapla right after its fields are set,
                // before the next row is fetched.
                KalemHesapla(detay);
            }

            // A single re-render after the loop shows all repriced rows at once.
            StateHasChanged();
        }
    }
}
