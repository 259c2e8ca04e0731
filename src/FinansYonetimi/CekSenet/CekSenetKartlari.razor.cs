/*
 * Shows a tab page with a server-paged, read-only grid of CekSenetKartListModel rows loaded from
 * "/ceksenet/kartpagerlist", plus a separate mobile list that CSS shows only on small screens.
 * OnInitialized sets the current-month date filter, the column list and the custom footer.
 * OnCreatingPage can replace that date range with one passed in as tab parameters. After the first
 * render, LoadGridData creates the data source, whose callback sends the grid view's filters with
 * each request and updates the loading panel and the row count. Double-click, the context menu's
 * edit item and the mobile "open" event all open the shared CekSenetKart editor, and its submit
 * callback reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using global::Client.Components.FilterComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using DevExpress.Blazor;
using global::Client.Components.Grid;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.JSInterop;
using static Client.Components.Utilities.TabLayoutManager;
using XtraReport = DevExpress.XtraReports.UI.XtraReport;

namespace Client.Pages.FinansYonetimi.CekSenet
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout can host it; SinglePage is a fixed true, and
    /// Title, Id, FooterType and FooterFragment describe the page to that host.
    /// </summary>
    public class CekSenetKartlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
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
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// This literal is only the starting value; OnInitialized replaces it with the localized
        /// "ceksenetkartlari" text.
        /// </summary>
        public string Title { get; set; } = "Çek Senet Kartları";
        /// <summary>
        /// Also passed as pageId to GridViewTemplate, so changing it changes the id that template
        /// receives for this page.
        /// </summary>
        public string Id { get; set; } = "finansyonetimi_ceksenet_ceksenetlist";
        /// <summary>
        /// Custom footer type; the matching content is the FooterFragment built in OnInitialized.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;


        /// <summary>
        /// Stays null until OnInitialized assigns the footer lambda.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it is null until the first render
        /// completes; OnAfterRender checks it before loading mobile data.
        /// </summary>
        private CekSenetKartlariMobil.CekSenetKartlariMobil cekSenetKartlariMobil;

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Starts true so the panel covers the grid before the first request; the data-source
        /// callback sets it true at the start of each request and false once
        /// GridHelper.CheckRequestLoadingState reports the url as done.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Null on the first render because LoadGridData only runs from OnAfterRender; each refresh
        /// replaces it with a new instance.
        /// </summary>
        protected GridDevExtremeDataSource<CekSenetKartListModel> CekSenetKartDataSource;

        /// <summary>
        /// The int key and caption pick the date filter's preset: OnInitialized uses key 7 with "Bu
        /// Ay", and OnCreatingPage uses -1 with "Özel" for a supplied range.
        /// </summary>
        public KeyValuePair<int, Tuple<string, DateTime, DateTime>> DefaultDate { get; set; }
        /// <summary>
        /// Captured editor component; every edit path calls its Init with the row id.
        /// </summary>
        protected CekSenetKart CekSenetKart { get; set; }

        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();

        /// <summary>
        /// Captured reference to the grid; its GridRef is passed to GridViewTemplate and receives
        /// the total item count after each request.
        /// </summary>
        protected Client.Components.Grid.YGrid<CekSenetKartListModel> grid { get; set; }
        protected GridViewTemplate gridView { get; set; }

        private DxContextMenu FooterAddContextMenu_DevirOlustur { get; set; }

        /// <summary>
        /// Renders both layouts at once, and Bootstrap display classes choose which one is visible.
        /// The CekSenetKart editor sits outside both wrappers, so either view can open it. Sequence
        /// numbers are fixed constants, and Blazor's diffing depends on them staying stable.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Inside a popup the wrapper takes the full height and width; otherwise it only gets
            // horizontal margins.
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-block d-md-none");
            builder.OpenComponent<CekSenetKartlariMobil.CekSenetKartlariMobil>(4);
            // The mobile component raises an (event type, row) tuple, which HandleItemClick
            // filters down to the "open" case.
            builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, CekSenetKartListModel)>(this, new Func<(string, CekSenetKartListModel), Task>(HandleItemClick)));
            builder.AddComponentReferenceCapture(6, value => cekSenetKartlariMobil = (CekSenetKartlariMobil.CekSenetKartlariMobil)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "d-none d-md-block");
            builder.OpenElement(9, "div");
            builder.OpenComponent<LoadingPanelComponent>(10);
            builder.AddComponentParameter(11, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(12, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(13, "ZIndex", (int?)10);
            builder.AddComponentParameter(14, "Visible", LoadingPanelVisible);
            // Two-way binding: when the panel changes its own visibility, the field follows so the
            // next render does not reset it.
            builder.AddComponentParameter(15, "VisibleChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => LoadingPanelVisible = value)));
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<GridViewTemplate>(17);
                // On the first render grid is still null, so GridViewTemplate gets null here until
                // a later render passes the captured GridRef.
                panelBuilder.AddComponentParameter(18, "grid", grid?.GridRef);
                panelBuilder.AddComponentParameter(19, "pageId", Id);
                panelBuilder.AddComponentParameter(20, "gridId", "CekSenetKartListModel");
                // These filters render inside the grid view; the data-source callback collects the
                // active filter list through gridView.GetFilters(false) and sends it with every
                // request.
                panelBuilder.AddAttribute(21, "Filters", (RenderFragment)(filterBuilder =>
                {
                    filterBuilder.OpenComponent<DateFilterComponent>(22);
                    filterBuilder.AddComponentParameter(23, "Caption", (string)Localizer["vadetarihi"]);
                    filterBuilder.AddComponentParameter(24, "DefaultDate", DefaultDate);
                    filterBuilder.AddComponentParameter(25, "Name", "vadetarih");
                    filterBuilder.CloseComponent();

                    filterBuilder.OpenComponent<CustomRangeFilterComponent<double>>(26);
                    filterBuilder.AddComponentParameter(27, "Caption", Localizer["tutar"].Value);
                    filterBuilder.AddComponentParameter(28, "Name", "tutar");
                    filterBuilder.CloseComponent();
                }));
                panelBuilder.AddAttribute(29, "GridBody", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.OpenComponent<Client.Components.Grid.YGrid<CekSenetKartListModel>>(30);
                    // GridConfig is an expression-bodied property, so each render passes a freshly
                    // built config object.
                    bodyBuilder.AddComponentParameter(31, "Config", GridConfig);
                    bodyBuilder.AddComponentParameter(32, "Columns", GridColumns);
                    bodyBuilder.AddComponentParameter(33, "IsReadOnly", true);
                    bodyBuilder.AddComponentParameter(34, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, new Func<GridRowClickEventArgs, Task>(gridDoubleClickedRow)));
                    bodyBuilder.AddComponentParameter(35, "DevExtremeDataSource", CekSenetKartDataSource);
                    // Right-clicking selects that row, then adds a refresh item and a
                    // permission-guarded edit item to the row's context menu.
                    bodyBuilder.AddComponentParameter(36, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, new Action<RowContextMenuArgs>(e =>
                    {
                        grid?.SelectRow(e.VisibleIndex, true);

                        // Refresh rebuilds the data source through LoadGridData instead of
                        // reloading the existing one.
                        GridHelper.AddCustomItem(e, Localizer["yenile"], () => LoadGridData(), "fas fa-arrows-rotate", true, false, "", null);

                        GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
                        {
                            // Without the edit permission the item does nothing, and no message is
                            // shown.
                            if (!permissionManager.HasPermission("Finans.CekSenet.Kartlari.Duzenle")) return;

                            var item = grid?.GetDataItem(e.VisibleIndex) as CekSenetKartListModel;

                            if (item is not null)
                            {
                                // The tab layout is only checked for null; the editor is opened
                                // directly with the row id.
                                var tabLayout = TabPageManager.GetTabLayout();

                                if (tabLayout != null)
                                    await CekSenetKart?.Init(item.id);
                            }
                        }, "fas fa-edit", true, false, "", null);
                    })));
                    // Captures the grid instance that LoadGridData's callback, ItemSubmit and the
                    // row handlers all use.
                    bodyBuilder.AddComponentReferenceCapture(37, value => grid = (Client.Components.Grid.YGrid<CekSenetKartListModel>)value);
                    bodyBuilder.CloseComponent();
                }));
                panelBuilder.AddComponentReferenceCapture(38, value => gridView = (GridViewTemplate)value);
                panelBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The editor is created with bordro set to false.
            builder.OpenComponent<CekSenetKart>(39);
            builder.AddComponentParameter(40, "bordro", false);
            // The callback is built from a parameterless Action, so the submitted
            // CekSenetKartModel is dropped and ItemSubmit simply reloads the grid.
            builder.AddComponentParameter(41, "onItemSubmit", EventCallback.Factory.Create<CekSenetKartModel>(this, new Action(ItemSubmit)));
            builder.AddComponentReferenceCapture(42, value => CekSenetKart = (CekSenetKart)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs before the first render, so the date default, columns and footer are all ready when
        /// BuildRenderTree first reads them.
        /// </summary>
        protected override void OnInitialized()
        {
            // Builds a range from day 1 to the month's last day, with DaysInMonth giving the end
            // day; for example, in a 30-day month the range runs from day 1 to day 30, both at
            // midnight.
            DefaultDate = new KeyValuePair<int, Tuple<string, DateTime, DateTime>>(7, Tuple.Create("Bu Ay", new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1), new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month))));

            // Must come before the first render, because BuildRenderTree passes GridColumns
            // straight to the grid.
            InitializeColumnConfigs();

            Title = Localizer["ceksenetkartlari"];

            // The footer holds two icon buttons: refresh, which calls LoadGridData, and close,
            // which asks the current tab layout to close this page.
            _footerFragment = (context) => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", (string)Localizer["yenile"]);
                __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-repeat fs-4");
                // Because the callback targets this component, Blazor re-renders after
                // LoadGridData, which is how the new data source reaches the grid.
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(LoadGridData)));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(7);
                __builder.AddComponentParameter(8, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                // When no tab layout is available the close button does nothing.
                __builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    var tabLayout = TabPageManager.GetTabLayout();

                    if (tabLayout != null)
                        await tabLayout.ClosePage(this, true);
                })));
                __builder.CloseComponent();

                __builder.CloseElement();
            };

            base.OnInitialized();
        }


        /// <summary>
        /// Replaces DefaultDate only when both "baslangic_tarih" and "bitis_tarih" are present and
        /// both hold DateTime values; otherwise the current-month default stays.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            if (e.Parameters.Any(l => l.Key == "baslangic_tarih"))
            {
                if (e.Parameters.Any(l => l.Key == "bitis_tarih"))
                {
                    if (e.Parameters["baslangic_tarih"] is DateTime && e.Parameters["bitis_tarih"] is DateTime)
                    {
                        DateTime? _start = e.Parameters["baslangic_tarih"] as DateTime?;
                        DateTime? _end = e.Parameters["bitis_tarih"] as DateTime?;

                        if (_start.HasValue && _end.HasValue)
                        {
                            // Keeps only the date part of each value, so a start of 14:30 on some
                            // day becomes midnight of that same day; the key becomes -1 with
                            // caption "Özel".
                            DefaultDate = new KeyValuePair<int, Tuple<string, DateTime, DateTime>>(-1, Tuple.Create("Özel", new DateTime(_start.Value.Year, _start.Value.Month, _start.Value.Day), new DateTime(_end.Value.Year, _end.Value.Month, _end.Value.Day)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On the first render the grid, grid view and mobile references have just been captured.
        /// The requested re-render lets BuildRenderTree pass the real GridRef and the data source
        /// created here.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                StateHasChanged();
                LoadGridData();

                if (firstRender && cekSenetKartlariMobil != null)
                {
                    // The mobile list loads its own data separately from the desktop grid's data
                    // source.
                    cekSenetKartlariMobil?.LoadMobileData();
                }
            }

            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Each call builds a new data source pointed at the absolute pager-list URL; the grid
        /// invokes the callback for each load, passing a request url and a cancellation token.
        /// </summary>
        protected virtual void LoadGridData()
        {
            Uri uri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/ceksenet/kartpagerlist");
            CekSenetKartDataSource = new GridDevExtremeDataSource<CekSenetKartListModel>(async (url, cancellationToken) =>
            {
                LoadingPanelVisible = true;
                // InvokeAsync runs StateHasChanged on the component's dispatcher, since the
                // callback is started by the data source rather than by a Blazor event.
                await InvokeAsync(() => StateHasChanged());

                // The cast requires the registered AuthenticationStateProvider to be a
                // CustomAuthStateProvider; with any other provider it throws InvalidCastException.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(token);

                // Null while gridView has not been captured; the list is passed to the request
                // helper as is.
                List<QUAVINEXModels.Models.Api.Filtre> filtreler = gridView?.GetFilters(false);
                (Stream, int) res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, httpClient,
                    filtreler,
                    grid?.GridRef);

                // Item2 carries the total row count, and -1 means none was returned, in which case
                // the grid's previous ItemCount is left unchanged.
                if (res.Item2 != -1)
                {
                    if (grid?.GridRef != null)
                    {
                        grid.GridRef.ItemCount = res.Item2;
                    }
                }

                // Only requests the helper reports as finished hide the panel, so for other urls
                // it stays visible until a later request completes.
                if (GridHelper.CheckRequestLoadingState(url))
                {
                    LoadingPanelVisible = false;
                }

                await InvokeAsync(() => StateHasChanged());

                // Item1 is the response stream, which the data source reads the rows from.
                return res.Item1;
            }, uri);

            // Failures while loading are passed to GridHelper.GridException together with
            // NavigationManager.
            CekSenetKartDataSource.ExceptionHandler = e => GridHelper.GridException(Navigation, e);
        }


        /// <summary>
        /// Clears any multi-row selection before reloading, so rows selected before the edit do not
        /// stay selected.
        /// </summary>
        protected void ItemSubmit()
        {
            grid?.DeselectAllAsync();
            grid?.Reload();
        }

        #region DblClick Row
        /// <summary>
        /// Same permission rule as the context menu's edit item. Task.Delay(0) returns an already
        /// completed task, so execution continues straight on to the row lookup.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {

            if (!permissionManager.HasPermission("Finans.CekSenet.Kartlari.Duzenle")) return;

            await Task.Delay(0);

            var item = grid?.GetDataItem(e.VisibleIndex) as CekSenetKartListModel;

            if (item is not null)
                await CekSenetKart?.Init(item.id);
        }


        /// <summary>
        /// Overload for the mobile view, which passes the row model directly instead of a grid
        /// index.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(CekSenetKartListModel ceksenetkart)
        {
            if (!permissionManager.HasPermission("Finans.CekSenet.Kartlari.Duzenle")) return;


            await Task.Delay(0);

            if (ceksenetkart is not null)
                await CekSenetKart?.Init(ceksenetkart.id);
        }
        #endregion


        // Handle ItemClick event from mobile view
        private async Task HandleItemClick((string, CekSenetKartListModel) e)
        {
            // Only the "open" event type opens the editor; any other event type is ignored.
            var (eventType, ceksenetkart) = e;
            if (eventType == "open")
            {
                await gridDoubleClickedRow(ceksenetkart);
            }
        }


        /// <summary>
        /// The running counter i gives each column the next index, starting at 0, in the order they
        /// are added. The first ten columns are visible and the remaining ones start hidden. All
        /// columns are read-only, auto-width, and have a minimum width of 90 or 100 pixels.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var gridColumnsBuilder = new GridColumnsBuilder();
            var i = 0;
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["vadetarihi"], "vade_tarihi", i++).Width("auto").MinWidth(90);
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["tanzimtarihi"], "tanzim_tarihi", i++).Width("auto").MinWidth(90);
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["portfoyno"], "portfoy_numarasi", i++).Width("auto").MinWidth(100);
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["serinosu"], "seri_numarasi", i++).Width("auto").MinWidth(100);
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["cariadi"], "cari_adi", i++).Width("auto").MinWidth(100);
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["borclusu"], "borclusu", i++).Width("auto").MinWidth(100);
            // "N2" shows two decimals with group separators in the current culture, and right
            // alignment lines up the amounts.
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["tutari"], "tutar", i++).Width("auto").MinWidth(100).AlignRight().Format("N2");
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["bankasi"], "bankasi", i++).Width("auto").MinWidth(100);
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["subesi"], "subesi", i++).Width("auto").MinWidth(100);
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["durumu"], "durum", i++).Width("auto").MinWidth(100);
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["dovizkodu"], "doviz_kodu", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["doviztutar"], "doviz_tutari", i++).Width("auto").MinWidth(100).Hidden().AlignRight().Format("N2");
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["dovizkuru"], "doviz_kur", i++).Width("auto").MinWidth(100).Hidden().AlignRight().Format("N2");
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["kefil"] + " 1", "kefil1", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["kefil"] + " 2", "kefil2", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["bankaadi"], "banka_adi", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["bankaid"], "banka_id", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["cariid"], "cari_id", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["carikodu"], "cari_kod", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["cirocariadi"], "ciro_cari_adi", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["cirocarikodu"], "ciro_cari_kodu", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["devir"], "devir", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["dovizcinsi"], "doviz_id", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["durumid"], "durum", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["eklemetarihi"], "kayit_tarihi", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["ekleyenid"], "kayit_kullanici", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["guncellemetarihi"], "degistirilme_tarihi", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["guncelleyenid"], "degistiren_kullanici", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["hesapnosu"], "hesap_numarasi", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["ibannosu"], "iban", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["ilsube"], "il_sube", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["kartgrpadi"], "kart_grup_adi", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["kartgrpid"], "kart_grup_id", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["odemeyeri"], "odeme_yeri", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["parcalitahsilat"], "parcali_tahsilat", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["puladeti"], "pul_adeti", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["takasbankaadi"], "takas_banka_adi", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["takasbankaadi"], "takas_banka_kodu", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["tcnosu"], "tc_no", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["turu"], "tur", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["vergidairesi"], "vergi_dairesi", i++).Width("auto").MinWidth(100).Hidden();
            gridColumnsBuilder.AddReadOnlyColumn(Localizer["verginosu"], "vergi_numarasi", i++).Width("auto").MinWidth(100).Hidden();


            // Replaces the whole list; BuildRenderTree reads GridColumns on every render.
            GridColumns = gridColumnsBuilder.Build();
        }

        /// <summary>
        /// Each access returns a new config. Height depends on FromPopup, and the grid uses paging,
        /// row context menus and multi-row selection with a selection column.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "grid-ceksenetkartlari-ara",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true, ShowSelectionColumn = true, ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.MultipleRow,
        };
        /// <summary>
        /// Dispose has no body, so nothing held by this page is released here.
        /// </summary>
        public void Dispose() { }
    }
}
