/*
 * Hosts a report component in a tab page and, on print, requests report data for one identifier
 * from the API and passes it to a report viewer page. OnCreatingPage and OnParametersSet put
 * KasaId into the request model from a tab parameter, from the kasaId component parameter or from
 * a default of 1. OnInitializedAsync builds localized sort labels and the print and close footer
 * buttons. After the first render, the captured RaporComponent gets ciktitipi 1.
 * ClickedPrintButton requires that value before it opens RaporAc with the returned data and closes
 * this page.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Rapor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Comps;
using Client.Pages.Rapor;
using Client.Pages.SatisDagitim.Fatura.Raporlar;
using Client.Utilities;
using System.Net;
using System.Net.Http;
using Starterkit._keenthemes.libs;
using QUAVINEXModels.Utilities;
using Client.Models.Results;

namespace Client.Pages.FinansYonetimi.Kasa.Raporlar
{
    public class KasaRapor : ComponentBase, IDisposable, ITabLayoutPage
    {
        #region Services
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }
        #endregion
        #region Components
        private GridView grid { get; set; }
        private Popup HeaderColumnSettingPopup { get; set; }
        private RaporComponent raporComponent { get; set; }
        #endregion
        #region Parameter
        /// <summary>
        /// Nullable so that an absent value can be told apart from 0. OnCreatingPage and
        /// OnParametersSet copy it into model.KasaId only when it has a value.
        /// </summary>
        [Parameter] public int? kasaId { get; set; }
        public int kasa_id { get; set; }
        #endregion
        #region Models
        /// <summary>
        /// Keyed by nullable int and filled in OnInitializedAsync with two localized labels under
        /// keys 1 and 2; empty until then.
        /// </summary>
        private Dictionary<int?, string> Filtre_Siralama { get; set; } = new Dictionary<int?, string>();
        /// <summary>
        /// Request body for the print call. KasaId is the only member this class sets, so every
        /// other member goes out with the request type's defaults.
        /// </summary>
        private KasaEkstreRaporuRequest model { get; set; } = new KasaEkstreRaporuRequest();
        #endregion
        #region Properties
        /// <summary>
        /// Passed to RaporComponent as ReportId in BuildRenderTree.
        /// </summary>
        public int reportId { get; set; } = 68;
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        #endregion
        #region Interface
        public string Title { get; set; } = "Kasa Raporu";
        public string Id { get; set; } = "kasa_raporu";
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Creating;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public Dictionary<string, object> PageParameters { get; set; } = new Dictionary<string, object>();
        public bool FromPopup { get; set; }
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        /// <summary>
        /// Chooses model.KasaId in this order: a "kasaId" tab parameter, then the kasaId component
        /// parameter, then 1. Example: with no "kasaId" key and kasaId = 7, model.KasaId becomes 7;
        /// with neither source, it becomes 1.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            if (PageParameters != null && PageParameters.ContainsKey("kasaId"))
            {
                var idValue = PageParameters["kasaId"];
                // Only a boxed int matches. If the key holds any other value, model.KasaId and
                // kasaId stay unchanged, and the parameter and default fallbacks are never
                // reached.
                if (idValue is int kasaId)
                {
                    model.KasaId = kasaId;
                    this.kasaId = kasaId;
                }
            }
            else if (this.kasaId.HasValue)
            {
                model.KasaId = this.kasaId.Value;
            }
            else
            {
                model.KasaId = 1;
            }
        }
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Awaits each registered callback in order, then empties the list, so a registration
        /// serves one selection only. If a callback throws, the rest are skipped and the list is
        /// kept.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var func in PageSelectBox_PopupSelectFunctions)
            {
                await func(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["kasaekstreraporu"];
            // Replaces the initial empty dictionary. The labels are resolved to strings once here,
            // so they keep the culture that was active at initialization.
            Filtre_Siralama = new Dictionary<int?, string>
            {
                { 1, Localizer["tarihegore"] },
                { 2, Localizer["islemturunegore"] }
            };
            // Footer with print and close buttons. Sequence numbers 5 to 19 belong to fixed call
            // sites and must stay constant and unique within this fragment so the renderer can
            // diff it.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddComponentParameter(8, "Text", (string)Localizer["yazdir"]);
                builder.AddComponentParameter(9, "TooltipText", (string)Localizer["yazdir"]);
                builder.AddComponentParameter(10, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
                builder.AddComponentParameter(11, "IconCssClass", "fas fa-print");
                builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedPrintButton()));
                builder.CloseComponent();
                builder.AddMarkupContent(13, "\r\n                    ");
                builder.OpenComponent<QuavinexTooltipButton>(14);
                builder.AddComponentParameter(15, "Text", (string)Localizer["kapat"]);
                builder.AddComponentParameter(16, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(17, "CssClass", "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
                builder.AddComponentParameter(18, "IconCssClass", "fas fa-times");
                // Closes this tab through the current tab layout; if there is no layout, the click
                // does nothing.
                builder.AddComponentParameter(19, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout is not null)
                    {
                        await layout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
        }

        /// <summary>
        /// raporComponent exists only after the reference capture runs during the first render, so
        /// ciktitipi is set here. StateHasChanged re-renders once with firstRender false, which
        /// prevents a loop.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                if (raporComponent is not null)
                {
                    raporComponent.ciktitipi = 1;
                }
                StateHasChanged();
            }
            base.OnAfterRender(firstRender);
        }
        /// <summary>
        /// Picks up a changed kasaId after initialization. A null parameter keeps the value
        /// OnCreatingPage chose.
        /// </summary>
        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            if (this.kasaId != null && model.KasaId != this.kasaId.Value)
            {
                model.KasaId = this.kasaId.Value;
            }
        }
        #endregion

        #region Render
        /// <summary>
        /// Renders a single RaporComponent. Its only export type, key 1, matches the ciktitipi
        /// value that ClickedPrintButton checks.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<RaporComponent>(0);
            builder.AddComponentParameter(1, "PageName", Id);
            builder.AddComponentParameter(2, "ReportId", reportId);
            builder.AddComponentParameter(3, "ExportTypes", new Dictionary<int, string> { { 1, "PDF" } });
            builder.AddComponentReferenceCapture(4, value => raporComponent = (RaporComponent)value);
            builder.CloseComponent();
        }
        #endregion

        #region ClickEvents

        /// <summary>
        /// Shows and hides the loading indicator around the report request. It continues only on
        /// HTTP 200 with DURUM equal to the NUMARATOR.Basarili message and a non-null ICERIK. Then,
        /// if ciktitipi is 1 and a tab layout exists, it opens RaporAc with the data, the
        /// component's rapor, the model type and tarayicidaac, and closes this page. Any other
        /// outcome ends without opening a page.
        /// </summary>
        protected virtual async Task ClickedPrintButton()
        {
            await LoadingManager.Show();
            // Captured before the request so the report selection current at click time is the one
            // passed on.
            var rapor = raporComponent?.rapor;
            var result = Api.Send<KasaRaporuModel>(EndPoints.KasaRaporuGet, model);
            await LoadingManager.Hide();
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && result.Response.ICERIK is not null)
                {
                    var selectResult = rapor;
                    var type = typeof(KasaRaporuModel);

                    if (raporComponent?.ciktitipi == 1)
                    {
                        var layout = TabPageManager.GetTabLayout();
                        if (layout is not null)
                        {
                            // The single returned model is wrapped in a list, because RaporAc
                            // receives its DataSource as a collection.
                            var dataSource = new List<KasaRaporuModel> { result.Response.ICERIK };
                            await layout.OpenPage<RaporAc>(
                                ("DataSource", dataSource),
                                ("SelectResult", selectResult),
                                ("Type", type),
                                ("OpenInNewTab", raporComponent.tarayicidaac)
                            );
                            // Closes this tab once the viewer page has been opened.
                            await layout.ClosePage(this, true);
                        }
                    }
                    return;
                }
            }
            await LoadingManager.Hide();
        }
        #endregion

        public void Dispose()
        {

        }
    }
}
