/*
 * Builds a tab page that copies an existing purchase waybill into a new, unsaved one. After the
 * first render it reads "id" and "tur" from PageParameters and fetches the waybill header through
 * ApiService. It then fetches the header's account, depot, branch, optional invoice type and
 * detail lines into state inherited from AlisIrsaliyesiYeni. Once loaded, the header is detached
 * from its source by clearing its id, rows and approval flag and deriving a new document number
 * with GenereateBelgeNo. A footer fragment built in OnInitialized supplies save and close buttons
 * to the tab layout.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using ClosedXML.Excel;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraPrinting.DataNodes;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json.Nodes;

namespace Client.Pages.SatinAlma.İrsaliye
{
    public partial class AlisIrsaliyesiKopyala : AlisIrsaliyesiYeni, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Holds the footer built in OnInitialized; the FooterFragment property reads and writes
        /// this same field, so a value assigned from outside replaces the save and close buttons.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager permissionManager { get; set; } = default!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] private HttpClient HttpClient { get; set; } = default!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] private EnumService EnumService { get; set; } = default!;
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; } = default!;
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private ApiService Api { get; set; } = default!;
        [Inject] private LoadingManager LoadingManager { get; set; } = default!;
        [Inject] private IKTTheme KTTheme { get; set; } = default!;

        /// <summary>
        /// Default only; OnInitialized overwrites it with the localized "alisirsaliyesikopyala"
        /// text.
        /// </summary>
        public string Title { get; set; } = "Alış İrsaliyesi Kopyala";
        public string Id { get; set; } = "alis_alisirsaliyesi_kopyala";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.ExternalButtons;

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// Read without a null check in OnAfterRenderAsync, so it must be assigned before the first
        /// render; "id" is removed from it once the copy is prepared.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Empty, so disposing the page releases nothing.
        /// </summary>
        public void Dispose()
        {
        }

        protected override void OnInitialized()
        {
            Title = Localizer["alisirsaliyesikopyala"];

            // The fragment renders one flex div holding two tooltip buttons; the integer arguments
            // are render-tree sequence numbers, which must stay fixed per call site so renders can
            // be diffed correctly.
            _footerFragment = context => __builder2 =>
            {
                __builder2.OpenElement(0, "div");
                __builder2.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder2.OpenComponent<QuavinexTooltipButton>(2);
                __builder2.AddComponentParameter(3, "TooltipText", (string)Localizer["kaydet"]);
                __builder2.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder2.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                // Save calls FaturaKaydet with true; creating the callback with this as receiver
                // makes the component re-render after the click is handled.
                __builder2.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => FaturaKaydet(true)));
                __builder2.CloseComponent();

                __builder2.OpenComponent<QuavinexTooltipButton>(8);
                __builder2.AddComponentParameter(9, "TooltipText", (string)Localizer["kapat"]);
                __builder2.AddComponentParameter(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder2.AddComponentParameter(11, "IconCssClass", "fas fa-times fs-4");
                // Close looks up the current tab layout and closes this page with true; if no
                // layout is found, the click does nothing.
                __builder2.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var y = TabPageManager.GetTabLayout(); if (y != null) await y.ClosePage(this, true); }));
                __builder2.CloseComponent();

                __builder2.CloseElement();
            };
            // The base initialization runs only after the title and footer are set.
            base.OnInitialized();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Loading happens once; later renders go straight to the base call at the end.
            if (firstRender)
            {
                //ilk açılışda göstereceğimiz formlar

                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out long iid);
                // A missing key or non-numeric value leaves the number at 0 (here and for the id
                // above), so an absent "tur" queries type 0 instead of stopping.
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out long tur);

                // Fetches the next document id for this waybill type; on failure only a toast is
                // shown and loading continues with MaxId unchanged.
                var maxIdResult = Api.Send<MaxIdModel>(EndPoints.GetMaxId, new (string Key, string? Value)[] { ("id", tur.ToString()), ("fp", "P") });
                if (maxIdResult.Status == System.Net.HttpStatusCode.OK && maxIdResult.Response?.DURUM == EnumsHelper.GetMessage(RequestExecResult.Success) && maxIdResult.Response.ICERIK != null) MaxId = maxIdResult.Response.ICERIK;
                else Toast?.ShowError(Localizer["irsaliyeturbilgisineerisilemedi"]);

                // The header request is a one-element list keyed by source id and type, and only
                // the first returned row is used.
                var items = new List<FaturaBilgiRequestModel>() {new () {
                    fatura_id = iid,
                    fatura_tur = tur } };
                //Fatura bilgileri alındı
                var fatBilgiResult = Api.Send<FaturaBilgiModel>(EndPoints.GetIrsaliyeBilgi, items);
                // Each lookup here accepts a reply only when the status is OK, DURUM equals the
                // Success message and ICERIK is present; the header also needs at least one row,
                // and related records need an id above 0.
                if (fatBilgiResult.Status == System.Net.HttpStatusCode.OK && fatBilgiResult.Response?.DURUM == EnumsHelper.GetMessage(RequestExecResult.Success) && fatBilgiResult.Response.ICERIK != null && fatBilgiResult.Response.ICERIK.faturaList.Count > 0)
                {
                    Irsaliye = fatBilgiResult.Response.ICERIK.faturaList.First();

                    //Cari bilgileri alınıyor!
                    var cariResult = Api.Send<CariModel>(EndPoints.CariGet, new parametre<int?>(Irsaliye.a_cari_id));

                    // A failed account, depot or branch lookup shows an error toast but does not
                    // stop the copy, so that field keeps whatever value it already had.
                    if (cariResult.Status == System.Net.HttpStatusCode.OK && cariResult.Response?.DURUM == EnumsHelper.GetMessage(RequestExecResult.Success) && cariResult.Response.ICERIK != null && cariResult.Response.ICERIK.id > 0) IrsaliyeCari = cariResult.Response.ICERIK;
                    else Toast?.ShowError(Localizer["caribilgilerineerisilemedi"]);

                    var ambar = Api.Send<AmbarModel>(EndPoints.AmbarGet, new parametre<int?>(Irsaliye.a_ambar_id));
                    if (ambar.Status == System.Net.HttpStatusCode.OK && ambar.Response?.DURUM == EnumsHelper.GetMessage(RequestExecResult.Success) && ambar.Response.ICERIK != null && ambar.Response.ICERIK.id > 0) IrsaliyeAmbar = ambar.Response.ICERIK;
                    else Toast?.ShowError(Localizer["depobilgilerineerisilemedi"]);

                    var sube = Api.Send<SubeModel>(EndPoints.SubeGet, new parametre<int?>(Irsaliye.a_sube_id));
                    if (sube.Status == System.Net.HttpStatusCode.OK && sube.Response?.DURUM == EnumsHelper.GetMessage(RequestExecResult.Success) && sube.Response.ICERIK != null && sube.Response.ICERIK.id > 0) IrsaliyeSube = sube.Response.ICERIK;
                    else Toast?.ShowError(Localizer["subebilgilerineerisilemedi"]);

                    // The invoice type is optional: null or 0 skips the request entirely, with no
                    // toast.
                    if (Irsaliye.a_fattur.HasValue && Irsaliye.a_fattur != 0)
                    {
                        var fatTurResult = Api.Send<FaturaTurModel>(EndPoints.FaturaTurGet, new parametre<int?>(Irsaliye.a_fattur));
                        if (fatTurResult.Status == System.Net.HttpStatusCode.OK && fatTurResult.Response?.DURUM == EnumsHelper.GetMessage(RequestExecResult.Success) && fatTurResult.Response.ICERIK != null && fatTurResult.Response.ICERIK.id > 0) IrsaliyeFaturaTur = fatTurResult.Response.ICERIK;
                        else Toast?.ShowError(Localizer["faturabilgilerineerisilemedi"]);
                    }

                    //Fatura Detay Bilgileri Alındı
                    var fatDetResult = Api.Send<List<AlisIrsaliyesiDetayModel>>(EndPoints.GetAlisIrsaliyesiDetay, new parametre<int, int>(Irsaliye.a_id, Irsaliye.a_tur));
                    if (fatDetResult.Status == System.Net.HttpStatusCode.OK && fatDetResult.Response?.DURUM == EnumsHelper.GetMessage(RequestExecResult.Success) && fatDetResult.Response.ICERIK != null)
                    {
                        IrsaliyeDetDataSource = fatDetResult.Response.ICERIK;

                        // Runs KalemHesapla on every loaded detail line before the state refresh
                        // below.
                        IrsaliyeDetDataSource.ForEach(async item => { KalemHesapla(item); });
                    }
                    else Toast?.ShowError(Localizer["irsaliyebilgilerineerisilemedi"]);

                    // Shows the loaded data before the header is altered further down.
                    await InvokeAsync(StateHasChanged);
                }
                else
                {
                    // Without a header row the method returns here, so the reset below and the
                    // base OnAfterRenderAsync call are both skipped.
                    Toast?.ShowError(Localizer["boylebirkayitbulunamadi"]);
                    return;
                }

                // Detaches the copy from its source: header rows are emptied, the id is zeroed and
                // approval is cleared, while the detail grid loaded above keeps its lines.
                Irsaliye.faturaSatirlari = [];
                Irsaliye.a_id = 0;
                BelgeOnay = false;
                // The document number gets a new prefix, for example "3-A100" becomes "4-A100".
                Irsaliye.a_bno = GenereateBelgeNo(Irsaliye.a_bno);

                // After this, only "tur" remains among the keys read above.
                PageParameters.Remove("id");

                await InvokeAsync(StateHasChanged);
            }
            // The base always receives false, even on the first render, so no first-render branch
            // in AlisIrsaliyesiYeni runs for this page.
            await base.OnAfterRenderAsync(false);
        }

        /// <summary>
        /// Derives the copy's number from the numeric prefix before the first hyphen. Null or
        /// whitespace input is returned unchanged, and "A100", which has no hyphen, becomes
        /// "1-A100".
        /// </summary>
        protected string GenereateBelgeNo(string belgeno)
        {
            if (string.IsNullOrWhiteSpace(belgeno))
                return belgeno;

            if (!belgeno.Contains("-"))
                return "1-" + belgeno;

            var parcala = belgeno.Split('-', 2); // en son - ne kadar kaydırılacağı bellli değil, en fazla 2 parçaya ayrılır 
            // Only the text before the first hyphen is parsed: "2-A-5" gives "3-A-5", while
            // "X-A100" and "-5" fail to parse and fall through to the fallback, giving "1-X-A100"
            // and "1--5".
            if (int.TryParse(parcala[0], out var sayi))
            {
                sayi++;
                return sayi.ToString() + "-" + parcala[1];
            }
            return "1-" + belgeno;
        }
    }
}
