/*
 * Renders a tab page that lists subscription plans with summary cards, a filterable read-only grid
 * and a footer of action buttons, using a hand-built render tree instead of markup. OnInitialized
 * prepares the grid columns, the filter dropdowns and the footer fragment, and the first render
 * then starts LoadGridData. LoadGridData fetches the plans through ApiService, maps each one to
 * AbonePlanListModel, rebuilds the period dropdown from the new data, and narrows the list with
 * the active filters read from the GridViewTemplate. Items, FilteredItems and SelectedItem are
 * shared state: the cards count Items, the grid shows FilteredItems, and the footer and
 * context-menu actions act on SelectedItem. FromPopup switches the page between picking a plan to
 * return to a caller and managing plans in its own tab.
 */
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.Abone.Models;
using Client.Pages.Abone.PlanKart;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Net;

namespace Client.Pages.Abone
{
    /// <summary>
    /// Implements the tab page contract and builds its whole UI in BuildRenderTree, so every
    /// element and component carries a literal sequence number.
    /// </summary>
    public class PlanAra : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Filled once by SetFooterButtons during OnInitialized. The fragment reads FromPopup each
        /// time it renders, so the set of buttons follows the current mode.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public string Title { get; set; } = "Abonelik Planları";
        public string Id { get; set; } = "abone_plan_ara";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.OnlyBackButton;

        public Dictionary<string, object> PageParameters { get; set; } = new Dictionary<string, object>();
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true for this page.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        /// <summary>
        /// Assigning this replaces the footer. An assignment made before OnInitialized is
        /// overwritten there by SetFooterButtons.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        /// <summary>
        /// Changes the outer CSS classes, the grid height, what a row double-click does and which
        /// footer buttons are shown.
        /// </summary>
        public bool FromPopup { get; set; }

        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private Services.EnumService EnumService { get; set; }
        [Inject] private Services.DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Set to true at start-up and at the start of each load, and cleared on both the success
        /// and the failure path of LoadGridData.
        /// </summary>
        private bool LoadingPanelVisible { get; set; }

        /// <summary>
        /// Toast, MessageBox and gridView are set only by reference captures in BuildRenderTree, so
        /// they are null until the first render has completed.
        /// </summary>
        private ToastProvider Toast { get; set; }
        private MessageBox MessageBox { get; set; }
        private GridViewTemplate gridView { get; set; }

        /// <summary>
        /// Holds every mapped plan, ordered by plan_adi. The summary cards count this list rather
        /// than FilteredItems, so their numbers ignore the active filters.
        /// </summary>
        private List<AbonePlanListModel> Items { get; set; } = new();
        /// <summary>
        /// The subset passed to the grid as its data source. It is replaced with a new list on
        /// every load.
        /// </summary>
        private List<AbonePlanListModel> FilteredItems { get; set; } = new();
        private List<GridColumnConfig> GridColumns { get; set; } = new();
        private YGrid<AbonePlanListModel> grid { get; set; }
        /// <summary>
        /// Set by the grid's selection callback and by a double-click. After each reload it is
        /// looked up again by id in FilteredItems.
        /// </summary>
        private AbonePlanListModel SelectedItem { get; set; }

        /// <summary>
        /// Both lists start with an empty key labelled "Tümü". ApplyFilter treats a blank value as
        /// "no filter".
        /// </summary>
        private List<KeyValuePair<string, string>> DurumDropdownData { get; set; } = new();
        private List<KeyValuePair<string, string>> PeriyotDropdownData { get; set; } = new();

        /// <summary>
        /// Computed on every read, so each render passes the grid a new config object. In popup
        /// mode the height is 80vh minus 110px instead of the full viewport minus 100px.
        /// </summary>
        private GridConfig GridConfig => new GridConfig
        {
            Id = "grid-abone-plan",
            Height = FromPopup ? "calc(80vh - 110px)" : $"calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple,
        };

        /// <summary>
        /// No-op. The page takes no action when a popup item is selected.
        /// </summary>
        public Task OnPopupItemSelected<TData>(TData data)
        {
            return Task.CompletedTask;
        }

        public Task ClearPopupSelectedFunctions()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Nothing to release. The component holds no subscriptions or timers.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// The sequence numbers must stay unique and fixed for each position so Blazor's diff
        /// matches elements between renders. The visible content sits inside a d-none d-md-block
        /// wrapper, so it shows only from the md breakpoint up.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");
            builder.AddMarkupContent(2, "<div class=\"d-block d-md-none\"></div>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-none d-md-block");

            builder.OpenComponent<LoadingPanelComponent>(5);
            builder.AddComponentParameter(6, "Visible", LoadingPanelVisible);
            // Writes the panel's own visibility change back to the field, giving a two-way
            // binding.
            builder.AddComponentParameter(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { LoadingPanelVisible = value; }));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(9, "div");
                content.AddAttribute(10, "class", "row g-3 mb-3");

                content.OpenElement(11, "div");
                content.AddAttribute(12, "class", "col-md-3");
                content.OpenElement(13, "div");
                content.AddAttribute(14, "class", "card border-0 shadow-sm h-100");
                content.OpenElement(15, "div");
                content.AddAttribute(16, "class", "card-body");
                content.AddMarkupContent(17, "<div class=\"text-muted fs-7 mb-1\">Toplam Plan</div>");
                content.OpenElement(18, "div");
                content.AddAttribute(19, "class", "fs-2 fw-bold");
                // Item count of the full list, not the filtered one.
                content.AddContent(20, Items.Count);
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(22, "div");
                content.AddAttribute(23, "class", "col-md-3");
                content.OpenElement(24, "div");
                content.AddAttribute(25, "class", "card border-0 shadow-sm h-100");
                content.OpenElement(26, "div");
                content.AddAttribute(27, "class", "card-body");
                content.AddMarkupContent(28, "<div class=\"text-muted fs-7 mb-1\">Aktif</div>");
                content.OpenElement(29, "div");
                content.AddAttribute(30, "class", "fs-2 fw-bold");
                // Compares against the exact strings that MapToListModel writes. Renaming a status
                // label there requires the same change here and in InitDropdowns.
                content.AddContent(31, Items.Count(x => x.durum == "Aktif"));
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(33, "div");
                content.AddAttribute(34, "class", "col-md-3");
                content.OpenElement(35, "div");
                content.AddAttribute(36, "class", "card border-0 shadow-sm h-100");
                content.OpenElement(37, "div");
                content.AddAttribute(38, "class", "card-body");
                content.AddMarkupContent(39, "<div class=\"text-muted fs-7 mb-1\">Pasif</div>");
                content.OpenElement(40, "div");
                content.AddAttribute(41, "class", "fs-2 fw-bold");
                content.AddContent(42, Items.Count(x => x.durum == "Pasif"));
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(44, "div");
                content.AddAttribute(45, "class", "col-md-3");
                content.OpenElement(46, "div");
                content.AddAttribute(47, "class", "card border-0 shadow-sm h-100");
                content.OpenElement(48, "div");
                content.AddAttribute(49, "class", "card-body");
                content.AddMarkupContent(50, "<div class=\"text-muted fs-7 mb-1\">Aylık Plan</div>");
                content.OpenElement(51, "div");
                content.AddAttribute(52, "class", "fs-2 fw-bold");
                // Counts periods whose text contains "Aylık". For example "1 Aylık" and "3 Aylık"
                // both count, while "-" and the weekly or yearly texts do not.
                content.AddContent(53, Items.Count(x => x.periyot?.Contains("Aylık") ?? false));
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();

                content.CloseElement();

                content.OpenComponent<GridViewTemplate>(55);
                // On the first render grid is not captured yet, so this passes null until a later
                // render.
                content.AddComponentParameter(56, "grid", grid?.GridRef);
                content.AddComponentParameter(57, "pageId", Id);
                content.AddComponentParameter(58, "gridId", "AbonePlanListModel");
                // Applying filters calls LoadGridData, which fetches the list from the API again
                // and then filters it on the client.
                content.AddComponentParameter(59, "FilterApply", EventCallback.Factory.Create(this, LoadGridData));
                content.AddAttribute(60, "Filters", (RenderFragment)(filters =>
                {
                    filters.OpenComponent<CustomFilterComponent<KeyValuePair<string, string>>>(61);
                    // Keys are the status strings, so a selected key can be matched directly
                    // against durum in ApplyFilter.
                    filters.AddComponentParameter(62, "Items", DurumDropdownData);
                    filters.AddComponentParameter(63, "Caption", "Durum");
                    filters.AddComponentParameter(64, "Name", "durum");
                    filters.AddComponentParameter(65, "TextFieldName", "Value");
                    filters.AddComponentParameter(66, "ValueFieldName", "Key");
                    filters.AddComponentParameter(67, "DefaultValue", new KeyValuePair<string, string>("", "Tümü"));
                    filters.CloseComponent();

                    filters.OpenComponent<CustomFilterComponent<KeyValuePair<string, string>>>(69);
                    // Keys equal the display text built by BuildPeriyotText, so period filtering
                    // matches whole strings such as "3 Aylık".
                    filters.AddComponentParameter(70, "Items", PeriyotDropdownData);
                    filters.AddComponentParameter(71, "Caption", "Periyot");
                    filters.AddComponentParameter(72, "Name", "periyot");
                    filters.AddComponentParameter(73, "TextFieldName", "Value");
                    filters.AddComponentParameter(74, "ValueFieldName", "Key");
                    filters.AddComponentParameter(75, "DefaultValue", new KeyValuePair<string, string>("", "Tümü"));
                    filters.CloseComponent();
                }));
                content.AddAttribute(76, "GridBody", (RenderFragment)(body =>
                {
                    body.OpenComponent<YGrid<AbonePlanListModel>>(77);
                    body.AddComponentParameter(78, "Config", GridConfig);
                    body.AddComponentParameter(79, "Columns", GridColumns);
                    body.AddComponentParameter(80, "DataSource", FilteredItems);
                    body.AddComponentParameter(81, "SelectedDataItem", SelectedItem);
                    body.AddComponentParameter(82, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, OnSelectedItemChanged));
                    body.AddComponentParameter(83, "IsReadOnly", true);
                    body.AddComponentParameter(84, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, GridDoubleClickedRow));
                    // Selects the right-clicked row before adding the menu items. "Düzenle" reads
                    // the row at the clicked index directly, while "Sil" acts on whatever
                    // SelectedItem holds when it is clicked.
                    body.AddComponentParameter(85, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, (RowContextMenuArgs e) =>
                    {
                        grid?.SelectRow(e.VisibleIndex, true);
                        GridHelper.AddCustomItem(e, "Yeni", async () => await YeniPlan(), "fas fa-plus", true, false, "", null);
                        GridHelper.AddCustomItem(e, "Düzenle", async () =>
                        {
                            var item = grid?.GetDataItem(e.VisibleIndex) as AbonePlanListModel;
                            if (item is not null)
                            {
                                await AcPlanKarti(item.id);
                            }
                        }, "fas fa-edit", true, false, "", null);
                        GridHelper.AddCustomItem(e, "Sil", async () => await SeciliPlaniSil(), "fas fa-trash", true, false, "", null);
                        GridHelper.AddCustomItem(e, "Yenile", async () => await LoadGridData(), "fas fa-arrows-rotate", true, false, "", null);
                    }));
                    // Captures the grid instance used for row lookup, row selection and the
                    // GridRef passed to GridViewTemplate.
                    body.AddComponentReferenceCapture(86, value => grid = (YGrid<AbonePlanListModel>)value);
                    body.CloseComponent();
                }));
                content.AddComponentReferenceCapture(87, value => gridView = (GridViewTemplate)value);
                content.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(89);
            builder.AddComponentReferenceCapture(90, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<MessageBox>(92);
            builder.AddComponentReferenceCapture(93, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs before any data exists, so the period dropdown holds only "Tümü" at this point. No
        /// data is loaded here.
        /// </summary>
        protected override void OnInitialized()
        {
            LoadingPanelVisible = true;
            InitColumns();
            InitDropdowns();
            SetFooterButtons();
            base.OnInitialized();
        }

        /// <summary>
        /// Loading after the first render means Toast and gridView have been captured, so errors
        /// can be shown and filters read. The task is not awaited; LoadGridData triggers its own
        /// re-renders.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                _ = LoadGridData();
            }

            base.OnAfterRender(firstRender);
        }

        private void InitColumns()
        {
            // seq increments once per column, so the order of these calls is the column order.
            var builder = new GridColumnsBuilder();
            var seq = 0;

            // The id column is included but hidden.
            builder
                .AddReadOnlyColumn("ID", nameof(AbonePlanListModel.id), seq++)
                .Width("60")
                .Hidden();

            builder
                .AddReadOnlyColumn("Plan Kodu", nameof(AbonePlanListModel.plan_kodu), seq++)
                .Width("140");

            builder
                .AddReadOnlyColumn("Plan", nameof(AbonePlanListModel.plan_adi), seq++)
                .MinWidth(220)
                .Width("auto");

            builder
                .AddReadOnlyColumn("Durum", nameof(AbonePlanListModel.durum), seq++)
                .Width("120");

            builder
                .AddReadOnlyColumn("Periyot", nameof(AbonePlanListModel.periyot), seq++)
                .Width("160");

            builder
                .AddReadOnlyColumn("Açıklama", nameof(AbonePlanListModel.aciklama), seq++)
                .MinWidth(250)
                .Width("auto");

            GridColumns = builder.Build();
        }

        private void InitDropdowns()
        {
            // Fixed list whose keys must match the "Aktif"/"Pasif" values produced by
            // MapToListModel.
            DurumDropdownData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("", "Tümü"),
                new KeyValuePair<string, string>("Aktif", "Aktif"),
                new KeyValuePair<string, string>("Pasif", "Pasif"),
            };

            // Rebuilt from the current Items. For example, periods "1 Aylık", "3 Aylık", "1 Aylık"
            // and "-" produce "Tümü" followed by the three distinct texts, sorted. "-" appears
            // because it is not whitespace.
            PeriyotDropdownData = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("", "Tümü") };
            PeriyotDropdownData.AddRange(
                Items.Where(x => !string.IsNullOrWhiteSpace(x.periyot))
                     .Select(x => x.periyot)
                     .Distinct()
                     .OrderBy(x => x)
                     .Select(x => new KeyValuePair<string, string>(x, x)));
        }

        /// <summary>
        /// A null argument or an object of another type leaves SelectedItem null.
        /// </summary>
        private Task OnSelectedItemChanged(object item)
        {
            SelectedItem = item as AbonePlanListModel;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shows the loading panel and renders before the request, so the panel is visible while
        /// the data is fetched.
        /// </summary>
        private async Task LoadGridData()
        {
            LoadingPanelVisible = true;
            await InvokeAsync(StateHasChanged);

            // The call is not awaited, so it runs synchronously here. Success requires both HTTP
            // 200 and a DURUM equal to the success message.
            RequestResultModel<List<AbonePlanModel>> sonuc = Api.Send<List<AbonePlanModel>>(EndPoints.AbonePlanGetList);
            // On failure the lists and the selection are cleared and the dropdowns rebuilt, so the
            // period list falls back to "Tümü" alone. The API message is shown when present,
            // otherwise a default text.
            if (sonuc.Status != HttpStatusCode.OK || sonuc.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                Items = new List<AbonePlanListModel>();
                FilteredItems = new List<AbonePlanListModel>();
                SelectedItem = null;
                InitDropdowns();
                LoadingPanelVisible = false;
                Toast?.ShowError(sonuc.Response?.MESAJ ?? "Plan listesi alınamadı.");
                await InvokeAsync(StateHasChanged);
                return;
            }

            // A null content payload becomes an empty collection, so a successful but empty
            // response shows zero plans without an error.
            Items = (sonuc.Response?.ICERIK ?? [])
                .Select(MapToListModel)
                .OrderBy(x => x.plan_adi)
                .ToList();

            // Must run after Items is replaced so the period choices match the new data. A period
            // filter that is already active still applies even if its value is no longer offered.
            InitDropdowns();

            IEnumerable<AbonePlanListModel> filtered = Items;
            // Before the first render gridView is null, so no filters apply and FilteredItems
            // equals Items.
            List<Filtre> filters = gridView?.GetFilters() ?? new List<Filtre>();

            // Each active filter narrows the result of the previous one, so different filters
            // combine as AND.
            foreach (Filtre filter in filters.Where(x => x.FilterActive))
            {
                filtered = ApplyFilter(filtered, filter);
            }

            FilteredItems = filtered.ToList();

            // Keeps the selection only if the same id is still visible. For example, if the
            // selected plan with id 7 is filtered out, SelectedItem becomes null.
            if (SelectedItem is not null)
            {
                SelectedItem = FilteredItems.FirstOrDefault(x => x.id == SelectedItem.id);
            }

            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// akpas equal to 1 gives "Aktif". Any other value, including null or 0, gives "Pasif".
        /// </summary>
        private static AbonePlanListModel MapToListModel(AbonePlanModel item)
        {
            return new AbonePlanListModel
            {
                id = item.id,
                plan_kodu = item.kod,
                plan_adi = item.adi,
                durum = item.akpas == 1 ? "Aktif" : "Pasif",
                periyot = BuildPeriyotText(item.pertip, item.perdeger),
                aciklama = item.ack,
            };
        }

        /// <summary>
        /// Example: type 2 with value 3 gives "3 Aylık". A value that is null, 0 or negative is
        /// raised to 1, so type 1 with a null value gives "1 Haftalık". A type other than 1–3, or
        /// null, gives "-" and ignores the value.
        /// </summary>
        private static string BuildPeriyotText(int? periyotTipi, int? periyotDegeri)
        {
            var tipText = periyotTipi switch
            {
                1 => "Haftalık",
                2 => "Aylık",
                3 => "Yıllık",
                _ => "-"
            };

            var deger = Math.Max(periyotDegeri ?? 1, 1);
            return tipText == "-"
                ? tipText
                : $"{deger} {tipText}";
        }

        /// <summary>
        /// Returns the source unchanged when the filter value is blank, which is how the "Tümü"
        /// entry disables a filter.
        /// </summary>
        private static IEnumerable<AbonePlanListModel> ApplyFilter(IEnumerable<AbonePlanListModel> source, Filtre filter)
        {
            if (string.IsNullOrWhiteSpace(filter.FilterValue1))
                return source;

            // Splits on commas, trims spaces and single quotes, and matches case-insensitively.
            // For example "'Aktif', 'pasif'" becomes {Aktif, pasif} and matches both statuses.
            var values = filter.FilterValue1
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(v => v.Trim('\''))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // Only the durum and periyot filters are handled. A filter with any other name leaves
            // the list as it is.
            return filter.FilterName switch
            {
                nameof(AbonePlanListModel.durum) => source.Where(x => values.Contains(x.durum)),
                nameof(AbonePlanListModel.periyot) => source.Where(x => values.Contains(x.periyot)),
                _ => source
            };
        }

        /// <summary>
        /// Looks up the row by its visible index. If the lookup yields no plan, nothing happens.
        /// </summary>
        private async Task GridDoubleClickedRow(GridRowClickEventArgs e)
        {
            var item = grid?.GetDataItem(e.VisibleIndex) as AbonePlanListModel;
            if (item is not null)
            {
                await CiftTiklandi(item);
            }
        }

        /// <summary>
        /// Stores the clicked item as the selection first. In popup mode the plan is returned to
        /// the caller; otherwise its card opens in a tab.
        /// </summary>
        private async Task CiftTiklandi(AbonePlanListModel item)
        {
            SelectedItem = item;

            if (FromPopup)
            {
                await SeciliPlaniGonder(item);
                return;
            }

            await AcPlanKarti(item.id);
        }

        /// <summary>
        /// Opens the plan card with the plan id as the "id" parameter. Nothing happens when no tab
        /// layout is available.
        /// </summary>
        private async Task AcPlanKarti(int id)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout is not null)
            {
                await layout.OpenPage<PlanKartPage>(("id", id));
            }
        }

        /// <summary>
        /// Opens the plan card without an id.
        /// </summary>
        private async Task YeniPlan()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout is not null)
            {
                await layout.OpenPage<PlanKartPage>();
            }
        }

        /// <summary>
        /// The double-click passes the clicked item, and the footer "Seç" button passes nothing and
        /// falls back to SelectedItem. Popups are closed before the selected plan is sent.
        /// </summary>
        private async Task SeciliPlaniGonder(AbonePlanListModel item = null)
        {
            var secilen = item ?? SelectedItem;
            if (secilen is null)
            {
                Toast?.ShowError("Seçmek istediğiniz planı işaretleyiniz.");
                return;
            }

            var layout = TabPageManager.GetTabLayout();
            if (layout is not null)
            {
                await layout.ClosePopups();
                await layout.SendPopupData(secilen);
            }
        }

        private async Task SeciliPlaniDuzenle()
        {
            if (SelectedItem is null)
            {
                Toast?.ShowError("Düzenlemek istediğiniz planı seçiniz.");
                return;
            }

            await AcPlanKarti(SelectedItem.id);
        }

        /// <summary>
        /// Opens the subscription card with planIle set to true and the selected plan's id as
        /// planId.
        /// </summary>
        private async Task SeciliPlanlaAbonelikAc()
        {
            if (SelectedItem is null)
            {
                Toast?.ShowError("Abonelik üretmek istediğiniz planı seçiniz.");
                return;
            }

            var layout = TabPageManager.GetTabLayout();
            if (layout is not null)
            {
                await layout.OpenPage<Abone.AboneKart>(
                    ("planIle", true),
                    ("planId", SelectedItem.id));
            }
        }

        /// <summary>
        /// Requires a selection and a Yes answer to the confirmation before the delete request is
        /// sent with the id as a string. On failure the selection is kept and an error is shown.
        /// </summary>
        private async Task SeciliPlaniSil()
        {
            if (SelectedItem is null)
            {
                Toast?.ShowError("Silmek istediğiniz planı seçiniz.");
                return;
            }

            var result = await MessageBox.ShowQuestion("Seçili planı silmek istiyor musunuz?", "Soru");
            if (result != DialogResult.Yes)
                return;

            var response = Api.Send<bool>(EndPoints.AbonePlanDelete, ("id", SelectedItem.id.ToString()));
            if (response.Status != HttpStatusCode.OK || response.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                Toast?.ShowError(response.Response?.MESAJ ?? "Plan silinemedi.");
                return;
            }

            // Cleared before the reload so the restore-by-id step does not look for the deleted
            // plan. The success toast appears only after the reload completes.
            SelectedItem = null;
            await LoadGridData();
            Toast?.ShowSuccess("Plan silindi.");
        }

        /// <summary>
        /// Popup mode shows "Seç", "Yenile" and "Kapat". Otherwise the footer shows "Yeni",
        /// "Abonelik Oluştur", "Düzenle", "Sil", "Yenile" and "Kapat". Both variants use one fixed
        /// set of sequence numbers so the diff stays stable when the mode changes.
        /// </summary>
        private void SetFooterButtons()
        {
            _footerFragment = context => builder =>
            {
                builder.OpenElement(94, "div");
                builder.AddAttribute(95, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                if (FromPopup)
                {
                    builder.OpenComponent<QuavinexTooltipButton>(96);
                    builder.AddComponentParameter(97, nameof(QuavinexTooltipButton.TooltipText), "Seç");
                    builder.AddComponentParameter(98, nameof(QuavinexTooltipButton.CssClass), $"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                    builder.AddComponentParameter(99, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-check fs-4");
                    builder.AddComponentParameter(100, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () => await SeciliPlaniGonder()));
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<QuavinexTooltipButton>(101);
                    builder.AddComponentParameter(102, nameof(QuavinexTooltipButton.TooltipText), "Yeni");
                    builder.AddComponentParameter(103, nameof(QuavinexTooltipButton.CssClass), $"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                    builder.AddComponentParameter(104, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-plus fs-4");
                    builder.AddComponentParameter(105, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () => await YeniPlan()));
                    builder.CloseComponent();

                    builder.OpenComponent<QuavinexTooltipButton>(106);
                    builder.AddComponentParameter(107, nameof(QuavinexTooltipButton.TooltipText), "Abonelik Oluştur");
                    builder.AddComponentParameter(108, nameof(QuavinexTooltipButton.CssClass), $"w-35px h-35px btn btn-icon btn-light-success hover-elevate-up me-2");
                    builder.AddComponentParameter(109, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-file-circle-plus fs-4");
                    builder.AddComponentParameter(110, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () => await SeciliPlanlaAbonelikAc()));
                    builder.CloseComponent();

                    builder.OpenComponent<QuavinexTooltipButton>(111);
                    builder.AddComponentParameter(112, nameof(QuavinexTooltipButton.TooltipText), "Düzenle");
                    builder.AddComponentParameter(113, nameof(QuavinexTooltipButton.CssClass), $"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                    builder.AddComponentParameter(114, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-edit fs-4");
                    builder.AddComponentParameter(115, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () => await SeciliPlaniDuzenle()));
                    builder.CloseComponent();

                    builder.OpenComponent<QuavinexTooltipButton>(116);
                    builder.AddComponentParameter(117, nameof(QuavinexTooltipButton.TooltipText), "Sil");
                    builder.AddComponentParameter(118, nameof(QuavinexTooltipButton.CssClass), $"w-35px h-35px btn btn-icon btn-light-danger hover-elevate-up me-2");
                    builder.AddComponentParameter(119, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-trash fs-4");
                    builder.AddComponentParameter(120, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () => await SeciliPlaniSil()));
                    builder.CloseComponent();
                }

                builder.OpenComponent<QuavinexTooltipButton>(121);
                builder.AddComponentParameter(122, nameof(QuavinexTooltipButton.TooltipText), "Yenile");
                builder.AddComponentParameter(123, nameof(QuavinexTooltipButton.CssClass), $"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(124, nameof(QuavinexTooltipButton.IconCssClass), $"bi bi-repeat fs-4");
                builder.AddComponentParameter(125, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () => await LoadGridData()));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(127);
                builder.AddComponentParameter(128, nameof(QuavinexTooltipButton.TooltipText), "Kapat");
                builder.AddComponentParameter(129, nameof(QuavinexTooltipButton.CssClass), $"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(130, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-times fs-4");
                // Closes this page through the tab layout, passing true as the second argument.
                // Nothing happens when no layout is available.
                builder.AddComponentParameter(131, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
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
    }
}
