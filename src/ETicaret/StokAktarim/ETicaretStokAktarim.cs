/*
 * Renders a two-column stock-transfer page: the left side lists marketplace integrations, and the
 * right side shows the component of the one the user picks. On initialization it fetches the
 * marketplace list from the server and marks the matching entries of Entegrations as active. The
 * render tree then sorts the cards into an Aktif tab and a Pasif tab by that flag. Clicking a card
 * stores its key in activeEntegration, which chooses the child component, and the page passes
 * itself to that child as MainPage. Child pages can queue callbacks that OnPopupItemSelected runs
 * once and then discards.
 */
using Client.Components.Interface;
using Client.Components.Models;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net.Http;
using Microsoft.AspNetCore.Mvc;
using Client.Components.Utilities;
using System.Linq;
using System.Net;
using QUAVINEXModels.Utilities;

namespace Client.Pages.ETicaret.StokAktarim
{
    public class ETicaretStokAktarim : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Key of the card the user last clicked. The starting value 0 shows the "select an
        /// integration" prompt instead of any child component.
        /// </summary>
        public int activeEntegration { get; set; } = 0;

        /// <summary>
        /// The key is the id stored in activeEntegration and tested in BuildRenderTree (1 opens
        /// QUAVINEXPazaryeri, 2 opens PobolAktar), so a new entry also needs a branch there. Item2
        /// must equal the server's a_kod for the card to turn active. Item4 is 0 for inactive and 1
        /// for active.
        /// </summary>
        public Dictionary<int, Tuple<string, string, string, int>> Entegrations { get; set; } = new Dictionary<int, Tuple<string, string, string, int>>()
        {
            // Tuple: Name, Code, Image Url, İsactive
            {1, new Tuple<string,string,string,int>("QUAVINEX Pazaryeri", "JTSTK", "/assets/images/eticaret/quavinex_pazaryeri_logo.png", 0)},
            {2, new Tuple<string,string,string,int>("Pobol", "POBOL", "/assets/images/eticaret/pobol_logo.jpg", 0)}
        };

        /// <summary>
        /// Ids of the two tab panes, set once per instance. BuildRenderTree uses each one both as a
        /// pane id and, prefixed with "#", as the matching button's data-bs-target, so the two must
        /// stay in step.
        /// </summary>
        protected string TabGuid_Active = Extensions.GenerateGuid();
        protected string TabGuid_Deactive = Extensions.GenerateGuid();

        #region QUAVINEX Pazaryeri Page Variables

        /// <summary>
        /// Callbacks waiting for a popup selection. OnPopupItemSelected runs them in list order and
        /// then empties the list, so each registration fires at most once.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        #endregion QUAVINEX Pazaryeri Page Variables

        #region Injected Services

        [Inject] private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager? permissionManager { get; set; } = default!;
        [Inject] private ModernSelectBoxGridDataSources? modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider? authProvider { get; set; }
        [Inject] private HttpClient? HttpClient { get; set; }
        [Inject] private TabLayoutManager? TabPageManager { get; set; } = default!;
        [Inject] private EnumService EnumService { get; set; } = default!;
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime? JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService? AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager? Navigation { get; set; } = default!;
        [Inject] private ShortcutManager? ShortcutManager { get; set; } = default!;
        [Inject] private ApiService? Api { get; set; }
        [Inject] private LoadingManager? LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;

        #endregion Injected Services

        #region Page Tab Properties

        /// <summary>
        /// Default caption. OnInitializedAsync replaces it with the localized string for the key
        /// that matches Id.
        /// </summary>
        public string Title { get; set; } = "E-Ticaret Stok Aktarımı";
        public string Id { get; set; } = "eticaretstokaktarim";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Back;
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        #endregion Page Tab Properties

        #region TabPage Interface Properties

        public ITabLayoutPage? Parent { get; set; } = null;

        public Guid GUID { get; set; }

        /// <summary>
        /// Always true; nothing in this class changes it.
        /// </summary>
        public bool SinglePage { get { return true; } }

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public Dictionary<string, object>? PageParameters { get; set; }

        /// <summary>
        /// Plain pass-through to _footerFragment. Nothing in this class assigns it, so it stays
        /// null unless the tab layout sets it.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        public bool FromPopup { get; set; }

        #endregion TabPage Interface Properties

        #region Interface Methods

        /// <summary>
        /// Empty: the class subscribes to nothing and holds nothing that needs releasing.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion Interface Methods

        #region QUAVINEX Pazaryeri Page Methods

        /// <summary>
        /// Drops pending callbacks without running them. The method has no await, so the returned
        /// task is already complete.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Each callback is awaited before the next one starts. The data reaches the callbacks as
        /// object, so they must cast it themselves. A callback must not add to or clear
        /// PageSelectBox_PopupSelectFunctions while it runs, because the foreach would then throw.
        /// If any callback throws, the Clear below is skipped and the list keeps all its entries.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var PopupSelect in PageSelectBox_PopupSelectFunctions)
            {
                await PopupSelect.Invoke(data);
            }

            // Clearing immediately after calling them, because we don't want redundancy.
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        #endregion QUAVINEX Pazaryeri Page Methods

        protected override async Task OnInitializedAsync()
        {
            // Awaiting an already finished task continues at once, and Api.Send below returns its
            // result directly. The method therefore completes synchronously, and the first render
            // already sees the active flags.
            await Task.Delay(0);

            Title = Localizer["eticaretstokaktarim"];

            // Any status other than OK, or a DURUM other than the Tamam message, leaves every
            // integration inactive.
            var beyazResponse = Api!.Send<List<QUAVINEXModels.Models.Api.PazarYeriModel>>(EndPoints.PazarYeriGetList, null);
            if(beyazResponse.Status == HttpStatusCode.OK)
            {
                if(beyazResponse.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Tamam))
                {
                    // A null ICERIK is treated as an empty list, so no card changes.
                    foreach (var user in beyazResponse.Response.ICERIK ?? new List<QUAVINEXModels.Models.Api.PazarYeriModel>())
                    {
                        // Server codes with no matching entry are ignored. If two entries shared a
                        // code, First would update only the first one found.
                        if (Entegrations.Any(l => l.Value.Item2 == user.a_kod))
                        {
                            var pozisyon = Entegrations.First(l => l.Value.Item2 == user.a_kod);
                            // Tuples are immutable, so the entry is replaced with a copy whose
                            // Item4 is 1. Example: an item with a_kod "POBOL" matches key 2, and
                            // the Pobol card moves to the Aktif tab.
                            Entegrations[pozisyon.Key] = new Tuple<string, string, string, int>(pozisyon.Value.Item1, pozisyon.Value.Item2, pozisyon.Value.Item3, 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sequence numbers are fixed per call site rather than counted at run time, which is what
        /// Blazor's diff compares. The cards inside each loop reuse the same numbers on every
        /// iteration.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");

            // Left panel: integration list split into active / inactive tabs
            builder.OpenElement(4, "div");
            // This col-2 and the col-10 below together fill the twelve columns of the Bootstrap
            // row.
            builder.AddAttribute(5, "class", "col-2 p-3 bg-light");
            builder.AddMarkupContent(6, "<h4 class=\"mb-4\">Entegrasyonlar</h4>");

            builder.OpenElement(7, "ul");
            builder.AddAttribute(8, "class", "nav nav-tabs mb-3");
            builder.AddAttribute(9, "id", "integrationTabs");
            builder.AddAttribute(10, "role", "tablist");

            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "nav-item");
            builder.AddAttribute(13, "role", "presentation");
            builder.OpenElement(14, "button");
            // The Aktif button and its pane both start with the active class, so that tab is shown
            // first. Switching tabs is left to Bootstrap through data-bs-toggle.
            builder.AddAttribute(15, "class", "nav-link active");
            builder.AddAttribute(16, "id", "active-tab");
            builder.AddAttribute(17, "data-bs-toggle", "tab");
            builder.AddAttribute(18, "data-bs-target", "#" + TabGuid_Active);
            builder.AddAttribute(19, "type", "button");
            builder.AddAttribute(20, "role", "tab");
            builder.AddContent(21, "Aktif");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(23, "li");
            builder.AddAttribute(24, "class", "nav-item");
            builder.AddAttribute(25, "role", "presentation");
            builder.OpenElement(26, "button");
            builder.AddAttribute(27, "class", "nav-link");
            builder.AddAttribute(28, "id", "inactive-tab");
            builder.AddAttribute(29, "data-bs-toggle", "tab");
            builder.AddAttribute(30, "data-bs-target", "#" + TabGuid_Deactive);
            builder.AddAttribute(31, "type", "button");
            builder.AddAttribute(32, "role", "tab");
            builder.AddContent(33, "Pasif");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "tab-content");
            builder.AddAttribute(37, "id", "integrationTabsContent");

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "tab-pane fade show active");
            builder.AddAttribute(40, "id", TabGuid_Active);
            builder.AddAttribute(41, "role", "tabpanel");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "integration-container");
            // ToList takes a snapshot of the filtered entries. Each iteration's item is its own
            // variable, so every click handler captures the key of its own card.
            foreach (var item in Entegrations.Where(l => l.Value.Item4 == 1).ToList())
            {
                builder.OpenElement(44, "div");
                builder.AddAttribute(45, "class", "integration-card cursor-pointer");
                builder.OpenElement(46, "img");
                builder.AddAttribute(47, "src", item.Value.Item3);
                builder.AddAttribute(48, "alt", item.Value.Item1);
                builder.AddAttribute(49, "class", "integration-img");
                // Clicking an active card selects it and asks for a re-render, so the right panel
                // switches to that integration's component.
                builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    activeEntegration = item.Key;
                    StateHasChanged();
                }));
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "tab-pane fade");
            builder.AddAttribute(54, "id", TabGuid_Deactive);
            builder.AddAttribute(55, "role", "tabpanel");
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "integration-container");
            foreach (var item in Entegrations.Where(l => l.Value.Item4 == 0).ToList())
            {
                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "integration-card cursor-pointer");
                builder.OpenElement(60, "img");
                builder.AddAttribute(61, "src", item.Value.Item3);
                builder.AddAttribute(62, "alt", item.Value.Item1);
                // The extra inactive class greys the logo and lowers its opacity through
                // PageStyle.
                builder.AddAttribute(63, "class", "integration-img inactive");
                // This handler has no explicit StateHasChanged. Because the callback's receiver is
                // this component, Blazor still re-renders it after the handler runs, so the
                // inactive integration's component opens on the right too.
                builder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    activeEntegration = item.Key;
                }));
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // Right panel: details of the selected integration
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "col-10 right-panel p-4");
            builder.AddMarkupContent(68, "<div class=\"d-flex justify-content-between align-items-center mb-4\"><h3 class=\"mb-0\">Entegrasyon Detayları</h3></div>");
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "card");
            // Keys 1 and 2 each open their own component; any other nonzero key leaves the card
            // empty.
            if (activeEntegration == 0)
            {
                builder.AddMarkupContent(71, "<div class=\"card-body text-center\"><p class=\"text-muted mb-0\">Sol taraftan bir entegrasyon seçiniz</p></div>");
            }
            else if (activeEntegration == 1)
            {
                builder.OpenComponent<QUAVINEXPazaryeri>(72);
                // The page passes itself, typed as ITabLayoutPage, so the child gets a reference
                // to this tab page.
                builder.AddComponentParameter(73, "MainPage", (ITabLayoutPage)this);
                builder.CloseComponent();
            }
            else if (activeEntegration == 2)
            {
                builder.OpenComponent<PobolAktar>(74);
                builder.AddComponentParameter(75, "MainPage", (ITabLayoutPage)this);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // The style block is emitted as markup together with the component, after both panels.
            builder.AddMarkupContent(77, PageStyle);
        }

        /// <summary>
        /// The tab-content and right-panel heights both subtract 250px from the viewport height.
        /// The left list scrolls past that limit, while the right panel is at least that tall.
        /// </summary>
        private const string PageStyle = @"<style>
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
</style>";
    }
}
