/*
 * Shows a debtor account-balance report as a tab page. Wide screens get a filter-driven table or a
 * top-ten bar chart, and narrow screens get a separate mobile component. OnInitialized builds the
 * filter lists, most of them fetched from the API, as key/text pairs headed by a -1 entry, and
 * resets the shared request to match. After the first render, once the grid view, mobile component
 * and toast references have been captured, the page picks the active view from the window width
 * and loads data. Every load path ends in LoadGridDataInternal, which copies the active filters
 * into the request, posts it to the report endpoint and replaces DataSource, which both views and
 * the record badge read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Client.Components.Interface;
using Client.Components.Models;

namespace Client.Pages.BI.FinansYonetimi
{
    /// <summary>
    /// Acts as a tab page through ITabLayoutPage, so the tab layout reads its Title, Id, footer
    /// settings and FooterFragment. It also implements IDisposable, whose Dispose method has an
    /// empty body.
    /// </summary>
    public class BorclularHesapDurumu : ComponentBase, ITabLayoutPage, IDisposable
    {
        public string Title { get; set; } = "Borçlular Hesap Durum Raporu";
        /// <summary>
        /// Besides identifying the tab, this value is passed as pageId to GridViewTemplate.
        /// </summary>
        public string Id { get; set; } = "rapor_borclularhesapdurumu";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.All_Button;
        /// <summary>
        /// Backing store for FooterFragment. SetFooterButtons fills it, and the tab layout reads it
        /// through the property.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// The sequence numbers given to each frame let Blazor match frames between renders when
        /// diffing. Each call site keeps its own constant number, so a number must not be reused
        /// elsewhere or computed at run time.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // A page opened from a popup fills its container at full height and is positioned
            // relatively; otherwise it only gets horizontal margins.
            __builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");
            __builder.OpenElement(2, "div");
            // Bootstrap shows this block only below the md breakpoint of 768px, which is the same
            // width DetermineActiveViewSource tests with window.innerWidth < 768.
            __builder.AddAttribute(3, "class", "d-block d-md-none");
            __builder.OpenComponent<global::Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil.BorclularHesapDurumuMobil>(4);
            // The mobile view gets the same DataSource, request object and dropdown lists as the
            // desktop view, so a load started from either view updates both.
            __builder.AddComponentParameter(5, "DataSource", DataSource);
            __builder.AddComponentParameter(6, "request", request);
            __builder.AddComponentParameter(7, "CariDropdownData", CariDropdownData);
            __builder.AddComponentParameter(8, "SelectedCariList", SelectedCariList);
            __builder.AddComponentParameter(9, "PersonelDropdownData", PersonelDropdownData);
            __builder.AddComponentParameter(10, "SelectedPersonelList", SelectedPersonelList);
            __builder.AddComponentParameter(11, "SubeDropdownData", SubeDropdownData);
            __builder.AddComponentParameter(12, "SelectedSubeList", SelectedSubeList);
            __builder.AddComponentParameter(13, "HesapTuruDropdownData", HesapTuruDropdownData);
            __builder.AddComponentParameter(14, "SelectedHesapTuruList", SelectedHesapTuruList);
            __builder.AddComponentParameter(15, "HesapGrubuDropdownData", HesapGrubuDropdownData);
            __builder.AddComponentParameter(16, "SelectedHesapGrubuList", SelectedHesapGrubuList);
            __builder.AddComponentParameter(17, "HesapDurumuDropdownData", HesapDurumuDropdownData);
            // When the mobile component raises OnDataLoad, the load uses the mobile filter
            // component and marks the mobile view as active.
            __builder.AddComponentParameter(18, "OnDataLoad", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, LoadGridDataFromMobile));
            // The captured reference is how this page calls RefreshData and SetLoading on the
            // mobile view and reads its filterComponent.
            __builder.AddComponentReferenceCapture(19, (__value) => {
                BorclularHesapDurumRaporuMobilRef = (global::Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil.BorclularHesapDurumuMobil)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(20, "\r\n\r\n    \r\n    ");
            __builder.OpenElement(21, "div");
            // Bootstrap shows this block only from the md breakpoint up, the complement of the
            // mobile block above.
            __builder.AddAttribute(22, "class", "d-none d-md-block");
            __builder.OpenComponent<global::Client.Components.General.LoadingPanelComponent>(23);
            __builder.AddComponentParameter(24, "Visible", LoadingPanelVisible);
            // Two-way binding, so the loading panel can also change LoadingPanelVisible.
            // LoadGridDataInternal sets it to true while loading and to false in its finally
            // block.
            __builder.AddComponentParameter(25, "VisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => LoadingPanelVisible = __value, LoadingPanelVisible)));
            __builder.AddAttribute(26, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Client.Components.General.GridViewTemplate>(27);
                __builder2.AddComponentParameter(28, "pageId", Id);
                __builder2.AddComponentParameter(29, "gridId", "BorclularHesapDurumRaporuModel");
                // Applying filters in the desktop grid view loads data through
                // LoadGridDataFromDesktop, which reads gridView.filterComponent.
                __builder2.AddComponentParameter(30, "FilterApply", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, LoadGridDataFromDesktop));
                __builder2.AddAttribute(31, "Filters", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(32);
                    __builder3.AddComponentParameter(33, "Items", HesapTuruDropdownData);
                    __builder3.AddComponentParameter(34, "Caption", Localizer["hesapturu"].Value);
                    // Each Name here must match the FilterName string that LoadGridDataInternal
                    // looks up ("hesapturu", "cari", "personel", "hesapgrubu", "hesapdurumu",
                    // "sube"). Renaming one side alone makes that filter fall back to -1.
                    __builder3.AddComponentParameter(35, "Name", "hesapturu");
                    __builder3.AddComponentParameter(36, "TextFieldName", "Value");
                    __builder3.AddComponentParameter(37, "ValueFieldName", "Key");
                    // The default (-1, tumu) pair mirrors the first entry OnInitialized puts into
                    // each dropdown list. The -1 key is also what the request uses when nothing
                    // usable is selected.
                    __builder3.AddComponentParameter(38, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(39, "\r\n\r\n                    ");
                    __builder3.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(40);
                    __builder3.AddComponentParameter(41, "Items", CariDropdownData);
                    __builder3.AddComponentParameter(42, "Caption", Localizer["cari"].Value);
                    __builder3.AddComponentParameter(43, "Name", "cari");
                    __builder3.AddComponentParameter(44, "TextFieldName", "Value");
                    __builder3.AddComponentParameter(45, "ValueFieldName", "Key");
                    __builder3.AddComponentParameter(46, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(47, "\r\n\r\n                    ");
                    __builder3.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(48);
                    __builder3.AddComponentParameter(49, "Items", PersonelDropdownData);
                    __builder3.AddComponentParameter(50, "Caption", Localizer["personel"].Value);
                    __builder3.AddComponentParameter(51, "Name", "personel");
                    __builder3.AddComponentParameter(52, "TextFieldName", "Value");
                    __builder3.AddComponentParameter(53, "ValueFieldName", "Key");
                    __builder3.AddComponentParameter(54, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(55, "\r\n\r\n                    ");
                    __builder3.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(56);
                    __builder3.AddComponentParameter(57, "Items", HesapGrubuDropdownData);
                    __builder3.AddComponentParameter(58, "Caption", Localizer["hesapgrubu"].Value);
                    __builder3.AddComponentParameter(59, "Name", "hesapgrubu");
                    __builder3.AddComponentParameter(60, "TextFieldName", "Value");
                    __builder3.AddComponentParameter(61, "ValueFieldName", "Key");
                    __builder3.AddComponentParameter(62, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(63, "\r\n\r\n                    ");
                    __builder3.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(64);
                    __builder3.AddComponentParameter(65, "Items", HesapDurumuDropdownData);
                    __builder3.AddComponentParameter(66, "Caption", Localizer["hesapdurumu"].Value);
                    __builder3.AddComponentParameter(67, "Name", "hesapdurumu");
                    // Only this filter is single-select, which is why LoadGridDataInternal parses
                    // its value as one integer instead of splitting it on commas.
                    __builder3.AddComponentParameter(68, "MultipleSelect", false);
                    __builder3.AddComponentParameter(69, "TextFieldName", "Value");
                    __builder3.AddComponentParameter(70, "ValueFieldName", "Key");
                    __builder3.AddComponentParameter(71, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(72, "\r\n\r\n                    ");
                    __builder3.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(73);
                    __builder3.AddComponentParameter(74, "Items", SubeDropdownData);
                    __builder3.AddComponentParameter(75, "Caption", Localizer["sube"].Value);
                    __builder3.AddComponentParameter(76, "Name", "sube");
                    __builder3.AddComponentParameter(77, "TextFieldName", "Value");
                    __builder3.AddComponentParameter(78, "ValueFieldName", "Key");
                    __builder3.AddComponentParameter(79, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                    __builder3.CloseComponent();
                }
                ));
                // Holds the table/chart toggle, then either the grid or the chart, then the record
                // count badge.
                __builder2.AddAttribute(80, "GridBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(81, "div");
                    __builder3.AddAttribute(82, "class", "d-flex justify-content-end align-items-center mb-3 gap-2");
                    __builder3.OpenElement(83, "div");
                    __builder3.AddAttribute(84, "class", "toggle-container-compact");
                    __builder3.OpenElement(85, "button");
                    // The button whose mode is current gets the "active" class, which the style
                    // block paints with the gradient background.
                    __builder3.AddAttribute(86, "class", "view-btn " + (!ShowChart ? "active" : ""));
                    // Setting ShowChart from an EventCallback re-renders the page. The grid is
                    // then created anew from the current DataSource, since the chart branch does
                    // not render it.
                    __builder3.AddAttribute(87, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ShowChart = false));
                    __builder3.AddMarkupContent(88, "<i class=\"fas fa-table\"></i>");
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(89, "\r\n                            ");
                    __builder3.OpenElement(90, "button");
                    __builder3.AddAttribute(91, "class", "view-btn " + (ShowChart ? "active" : ""));
                    __builder3.AddAttribute(92, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ShowChart = true));
                    __builder3.AddMarkupContent(93, "<i class=\"fas fa-chart-line\"></i>");
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    // Only one of the two views exists at a time. In chart mode the grid component
                    // is not rendered, so LoadGridDataInternal skips grid.Reload while ShowChart
                    // is true.
                    if (!ShowChart)
                    {
                        __builder3.OpenComponent<global::Client.Components.Grid.YGrid<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel>>(94);
                        __builder3.AddComponentParameter(95, "Config", GridConfig);
                        __builder3.AddComponentParameter(96, "Columns", GridColumns);
                        __builder3.AddComponentParameter(97, "DataSource", DataSource);
                        // The grid is display-only; its columns come from InitializeColumnConfigs
                        // and its layout from GridConfig.
                        __builder3.AddComponentParameter(98, "IsReadOnly", true);
                        // The captured grid lets LoadGridDataInternal call Reload and lets the
                        // record badge read GridRef.ItemCount.
                        __builder3.AddComponentReferenceCapture(99, (__value) => {
                            grid = (global::Client.Components.Grid.YGrid<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel>)__value;
                        }
                        );
                        __builder3.CloseComponent();
                    }
                    else
                    {
                        __builder3.OpenElement(100, "div");
                        __builder3.AddAttribute(101, "class", "ultra-chart-card");
                        // This height matches GridConfig.Height, so switching between table and
                        // chart keeps the panel the same size.
                        __builder3.AddAttribute(102, "style", "height: calc(100vh - 100px)");
                        __builder3.OpenElement(103, "div");
                        __builder3.AddAttribute(104, "class", "chart-body");
                        __builder3.AddAttribute(105, "style", "height: 100%;");
                        __builder3.OpenComponent<global::DevExpress.Blazor.DxChart<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel>>(106);
                        // The chart plots only the ten rows with the largest Bakiye, in descending
                        // order. For example, 15 rows give the top ten balances; 4 rows are all
                        // shown. The full DataSource is left unsorted for the grid.
                        __builder3.AddComponentParameter(107, "Data", DataSource.OrderByDescending(a => a.Bakiye).Take(10));
                        __builder3.AddComponentParameter(108, "Width", "100%");
                        __builder3.AddComponentParameter(109, "Height", "100%");
                        __builder3.AddAttribute(110, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<global::DevExpress.Blazor.DxChartLegend>(111);
                            __builder4.AddComponentParameter(112, "Visible", true);
                            __builder4.AddComponentParameter(113, "Position", DevExpress.Blazor.RelativePosition.Outside);
                            __builder4.AddComponentParameter(114, "HorizontalAlignment", DevExpress.Blazor.HorizontalAlignment.Left);
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(115, "\r\n                                    ");
                            __builder4.OpenComponent<global::DevExpress.Blazor.DxChartTooltip>(116);
                            __builder4.AddComponentParameter(117, "Enabled", true);
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(118, "\r\n                                    ");
                            // Three bar series share Borclu as the category axis, so each debtor
                            // gets a group of three bars for Borc, Alacak and Bakiye, named with
                            // localized labels.
                            __builder4.OpenComponent<global::DevExpress.Blazor.DxChartBarSeries<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel, string, double>>(119);
                            __builder4.AddComponentParameter(120, "Name", (string)(Localizer["borc"]));
                            __builder4.AddComponentParameter(121, "ArgumentField", (System.Linq.Expressions.Expression<System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel, string>>)(item => item.Borclu));
                            __builder4.AddComponentParameter(122, "ValueField", (System.Linq.Expressions.Expression<System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel, double>>)(item => item.Borc));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(123, "\r\n                                    ");
                            __builder4.OpenComponent<global::DevExpress.Blazor.DxChartBarSeries<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel, string, double>>(124);
                            __builder4.AddComponentParameter(125, "Name", (string)(Localizer["alacak"]));
                            __builder4.AddComponentParameter(126, "ArgumentField", (System.Linq.Expressions.Expression<System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel, string>>)(item => item.Borclu));
                            __builder4.AddComponentParameter(127, "ValueField", (System.Linq.Expressions.Expression<System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel, double>>)(item => item.Alacak));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(128, "\r\n                                    ");
                            __builder4.OpenComponent<global::DevExpress.Blazor.DxChartBarSeries<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel, string, double>>(129);
                            __builder4.AddComponentParameter(130, "Name", (string)(Localizer["bakiye"]));
                            __builder4.AddComponentParameter(131, "ArgumentField", (System.Linq.Expressions.Expression<System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel, string>>)(item => item.Borclu));
                            __builder4.AddComponentParameter(132, "ValueField", (System.Linq.Expressions.Expression<System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel, double>>)(item => item.Bakiye));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                    }
                    __builder3.OpenElement(133, "div");
                    __builder3.AddAttribute(134, "class", "d-flex justify-content-end pt-3");
                    __builder3.OpenElement(135, "span");
                    __builder3.AddAttribute(136, "class", "record-badge");
                    // The count comes from the grid's own item count when both grid and GridRef
                    // exist; otherwise it falls back to DataSource.Count. For example, before the
                    // grid is captured, 12 loaded rows show 12 through the kayitbulundu format
                    // string.
                    __builder3.AddContent(137, string.Format(Localizer["kayitbulundu"], grid?.GridRef?.ItemCount ?? DataSource.Count));
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }
                ));
                // gridView supplies the desktop filterComponent that LoadGridDataFromDesktop and
                // LoadGridData read.
                __builder2.AddComponentReferenceCapture(138, (__value) => {
                    gridView = (global::Client.Components.General.GridViewTemplate)__value;
                }
                );
                __builder2.CloseComponent();
            }
            )
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(139, "\r\n\r\n");
            // Toast is set only after this provider has rendered, which is why the error path
            // calls it with the null-conditional operator.
            __builder.OpenComponent<global::Client.Components.General.ToastProvider>(140);
            __builder.AddComponentReferenceCapture(141, (__value) => {
                Toast = (global::Client.Components.General.ToastProvider)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(142, "\r\n\r\n");
            // Styles for the view toggle, record badge and chart card. Colors come from CSS
            // variables that the [data-bs-theme="dark"] block overrides, so the same classes
            // follow the light or dark theme.
            __builder.AddMarkupContent(143, @"<style>
    :root {
        --primary-gradient: linear-gradient(135deg, #667eea 0%, #764ba2 100%);
        --success-gradient: linear-gradient(135deg, #48bb78 0%, #38a169 100%);
        --card-bg: #ffffff;
        --border-color: #e2e8f0;
        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.08);
    }

    [data-bs-theme=""dark""] {
        --card-bg: #1e293b;
        --border-color: #334155;
        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.3);
    }

    .toggle-container-compact {
        display: flex;
        background: var(--card-bg);
        border: 1px solid var(--border-color);
        border-radius: 8px;
        padding: 4px;
        gap: 4px;
    }

    .view-btn {
        padding: 8px 16px;
        border: none;
        background: transparent;
        border-radius: 6px;
        cursor: pointer;
        transition: all 0.2s ease;
        color: #64748b;
    }

        .view-btn:hover {
            background: rgba(102, 126, 234, 0.1);
            color: #667eea;
        }

        .view-btn.active {
            background: var(--primary-gradient);
            color: white;
            box-shadow: var(--shadow-sm);
        }

    .record-badge {
        background: var(--card-bg);
        border: 1px solid var(--border-color);
        padding: 8px 16px;
        border-radius: 8px;
        font-size: 0.875rem;
        font-weight: 500;
    }

    .ultra-chart-card {
        background: var(--card-bg);
        border: 1px solid var(--border-color);
        border-radius: 12px;
        padding: 20px;
        box-shadow: var(--shadow-sm);
    }

    .chart-body {
        position: relative;
    }
</style>");
        }

        /// <summary>
        /// Supplies every caption, column header, chart series name and the "tumu" label used for
        /// the -1 entries.
        /// </summary>
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JSRuntime { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        /// <summary>
        /// LoadGridDataInternal casts this provider to CustomAuthStateProvider to get the user
        /// token. If the registered provider is another type, the cast throws inside the try block
        /// and the error is shown as a toast.
        /// </summary>
        [Inject] private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject] private System.Net.Http.HttpClient HttpClient { get; set; }
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private Client.Services.EnumService EnumService { get; set; }
        [Inject] private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Client.Services.ParametreService parametreler { get; set; }
        [Inject] private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }
        [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Used both for the synchronous lookup calls in OnInitialized and to create the HttpClient
        /// that posts the report request.
        /// </summary>
        [Inject] private Client.Services.ApiService Api { get; set; }
        [Inject] private Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        #region ITabLayoutPage
        public global::Client.Components.Interface.ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true for this page; the tab layout reads it through ITabLayoutPage.
        /// </summary>
        public bool SinglePage => true;
        public global::Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        /// <summary>
        /// Chooses between the full-height popup layout and the margined tab layout in the outer
        /// div.
        /// </summary>
        public bool FromPopup { get; set; }

        public void Dispose()
        {
        }
        #endregion

        protected Client.Components.General.ToastProvider Toast { get; set; }
        protected Client.Components.General.GridViewTemplate gridView { get; set; }
        /// <summary>
        /// Filled once by InitializeColumnConfigs during initialization and passed to the grid on
        /// every render.
        /// </summary>
        protected List<Client.Components.General.Y_Grid.GridColumnConfig> GridColumns { get; set; } = new List<Client.Components.General.Y_Grid.GridColumnConfig>();
        /// <summary>
        /// Shared by the grid, the chart and the mobile view. It is replaced with a new list on
        /// each load instead of being changed in place; an exception during loading leaves the
        /// previous list in place.
        /// </summary>
        protected List<QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel> DataSource { get; set; } = new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel>();
        protected Client.Components.Grid.YGrid<QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel> grid { get; set; }
        /// <summary>
        /// One request instance is shared with the mobile component and reused for every load.
        /// LoadGridDataInternal overwrites its filter fields each time an active filter component
        /// exists.
        /// </summary>
        protected QUAVINEXModels.Models.Rapor.Bi.BiRequest.BorclularHesapDurumuRequestModel request { get; set; } = new QUAVINEXModels.Models.Rapor.Bi.BiRequest.BorclularHesapDurumuRequestModel();
        /// <summary>
        /// Starts as true, so the desktop loading panel shows from the first render until the first
        /// load finishes.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// False by default, so the table shows first.
        /// </summary>
        protected bool ShowChart { get; set; }

        protected List<QUAVINEXModels.Models.Api.CariModel> CariListesi { get; set; } = new List<QUAVINEXModels.Models.Api.CariModel>();
        protected List<KeyValuePair<int, string>> CariDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        /// <summary>
        /// Starts with the -1 entry from OnInitialized and is passed only to the mobile component.
        /// </summary>
        protected IEnumerable<KeyValuePair<int, string>> SelectedCariList { get; set; } = new List<KeyValuePair<int, string>>();

        protected List<QUAVINEXModels.Models.Api.PersonelModel> PersonelListesi { get; set; } = new List<QUAVINEXModels.Models.Api.PersonelModel>();
        protected List<KeyValuePair<int, string>> PersonelDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedPersonelList { get; set; } = new List<KeyValuePair<int, string>>();

        protected List<QUAVINEXModels.Models.Api.SubeModel> SubeListesi { get; set; } = new List<QUAVINEXModels.Models.Api.SubeModel>();
        protected List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

        /// <summary>
        /// Raw account-type names. Their list positions, not any id, become the dropdown keys.
        /// </summary>
        protected List<string> HesapTuruList { get; set; } = new List<string>();
        protected List<KeyValuePair<int, string>> HesapTuruDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedHesapTuruList { get; set; } = new List<KeyValuePair<int, string>>();

        protected List<QUAVINEXModels.Models.Api.CariHesapGrubuModel> HesapGrubuList { get; set; } = new List<QUAVINEXModels.Models.Api.CariHesapGrubuModel>();
        protected List<KeyValuePair<int, string>> HesapGrubuDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedHesapGrubuList { get; set; } = new List<KeyValuePair<int, string>>();

        /// <summary>
        /// Holds only the fixed keys 1 and 2. The unfiltered state is carried by
        /// request.HesapDurumu being -1 and by the filter's DefaultValue.
        /// </summary>
        protected List<KeyValuePair<int, string>> HesapDurumuDropdownData { get; set; } = new List<KeyValuePair<int, string>>();

        protected Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil.BorclularHesapDurumuMobil BorclularHesapDurumRaporuMobilRef { get; set; }

        /// <summary>
        /// Either "desktop" or "mobile". LoadGridData uses it to choose which view's filter
        /// component to read. The two view-specific entry points set it explicitly before loading.
        /// </summary>
        private string _activeViewSource = "desktop";

        protected override void OnInitialized()
        {
            {
                // The lookup is accepted only when the HTTP status is OK and the response DURUM
                // equals the success message. In every other case the list is empty, so the
                // dropdown holds just the -1 entry.
                var cariResult = Api.Send<List<QUAVINEXModels.Models.Api.CariModel>>(Client.Utilities.EndPoints.GetAllCariList, null);
                if (cariResult.Status == System.Net.HttpStatusCode.OK && cariResult.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.İŞLEM_BAŞARILI))
                {
                    CariListesi = cariResult.Response.ICERIK ?? new List<QUAVINEXModels.Models.Api.CariModel>();
                }
                else
                {
                    CariListesi = new List<QUAVINEXModels.Models.Api.CariModel>();
                }

                CariDropdownData = new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(-1, (string)Localizer["tumu"])
                };
                // Cari records without an id are skipped, since the dropdown key must be an int.
                CariDropdownData.AddRange(CariListesi.Where(s => s.id.HasValue).Select(s => new KeyValuePair<int, string>(s.id.Value, s.adi)));

                // First always succeeds because the -1 entry was added just above, and
                // request.Cariler starts as { -1 } to match the selection.
                SelectedCariList = new List<KeyValuePair<int, string>>
                {
                    CariDropdownData.First(x => x.Key == -1)
                };
                request.Cariler = new List<int> { -1 };
            }

            // Personel verilerini hazırla
            {
                PersonelListesi = Client.Utilities.ApiManager.GetPersonelList(Api);
                PersonelDropdownData = new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(-1, (string)Localizer["tumu"])
                };
                // Only staff with a positive a_id are offered; zero or negative ids are dropped.
                PersonelDropdownData.AddRange(PersonelListesi.Where(s => s.a_id > 0).Select(s => new KeyValuePair<int, string>(s.a_id, s.a_adi)));

                SelectedPersonelList = new List<KeyValuePair<int, string>>
                {
                    PersonelDropdownData.First(x => x.Key == -1)
                };
                request.Personeller = new List<int> { -1 };
            }

            // Şube verilerini hazırla
            {
                SubeListesi = Client.Utilities.ApiManager.GetSubeList(Api);
                SubeDropdownData = new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(-1, (string)Localizer["tumu"])
                };
                // Only branches with a positive id are offered.
                SubeDropdownData.AddRange(SubeListesi.Where(s => s.id > 0).Select(s => new KeyValuePair<int, string>(s.id, s.adi)));

                SelectedSubeList = new List<KeyValuePair<int, string>>
                {
                    SubeDropdownData.First(x => x.Key == -1)
                };
                request.Subeler = new List<int> { -1 };
            }

            // Hesap Türü verilerini hazırla
            {
                var hesapTuruResult = Api.Send<List<string>>(Client.Utilities.EndPoints.CariHesapTuruGetList, null);
                if (hesapTuruResult.Status == System.Net.HttpStatusCode.OK && hesapTuruResult.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.İŞLEM_BAŞARILI))
                {
                    // If the call fails, HesapTuruList keeps its initial empty list, leaving only
                    // the -1 entry in the dropdown.
                    HesapTuruList = hesapTuruResult.Response?.ICERIK ?? new List<string>();
                }

                HesapTuruDropdownData = new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(-1, (string)Localizer["tumu"])
                };
                // Keys are the names' positions starting at 0. For example, ["A","B"] becomes
                // (0,"A") and (1,"B"), so request.HesapTuru carries positions rather than codes,
                // and -1 cannot collide with a real entry.
                HesapTuruDropdownData.AddRange(HesapTuruList.Select((s, i) => new KeyValuePair<int, string>(i, s)));

                SelectedHesapTuruList = new List<KeyValuePair<int, string>>
                {
                    HesapTuruDropdownData.First(x => x.Key == -1)
                };
                request.HesapTuru = new List<int> { -1 };
            }

            // Hesap Grubu verilerini hazırla
            {
                var hesapGrubuResult = Api.Send<List<QUAVINEXModels.Models.Api.CariHesapGrubuModel>>(Client.Utilities.EndPoints.CariHesapGrubuGetList, null);
                if (hesapGrubuResult.Status == System.Net.HttpStatusCode.OK && hesapGrubuResult.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.İŞLEM_BAŞARILI))
                {
                    HesapGrubuList = hesapGrubuResult.Response?.ICERIK ?? new List<QUAVINEXModels.Models.Api.CariHesapGrubuModel>();
                }

                HesapGrubuDropdownData = new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(-1, (string)Localizer["tumu"])
                };
                // The key is the group's id.
                HesapGrubuDropdownData.AddRange(HesapGrubuList.Select(s => new KeyValuePair<int, string>(s.id, s.adi)));

                SelectedHesapGrubuList = new List<KeyValuePair<int, string>>
                {
                    HesapGrubuDropdownData.First(x => x.Key == -1)
                };
                request.HesapGrubu = new List<int> { -1 };
            }

            // Hesap Durumu
            HesapDurumuDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(1, (string)Localizer["aktif"]),
                new KeyValuePair<int, string>(2, (string)Localizer["pasif"])
            };
            // -1 goes with the dropdown default for this single-select filter, and Tolerans starts
            // at 0. Both are sent as they are until a filter component changes them.
            request.HesapDurumu = -1;
            request.Tolerans = 0;

            // Columns and footer are built last, after the request defaults are in place, and only
            // once per component instance.
            InitializeColumnConfigs();
            SetFooterButtons();
            base.OnInitialized();
        }

        /// <summary>
        /// Builds the footer fragment that the tab layout renders through FooterFragment, then
        /// requests a re-render so the new buttons appear.
        /// </summary>
        protected virtual void SetFooterButtons()
        {
            // Sequence numbers here continue past those in BuildRenderTree and stay constant for
            // each call site.
            _footerFragment = (TabPageLayoutFooterCreatingContext context) => __builder =>
            {
                __builder.OpenElement(144, "div");
                __builder.AddAttribute(145, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(146);
                __builder.AddComponentParameter(147, "TooltipText", Localizer["yenile"].Value);
                __builder.AddComponentParameter(148, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(149, "IconCssClass", "bi bi-repeat fs-4");
                __builder.AddComponentParameter(150, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    // Refresh goes through LoadGridData, so it re-checks the window width and
                    // reads whichever view's filters fit that width at the moment of the click.
                    await LoadGridData();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(151, "\r\n\r\n                ");
                __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(152);
                __builder.AddComponentParameter(153, "TooltipText", Localizer["kapat"].Value);
                __builder.AddComponentParameter(154, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(155, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(156, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    // Closing asks the current tab layout to close this page and does nothing when
                    // no layout is returned.
                    var _tabLayout = TabPageManager.GetTabLayout();
                    if (_tabLayout is not null) await _tabLayout.ClosePage(this, true);
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
            };
            StateHasChanged();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Loading waits for the first render because gridView,
            // BorclularHesapDurumRaporuMobilRef and Toast are only captured once their components
            // have rendered. Before that, no filter component could be read.
            if (firstRender)
            {
                SetFooterButtons();
                await DetermineActiveViewSource();
                await LoadGridData();
                // After the shared DataSource has been replaced, the mobile view is told to
                // refresh as well, in case it shows derived data.
                if (BorclularHesapDurumRaporuMobilRef != null)
                    await BorclularHesapDurumRaporuMobilRef.RefreshData();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        private async Task DetermineActiveViewSource()
        {
            try
            {
                // Reads the viewport width through JS interop using the same 768px threshold as
                // Bootstrap's md breakpoint. For example, a width of 700 gives "mobile" and 1024
                // gives "desktop".
                bool isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                // Any interop failure falls back to the desktop view.
                _activeViewSource = "desktop";
            }
        }

        protected async Task LoadGridDataFromMobile()
        {
            _activeViewSource = "mobile";
            // If the mobile reference is not yet captured, null is passed and the request keeps
            // its current filter values.
            await LoadGridDataInternal(BorclularHesapDurumRaporuMobilRef?.filterComponent);
        }

        protected async Task LoadGridDataFromDesktop()
        {
            _activeViewSource = "desktop";
            // Same as the mobile path, but it reads the desktop grid view's filter component.
            await LoadGridDataInternal(gridView?.filterComponent);
        }

        /// <summary>
        /// Used by first render and by the refresh button, where the caller does not say which view
        /// is active, so the width check decides.
        /// </summary>
        protected async Task LoadGridData()
        {
            await DetermineActiveViewSource();

            Client.Components.FilterComponent.FilterComponent activeFilterComponent = null;

            if (_activeViewSource == "mobile")
            {
                activeFilterComponent = BorclularHesapDurumRaporuMobilRef?.filterComponent;
            }
            else
            {
                activeFilterComponent = gridView?.filterComponent;
            }

            await LoadGridDataInternal(activeFilterComponent);
        }

        /// <summary>
        /// Copies filter selections into the shared request, posts it, and replaces DataSource. The
        /// loading indicators are reset in the finally block whether the call succeeds, returns an
        /// error status or throws.
        /// </summary>
        private async Task LoadGridDataInternal(Client.Components.FilterComponent.FilterComponent activeFilterComponent)
        {
            LoadingPanelVisible = true;

            // With no filter component, the request keeps its current values, which are the
            // OnInitialized defaults until a load with filters has run.
            if (activeFilterComponent != null)
            {
                var activeFilters = activeFilterComponent.GetActiveFilters(false);

                // HesapTuru
                var hesapTuruFiltresi = activeFilters.FirstOrDefault(l => l.FilterName == "hesapturu");
                if (hesapTuruFiltresi != null && !string.IsNullOrEmpty(hesapTuruFiltresi.FilterValue1))
                {
                    // FilterValue1 holds comma-separated, possibly quoted values. For example,
                    // "'3', '7'" splits to "'3'" and " '7'", trimming leaves "3" and "7", and the
                    // result is [3, 7]. Non-numeric parts are dropped, so "'x'" gives [] and falls
                    // back to { -1 }.
                    var ids = hesapTuruFiltresi.FilterValue1
                        .Split(',', StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => x.Trim().Trim('\''))
                        .Where(x => int.TryParse(x, out _))
                        .Select(x => int.Parse(x))
                        .ToList();
                    // An empty parse result is sent as { -1 }, the same value as having no filter,
                    // rather than as an empty list.
                    request.HesapTuru = ids.Any() ? ids : new List<int> { -1 };
                }
                else
                {
                    request.HesapTuru = new List<int> { -1 };
                }

                // Cari
                var cariFiltresi = activeFilters.FirstOrDefault(l => l.FilterName == "cari");
                if (cariFiltresi != null && !string.IsNullOrEmpty(cariFiltresi.FilterValue1))
                {
                    var ids = cariFiltresi.FilterValue1
                        .Split(',', StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => x.Trim().Trim('\''))
                        .Where(x => int.TryParse(x, out _))
                        .Select(x => int.Parse(x))
                        .ToList();
                    request.Cariler = ids.Any() ? ids : new List<int> { -1 };
                }
                else
                {
                    request.Cariler = new List<int> { -1 };
                }

                // Personel
                var personelFiltresi = activeFilters.FirstOrDefault(l => l.FilterName == "personel");
                if (personelFiltresi != null && !string.IsNullOrEmpty(personelFiltresi.FilterValue1))
                {
                    var ids = personelFiltresi.FilterValue1
                        .Split(',', StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => x.Trim().Trim('\''))
                        .Where(x => int.TryParse(x, out _))
                        .Select(x => int.Parse(x))
                        .ToList();
                    request.Personeller = ids.Any() ? ids : new List<int> { -1 };
                }
                else
                {
                    request.Personeller = new List<int> { -1 };
                }

                // HesapGrubu
                var hesapGrubuFiltresi = activeFilters.FirstOrDefault(l => l.FilterName == "hesapgrubu");
                if (hesapGrubuFiltresi != null && !string.IsNullOrEmpty(hesapGrubuFiltresi.FilterValue1))
                {
                    var ids = hesapGrubuFiltresi.FilterValue1
                        .Split(',', StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => x.Trim().Trim('\''))
                        .Where(x => int.TryParse(x, out _))
                        .Select(x => int.Parse(x))
                        .ToList();
                    request.HesapGrubu = ids.Any() ? ids : new List<int> { -1 };
                }
                else
                {
                    request.HesapGrubu = new List<int> { -1 };
                }

                // HesapDurumu - tekli seçim
                var hesapDurumuFiltresi = activeFilters.FirstOrDefault(l => l.FilterName == "hesapdurumu");
                if (hesapDurumuFiltresi != null && !string.IsNullOrEmpty(hesapDurumuFiltresi.FilterValue1))
                {
                    // Single value: "'2'" becomes 2. Anything that does not parse as an int, such
                    // as "'abc'", sends -1.
                    var cleaned = hesapDurumuFiltresi.FilterValue1.Trim().Trim('\'');
                    if (int.TryParse(cleaned, out int durumId))
                    {
                        request.HesapDurumu = durumId;
                    }
                    else
                    {
                        request.HesapDurumu = -1;
                    }
                }
                else
                {
                    request.HesapDurumu = -1;
                }

                // Sube
                var subeFiltresi = activeFilters.FirstOrDefault(l => l.FilterName == "sube");
                if (subeFiltresi != null && !string.IsNullOrEmpty(subeFiltresi.FilterValue1))
                {
                    var ids = subeFiltresi.FilterValue1
                        .Split(',', StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => x.Trim().Trim('\''))
                        .Where(x => int.TryParse(x, out _))
                        .Select(x => int.Parse(x))
                        .ToList();
                    request.Subeler = ids.Any() ? ids : new List<int> { -1 };
                }
                else
                {
                    request.Subeler = new List<int> { -1 };
                }
            }

            // The mobile view shows its own loading state, separate from the desktop
            // LoadingPanelVisible flag.
            if (BorclularHesapDurumRaporuMobilRef != null)
                await BorclularHesapDurumRaporuMobilRef.SetLoading(true);

            try
            {
                // The HttpClient carries the current user's token from the custom auth provider.
                // The URL is made absolute against the app's base address, so a relative
                // BaseAddress also works.
                var client = Api.GetHttpClient(((Client.Providers.CustomAuthStateProvider)authProvider).UserToken);
                var apiUrl = Navigation.ToAbsoluteUri(Client.Utilities.ApiHelper.BaseAddress + "/api/Bi/BorcluHesapDurumRaporu");
                // The request is serialized with Newtonsoft.Json, and the response below is read
                // with the same library, so property naming follows its defaults on both sides.
                var jsonRequest = Newtonsoft.Json.JsonConvert.SerializeObject(request);
                var content = new System.Net.Http.StringContent(jsonRequest, System.Text.Encoding.UTF8, "application/json");

                var result = await client.PostAsync(apiUrl, content);

                if (result.IsSuccessStatusCode)
                {
                    var jsonResponse = await result.Content.ReadAsStringAsync();
                    var apiResult = Newtonsoft.Json.JsonConvert.DeserializeObject<QUAVINEXModels.Models.Results.ResultsModel<List<QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel>>>(jsonResponse);
                    // The report rows are in ICERIK of the result wrapper. A null wrapper or null
                    // ICERIK gives an empty list, so the grid and chart always get a non-null
                    // DataSource.
                    DataSource = apiResult?.ICERIK?.ToList() ?? new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel>();
                }
                else
                {
                    // A non-success status clears the report without showing a message; only
                    // thrown exceptions reach the toast.
                    DataSource = new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel>();
                }
            }
            catch (Exception ex)
            {
                // On an exception DataSource is not reassigned, so the previous rows stay on
                // screen next to the error toast.
                Toast?.ShowError($"Bir Sorunla karşılaştım! {ex.Message}");
            }
            finally
            {
                LoadingPanelVisible = false;
                if (BorclularHesapDurumRaporuMobilRef != null)
                    await BorclularHesapDurumRaporuMobilRef.SetLoading(false);

                // Marshalled through InvokeAsync so the re-render runs on the renderer's context
                // after the awaited HTTP calls, letting both views, the loading panel and the
                // record badge see the new DataSource.
                await InvokeAsync(StateHasChanged);
                // In chart mode no grid is rendered; the chart takes its data from DataSource on
                // the next render instead.
                if (!ShowChart)
                {
                    grid?.Reload();
                }
            }
        }

        /// <summary>
        /// Builds seven read-only columns in display order 0 to 6: Borclu, BorcluKodu, Borc,
        /// Alacak, Bakiye, Sube, Personel. Field names come from nameof, so renaming a model
        /// property updates the binding here. The three amount columns are right-aligned.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var columnsBuilder = new Client.Components.General.Y_Grid.GridColumnsBuilder();
            // Incremented after each column, so adding a column in the middle shifts the positions
            // of all later columns.
            int displayIndex = 0;

            columnsBuilder.AddReadOnlyColumn((string)Localizer["borclu"], nameof(QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel.Borclu), displayIndex++)
                .MinWidth(150).Width("auto");
            columnsBuilder.AddReadOnlyColumn((string)Localizer["borclukodu"], nameof(QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel.BorcluKodu), displayIndex++)
                .MinWidth(120).Width("auto");
            columnsBuilder.AddReadOnlyColumn((string)Localizer["borc"], nameof(QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel.Borc), displayIndex++)
                .MinWidth(120).Width("auto").AlignRight();
            columnsBuilder.AddReadOnlyColumn((string)Localizer["alacak"], nameof(QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel.Alacak), displayIndex++)
                .MinWidth(120).Width("auto").AlignRight();
            columnsBuilder.AddReadOnlyColumn((string)Localizer["bakiye"], nameof(QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel.Bakiye), displayIndex++)
                .MinWidth(120).Width("auto").AlignRight();
            columnsBuilder.AddReadOnlyColumn((string)Localizer["sube"], nameof(QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel.Sube), displayIndex++)
                .MinWidth(120).Width("auto");
            columnsBuilder.AddReadOnlyColumn((string)Localizer["personel"], nameof(QUAVINEXModels.Models.Rapor.Bi.BiModel.BorclularHesapDurumuModel.Personel), displayIndex++)
                .MinWidth(120).Width("auto");

            GridColumns = columnsBuilder.Build();
        }

        /// <summary>
        /// Being an expression-bodied property, it returns a new GridConfig on every read, so each
        /// render passes a fresh instance. Its height equals the chart card's calc(100vh - 100px).
        /// </summary>
        protected Client.Components.General.Y_Grid.GridConfig GridConfig => new Client.Components.General.Y_Grid.GridConfig
        {
            Id = "grid-borclular-hesap-durumu",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Row
        };
    }
}
