/*
 * Renders a two-column page that lists e-commerce integrations on the left, split into active and
 * passive Bootstrap tabs, and shows the selected integration's detail component on the right. The
 * Entegrations dictionary is the shared state. It starts with every entry marked passive,
 * OnInitializedAsync marks entries active when the API's marketplace list contains their code, and
 * BuildRenderTree filters on that flag to place each card. Clicking a card stores its key in
 * activeEntegration, and the right panel switches on that key to choose a child component. The
 * class also serves as a tab layout page, keeping a list of popup-selection callbacks that is
 * emptied after each selection.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Xpo.Exceptions;
using DevExpress.XtraPrinting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Serilog;
using Starterkit._keenthemes.libs;
using System.Net;

namespace Client.Pages.ETicaret.Urunler
{
    /// <summary>
    /// Serves as its own tab page: the ITabLayoutPage members below are what the tab layout reads,
    /// and the page passes itself as MainPage to whichever detail component it shows.
    /// </summary>
    public class ETicaretUrunler : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }

        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }

        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Field initializers run per instance, so each page instance gets its own pane ids; the
        /// tab buttons reach their panes through data-bs-target selectors built from these values.
        /// </summary>
        protected string TabGuid_Active = Extensions.GenerateGuid();
        protected string TabGuid_Deactive = Extensions.GenerateGuid();
        /// <summary>
        /// Key selects the detail component (1 or 2); the tuple holds display name, the code
        /// matched against a_kod from the API, the logo path, and an active flag (0 passive, 1
        /// active) that decides which tab shows the card.
        /// </summary>
        public Dictionary<int, Tuple<string, string, string, int>> Entegrations { get; set; } = new Dictionary<int, Tuple<string, string, string, int>>
       {
           { 1, Tuple.Create("QUAVINEX Pazaryeri","JTSTK", "/assets/images/eticaret/quavinex_pazaryeri_logo.png",0) },
           { 2, Tuple.Create("Pobol","POBOL", "/assets/images/eticaret/pobol_logo.jpg",0) }
       };

        /// <summary>
        /// Left at the int default 0 until a card is clicked, which renders the "select an
        /// integration" placeholder; 1 and 2 render detail components, and any other value leaves
        /// the card empty.
        /// </summary>
        public int activeEntegration { get; set; }

        public string Title { get; set; } = "E-Ticaret Ürünler";
        public string Id { get; set; } = "eticareturunler";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.ListPage;


        /// <summary>
        /// Builds the left column (tab buttons, then one card per integration in each pane), the
        /// right detail panel and an inline style block; the layout is rebuilt from Entegrations
        /// and activeEntegration on every render.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "container-fluid");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "row");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", "col-2 p-3 bg-light");
            __builder.AddMarkupContent(6, "<h4 class=\"mb-4\">Entegrasyonlar</h4>\r\n            \r\n            ");
            __builder.OpenElement(7, "ul");
            __builder.AddAttribute(8, "class", "nav nav-tabs mb-3");
            __builder.AddAttribute(9, "id", "integrationTabs");
            __builder.AddAttribute(10, "role", "tablist");
            __builder.OpenElement(11, "li");
            __builder.AddAttribute(12, "class", "nav-item");
            __builder.AddAttribute(13, "role", "presentation");
            __builder.OpenElement(14, "button");
            __builder.AddAttribute(15, "class", "nav-link active");
            __builder.AddAttribute(16, "id", "active-tab");
            __builder.AddAttribute(17, "data-bs-toggle", "tab");
            __builder.AddAttribute(18, "data-bs-target", "#" + TabGuid_Active);
            __builder.AddAttribute(19, "type", "button");
            __builder.AddAttribute(20, "role", "tab");
            __builder.AddContent(21, "Aktif");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(22, "\r\n                ");
            __builder.OpenElement(23, "li");
            __builder.AddAttribute(24, "class", "nav-item");
            __builder.AddAttribute(25, "role", "presentation");
            __builder.OpenElement(26, "button");
            __builder.AddAttribute(27, "class", "nav-link");
            __builder.AddAttribute(28, "id", "inactive-tab");
            __builder.AddAttribute(29, "data-bs-toggle", "tab");
            __builder.AddAttribute(30, "data-bs-target", "#" + TabGuid_Deactive);
            __builder.AddAttribute(31, "type", "button");
            __builder.AddAttribute(32, "role", "tab");
            __builder.AddContent(33, "Pasif");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(34, "\r\n\r\n            \r\n            ");
            __builder.OpenElement(35, "div");
            __builder.AddAttribute(36, "class", "tab-content");
            __builder.AddAttribute(37, "id", "integrationTabsContent");
            __builder.OpenElement(38, "div");
            __builder.AddAttribute(39, "class", "tab-pane fade show active");
            __builder.AddAttribute(40, "id", TabGuid_Active);
            __builder.AddAttribute(41, "role", "tabpanel");
            __builder.OpenElement(42, "div");
            __builder.AddAttribute(43, "class", "integration-container");

            #region |  Active ETicaret  |
            // Only entries already flagged 1 by OnInitializedAsync appear here. Each loop pass
            // reuses sequence numbers 44 to 50, so the renderer matches cards by position.
            var ActiveON = Entegrations.Where(l => l.Value.Item4 == 1).ToList();
            foreach (var item in ActiveON)
            {
                __builder.OpenElement(44, "div");
                __builder.AddAttribute(45, "class", "integration-card cursor-pointer");
                __builder.OpenElement(46, "img");
                __builder.AddAttribute(47, "src"
                    , item.Value.Item3);
                __builder.AddAttribute(48, "alt"
                    , item.Value.Item1);
                __builder.AddAttribute(49, "class", "integration-img");
                // The lambda captures this pass's item, so each card stores its own key. The
                // explicit StateHasChanged redraws the right panel with the chosen component.
                __builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    activeEntegration = item.Key;
                    StateHasChanged();
                }));
                __builder.CloseElement();
                __builder.CloseElement();
            }
            #endregion
            
            
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(51, "\r\n\r\n                \r\n                ");
            __builder.OpenElement(52, "div");
            __builder.AddAttribute(53, "class", "tab-pane fade");
            __builder.AddAttribute(54, "id", TabGuid_Deactive);
            __builder.AddAttribute(55, "role", "tabpanel");
            __builder.OpenElement(56, "div");
            __builder.AddAttribute(57, "class", "integration-container");

            #region |  Deactive ETicaret  |
            // Holds every entry still flagged 0, which includes all entries if the API call failed
            // or matched nothing.
            var DeactivaON = Entegrations.Where(l => l.Value.Item4 == 0).ToList();
            foreach (var item in DeactivaON)
            {
                __builder.OpenElement(58, "div");
                __builder.AddAttribute(59, "class", "integration-card cursor-pointer");
                __builder.OpenElement(60, "img");
                __builder.AddAttribute(61, "src"
                    , item.Value.Item3 );
                __builder.AddAttribute(62, "alt"
                    , item.Value.Item1);
                __builder.AddAttribute(63, "class", "integration-img inactive");
                // Sets the key without calling StateHasChanged. Because the callback is created
                // with this component as receiver, Blazor still re-renders the component after the
                // handler runs.
                __builder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    activeEntegration = item.Key;
                }));
                __builder.CloseElement();
                __builder.CloseElement();
            }
            #endregion
            
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(65, "\r\n        ");
            __builder.OpenElement(66, "div");
            __builder.AddAttribute(67, "class", "col-10 right-panel p-4");
            __builder.AddMarkupContent(68, "<div class=\"d-flex justify-content-between align-items-center mb-4\"><h3 class=\"mb-0\">Entegrasyon Detayları</h3></div>\r\n            ");
            __builder.OpenElement(69, "div");
            __builder.AddAttribute(70, "class", "card");
            // Picks the detail view from the stored key; keys 1 and 2 each get their own component
            // with this page as MainPage.
            if (activeEntegration == 0)
            {
                __builder.AddMarkupContent(71, "<div class=\"card-body text-center\"><p class=\"text-muted mb-0\">Sol taraftan bir entegrasyon seçiniz</p></div>");
            }
            else if (activeEntegration == 1)
            {
                __builder.OpenComponent<BYMPazaryeri>(72);
                __builder.AddComponentParameter(73, "MainPage", (ITabLayoutPage)this);
                __builder.CloseComponent();
            }
            else if (activeEntegration == 2)
            {
                __builder.OpenComponent<Pobol>(74);
                __builder.AddComponentParameter(75, "MainPage", (ITabLayoutPage)this);
                __builder.CloseComponent();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(76, "\r\n\r\n\r\n");
            // The inactive class greys out passive logos, and the tab-content and right-panel
            // rules tie their heights to the viewport minus 250px.
            __builder.AddMarkupContent(77, @"<style>
    .integration-container {
        display: flex;
        flex-direction: column;
        gap: 15px;
    }

    .integration-card {
        width: 100%;
        height: 80px;
        display: flex;
        align-items: center;
        justify-content: center;
        background-color: white;
        border-radius: 8px;
        padding: 10px;
        box-shadow: 0 2px 4px rgba(0,0,0,0.1);
        transition: all 0.3s ease;
        border: 1px solid #dee2e6;
    }

        .integration-card:hover {
            transform: translateY(-3px);
            box-shadow: 0 5px 15px rgba(0,0,0,0.1);
            border-color: #0d6efd;
        }

    .integration-img {
        max-width: 100%;
        max-height: 100%;
        object-fit: contain;
    }

    .inactive {
        filter: grayscale(100%);
        opacity: 0.6;
    }

    .tab-content {
        max-height: calc(100vh - 250px);
        overflow-y: auto;
        padding: 10px;
    }

    .right-panel {
        background-color: #f8f9fa;
        min-height: calc(100vh - 250px);
    }

    .nav-tabs .nav-link {
        font-weight: 500;
    }

        .nav-tabs .nav-link.active {
            font-weight: 600;
        }
</style>");
        }
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true; the property has no setter.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }

        public void Dispose()
        {

        }
        /// <summary>
        /// Drops any queued callbacks without running them; the method has no await, so it
        /// completes synchronously.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Awaits each queued callback in insertion order with the selected data, then empties the
        /// list so the next selection starts with no callbacks. If a callback throws, the remaining
        /// ones are skipped and the list is not cleared.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var item in PageSelectBox_PopupSelectFunctions)
            {
                await item(data);
            }

            PageSelectBox_PopupSelectFunctions.Clear();
        }


        protected override async Task OnInitializedAsync()
        {
            await Task.Delay(0);

            // Replaces the default title with the localized value for the page id;
            // IStringLocalizer returns the key itself when no resource is found.
            Title = Localizer["eticareturunler"];

            // Requests the marketplace list with no body; the returned object carries an HTTP
            // status plus a wrapped payload.
            var _response = Api.Send<List<PazarYeriModel>>(EndPoints.PazarYeriGetList, null);
            if (_response.Status == HttpStatusCode.OK)
            {
                // Both the HTTP status and the payload's DURUM text must indicate success; a null
                // Response makes the comparison false, so every card stays passive.
                if (_response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    // A missing ICERIK is treated as an empty list, leaving all flags at 0.
                    var list = _response.Response.ICERIK ?? new List<PazarYeriModel>();
                    foreach (var item in list)
                    {
                        // Codes not present in Entegrations are ignored. For example, an item with
                        // a_kod "POBOL" matches key 2, and that entry is rewritten with flag 1 so
                        // its card moves to the active tab.
                        if (Entegrations.Any(l => l.Value.Item2 == item.a_kod))
                        {
                            var key = Entegrations.First(l => l.Value.Item2 == item.a_kod);
                            // Tuples are immutable, so the entry is replaced with a new tuple
                            // copying the first three values. Repeated codes just write 1 again,
                            // and nothing here resets a flag to 0.
                            Entegrations[key.Key] = Tuple.Create(key.Value.Item1, key.Value.Item2, key.Value.Item3, 1);
                        }
                    }

                }
            }
        }

    }
}
