/*
 * Builds a two-column page for importing e-commerce customer accounts. The left column lists the
 * known marketplace integrations as logo cards, split into an "Aktif" tab and a "Pasif" tab. The
 * right panel shows the detail component for whichever card was clicked last. The integration
 * table starts with every entry passive; on initialisation, a marketplace list fetched from the
 * API flips matching entries to active before the first full render. The page also implements the
 * tab-layout contract, including a queue of callbacks that a popup selection drains.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Components;
using DevExpress.Blazor;
using DevExpress.Xpo.DB;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.User;
using QUAVINEXModels.UIModels;
using QUAVINEXModels.User;
using QUAVINEXModels.Utilities;

namespace Client.Pages.ETicaret.CariAktarim
{
    public class ETicaretCariAktarim : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region DI

        #region Inject
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Client.Services.ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        #endregion

        #region ITabLayoutPage Implementation
        /// <summary>
        /// Default caption only; OnInitializedAsync overwrites it with the localized string.
        /// </summary>
        public string Title { get; set; } = "E-Ticaret Cari Aktarımı";
        public string Id { get; set; } = "eticaretcariaktarim";
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true for this page, whatever the other layout properties are set to.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<String, Object> PageParameters { get; set; }
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// A plain get/set over _footerFragment with no extra logic, so setting null simply removes
        /// the footer fragment.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; }

        public void Dispose()
        {
        }
        #endregion

        #region Select Box - Popup Complete Methods
        /// <summary>
        /// Drops every queued popup callback without invoking any of them, unlike
        /// OnPopupItemSelected.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            await Task.CompletedTask;
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Runs each queued callback in registration order, awaiting each one before starting the
        /// next, and passes it the selected item boxed as object. The list is then emptied, so a
        /// registered callback fires for at most one selection. If a callback throws, the loop
        /// stops and the clear is skipped, leaving the queue intact.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var task in PageSelectBox_PopupSelectFunctions)
                await task.Invoke(data);

            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// The queue drained by OnPopupItemSelected and emptied by ClearPopupSelectedFunctions.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        #endregion
        #endregion

        #region Page Variables
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Default;
        #endregion
        #region Protected Variables
        /// <summary>
        /// Field initializers run once per component instance, so each page gets its own pair of
        /// values. The tab buttons target these values through data-bs-target, and the tab panes
        /// use them as their element ids.
        /// </summary>
        protected String TabGuid_Active = Client.Utilities.Extensions.GenerateGuid();
        protected String TabGuid_Deactive = Client.Utilities.Extensions.GenerateGuid();
        #endregion
        /// <summary>
        /// Keyed by integration number, which is what activeEntegration holds. Item1 is the display
        /// name, used as the image alt text. Item2 is the code compared with each marketplace's
        /// a_adi. Item3 is the logo path. Item4 is the active flag, where 1 means the entry is
        /// listed under "Aktif" and 0 means it is listed under "Pasif".
        /// </summary>
        public Dictionary<int, Tuple<string, string, string, int>> Entegrations { get; set; } = new Dictionary<int, Tuple<string, string, string, int>>()
        {
            { 1, new Tuple<string, string, string, int>("Pobol", "POBOL", "/assets/images/eticaret/pobol_logo.jpg", 0) }
        };
        /// <summary>
        /// 0 means nothing is selected, and the detail card shows a prompt instead. 1 renders
        /// PobolCari. Any other key leaves the card empty.
        /// </summary>
        public int activeEntegration { get; set; } = 0;

        #region Styles
        /// <summary>
        /// Emitted as raw markup at the end of BuildRenderTree, so these rules are part of the
        /// component's own output. The .inactive class greys out passive logos, and .tab-content
        /// scrolls when the list is taller than the viewport allowance.
        /// </summary>
        private const string PageStyle =
            "<style>\r\n" +
            "    .integration-container {\r\n" +
            "        display: flex;\r\n" +
            "        flex-direction: column;\r\n" +
            "        gap: 15px;\r\n" +
            "    }\r\n\r\n" +
            "    .integration-card {\r\n" +
            "        width: 100%;\r\n" +
            "        height: 80px;\r\n" +
            "        display: flex;\r\n" +
            "        align-items: center;\r\n" +
            "        justify-content: center;\r\n" +
            "        background-color: white;\r\n" +
            "        border-radius: 8px;\r\n" +
            "        padding: 10px;\r\n" +
            "        box-shadow: 0 2px 4px rgba(0,0,0,0.1);\r\n" +
            "        transition: all 0.3s ease;\r\n" +
            "        border: 1px solid #dee2e6;\r\n" +
            "    }\r\n\r\n" +
            "        .integration-card:hover {\r\n" +
            "            transform: translateY(-3px);\r\n" +
            "            box-shadow: 0 5px 15px rgba(0,0,0,0.1);\r\n" +
            "            border-color: #0d6efd;\r\n" +
            "        }\r\n\r\n" +
            "    .integration-img {\r\n" +
            "        max-width: 100%;\r\n" +
            "        max-height: 100%;\r\n" +
            "        object-fit: contain;\r\n" +
            "    }\r\n\r\n" +
            "    .inactive {\r\n" +
            "        filter: grayscale(100%);\r\n" +
            "        opacity: 0.6;\r\n" +
            "    }\r\n\r\n" +
            "    .tab-content {\r\n" +
            "        max-height: calc(100vh - 250px);\r\n" +
            "        overflow-y: auto;\r\n" +
            "        padding: 10px;\r\n" +
            "    }\r\n\r\n" +
            "    .right-panel {\r\n" +
            "        background-color: #f8f9fa;\r\n" +
            "        min-height: calc(100vh - 250px);\r\n" +
            "    }\r\n\r\n" +
            "    .nav-tabs .nav-link {\r\n" +
            "        font-weight: 500;\r\n" +
            "    }\r\n\r\n" +
            "        .nav-tabs .nav-link.active {\r\n" +
            "            font-weight: 600;\r\n" +
            "        }\r\n" +
            "</style>";
        #endregion

        #region Render
        /// <summary>
        /// Hand-written render tree: a container row holding a col-2 integration list and a col-10
        /// detail panel. Every OpenElement is matched by a CloseElement. The order of those pairs
        /// therefore defines the nesting, and moving one would reparent the elements that follow
        /// it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");

            // Integration list
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-2 p-3 bg-light");
            builder.AddMarkupContent(6, "<h4 class=\"mb-4\">Entegrasyonlar</h4>\r\n            \r\n            ");

            builder.OpenElement(7, "ul");
            builder.AddAttribute(8, "class", "nav nav-tabs mb-3");
            builder.AddAttribute(9, "id", "integrationTabs");
            builder.AddAttribute(10, "role", "tablist");

            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "nav-item");
            builder.AddAttribute(13, "role", "presentation");
            builder.OpenElement(14, "button");
            // The "Aktif" button starts with the active class, and its pane starts with "show
            // active", so the active list is the one visible on first render.
            builder.AddAttribute(15, "class", "nav-link active");
            builder.AddAttribute(16, "id", "active-tab");
            builder.AddAttribute(17, "data-bs-toggle", "tab");
            builder.AddAttribute(18, "data-bs-target", "#" + TabGuid_Active);
            builder.AddAttribute(19, "type", "button");
            builder.AddAttribute(20, "role", "tab");
            builder.AddContent(21, "Aktif");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(22, "\r\n                ");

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
            builder.AddMarkupContent(34, "\r\n\r\n            \r\n            ");

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "tab-content");
            builder.AddAttribute(37, "id", "integrationTabsContent");

            // Active integrations
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "tab-pane fade show active");
            builder.AddAttribute(40, "id", TabGuid_Active);
            builder.AddAttribute(41, "role", "tabpanel");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "integration-container");
            // Only entries flagged 1 appear here. The same entry can never also appear under the
            // passive tab, because that loop filters on 0.
            foreach (var item in Entegrations.Where(l => l.Value.Item4 == 1).ToList())
            {
                builder.OpenElement(44, "div");
                builder.AddAttribute(45, "class", "integration-card cursor-pointer");
                builder.OpenElement(46, "img");
                builder.AddAttribute(47, "src", item.Value.Item3);
                builder.AddAttribute(48, "alt", item.Value.Item1);
                builder.AddAttribute(49, "class", "integration-img");
                // The callback's receiver is this component, so ComponentBase re-renders after the
                // handler runs. Each lambda captures its own loop item, so a click selects that
                // card's key.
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
            builder.AddMarkupContent(51, "\r\n\r\n                \r\n                ");

            // Passive integrations
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "tab-pane fade");
            builder.AddAttribute(54, "id", TabGuid_Deactive);
            builder.AddAttribute(55, "role", "tabpanel");
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "integration-container");
            // Entries whose flag is still 0 after initialisation land here. This includes all of
            // them when the API call in OnInitializedAsync does not succeed.
            foreach (var item in Entegrations.Where(l => l.Value.Item4 == 0).ToList())
            {
                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "integration-card cursor-pointer");
                builder.OpenElement(60, "img");
                builder.AddAttribute(61, "src", item.Value.Item3);
                builder.AddAttribute(62, "alt", item.Value.Item1);
                // The extra inactive class applies the greyscale and opacity rules from PageStyle.
                builder.AddAttribute(63, "class", "integration-img inactive");
                // Clicking a passive card still selects it. The right panel then shows the same
                // detail component an active card would.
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
            builder.AddMarkupContent(65, "\r\n        ");

            // Details
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "col-10 right-panel p-4");
            builder.AddMarkupContent(68, "<div class=\"d-flex justify-content-between align-items-center mb-4\"><h3 class=\"mb-0\">Entegrasyon Detayları</h3></div>\r\n            ");
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "card");
            // The detail component is chosen by key alone, not by the entry's active flag.
            if (activeEntegration == 0)
            {
                builder.AddMarkupContent(71, "<div class=\"card-body text-center\"><p class=\"text-muted mb-0\">Sol taraftan bir entegrasyon seçiniz</p></div>");
            }
            else if (activeEntegration == 1)
            {
                builder.OpenComponent<PobolCari>(72);
                // Passes this page as the MainPage parameter, typed as ITabLayoutPage.
                builder.AddComponentParameter(73, "MainPage", (ITabLayoutPage)this);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(74, "\r\n\r\n\r\n");
            builder.AddMarkupContent(75, PageStyle);
        }
        #endregion

        #region Init.
        /// <summary>
        /// Localizes the title, then marks integrations as active when the API reports a
        /// marketplace with the same code. This updates the shared Entegrations table before the
        /// render that follows initialisation.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await Task.Delay(0);
            Title = Localizer["eticaretcariaktarim"];

            // The result is read directly, without an await, for both its HTTP status and its
            // response body.
            var pazarYerleri = Api.Send<List<PazarYeriModel>>(EndPoints.PazarYeriGetList);

            // The checks are nested: HTTP status OK, then a DURUM equal to the success message,
            // then an ICERIK that is actually a List<PazarYeriModel>. If any one of them fails,
            // nothing is changed and every integration stays passive.
            if (pazarYerleri.Status == System.Net.HttpStatusCode.OK)
            {
                if (pazarYerleri.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    if (pazarYerleri.Response?.ICERIK is List<PazarYeriModel> liste)
                    {
                        foreach (var item in liste)
                        {
                            // Matching is an exact string comparison of the marketplace's a_adi
                            // with Item2. Marketplaces that have no entry in the table are
                            // ignored.
                            if (Entegrations.Any(l => l.Value.Item2 == item.a_adi))
                            {
                                // Only the first entry with that code is updated; the table has
                                // one entry per code in practice.
                                var val = Entegrations.First(l => l.Value.Item2 == item.a_adi);

                                // Tuples are immutable, so the entry is replaced with a copy whose
                                // flag is 1. For example, a marketplace named "POBOL" turns entry
                                // 1 into ("Pobol", "POBOL", its logo path, 1), which moves the
                                // Pobol card to the Aktif tab. A repeated name in the list just
                                // writes the same value again.
                                Entegrations[val.Key] = Tuple.Create(val.Value.Item1, val.Value.Item2, val.Value.Item3, 1);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
