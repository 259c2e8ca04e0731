/*
 * Renders a searchable, filterable and paged card list for small screens, built by hand with
 * RenderTreeBuilder inside a FilterComponent whose drawer holds the filter controls. The option
 * lists for those controls come from the FilterCache parameter, looked up by name and deserialized
 * again on every access. Typing in the search box, applying filters, changing the page or changing
 * the page size all reset the paging and call LoadMobileData. That method posts the search text,
 * the panel's active filters and one fixed filter to the server, then stores the returned rows and
 * total. A version counter lets only the most recent load write its results, and the visible page
 * is cut from the stored list on the client, newest date first. Card actions are not carried out
 * here; they are passed out through OnItemClick with an action name.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using QUAVINEXModels.Models.Api;
using Newtonsoft.Json;

namespace Client.Pages.SatisDagitim.Teklifler.VerilenTekliflerMobil
{
    /// <summary>
    /// The whole UI is built in BuildRenderTree. Each frame carries a literal sequence number, and
    /// each number must stay unique and unchanged for its source position so Blazor's diff can
    /// match frames between renders.
    /// </summary>
    public class VerilenTekliflerMobil : ComponentBase
    {
        /// <summary>
        /// Shape of the pager endpoint's JSON reply. data holds the rows as untyped objects, which
        /// LoadMobileData converts one by one. totalCount drives totalPages and the footer's
        /// counts.
        /// </summary>
        private class DevExtremeLoadResult
        {
            public object[] data { get; set; }
            public int totalCount { get; set; }
        }

        [Parameter] public DevExpress.Blazor.GridDetailRowTemplateContext context { get; set; }
        /// <summary>
        /// Receives an action name ("open", "copy", "print" or "delete") and the card's row when a
        /// button on an expanded card is pressed. When no handler is bound, those buttons do
        /// nothing.
        /// </summary>
        [Parameter] public EventCallback<(string action, VerilenTekliflerListResultModel item)> OnItemClick { get; set; }
        [Parameter] public EventCallback<VerilenTekliflerListResultModel> OnSelect { get; set; }
        [Parameter] public bool IsFirstRow { get; set; }
        [Parameter] public int TotalRows { get; set; }
        [Parameter] public string SearchText { get; set; } = "";
        [Parameter] public EventCallback<string> SearchTextChanged { get; set; }
        [Parameter] public int FilteredCount { get; set; }
        /// <summary>
        /// Each entry's adi chooses which filter control it feeds, and its degerleri holds that
        /// control's options. If an entry is absent, that control gets an empty option list.
        /// </summary>
        [Parameter] public List<FiltreDegerListesi> FilterCache { get; set; } = new();
        [Parameter] public bool FromPopup { get; set; } = false;

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is still null during the first
        /// render. Every use checks for null: until it is set, no badge is shown and LoadMobileData
        /// sends no panel filters.
        /// </summary>
        Client.Components.FilterComponent.FilterComponent filterComponent { get; set; }
        /// <summary>
        /// Starts as true, so the loading overlay rather than the empty-state message shows until
        /// the first LoadMobileData call finishes.
        /// </summary>
        bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Holds every row from the last load. PagedFaturaList cuts the visible page from this
        /// list.
        /// </summary>
        List<VerilenTekliflerListResultModel> mobileAlinanTekliflerList = new();
        string mobileSearchText = "";
        /// <summary>
        /// One-based. Search, filter and page-size changes reset it to 1, and it is clamped to
        /// totalPages after each load and inside ChangePage.
        /// </summary>
        int currentPage = 1;
        /// <summary>
        /// The page-size select marks an option as selected only when this equals 20, 50 or 100.
        /// </summary>
        int pageSize = 20;
        /// <summary>
        /// Cards whose detail panel is open, looked up with the model's own equality. The set is
        /// cleared on every load, filter apply and page change, so open panels never carry over to
        /// a new result set.
        /// </summary>
        HashSet<VerilenTekliflerListResultModel> expandedItems = new();

        [Inject] IJSRuntime JSRuntime { get; set; }
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private Client.Services.EnumService EnumService { get; set; }
        [Inject] private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] Client.Services.ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Api and authProvider together supply the authenticated HttpClient that LoadMobileData
        /// posts with.
        /// </summary>
        [Inject] private Client.Services.ApiService Api { get; set; }
        [Inject] Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// gridId and pageId are passed to FilterComponent as its GridId and PageId parameters.
        /// </summary>
        public string gridId { get; set; } = "grid-verilenteklifler-ara-mobil";
        public string pageId { get; set; } = "verilenteklifler_mobil";

        // ==================== LAYOUT ====================

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The FilterComponent wraps everything. Both the filter controls and the list are
            // handed to it as render fragments, so it decides where and when each one is drawn.
            builder.OpenComponent<Client.Components.FilterComponent.FilterComponent>(0);
            // Applying filters in the drawer calls OnFilterApply, which goes back to page 1,
            // collapses all cards and reloads.
            builder.AddComponentParameter(1, "OnFilterApply", EventCallback.Factory.Create(this, OnFilterApply));
            builder.AddComponentParameter(2, "GridId", gridId);
            builder.AddComponentParameter(3, "PageId", pageId);
            builder.AddAttribute(4, "FiltersFragment", (RenderFragment)BuildFilters);
            builder.AddAttribute(70, "TargetContent", (RenderFragment)BuildTargetContent);
            // Parameters must be added before this frame, because the builder accepts attributes
            // only directly after the component frame or after other attributes.
            builder.AddComponentReferenceCapture(332, value => filterComponent = (Client.Components.FilterComponent.FilterComponent)value);
            builder.CloseComponent();
        }

        private void BuildFilters(RenderTreeBuilder builder)
        {
            // Date-range filter. Its value reaches the server only through GetActiveFilters in
            // LoadMobileData.
            builder.OpenComponent<Client.Components.FilterComponent.DateFilterComponent>(5);
            builder.AddComponentParameter(6, "Caption", Localizer["tarih"].Value);
            builder.AddComponentParameter(7, "Name", "tarih");
            builder.CloseComponent();

            // Both Items and DefaultValues list 1 and 0, so approved and unapproved both start
            // selected. The Key (1 or 0) is the filter value and the Value is the caption shown.
            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(9);
            builder.AddComponentParameter(10, "Items", new Dictionary<int, string>
            {
                { 1, Localizer["onayli"].Value },
                { 0, Localizer["onaysiz"].Value }
            }.ToList());
            builder.AddComponentParameter(11, "DefaultValues", new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(1, Localizer["onayli"].Value),
                new KeyValuePair<int, string>(0, Localizer["onaysiz"].Value)
            });
            builder.AddComponentParameter(12, "TextFieldName", "Value");
            builder.AddComponentParameter(13, "ValueFieldName", "Key");
            builder.AddComponentParameter(14, "Caption", Localizer["onaydurumu"].Value);
            builder.AddComponentParameter(15, "Name", "onay");
            builder.CloseComponent();

            // The option lists for this and the following controls are read from FilterCache
            // through the properties further down. TextFieldName and ValueFieldName name the model
            // properties used for the caption and for the value.
            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<SubeModel>>(17);
            builder.AddComponentParameter(18, "Items", subeItems);
            builder.AddComponentParameter(19, "Caption", Localizer["sube"].Value);
            builder.AddComponentParameter(20, "Name", "sube");
            builder.AddComponentParameter(21, "TextFieldName", "adi");
            builder.AddComponentParameter(22, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<AmbarModel>>(24);
            builder.AddComponentParameter(25, "Items", depoItems);
            builder.AddComponentParameter(26, "Caption", Localizer["depo"].Value);
            builder.AddComponentParameter(27, "Name", "ambar");
            builder.AddComponentParameter(28, "TextFieldName", "adi");
            builder.AddComponentParameter(29, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<PersonelModel>>(31);
            builder.AddComponentParameter(32, "Items", personelItems);
            builder.AddComponentParameter(33, "Caption", Localizer["personel"].Value);
            builder.AddComponentParameter(34, "Name", "personel_id");
            builder.AddComponentParameter(35, "TextFieldName", "a_adi");
            builder.AddComponentParameter(36, "ValueFieldName", "a_id");
            builder.CloseComponent();

            // The options are plain strings, so no text or value field names are given.
            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<string>>(38);
            builder.AddComponentParameter(39, "Items", carihgItems);
            builder.AddComponentParameter(40, "Caption", Localizer["carihesapgrubu"].Value);
            builder.AddComponentParameter(41, "Name", "carihg");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<GruplarModel>>(43);
            builder.AddComponentParameter(44, "Items", ozelkod1Items);
            builder.AddComponentParameter(45, "Caption", Localizer["ozelkod1"].Value);
            builder.AddComponentParameter(46, "Name", "ozelkod1");
            builder.AddComponentParameter(47, "TextFieldName", "adi");
            builder.AddComponentParameter(48, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<GruplarModel>>(50);
            builder.AddComponentParameter(51, "Items", ozelkod2Items);
            builder.AddComponentParameter(52, "Caption", Localizer["ozelkod2"].Value);
            builder.AddComponentParameter(53, "Name", "ozelkod2");
            builder.AddComponentParameter(54, "TextFieldName", "adi");
            builder.AddComponentParameter(55, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<GruplarModel>>(57);
            builder.AddComponentParameter(58, "Items", ozelkod3Items);
            builder.AddComponentParameter(59, "Caption", Localizer["ozelkod3"].Value);
            builder.AddComponentParameter(60, "Name", "ozelkod3");
            builder.AddComponentParameter(61, "TextFieldName", "adi");
            builder.AddComponentParameter(62, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<GruplarModel>>(64);
            builder.AddComponentParameter(65, "Items", ozelkod4Items);
            builder.AddComponentParameter(66, "Caption", Localizer["ozelkod4"].Value);
            builder.AddComponentParameter(67, "Name", "ozelkod4");
            builder.AddComponentParameter(68, "TextFieldName", "adi");
            builder.AddComponentParameter(69, "ValueFieldName", "id");
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws a sticky header with the search box and filter button, then one of three states.
        /// While LoadingPanelVisible is true it shows the loading overlay; when rows exist it shows
        /// the card list with pagination; otherwise it shows the empty-state message.
        /// </summary>
        private void BuildTargetContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "chim-container");

            // Arama ve filtre başlığı
            builder.OpenElement(74, "div");
            builder.AddAttribute(75, "class", "chim-header-sticky");
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "chim-controls-card");

            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "chim-search-inline");
            builder.AddMarkupContent(83, "<i class=\"las la-search chim-search-icon\"></i>");
            builder.OpenElement(84, "input");
            builder.AddAttribute(85, "type", "text");
            builder.AddAttribute(86, "class", "chim-search-input");
            builder.AddAttribute(87, "placeholder", Localizer["belgenovecariara"].Value + "...");
            // The value is bound one way only; OnSearchInput copies each keystroke back into
            // mobileSearchText.
            builder.AddAttribute(88, "value", mobileSearchText);
            // Fires on every keystroke, so one load starts per character typed. loadVersion in
            // LoadMobileData keeps an earlier, slower reply from overwriting a later one.
            builder.AddAttribute(89, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
            builder.CloseElement();
            // The clear button exists only while there is search text.
            if (!string.IsNullOrEmpty(mobileSearchText))
            {
                builder.OpenElement(91, "button");
                builder.AddAttribute(92, "class", "chim-search-clear");
                builder.AddAttribute(93, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearMobileSearch));
                // Keeps the click from reaching click handlers on ancestor elements.
                builder.AddEventStopPropagationAttribute(94, "onclick", true);
                builder.AddMarkupContent(96, "<i class=\"las la-times\"></i>");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(98, "button");
            // ?? binds more tightly than ?:, so this reads (DrawerOpen ?? false) ? "active" : "".
            // The button therefore stays inactive while filterComponent is null.
            builder.AddAttribute(99, "class", "chim-filter-btn " + (filterComponent?.DrawerOpen ?? false ? "active" : ""));
            builder.AddAttribute(100, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                // Flips the drawer directly on the captured FilterComponent. The callback targets
                // this component, so this component re-renders and the button's active class
                // follows the new state.
                if (filterComponent != null)
                {
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
                }
            }));
            builder.AddEventStopPropagationAttribute(101, "onclick", true);
            builder.AddMarkupContent(103, "<i class=\"las la-filter\"></i>");
            // The badge appears only when the panel reports at least one active filter. The search
            // text is not counted.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(104, "span");
                builder.AddAttribute(105, "class", "chim-filter-badge");
                builder.AddContent(107, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // Checked first, so during a reload the current cards are hidden behind the overlay
            // until the load finishes.
            if (LoadingPanelVisible)
            {
                builder.OpenElement(108, "div");
                builder.AddAttribute(109, "class", "chim-loading-overlay");
                builder.AddMarkupContent(111, "<div class=\"chim-spinner\"><div class=\"chim-spinner-ring\"></div>\r\n                        <div class=\"chim-spinner-ring\"></div>\r\n                        <div class=\"chim-spinner-ring\"></div></div>");
                builder.OpenElement(112, "p");
                builder.AddAttribute(113, "class", "chim-loading-text");
                builder.AddContent(115, Localizer["verileryukleniyor"].Value + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (mobileAlinanTekliflerList != null && mobileAlinanTekliflerList.Any())
            {
                builder.OpenElement(116, "div");
                builder.AddAttribute(117, "class", "chim-list-container");
                builder.AddAttribute(118, "id", "chimFaturaContainer");

                // Only the current page is drawn. PagedFaturaList sorts and slices the full stored
                // list each time it is read.
                foreach (var data in PagedFaturaList)
                {
                    builder.OpenElement(120, "div");
                    builder.AddAttribute(121, "class", "chim-card " + (IsExpanded(data) ? "expanded" : ""));
                    // A tap anywhere on the card toggles its detail panel. The content and action
                    // areas below stop propagation, so taps inside them do not collapse the card.
                    builder.AddAttribute(122, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(data)));

                    builder.OpenElement(124, "div");
                    builder.AddAttribute(125, "class", "chim-card-header");

                    builder.OpenElement(127, "div");
                    builder.AddAttribute(128, "class", "chim-card-title-row");
                    builder.OpenElement(130, "div");
                    builder.AddAttribute(131, "class", "chim-card-title-block");
                    builder.OpenElement(133, "h3");
                    builder.AddAttribute(134, "class", "chim-card-title");
                    builder.AddContent(136, data.cari_adi);
                    builder.CloseElement();
                    builder.OpenElement(138, "span");
                    builder.AddAttribute(139, "class", "chim-card-subtitle");
                    // A missing date shows "-". The '/' in the format is the culture's date
                    // separator, so some cultures print another character there.
                    builder.AddContent(141, data.tarih?.ToString("dd/MM/yyyy") ?? "-");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.OpenElement(143, "div");
                    builder.AddAttribute(144, "class", "chim-card-badge-col");
                    builder.OpenElement(146, "span");
                    builder.AddAttribute(147, "class", "chim-tip-badge");
                    builder.AddContent(149, data.kod);
                    builder.CloseElement();
                    builder.AddMarkupContent(150, "<i class=\"las la-chevron-down chim-expand-icon\"></i>");
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(152, "div");
                    builder.AddAttribute(153, "class", "chim-quick-stats");
                    builder.OpenElement(155, "div");
                    builder.AddAttribute(156, "class", "chim-stat chim-stat-primary");
                    builder.OpenElement(158, "span");
                    builder.AddAttribute(159, "class", "chim-stat-label");
                    builder.AddContent(161, Localizer["tutar"].Value);
                    builder.CloseElement();
                    builder.OpenElement(163, "span");
                    builder.AddAttribute(164, "class", "chim-stat-value");
                    // N2 gives two decimals with group separators in the current culture; for
                    // example, 1234.5 shows as 1,234.50 under en-US. A null amount shows "-".
                    builder.AddContent(166, data.tutar_toplam?.ToString("N2") ?? "-");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.OpenElement(168, "div");
                    builder.AddAttribute(169, "class", "chim-stat chim-stat-secondary");
                    builder.OpenElement(171, "span");
                    builder.AddAttribute(172, "class", "chim-stat-label");
                    builder.AddContent(174, Localizer["onay"].Value);
                    builder.CloseElement();
                    builder.OpenElement(176, "span");
                    // An approved row gets the success colour and the approved caption; any other
                    // row gets the warning colour and the pending caption.
                    builder.AddAttribute(177, "class", "chim-stat-value chim-stat-truncate " + (data.onay ? "text-success" : "text-warning"));
                    builder.AddContent(179, data.onay ? Localizer["onaylandi"].Value : Localizer["onaybekleniyor"].Value);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();

                    // Only expanded cards build the detail grid and the action buttons.
                    if (IsExpanded(data))
                    {
                        builder.OpenElement(180, "div");
                        builder.AddAttribute(181, "class", "chim-card-content");
                        builder.AddEventStopPropagationAttribute(182, "onclick", true);
                        builder.OpenElement(184, "div");
                        builder.AddAttribute(185, "class", "chim-detail-grid");

                        // GridColumns is rebuilt each time it is read, here once per expanded
                        // card.
                        foreach (var column in GridColumns)
                        {
                            // Columns whose value is null or empty are skipped, so a card lists
                            // only the fields that have data.
                            var value = GetPropertyValue(data, column.Field);
                            if (!string.IsNullOrEmpty(value))
                            {
                                builder.OpenElement(187, "div");
                                builder.AddAttribute(188, "class", "chim-detail-item");
                                builder.AddMarkupContent(190, "<i class=\"las la-tag\"></i>");
                                builder.OpenElement(191, "div");
                                builder.AddAttribute(192, "class", "chim-detail-info");
                                builder.OpenElement(194, "span");
                                builder.AddAttribute(195, "class", "chim-detail-label");
                                builder.AddContent(197, column.Caption);
                                builder.CloseElement();
                                builder.OpenElement(199, "span");
                                builder.AddAttribute(200, "class", "chim-detail-value");
                                // Only the amount column has a format, so it is the only value
                                // that FormatValue reformats.
                                builder.AddContent(202, FormatValue(value, column.Format));
                                builder.CloseElement();
                                builder.CloseElement();
                                builder.CloseElement();
                            }
                        }

                        builder.OpenElement(203, "div");
                        builder.AddAttribute(204, "class", "chim-actions");
                        builder.AddEventStopPropagationAttribute(205, "onclick", true);

                        builder.OpenElement(207, "button");
                        builder.AddAttribute(208, "class", "chim-action-btn chim-btn-success");
                        // Each button closes over this card's row and forwards its own action
                        // name. What the action actually does is left to the OnItemClick handler.
                        builder.AddAttribute(209, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("open", data)));
                        builder.AddMarkupContent(211, "<i class=\"las la-eye\"></i> ");
                        builder.AddContent(212, Localizer["incele"].Value);
                        builder.CloseElement();

                        builder.OpenElement(214, "button");
                        builder.AddAttribute(215, "class", "chim-action-btn chim-btn-primary");
                        builder.AddAttribute(216, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("copy", data)));
                        builder.AddMarkupContent(218, "<i class=\"las la-copy\"></i> ");
                        builder.AddContent(219, Localizer["kopyala"].Value);
                        builder.CloseElement();

                        builder.OpenElement(221, "button");
                        builder.AddAttribute(222, "class", "chim-action-btn chim-btn-info");
                        builder.AddAttribute(223, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("print", data)));
                        builder.AddMarkupContent(225, "<i class=\"las la-print\"></i> ");
                        builder.AddContent(226, Localizer["yazdir"].Value);
                        builder.CloseElement();

                        builder.OpenElement(228, "button");
                        builder.AddAttribute(229, "class", "chim-action-btn chim-btn-danger");
                        builder.AddAttribute(230, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("delete", data)));
                        builder.AddMarkupContent(232, "<i class=\"las la-trash\"></i> ");
                        builder.AddContent(233, Localizer["sil"].Value);
                        builder.CloseElement();

                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }

                    builder.CloseElement();
                }

                // Sayfalama
                builder.OpenElement(234, "div");
                builder.AddAttribute(235, "class", "chim-pagination-footer");
                builder.AddAttribute(236, "id", "chimPaginationFooter");

                builder.OpenElement(238, "div");
                builder.AddAttribute(239, "class", "chim-pagination-controls");

                builder.OpenElement(241, "button");
                builder.AddAttribute(242, "class", "chim-page-btn");
                // First and previous are disabled on page 1, and next and last are disabled on the
                // final page. ChangePage clamps the target as well.
                builder.AddAttribute(243, "disabled", currentPage <= 1);
                builder.AddAttribute(244, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(1)));
                builder.AddEventStopPropagationAttribute(245, "onclick", true);
                builder.AddMarkupContent(247, "<i class=\"las la-angle-double-left\"></i>");
                builder.CloseElement();

                builder.OpenElement(249, "button");
                builder.AddAttribute(250, "class", "chim-page-btn");
                builder.AddAttribute(251, "disabled", currentPage <= 1);
                // currentPage is read when the button is clicked, not when it is rendered.
                builder.AddAttribute(252, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage - 1)));
                builder.AddEventStopPropagationAttribute(253, "onclick", true);
                builder.AddMarkupContent(255, "<i class=\"las la-angle-left\"></i>");
                builder.CloseElement();

                builder.OpenElement(257, "div");
                builder.AddAttribute(258, "class", "chim-page-info");
                builder.OpenElement(260, "span");
                builder.AddAttribute(261, "class", "chim-page-current");
                builder.AddContent(263, currentPage);
                builder.CloseElement();
                builder.AddMarkupContent(265, "<span class=\"chim-page-sep\">/</span>");
                builder.OpenElement(266, "span");
                builder.AddAttribute(267, "class", "chim-page-total");
                // Derived from the server's total, not from the number of rows stored.
                builder.AddContent(269, totalPages);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(271, "button");
                builder.AddAttribute(272, "class", "chim-page-btn");
                builder.AddAttribute(273, "disabled", currentPage >= totalPages);
                builder.AddAttribute(274, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage + 1)));
                builder.AddEventStopPropagationAttribute(275, "onclick", true);
                builder.AddMarkupContent(277, "<i class=\"las la-angle-right\"></i>");
                builder.CloseElement();

                builder.OpenElement(279, "button");
                builder.AddAttribute(280, "class", "chim-page-btn");
                builder.AddAttribute(281, "disabled", currentPage >= totalPages);
                builder.AddAttribute(282, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(totalPages)));
                builder.AddEventStopPropagationAttribute(283, "onclick", true);
                builder.AddMarkupContent(285, "<i class=\"las la-angle-double-right\"></i>");
                builder.CloseElement();

                builder.CloseElement();

                builder.OpenElement(287, "div");
                builder.AddAttribute(288, "class", "chim-pagination-details");
                builder.OpenElement(290, "select");
                builder.AddAttribute(291, "class", "chim-page-size");
                // Parsing and reloading happen in OnPageSizeChanged; stopping click propagation
                // keeps opening the list from triggering ancestor handlers.
                builder.AddAttribute(292, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
                builder.AddEventStopPropagationAttribute(293, "onclick", true);
                builder.OpenElement(295, "option");
                builder.AddAttribute(296, "value", "20");
                builder.AddAttribute(297, "selected", pageSize == 20);
                builder.AddContent(299, "20 " + Localizer["kayit"].Value);
                builder.CloseElement();
                builder.OpenElement(301, "option");
                builder.AddAttribute(302, "value", "50");
                builder.AddAttribute(303, "selected", pageSize == 50);
                builder.AddContent(305, "50 " + Localizer["kayit"].Value);
                builder.CloseElement();
                builder.OpenElement(307, "option");
                builder.AddAttribute(308, "value", "100");
                builder.AddAttribute(309, "selected", pageSize == 100);
                builder.AddContent(311, "100 " + Localizer["kayit"].Value);
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(313, "span");
                builder.AddAttribute(314, "class", "chim-page-text");
                // Shows the current page's row range against the server's total. For example, page
                // 3 with size 20 and 45 rows reads 41-45 / 45.
                builder.AddContent(316, (currentPage - 1) * pageSize + 1);
                builder.AddContent(317, "-");
                builder.AddContent(318, Math.Min(currentPage * pageSize, totalRowCount));
                builder.AddContent(319, " / ");
                builder.AddContent(320, totalRowCount);
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }
            else if (!LoadingPanelVisible)
            {
                builder.OpenElement(321, "div");
                builder.AddAttribute(322, "class", "chim-empty-state");
                builder.AddMarkupContent(324, "<i class=\"las la-inbox\"></i>");
                builder.OpenElement(325, "h3");
                builder.AddContent(327, Localizer["veribulunamadi"].Value);
                builder.CloseElement();
                builder.OpenElement(329, "p");
                builder.AddContent(331, Localizer["secilenkriterlereuygunveribulunamadi"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        // ==================== FILTER DATA SOURCES ====================

        List<SubeModel> subeItems => FilterCache.FirstOrDefault(l => l.adi == "sube")
            ?.degerleri?.Cast<Newtonsoft.Json.Linq.JObject>().Select(l => l.ToObject<SubeModel>()).ToList() ?? new();

        /// <summary>
        /// Like subeItems above, each of these properties finds the FilterCache entry by adi and
        /// turns its degerleri into typed models with JObject.ToObject. A missing entry or a null
        /// degerleri gives an empty list, while an element that is not a JObject makes Cast throw.
        /// They are recomputed on every access.
        /// </summary>
        List<AmbarModel> depoItems => FilterCache.FirstOrDefault(l => l.adi == "depo")
            ?.degerleri?.Cast<Newtonsoft.Json.Linq.JObject>().Select(l => l.ToObject<AmbarModel>()).ToList() ?? new();

        List<PersonelModel> personelItems => FilterCache.FirstOrDefault(l => l.adi == "personel")
            ?.degerleri?.Cast<Newtonsoft.Json.Linq.JObject>().Select(l => l.ToObject<PersonelModel>()).ToList() ?? new();

        /// <summary>
        /// Elements are cast directly to string, so they must already be strings rather than JSON
        /// tokens.
        /// </summary>
        List<string> carihgItems => FilterCache.FirstOrDefault(l => l.adi == "carihg")
            ?.degerleri?.Cast<string>().ToList() ?? new();

        // İsteğe bağlı Özel Kodlar
        List<GruplarModel> ozelkod1Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod1")
            ?.degerleri?.Cast<Newtonsoft.Json.Linq.JObject>().Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();

        List<GruplarModel> ozelkod2Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod2")
            ?.degerleri?.Cast<Newtonsoft.Json.Linq.JObject>().Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();

        List<GruplarModel> ozelkod3Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod3")
            ?.degerleri?.Cast<Newtonsoft.Json.Linq.JObject>().Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();

        List<GruplarModel> ozelkod4Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod4")
            ?.degerleri?.Cast<Newtonsoft.Json.Linq.JObject>().Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();

        // ==================== HELPER METHODS ====================
        private int GetActiveFilterCount()
        {
            // Returns 0 before the reference has been captured.
            if (filterComponent == null) return 0;
            // External call to FilterComponent public method
            return filterComponent.GetActiveFilters(false).Count;
        }

        /// <summary>
        /// A value that does not parse leaves the size and page unchanged and loads nothing. A
        /// valid size returns to page 1, so the view starts from the first row at the new size.
        /// </summary>
        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out var newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                await LoadMobileData();
            }
        }

        /// <summary>
        /// Caption, model property name and optional numeric format for each detail row. Each Field
        /// must match a VerilenTekliflerListResultModel property name exactly, because
        /// GetPropertyValue looks it up by reflection. LocalizedString converts to string
        /// implicitly.
        /// </summary>
        private List<(string Caption, string Field, string Format)> GridColumns => new()
        {
            (Localizer["tarih"], "tarih", ""),        
            (Localizer["islemno"], "kod", ""),        
            (Localizer["belgeno"], "belge_no", ""),   
            (Localizer["chkodu"], "cari_kod", ""),    
            (Localizer["chadi"], "cari_adi", ""),     
            (Localizer["tutar"], "tutar_toplam", "N2"),      
            (Localizer["durum"], "durum_adi", ""),   
            (Localizer["teklifaciklamasi"], "aciklama", "")    
        };

        /// <summary>
        /// Uses the HashSet's equality for the model.
        /// </summary>
        bool IsExpanded(VerilenTekliflerListResultModel item) => expandedItems.Contains(item);

        /// <summary>
        /// Adds the row to the open set if it is closed and removes it if it is open.
        /// </summary>
        void ToggleExpand(VerilenTekliflerListResultModel item)
        {
            if (expandedItems.Contains(item)) expandedItems.Remove(item);
            else expandedItems.Add(item);
            StateHasChanged();
        }

        /// <summary>
        /// Each change returns to page 1 before reloading, since the old page number may not exist
        /// in the new result.
        /// </summary>
        async Task OnSearchInput(ChangeEventArgs e)
        {
            mobileSearchText = e.Value?.ToString() ?? "";
            currentPage = 1;
            await LoadMobileData();
        }

        /// <summary>
        /// Resets the search the same way a typed change does and reloads the unfiltered-by-text
        /// list.
        /// </summary>
        async Task ClearMobileSearch()
        {
            mobileSearchText = "";
            currentPage = 1;
            await LoadMobileData();
        }

        /// <summary>
        /// Does nothing when the parent bound no handler.
        /// </summary>
        async Task HandleCardClick(string action, VerilenTekliflerListResultModel item)
        {
            if (OnItemClick.HasDelegate) await OnItemClick.InvokeAsync((action, item));
        }

        // Create a helper method to extract field values from the item
        string GetPropertyValue(VerilenTekliflerListResultModel item, string propName)
        {
            // Type.GetProperty finds public properties by name, matched case-sensitively. An
            // unknown name or a null value yields an empty string, which the caller treats as no
            // data.
            var prop = typeof(VerilenTekliflerListResultModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        // Create a helper to format the value based on the column configuration
        string FormatValue(string value, string format)
        {
            // Values arrive already as text: the property's ToString output is parsed back to
            // decimal under the current culture. Formatting applies only when that parse succeeds;
            // otherwise the raw text is shown.
            if (string.IsNullOrEmpty(format)) return value;
            if (decimal.TryParse(value, out var decVal)) return decVal.ToString(format);
            return value;
        }

        /// <summary>
        /// Clearing expanded cards here and again after the load keeps no panel open across a
        /// filter change.
        /// </summary>
        private async Task OnFilterApply()
        {
            currentPage = 1;
            expandedItems.Clear();
            await LoadMobileData();
        }

        /// <summary>
        /// Shows the overlay, posts the current filters, replaces the stored rows and total, then
        /// hides the overlay and collapses all cards. Each call takes a new version number and,
        /// after every await, quits if loadVersion has moved on, leaving the newer call to update
        /// the list and clear the overlay. For example, typing "a" then "b" starts versions 1 and
        /// 2; if version 1's reply arrives afterwards, 1 != 2 and it returns untouched.
        /// </summary>
        public async Task LoadMobileData()
        {
            var version = ++loadVersion;
            LoadingPanelVisible = true;
            // Renders the overlay before the request is sent. Going through InvokeAsync lets this
            // work even when LoadMobileData is called from outside the renderer's context, which
            // can happen because it is public.
            await InvokeAsync(StateHasChanged);

            try
            {
                // The cast fails if the provider is of another type. That exception, like any
                // other in this block, ends in an empty list.
                var token = ((Client.Providers.CustomAuthStateProvider)authProvider).UserToken;
                var svcInstance = Api.GetHttpClient(token);

                var filtreler = new List<QUAVINEXModels.Models.Api.Filtre>();

                // 1) Metin araması
                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                {
                    // Sent only when the text contains more than whitespace.
                    filtreler.Add(new QUAVINEXModels.Models.Api.Filtre
                    {
                        FilterName = "search_text",
                        FilterValue1 = mobileSearchText
                    });
                }

                // 2) Filter panelindeki aktif filtreleri (tarih aralığı, onay durumu vs.) dahil et
                var activeFilters = filterComponent?.GetActiveFilters(false) ?? new List<QUAVINEXModels.Models.Api.Filtre>();
                // Filters with an empty FilterValue1 are dropped.
                foreach (var af in activeFilters)
                {
                    if (!string.IsNullOrEmpty(af.FilterValue1))
                    {
                        filtreler.Add(af);
                    }
                }

                // 3) Sabit filtreler — teklif tipi (satış)
                filtreler.Add(new QUAVINEXModels.Models.Api.Filtre
                {
                    FilterActive = true,
                    FilterName = "a_tur",
                    FilterType = 1,
                    FilterValue1 = "39"
                });

                // ToAbsoluteUri resolves BaseAddress against the app's base URI when BaseAddress
                // is relative.
                var requestUri = Navigation.ToAbsoluteUri($"{Client.Utilities.ApiHelper.BaseAddress}/teklif/verilentekliflistpager");

                // The body holds only the filter list, with no page number or page size. Paging
                // happens on the client in PagedFaturaList.
                var jsonContent = Newtonsoft.Json.JsonConvert.SerializeObject(filtreler);
                var content = new StringContent(jsonContent, System.Text.Encoding.UTF8, "application/json");

                var response = await svcInstance.PostAsync(requestUri, content);
                // A newer call has started while this request was in flight, so this reply is
                // discarded.
                if (version != loadVersion) return;

                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    if (version != loadVersion) return;
                    var apiResult = Newtonsoft.Json.JsonConvert.DeserializeObject<DevExtremeLoadResult>(json);
                    // A missing or null reply counts as zero rows.
                    totalRowCount = apiResult?.totalCount ?? 0;

                    // Keeps the page valid when the new total is smaller. For example, on page 5
                    // with size 20 and a new total of 30, totalPages is 2, so the page becomes 2.
                    if (currentPage > totalPages) currentPage = totalPages;

                    // Each row is serialized back to JSON and deserialized as the model, turning
                    // the untyped objects into typed rows. A null data array gives an empty list.
                    mobileAlinanTekliflerList = apiResult?.data?.Select(d =>
                    Newtonsoft.Json.JsonConvert.DeserializeObject<VerilenTekliflerListResultModel>(Newtonsoft.Json.JsonConvert.SerializeObject(d))
                ).ToList() ?? new List<VerilenTekliflerListResultModel>();
                }
                else
                {
                    // A non-success status clears the list and the total, so the empty-state
                    // message shows.
                    mobileAlinanTekliflerList = new();
                    totalRowCount = 0;
                }
            }
            catch (Exception ex)
            {
                // An exception from a superseded call is ignored, and the state is left to the
                // newer call.
                if (version != loadVersion) return;
                Console.WriteLine("Mobil veri yükleme hatası: " + ex.Message);
                mobileAlinanTekliflerList = new();
                totalRowCount = 0;
            }

            // Reached only by the call that is still current. expandedItems is cleared because the
            // stored rows are now new objects.
            LoadingPanelVisible = false;
            expandedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Row count reported by the server; it is zero after a failure.
        /// </summary>
        int totalRowCount = 0;
        /// <summary>
        /// Incremented at the start of each LoadMobileData call. A call whose copy no longer equals
        /// this value drops its results.
        /// </summary>
        int loadVersion = 0;

        /// <summary>
        /// Never below 1, so clamping and the "/ total" display stay valid on empty results. For
        /// example, 45 rows at 20 per page gives ceil(2.25) = 3.
        /// </summary>
        int totalPages => totalRowCount <= 0 ? 1 : (int)Math.Ceiling((double)totalRowCount / pageSize);

        /// <summary>
        /// Clamps the target into 1..totalPages and skips the reload when nothing changes. For
        /// example, pressing "first" while already on page 1 returns at once.
        /// </summary>
        async Task ChangePage(int newPage)
        {
            if (newPage < 1) newPage = 1;
            if (newPage > totalPages) newPage = totalPages;
            if (newPage == currentPage) return;

            currentPage = newPage;
            expandedItems.Clear();
            await LoadMobileData();
        }

        /// <summary>
        /// Sorted newest date first, with rows that have no date last, then sliced by page. For
        /// example, page 2 with size 20 yields the 21st to 40th newest rows.
        /// </summary>
        List<VerilenTekliflerListResultModel> PagedFaturaList =>
            mobileAlinanTekliflerList
                .OrderByDescending(x => x.tarih)
                .Skip((currentPage - 1) * pageSize)
                .Take(pageSize)
                .ToList();
    }
}
