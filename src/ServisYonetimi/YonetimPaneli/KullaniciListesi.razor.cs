/*
 * Shows a read-only, paged grid of user records loaded from an API endpoint, hosted as a tab page
 * that the tab layout opens and closes. Initialization builds the column configs and a footer
 * fragment with add, refresh and close buttons, then loads the data. The render tree wraps the
 * grid in a loading panel and also renders a message box and a company-list popup, capturing their
 * references. Double-clicking a row or choosing the context-menu edit item opens
 * KullaniciTanimlari with the row's a_id passed as "id", but only when the edit permission is
 * held. LoadGridData is the one refresh path, shared by initialization, the footer button and the
 * context menu.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Components;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;

namespace Client.Pages.ServisYonetimi.YonetimPaneli
{
    /// <summary>
    /// Implements ITabLayoutPage, the type passed as `this` to OpenPage and ClosePage in the footer
    /// buttons.
    /// </summary>
    public class KullaniciListesi : ComponentBase ,ITabLayoutPage, IDisposable
    {
        #region Injects
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
        [Inject] private PermissionManager permissionManager { get; set; } = null!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = null!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] private HttpClient HttpClient { get; set; } = null!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] private EnumService EnumService { get; set; } = null!;
        [Inject] private DateTimeService DateTimeService { get; set; } = null!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] private ParametreService parametreler { get; set; } = null!;
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] private ApiService Api { get; set; } = null!;
        [Inject] private LoadingManager LoadingManager { get; set; } = null!;
        [Inject] private IKTTheme KTTheme { get; set; } = null!;
        #endregion

        #region Parameters, Fields
        

        Client.Pages.FinansYonetimi.Components.FirmaListPopup  popupx{ get; set; }
        private MessageBox MessageBox;
        private FirmaListPopup selectCompany;
        
        public ITabLayoutPage Parent { get; set; }


        public string Title { get; set; } = "Kullanıcı Listesi";
        public string Id { get; set; } = "servisyonetimi_yonetimpaneli_kullanicilistesi";
        public Guid GUID { get; set; }

        public bool SinglePage => true;

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// The backing field is assigned in OnInitializedAsync, so this stays null until
        /// initialization has run.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.CancelCompleteCreateNew;

        public bool FromPopup { get; set; }
        /// <summary>
        /// Starts true so the panel covers the grid until the first load succeeds and sets it
        /// false.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// LoadGridData replaces this list rather than changing it, and the grid receives the new
        /// reference on the next render.
        /// </summary>
        protected List<KullaniciModel> KullanıcıDataSource = new List<KullaniciModel>();
        protected virtual KullaniciModel KullaniciModel { get; set; } = new KullaniciModel();
        /// <summary>
        /// Set only by the reference capture in BuildRenderTree, so it is null before the first
        /// render; every use goes through grid?. for that reason.
        /// </summary>
        private YGrid<KullaniciModel> grid { get; set; }
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        #endregion

        #region Layout
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");

            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "Visible", LoadingPanelVisible);
            // Writes the panel's own visibility changes back to the field, so a later render does
            // not bring back an outdated value.
            builder.AddComponentParameter(4, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { LoadingPanelVisible = value; }));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<GridViewTemplate>(6);
                // On the very first render grid is still null, so null is passed here; the extra
                // render in OnAfterRenderAsync supplies the real reference.
                panelBuilder.AddComponentParameter(7, "grid", grid?.GridRef);
                panelBuilder.AddAttribute(8, "GridBody", (RenderFragment)(gridBuilder =>
                {
                    gridBuilder.OpenComponent<YGrid<KullaniciModel>>(9);
                    // GridConfig builds a new object on every read, so the height always follows
                    // the current FromPopup value.
                    gridBuilder.AddComponentParameter(10, "Config", GridConfig);
                    gridBuilder.AddComponentParameter(11, "Columns", GridColumns);
                    gridBuilder.AddComponentParameter(12, "IsReadOnly", true);
                    gridBuilder.AddComponentParameter(13, "DataSource", KullanıcıDataSource);
                    gridBuilder.AddComponentParameter(14, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    gridBuilder.AddComponentParameter(15, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, OnGridRowContextMenu));
                    gridBuilder.AddComponentReferenceCapture(16, value => grid = (YGrid<KullaniciModel>)value);
                    gridBuilder.CloseComponent();
                }));
                panelBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();

            builder.AddMarkupContent(17, "\r\n");

            builder.OpenComponent<MessageBox>(18);
            builder.AddComponentReferenceCapture(19, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.AddMarkupContent(20, "\r\n");

            builder.OpenComponent<FirmaListPopup>(21);
            builder.AddComponentReferenceCapture(22, value => selectCompany = (FirmaListPopup)value);
            builder.CloseComponent();
        }
        #endregion

        #region Lifecycle Methods

        protected override async Task OnInitializedAsync()
        {
            InitializeColumnConfigs();
            // The fragment is rebuilt for each footer context and holds three buttons: add
            // (permission-gated), refresh and close.
            _footerFragment = (TabPageLayoutFooterCreatingContext context) => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", Localizer["ekle"].ToString());
                builder.AddComponentParameter(4, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-plus fs-4");
                builder.AddComponentParameter(6, "Permission", "SistemAraclari.KullaniciTanimlari.Ekle");
                // Passes this page as the argument to OpenPage, and does nothing if no tab layout
                // is found.
                builder.AddComponentParameter(8, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                { var page = TabPageManager.GetTabLayout(); if (page != null) await page.OpenPage<Client.Pages.ServisYonetimi.YonetimPaneli.KullaniciTanimlari>(this); }));
                builder.CloseComponent();

                builder.AddMarkupContent(9, "\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(10);
                builder.AddComponentParameter(11, "TooltipText", Localizer["yenile"].ToString());
                builder.AddComponentParameter(12, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(13, "IconCssClass", "fas fa-repeat fs-4");
                // Bound straight to LoadGridData, so refreshing reuses the same status and DURUM
                // checks as the initial load.
                builder.AddComponentParameter(14, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                builder.AddMarkupContent(15, "\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(16);
                builder.AddComponentParameter(17, "TooltipText", "Kapat");
                builder.AddComponentParameter(18, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(19, "IconCssClass", "fas fa-times fs-4");
                // Closes this page through the tab layout, passing true as the second argument.
                builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var page = TabPageManager.GetTabLayout(); if (page != null) await page.ClosePage(this, true); }));
                builder.CloseComponent();

                builder.CloseElement();

            };
            // Runs after the columns and footer are set up, so the first render awaiting this load
            // already has both.
            await LoadGridData();
        }

        #endregion

        #region Data Loading
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Component references are captured only after a render completes, so this second
                // render is what hands the captured grid?.GridRef to GridViewTemplate.
                await InvokeAsync(StateHasChanged);
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Shows the panel, requests the list with a null payload, and replaces the data and hides
        /// the panel only when the status is OK and Response.DURUM equals the message for
        /// NUMARATOR.KULLANICI. In any other case the old data stays and the panel remains visible.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            LoadingPanelVisible = true;
            var result = Api.Send<List<KullaniciModel>>(EndPoints.KullaniciGetList, null);
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KULLANICI))
                {
                    await Task.Delay(100);
                    // A null ICERIK becomes an empty list, so the grid is never given a null data
                    // source.
                    KullanıcıDataSource = result.Response.ICERIK ?? new List<KullaniciModel>();
                    LoadingPanelVisible = false;
                }
            }
        }
        #endregion

        #region Grid Event Handlers
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Without the edit permission a double-click returns at once and nothing opens.
            if (!permissionManager.HasPermission("SistemAraclari.KullaniciTanimlari.Duzenle"))
                return;

            await Task.Delay(0); // Async gerektirdiği için
            // Looks up the row by its visible index; a missing grid or an item that is not a
            // KullaniciModel gives null, and nothing opens.
            var selectedData = grid?.GetDataItem(e.VisibleIndex) as KullaniciModel;
            if (selectedData != null)
            {
                var page = TabPageManager.GetTabLayout();
                if (page != null)
                    await page.OpenPage<KullaniciTanimlari>(("id", selectedData?.a_id ?? 0));
            }
            
        }
        #endregion

        #region Column and Grid Configuration
        protected void InitializeColumnConfigs()
        {
            // index goes up after each column, so the three columns get positions 0, 1 and 2 in
            // the order they are added.
            var columnBuilder = new GridColumnsBuilder();
            int index = 0;

            columnBuilder.AddReadOnlyColumn(Localizer["kullanicikodu"], nameof(KullaniciModel.a_kod), index++)
                .MinWidth(120).Width("auto");
            columnBuilder.AddReadOnlyColumn(Localizer["kullaniciadi"], nameof(KullaniciModel.a_adi), index++)
                .Width("auto").MinWidth(120);
            columnBuilder.AddReadOnlyColumn(Localizer["aktifpasif"], nameof(KullaniciModel.a_akpas), index++)
                .Width("auto").MinWidth(120);
            
            GridColumns = columnBuilder.Build();
        }

        /// <summary>
        /// Popup hosting uses calc(80vh - 110px) and full-page hosting uses calc(100vh - 100px);
        /// multiple selection and the row context menu are turned on here.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-kullanici-ara",
            Height = (FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)"),
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple,
        };
        #endregion

        #region Dispose
        public void Dispose()
        {
        }
        #endregion

        private void OnGridRowContextMenu(RowContextMenuArgs e)
        {
            // Selects the right-clicked row first so the selection count checked by the edit item
            // includes that row.
            grid?.SelectRow(e.VisibleIndex, true);

            // Adds a refresh item that reloads through LoadGridData, with the same checks as the
            // footer button.
            Client.Utilities.GridHelper.AddCustomItem(e, Localizer["yenile"], async () =>  { await LoadGridData(); }, "fas fa-arrows-rotate", true);

            // The edit item repeats the double-click lookup by visible index and opens
            // KullaniciTanimlari with the same ("id", a_id) pair.
            Client.Utilities.GridHelper.AddCustomItem(e,Localizer["duzenle"], async () =>
            {
                var selectedData = grid?.GetDataItem(e.VisibleIndex) as KullaniciModel;
                if (selectedData != null)
                {
                    var page = TabPageManager.GetTabLayout();
                    if (page != null)
                        await page.OpenPage<KullaniciTanimlari>(("id", selectedData?.a_id ?? 0)); } },
                "fas fa-edit",
                grid?.SelectedDataItems?.Count() <= 1, false,
                "SistemAraclari.KullaniciTanimlari.Duzenle", permissionManager);
        }
    }
}
