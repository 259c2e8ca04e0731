/*
 * Lists BankaHesapModel records in a tab page, with a card list for small screens and a paged,
 * filterable DevExpress grid for medium screens and up. OnInitialized builds the grid columns and
 * a footer with add, edit, refresh, delete and close buttons. OnAfterRender then creates the
 * remote data source, which posts the filter values and the grid's paging state to the pagerlist
 * endpoint using the user's token. Opening a row either opens the edit card with the record id or,
 * when FromPopup is set, closes the popups and sends the chosen id back to the opener. Deleting
 * asks for confirmation, calls the delete endpoint once per record and reports the results in a
 * toast.
 */
using QUAVINEXModels.Api;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.FinansYonetimi.Banka.BankaHesap;
using Client.Pages.FinansYonetimi.Banka.BankaHesapMobil;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.VisualBasic;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Banka
{
    /// <summary>
    /// Builds its markup by hand in BuildRenderTree rather than from a Razor template, and plugs
    /// into the tab layout through ITabLayoutPage members such as Id, Title, FooterFragment and
    /// SinglePage.
    /// </summary>
    public class BankaHesapAra : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Placeholder only; OnInitialized replaces it with the localized "bankahesapkarti" text.
        /// </summary>
        public string Title { get; set; } = "Banka Hesap Kartı";
        /// <summary>
        /// Also passed as pageId to GridViewTemplate, so the page's saved grid view and filter
        /// state are keyed by this string.
        /// </summary>
        public string Id { get; set; } = "finansyonetimi_banka_bankahesaplist";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Closeable;
        /// <summary>
        /// Starts true so the loading panel covers the grid until the first data response; the data
        /// source callback switches it on and off on each load.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager permissionManager { get; set; } = default!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] private System.Net.Http.HttpClient HttpClient { get; set; } = default!;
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
        /// Each of these references is filled by a reference capture in BuildRenderTree and stays
        /// null until the first render completes.
        /// </summary>
        protected MessageBox MessageBox;
        protected ToastProvider Toast;
        protected YGrid<BankaHesapModel> grid;
        protected GridViewTemplate gridView;
        /// <summary>
        /// Stays null until LoadGridData runs after the first render, so the first render hands the
        /// grid no data source.
        /// </summary>
        protected GridDevExtremeDataSource<BankaHesapModel> BankaDataSource = default!;


        /// <summary>
        /// Assigned in OnInitialized and exposed through FooterFragment, so the tab layout can
        /// render the page's buttons in its own footer.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        BankaHesapMobil.BankaHesapMobil bankaHesapMobil;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true; when the page is requested again while it is already open,
        /// OnSinglePageAlreadyOpenOpened reloads the existing grid.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        public Dictionary<string, object> PageParameters { get; set; }

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        /// <summary>
        /// Changes the outer CSS classes, the grid height in GridConfig, and what opening a row
        /// does in both gridDoubleClickedRow overloads.
        /// </summary>
        public bool FromPopup { get; set; } = false;
        public void Dispose()
        {
        }
        /// <summary>
        /// The null-conditional call skips the reload if the grid was never rendered and captured.
        /// </summary>
        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {

            grid?.Reload();
        }

        /// <summary>
        /// Both responsive blocks are rendered on every pass; Bootstrap display classes only hide
        /// one of them, so the mobile list and the grid both exist and both get loaded. The numbers
        /// are Blazor sequence numbers and must stay fixed and unique within each builder so that
        /// diffing matches frames correctly.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "d-block d-md-none");
            __builder.OpenComponent<BankaHesapMobil.BankaHesapMobil>(4);
            // The mobile list reports actions as an (eventType, model) tuple, which
            // HandleItemClick dispatches on.
            __builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, BankaHesapModel)>(this, new Func<(string, BankaHesapModel), Task>(HandleItemClick)));
            __builder.AddComponentReferenceCapture(6, value => bankaHesapMobil = (BankaHesapMobil.BankaHesapMobil)value);
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "d-none d-md-block");
            __builder.OpenElement(9, "div");
            __builder.OpenComponent<LoadingPanelComponent>(10);
            __builder.AddComponentParameter(11, "Text", (string)Localizer["yukleniyor"]);
            __builder.AddComponentParameter(12, "ApplyBackgroundShading", true);
            __builder.AddComponentParameter(13, "ZIndex", (int?)10);
            __builder.AddComponentParameter(14, "Visible", LoadingPanelVisible);
            // Lets the panel write its visibility back, so the field stays in step with the panel
            // in both directions.
            __builder.AddComponentParameter(15, "VisibleChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => LoadingPanelVisible = value)));
            __builder.AddAttribute(16, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<GridViewTemplate>(17);
                // On the first render grid is still null, so this passes null; later renders pass
                // the captured grid's reference.
                panelBuilder.AddComponentParameter(18, "grid", grid?.GridRef);
                panelBuilder.AddComponentParameter(19, "pageId", Id);
                panelBuilder.AddComponentParameter(20, "gridId", "BankaHesapModel");
                panelBuilder.AddAttribute(21, "Filters", (RenderFragment)(filterBuilder =>
                {
                    filterBuilder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(22);
                    // The filter keys are 1 and 0 with localized captions; the value is collected
                    // under the name "akpas" by gridView.GetFilters and sent with every data
                    // request.
                    filterBuilder.AddComponentParameter(23, "Items", new Dictionary<int, string>
                    {
                        { 1, Localizer["aktif"] },
                        { 0, Localizer["pasif"] }
                    }.ToList());
                    // Starts the list filtered on key 1, so the first load asks only for the
                    // records under that key.
                    filterBuilder.AddComponentParameter(24, "DefaultValue", new KeyValuePair<int, string>(1, "Aktif"));
                    filterBuilder.AddComponentParameter(25, "TextFieldName", "Value");
                    filterBuilder.AddComponentParameter(26, "ValueFieldName", "Key");
                    filterBuilder.AddComponentParameter(27, "Caption", (string)Localizer["aktifpasif"]);
                    filterBuilder.AddComponentParameter(28, "Name", "akpas");
                    filterBuilder.CloseComponent();
                }));
                panelBuilder.AddAttribute(29, "GridBody", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.OpenComponent<YGrid<BankaHesapModel>>(30);
                    // GridConfig is expression-bodied, so every render passes a freshly built
                    // config object.
                    bodyBuilder.AddComponentParameter(31, "Config", GridConfig);
                    bodyBuilder.AddComponentParameter(32, "Columns", GridColumns);
                    bodyBuilder.AddComponentParameter(33, "IsReadOnly", true);
                    // Double-click goes to the GridRowClickEventArgs overload of
                    // gridDoubleClickedRow, which resolves the row from its visible index.
                    bodyBuilder.AddComponentParameter(34, "RowDoubleClick", EventCallback.Factory.Create<DevExpress.Blazor.GridRowClickEventArgs>(this, new Func<DevExpress.Blazor.GridRowClickEventArgs, Task>(gridDoubleClickedRow)));
                    bodyBuilder.AddComponentParameter(35, "DevExtremeDataSource", BankaDataSource);
                    bodyBuilder.AddComponentReferenceCapture(36, value => grid = (YGrid<BankaHesapModel>)value);
                    bodyBuilder.CloseComponent();
                }));
                panelBuilder.AddComponentReferenceCapture(37, value => gridView = (GridViewTemplate)value);
                panelBuilder.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // MessageBox and ToastProvider sit outside both responsive blocks, so the confirmation
            // and toast calls work from either layout.
            __builder.OpenComponent<MessageBox>(38);
            __builder.AddComponentReferenceCapture(39, value => MessageBox = (MessageBox)value);
            __builder.CloseComponent();

            __builder.OpenComponent<ToastProvider>(40);
            __builder.AddComponentReferenceCapture(41, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// "open" goes to the model overload of gridDoubleClickedRow, and "delete" to the
        /// single-record DeleteSelectedItems. Any other event type only shows an error toast
        /// containing that type, for example "Bilinmeyen işlem: edit".
        /// </summary>
        private async Task HandleItemClick((string eventType, BankaHesapModel model) e)
        {
            switch (e.eventType)
            {
                case "open":
                    await gridDoubleClickedRow(e.model);
                    break;
                case "delete":
                    await DeleteSelectedItems(e.model);
                    break;
                default:
                    Toast?.ShowError("Bilinmeyen işlem: " + e.eventType);
                    break;
            }
        }
        /// <summary>
        /// The post-increment gives the twelve columns orders 0 to 11 in the order written here, so
        /// reordering these lines reorders the grid. Using nameof keeps the field names tied to
        /// BankaHesapModel. id, banka_id and sube_adi are added but hidden.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int order = 0;

            builder.AddReadOnlyColumn(Localizer["bankaid"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.id), order++).Width(50).Hidden();
            builder.AddReadOnlyColumn(Localizer["bankakodu"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.kod), order++).MinWidth(50);
            builder.AddReadOnlyColumn(Localizer["bankaadi"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.adi), order++).MinWidth(50).Width("auto");
            builder.AddReadOnlyColumn(Localizer["hesapkodu"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.hesap_nosu), order++).MinWidth(50).Width("auto");
            builder.AddReadOnlyColumn(Localizer["hesapadi"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.hesap_adi), order++).MinWidth(50).Width("auto");
            // Right-aligned with the standard .NET "N2" format, so a balance of 1234.5 shows with
            // group separators and exactly two decimals, using the current culture's separators.
            builder.AddReadOnlyColumn(Localizer["bakiye"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.bakiye), order++).MinWidth(50).Width("auto").AlignRight().Format("N2");
            builder.AddReadOnlyColumn(Localizer["bakiyeturu"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.bakiyetur), order++).MinWidth(50).Width("auto");
            builder.AddReadOnlyColumn(Localizer["bankasi"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.banka_kart_adi), order++).MinWidth(50).Width("auto");
            builder.AddReadOnlyColumn(Localizer["subesi"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.banka_sube_adi), order++).MinWidth(50).Width("auto");
            builder.AddReadOnlyColumn(Localizer["banka"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.banka_id), order++).MinWidth(50).Width("auto").Hidden();
            builder.AddReadOnlyColumn(Localizer["sube"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.sube_adi), order++).MinWidth(50).Width("auto").Hidden();
            builder.AddReadOnlyColumn(Localizer["hesapturu"], nameof(QUAVINEXModels.Models.Api.BankaHesapModel.tur), order++).MinWidth(50).Width("auto");

            GridColumns = builder.Build();
        }
        /// <summary>
        /// Popup mode uses a shorter height based on 80vh, and single-row selection applies to both
        /// the edit button and the delete button.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "grid-bankahesap-ara",
            Height = FromPopup == true ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Single
        };

        /// <summary>
        /// The columns are built here, before the first render, so the grid receives them on its
        /// very first render.
        /// </summary>
        protected override void OnInitialized()
        {

            InitializeColumnConfigs();
            Title = Localizer["bankahesapkarti"];
            // The fragment builds five buttons. Add, edit and delete each carry a permission
            // string; refresh and close do not.
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", (string)Localizer["ekle"]);
                __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-plus fs-4");
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ClickNewButton)));
                __builder.AddComponentParameter(7, "Permission", "Finans.Banka.BankaHesapKarti.Ekle");
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(8);
                __builder.AddComponentParameter(9, "TooltipText", (string)Localizer["duzenle"]);
                // The edit and delete buttons are hidden below the md breakpoint, where the mobile
                // list handles open and delete through HandleItemClick.
                __builder.AddComponentParameter(10, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(11, "IconCssClass", "fas fa-edit fs-4");
                __builder.AddComponentParameter(12, "Permission", "Finans.Banka.BankaHesapKarti.Duzenle");
                __builder.AddComponentParameter(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    // Works only when a row is selected. It casts the selected item to
                    // BankaHesapModel and passes ("id", id) to the card page, falling back to 0 if
                    // the cast gives null. Unlike double-click, this path does not check
                    // FromPopup.
                    if (grid?.SelectedDataItem != null)
                    {
                        var layout = TabPageManager.GetTabLayout();
                        if (layout != null)
                        {
                            (string, object) data = ("id", (grid?.SelectedDataItem as QUAVINEXModels.Models.Api.BankaHesapModel)?.id ?? 0);
                            await layout!.OpenPage<BankaHesap.BankaHesapKarti>(data);
                        }
                    }
                })));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(14);
                __builder.AddComponentParameter(15, "TooltipText", (string)Localizer["yenile"]);
                __builder.AddComponentParameter(16, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(17, "IconCssClass", "fas fa-repeat fs-4");
                // Refresh goes through LoadGridData, which replaces BankaDataSource with a new
                // instance instead of reloading the existing one.
                __builder.AddComponentParameter(18, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(LoadGridData)));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(19);
                __builder.AddComponentParameter(20, "TooltipText", (string)Localizer["sil"]);
                __builder.AddComponentParameter(21, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(22, "IconCssClass", "fas fa-trash-alt fs-4");
                __builder.AddComponentParameter(23, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(DeleteSelectedItems)));
                __builder.AddComponentParameter(24, "Permission", "Finans.Banka.BankaHesapKarti.Sil");
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(25);
                __builder.AddComponentParameter(26, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(27, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(28, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(29, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    // Closes this page through the tab layout and does nothing if no layout is
                    // found, the same as ClickedBackBotton.
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout!.ClosePage(this, true);
                    }
                })));
                __builder.CloseComponent();

                __builder.CloseElement();
            };

            base.OnInitialized();
        }
        /// <summary>
        /// Work is done only on the first render, because by then the grid and mobile-list
        /// references captured in BuildRenderTree are set. The grid's data source and the mobile
        /// list's data are both loaded from here.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                StateHasChanged();
                LoadGridData();
                if (firstRender)
                {
                    if (bankaHesapMobil != null)
                    {
                        bankaHesapMobil?.LoadMobileData();
                    }
                }
            }
            base.OnAfterRender(firstRender);
        }
        /// <summary>
        /// Builds an absolute URL from the API base address and stores a data source whose callback
        /// runs on every grid load, page change or filter change. The lambda's url parameter
        /// shadows the outer variable and is the request URL the data source supplies on each call.
        /// </summary>
        protected virtual void LoadGridData()
        {
            var url = Navigation.ToAbsoluteUri($"{Client.Utilities.ApiHelper.BaseAddress}/bankahesap/pagerlist");
            BankaDataSource = new GridDevExtremeDataSource<BankaHesapModel>(async (url, cancellationToken) =>
            {
                // The panel is shown, and a render is forced through InvokeAsync, before the HTTP
                // request starts, so the overlay appears while the request is pending.
                LoadingPanelVisible = true;
                // KRİTİK: UI'a loading göstermesi için StateHasChanged çağırın
                await InvokeAsync(StateHasChanged);
                // The direct cast throws InvalidCastException if the registered
                // AuthenticationStateProvider is not a CustomAuthStateProvider.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                HttpClient client = Api.GetHttpClient(token);
                // Gives null if the GridViewTemplate reference has not been captured yet.
                var filtre = gridView?.GetFilters();
                (Stream s, int count) res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, client, filtre, grid.GridRef);

                // A count of -1 leaves the grid's ItemCount unchanged; any other value becomes the
                // total used for paging.
                if (res.count != -1)
                {
                    if (grid != null)
                    {
                        if (grid.GridRef != null)
                        {
                            grid.GridRef.ItemCount = res.count;
                        }
                    }
                }
                // The panel is hidden only when GridHelper reports the request's loading as
                // finished for this url; otherwise it stays visible after this call returns.
                if (GridHelper.CheckRequestLoadingState(url))
                {

                    LoadingPanelVisible = false;
                }

                // KRİTİK: Grid yüklendikten sonra UI'ı güncelleyin
                await InvokeAsync(StateHasChanged);

                // The response stream goes back to the DevExtreme data source, which reads the
                // rows from it.
                return res.s;
            }, url);



            // Errors from data loading are passed to GridHelper.GridException together with the
            // NavigationManager.
            BankaDataSource.ExceptionHandler = (e) =>
            {
                GridHelper.GridException(Navigation, e);
            };

        }
        #region Grid

        /// <summary>
        /// Resolves the double-clicked row from its visible index; a row that is not a
        /// BankaHesapModel is ignored. Inside a popup it closes the popups and sends back a new
        /// model carrying only the id. Otherwise, without the Duzenle permission it returns
        /// silently, and with it opens the card page with ("id", id).
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(DevExpress.Blazor.GridRowClickEventArgs e)
        {
            await Task.Delay(0);
            var data = grid?.GetDataItem(e.VisibleIndex);
            var bankaHesap = data as BankaHesapModel;
            if (bankaHesap != null)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    if (FromPopup)
                    {
                        await layout.ClosePopups();
                        await layout.SendPopupData<BankaHesapModel>(new BankaHesapModel { id = bankaHesap.id });
                    }
                    else
                    {        
                         if (!permissionManager.HasPermission("Finans.Banka.BankaHesapKarti.Duzenle"))
                        {

                            return;
                        }
                        (string, object) pageData = ("id", bankaHesap?.id ?? 0);
                        await layout!.OpenPage<BankaHesap.BankaHesapKarti>(pageData);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the grid overload but takes the model directly, as HandleItemClick does for
        /// the mobile "open" action.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(BankaHesapModel bankaHesap)
        {
            await Task.Delay(0);
            if (bankaHesap != null)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    if (FromPopup)
                    {
                        await layout.ClosePopups();
                        await layout.SendPopupData<BankaHesapModel>(new BankaHesapModel { id = bankaHesap.id });
                    }
                    else
                    {
                        if (!permissionManager.HasPermission("Finans.Banka.BankaHesapKarti.Duzenle"))
                        {
                            return;
                        }
                        (string, object) pageData = ("id", bankaHesap?.id ?? 0);
                        await layout!.OpenPage<BankaHesap.BankaHesapKarti>(pageData);
                    }
                }
            }
        }

        /// <summary>
        /// Passes this page as the argument, whereas the edit paths pass an ("id", id) tuple.
        /// </summary>
        protected virtual async Task ClickNewButton()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                await layout!.OpenPage<BankaHesap.BankaHesapKarti>(this);
            }
        }

        /// <summary>
        /// Same closing behaviour as the footer's close button.
        /// </summary>
        protected virtual async Task ClickedBackBotton()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                await layout!.ClosePage(this, true);
            }
        }

        /// <summary>
        /// Asks first and acts only on DialogResult.Yes. Each selected record is deleted with its
        /// own synchronous Api.Send call. A record counts as deleted only when the status is OK, a
        /// response exists, and DURUM equals the message for NUMARATOR.SILINDI; a failed record
        /// adds its kod, the localized "silinemedi" text and the server MESAJ to an HTML error
        /// string.
        /// </summary>
        protected virtual async Task DeleteSelectedItems()
        {
            var mesaj = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

            if (mesaj == DialogResult.Yes)
            {
                var selectedGridItems = grid?.GetSelectedDatas<BankaHesapModel>();
                // A null selection ends the method with a toast; an empty list passes this check,
                // skips the loop, and reaches the success branch because 0 equals the count of 0.
                if (selectedGridItems is null)
                {
                    Toast?.ShowError(Localizer["satirsecniz"]);
                    return;
                }
                int basarili = 0;
                var hatalar = "";
                foreach (BankaHesapModel item in selectedGridItems)
                {
                    var r = Api.Send<bool>(Client.Utilities.EndPoints.BankaHesapDelete, ("id", item.id.ToString()));
                    if (r.Status == System.Net.HttpStatusCode.OK && r.Response != null && r.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.SILINDI))
                    {
                        basarili++;
                    }
                    else
                    {
                        hatalar += $"{item.kod} {Localizer["silinemedi"]} {r.Response?.MESAJ}.<br />";
                    }
                }

                // For example, with 3 records selected and 2 deleted, the toast shows "2/3"
                // followed by the localized text and one error line for the record that failed.
                if (basarili == selectedGridItems.Count)
                {
                    Toast?.ShowSuccess(Localizer["bankalarbasarilasilindi"]);
                }
                else
                {
                    Toast?.ShowError($"{basarili}/{selectedGridItems.Count} {Localizer["adetbankasilindi"]}<br />" + hatalar);
                }

                // The grid reloads after both success and partial failure, so deleted rows
                // disappear either way.
                grid?.Reload();
            }
        }
       
        /// <summary>
        /// Single-record delete used by the mobile list: the confirmation comes before the null
        /// check, and basarili can only be 0 or 1.
        /// </summary>
        protected virtual async Task DeleteSelectedItems(BankaHesapModel bankaHesap)
        {
            var mesaj = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (mesaj == DialogResult.Yes)
            {
                if (bankaHesap is null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                int basarili = 0;
                var hatalar = "";
                
                    var r = Api.Send<bool>(Client.Utilities.EndPoints.BankaHesapDelete, ("id", bankaHesap.id.ToString()));
                    if (r.Status == System.Net.HttpStatusCode.OK && r.Response != null && r.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.SILINDI))
                    {
                        basarili++;
                    }
                    else
                    {
                        hatalar += $"{bankaHesap.kod} {Localizer["silinemedi"]} {r.Response?.MESAJ}.<br />";
                    }
                

                if (basarili == 1)
                {
                    Toast?.ShowSuccess(Localizer["bankalarbasarilasilindi"]);
                }
                else
                {
                    // On failure only the accumulated error line is shown, with no success count.
                    Toast?.ShowError(hatalar);
                }

                // Refreshes the mobile list rather than the grid, because this path is reached
                // from the mobile items.
                bankaHesapMobil?.LoadMobileData();
            }
        }
        #endregion

    }
}
