/*
 * Turns an existing sales invoice into the starting point of a new one. On the first render it
 * reads the source invoice id and type from PageParameters. It then loads the type's setup lists,
 * the invoice header, its account, depot, invoice type and detail rows, and recomputes each row's
 * amounts. Next it detaches the header from its source record by clearing its id and rows,
 * resetting approval and advancing the document number through GenereateBelgeNo. The footer built
 * in OnInitialized offers save, which calls FaturaKaydet(true), and close. PageParameters must be
 * set before the first render, because loading reads it directly.
 */
using QUAVINEXModels.Enums;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.StokKart;
using System.Threading.Tasks;
using Starterkit.Extensions;
using QUAVINEXModels;
using QUAVINEXModels.Utilities;
using Microsoft.JSInterop;
using Microsoft.Extensions.Configuration;
using Fleck;
using Client.Components.Interface;

namespace Client.Pages.SatisDagitim.Fatura
{
    /// <summary>
    /// Builds on SatisFaturasiYeni and fills the ITabLayoutPage members so the tab layout can host
    /// this page, title it and draw its footer.
    /// </summary>
    public class SatisFaturasiKopyala : SatisFaturasiYeni, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// This default is replaced in OnInitialized by the localized text for the
        /// "satisfaturasikopyala" key.
        /// </summary>
        public string Title { get; set; } = "Satış Faturası Kopyala";
        public string Id { get; set; } = "satis_satisfaturasi_kopyala";
        /// <summary>
        /// Custom tells the layout to use FooterFragment instead of its standard buttons, so
        /// _footerFragment must be assigned in OnInitialized before the layout asks for it.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        private PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Left empty because the class holds no subscriptions or handles that need releasing.
        /// </summary>
        public void Dispose()
        {
        }

        protected override void OnInitialized()
        {
            Title = Localizer["satisfaturasikopyala"];

            // Sequence numbers 0 to 11 are fixed literals so that Blazor's render-tree diff can
            // match the same button across renders.
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", Localizer["kaydet"].Value);
                __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                // Save passes true to FaturaKaydet, and the tooltip and icon come from the
                // localized "kaydet" key.
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => FaturaKaydet(true)));
                __builder.CloseComponent();
                __builder.OpenComponent<QuavinexTooltipButton>(7);
                __builder.AddComponentParameter(8, "TooltipText", Localizer["kapat"].Value);
                __builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                // Close asks the current tab layout to close this page with true as its second
                // argument. When GetTabLayout returns null, the click does nothing.
                __builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var tabLayout = TabPageManager.GetTabLayout(); if (tabLayout != null) { await tabLayout.ClosePage(this, true); } }));
                __builder.CloseComponent();
                __builder.CloseElement();
            };
            base.OnInitialized();
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // All loading runs only once, after the first render. Later renders just pass through
            // to the base call below.
            if (firstRender)
            {
                // A missing key gives a default pair whose null Value turns into null text, so
                // TryParse fails and the id becomes 0. The same happens for non-numeric text such
                // as "abc".
                Int64.TryParse(PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out Int64 icerik_id);
                Int64.TryParse(PageParameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out Int64 icerik_tur);
                // Api.Send is used without await, so each request finishes before the next step
                // runs. A failure here only shows a toast, and loading goes on with whatever lists
                // were set before.
                var res = Api.Send<FaturaPreperationResponseModel>(EndPoints.PrepFatura, ("tur", icerik_tur.ToString()));
                if (res.Status == System.Net.HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && res.Response.ICERIK != null)
                {
                    var data = res.Response.ICERIK;
                    MaxId = data.max_id;
                    Firma = data.firma;
                    EBelgeList = data.ebelge_list;
                    MuafiyetList = data.muafiyet_list;
                    XsltList = data.xslt_list;
                    TevkifatList = data.tevkifat_list;
                }
                else
                {
                    Toast?.ShowError(Localizer["faturaturbilgisineerisilemedi"]);
                }
                // This flag is set on the current SFat object. When the invoice lookup below
                // succeeds, SFat is replaced, so the flag only survives if that lookup fails.
                if (icerik_tur == (int)FaturaEvrakTipi.YurtdisiSatisFaturasi)
                {
                    SFat.a_yurtdisi = (int)YurtDisi.Evet;
                }
                // The request is a one-element list carrying the parsed id and type. If either
                // failed to parse, it carries 0.
                var faturaData = new List<FaturaBilgiRequestModel>()
            {
                new FaturaBilgiRequestModel(){
                    fatura_id = icerik_id,
                    fatura_tur = icerik_tur
                }
            };
                var faturares = Api.Send<FaturaBilgiModel>(EndPoints.GetFaturaBilgi, faturaData);
                if (faturares.Status == System.Net.HttpStatusCode.OK)
                {
                    // A non-OK reply or an empty faturaList skips everything below without a
                    // toast. Only the first returned invoice is used.
                    if (faturares.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && faturares.Response.ICERIK != null && faturares.Response.ICERIK.faturaList.Count > 0)
                    {
                        SFat = faturares.Response.ICERIK.faturaList.First();
                        // The account and depot are read whole: the checks before the save read their codes.
                        SFatCari = Api.Send<CariModel>(EndPoints.CariGet, new { id = SFat.a_cari_id }).Response?.ICERIK ?? new CariModel { id = SFat.a_cari_id };
                        SFatAmbar = Api.Send<AmbarModel>(EndPoints.AmbarGet, new { id = SFat.a_ambar_id }).Response?.ICERIK ?? new AmbarModel { id = SFat.a_ambar_id ?? 0 };
                        // The branch id is written onto the existing SFatSube object only when it
                        // is neither null nor 0.
                        if (SFat.a_sube_id != null && SFat.a_sube_id != 0)
                        {
                            SFatSube.id = (int)SFat.a_sube_id;
                        }

                        if (SFat.a_fattur != null && SFat.a_fattur != 0)
                        {
                            var fatTurRes = Api.Send<FaturaTurModel>(EndPoints.FaturaTurGet, new
                            {
                                id = SFat.a_fattur
                            });
                            // The invoice type is accepted only with an OK status, an OK DURUM and
                            // a positive id. Otherwise a toast is shown and FaturaTur keeps its
                            // earlier value.
                            if (fatTurRes.Status == System.Net.HttpStatusCode.OK && fatTurRes.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && fatTurRes.Response.ICERIK != null && fatTurRes.Response.ICERIK.id > 0)
                            {
                                FaturaTur = fatTurRes.Response.ICERIK;
                            }
                            else
                            {
                                Toast?.ShowError(Localizer["faturaturbilgisineerisilemedi"]);
                            }
                        }
                        if (SFat.a_tevtur > 0 && SFat.a_tevtur != null)
                        {
                            // An id missing from TevkifatList yields a one-item list holding an
                            // empty TevkifatModel, never an empty list.
                            TevkifatSelected = new List<TevkifatModel>() { TevkifatList.Find(l => l.id == SFat.a_tevtur) ?? new TevkifatModel() };
                        }
                        var faturaDetRequest = new
                        {
                            fatura_id = SFat.a_id,
                            fatura_tur = SFat.a_tur,
                        };
                        var faturaDetres = Api.Send<List<SatisFaturasiDetayModel>>(EndPoints.GetSatisFaturasiDetay, faturaDetRequest);
                        if (faturaDetres.Status == System.Net.HttpStatusCode.OK && faturaDetres.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && faturaDetres.Response.ICERIK != null)
                        {
                            FaturaDetDataSource = faturaDetres.Response.ICERIK;
                            FaturaDetDataSource.ForEach((item) =>
                            {
                                // Line total is quantity times price, for example 3 × 10 = 30.
                                item.stutar = item.smik * item.sfiyat;
                                // This is the VAT-exclusive unit amount in the row's currency. For
                                // example, sdovtut 118, skdvo 18 and smik 2 give 118 / 1.18 / 2 =
                                // 50. A quantity of 0 yields 0 so that the division never runs. It
                                // uses sdovtut as loaded, before the currency fixes further down.
                                item.sdovtutharic = item.smik == 0 ? 0 : item.sdovtut / (1d + (item.skdvo / 100d)) / item.smik;
                                item.sdovtutharic = item.sdovtutharic.Kurus(KBS);
                                // An empty sabirim falls back to the trimmed sbrm with a
                                // multiplier of 1. Any other value is only trimmed.
                                if (item.sabirim != "")
                                {
                                    item.sabirim = item.sabirim.Trim();
                                }
                                else
                                {
                                    item.sabirim = item.sbrm.Trim();
                                    item.sbrmcarp = 1;
                                }

                                // Rows with zero quantity get zero for both the VAT-inclusive unit
                                // price and a_brmnetfiy.
                                if (item.smik == 0)
                                    item.sbrmfykdv = 0;
                                else
                                    item.sbrmfykdv = item.sbrmfiy * (1d + item.skdvo / 100);
                                if (item.smik == 0)
                                    item.a_brmnetfiy = 0;
                                // When sdovtur is 0, the row's currency amount equals stutar at
                                // rate 1 and takes the name of Doviz, or empty text if Doviz is
                                // null.
                                if (item.sdovtur == 0)
                                {
                                    item.sdovadi = Doviz?.adi ?? "";
                                    item.sdovtut = item.stutar;
                                    item.sdovkur = 1;
                                }
                                else
                                {
                                    // A zero rate becomes 1 so that the division below cannot
                                    // divide by zero. A missing amount is derived from the total,
                                    // for example stutar 300 at rate 30 gives 10.
                                    if (item.sdovkur == 0)
                                        item.sdovkur = 1;
                                    if (item.sdovtut == 0)
                                        item.sdovtut = item.stutar / item.sdovkur;
                                }
                                // KalemHesapla runs only after the row's unit, price and currency
                                // fields have been normalized above.
                                KalemHesapla(item);
                            });
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["faturadetaybilgilerineerisilemedi"]);
                        }

                        Tevkifat = TevkifatList.Find(l => l.id == SFat.a_tevtur) ?? new TevkifatModel();
                        // These steps detach the copy from its source. Rows are emptied, the
                        // record id becomes 0, approval is cleared and the document number is
                        // advanced.
                        SFat.faturaSatirlari = new List<FaturaBilgiDetayModel>();
                        SFat.a_id = 0;
                        BelgeOnay = false;
                        SFat.a_bno = GenereateBelgeNo(SFat.a_bno);
                        // Removing the key stops later reads of PageParameters from seeing the
                        // source invoice id.
                        PageParameters.Remove("id");
                        // The page is re-rendered through InvokeAsync so the loaded header and
                        // rows show up.
                        await InvokeAsync(StateHasChanged);
                    }
                }
            }
            // The base call always gets false, even on the first render, so the base's
            // first-render branch never runs from here.
            await base.OnAfterRenderAsync(false);
        }
        /// <summary>
        /// Examples: null or whitespace is returned unchanged; "A100" becomes "1-A100"; "3-A100"
        /// becomes "4-A100". Splitting at the first dash only keeps any later dashes, so "2-A-7"
        /// becomes "3-A-7".
        /// </summary>
        protected string GenereateBelgeNo(string belgeno)
        {
            if (string.IsNullOrWhiteSpace(belgeno))
                return belgeno;

            if (!belgeno.Contains("-"))
                return "1-" + belgeno;
            var parts = belgeno.Split('-', 2);
            if (int.TryParse(parts[0], out int leftNumber))
            {
                leftNumber++;
                return leftNumber + "-" + parts[1];
            }

            // A non-numeric left part gets a new counter in front, so "X-5" becomes "1-X-5".
            return "1-" + belgeno;
        }

    }
}
