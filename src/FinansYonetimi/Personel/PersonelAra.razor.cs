/*
 * Shows personnel records in a read-only, paged grid that loads its rows over HTTP, and lets the
 * user add, edit, refresh, delete or pick a record. The render tree wraps the grid in a loading
 * panel and a grid view template, then adds a message box and a toast whose component references
 * are captured for later use. OnInitialized builds the column list and the footer toolbar, and the
 * first OnAfterRender creates the data source. The data source's loader reads the view's filters,
 * sends the request with the user's token, and updates the item count and the loading panel. The
 * edit, delete and double-click handlers read the selected or clicked row through the captured
 * grid reference.
 */
using DevExpress.Blazor;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Models.Api;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Collections.Generic;
using static Client.Components.General.QuavinexTooltipButton;

namespace Client.Pages.FinansYonetimi.Personel
{
    /// <summary>
    /// Implements ITabLayoutPage so a TabLayoutManager layout can open and close it. IDisposable is
    /// implemented with an empty Dispose.
    /// </summary>
    public class PersonelAra : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Properties
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
		[Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
		[Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }
        

        /// <summary>
        /// This default is replaced with the localized "personel" text in OnInitialized.
        /// </summary>
        public string Title { get; set; } = "Personel";
        /// <summary>
        /// Also passed as pageId to GridViewTemplate, so it ties the view's stored grid state to
        /// this page.
        /// </summary>
        public string Id { get; set; } = "finansyonetimi_personel_ara";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.NotContains;


        // for Y_Grid
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Filled by InitializeColumnConfigs in OnInitialized, so the first render already has the
        /// full column list.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();

        /// <summary>
        /// Captured during render. The data source loader asks it for filters, and passes null
        /// filters while it is still unset.
        /// </summary>
        protected GridViewTemplate gridView { get; set; }

        /// <summary>
        /// Null until the first render captures it. Every handler reaches it through
        /// null-conditional access, so before that point lookups return nothing.
        /// </summary>
        protected YGrid<PersonelModel> grid { get; set; }

        protected MessageBox MessageBox { get; set; }

        protected ToastProvider Toast { get; set; }

        /// <summary>
        /// Null until LoadGridData runs. Each call builds a new instance instead of reusing the
        /// previous one.
        /// </summary>
        protected GridDevExtremeDataSource<PersonelModel> DataSource { get; set; }

        #endregion


        #region TabLayoutPage

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; }

        /// <summary>
        /// Backing field for FooterFragment. It is assigned in OnInitialized with the toolbar
        /// buttons.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        /// <summary>
        /// Changes two things: a double-click hands the row back through the popup instead of
        /// opening the card, and GridConfig uses a shorter height.
        /// </summary>
        public bool FromPopup { get; set; }

        #endregion


        #region Methods

        /// <summary>
        /// Builds the component tree by hand. Sequence numbers 0–28 here and 29–62 in the footer
        /// fragment each appear once, and Blazor's diffing relies on them staying stable between
        /// renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            __builder.OpenComponent<LoadingPanelComponent>(2);
            __builder.AddComponentParameter(3, "Text", (string)Localizer["yukleniyor"]);
            __builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            __builder.AddComponentParameter(5, "ZIndex", (int?)10);
            __builder.AddComponentParameter(6, "Visible", LoadingPanelVisible);
            // Writes the panel's own visibility change back into LoadingPanelVisible, so the next
            // render does not undo it.
            __builder.AddComponentParameter(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) =>
            {
                LoadingPanelVisible = value;
            }));
            __builder.AddAttribute(8, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<GridViewTemplate>(9);
                // On the first render the grid reference is not yet captured, so this passes null.
                // Later renders pass the real GridRef.
                childBuilder.AddComponentParameter(10, "grid", grid?.GridRef);
                childBuilder.AddComponentParameter(11, "pageId", Id);
                childBuilder.AddComponentParameter(12, "gridId", "PersonelModel");
                childBuilder.AddAttribute(13, "GridBody", (RenderFragment)(gridBuilder =>
                {
                    gridBuilder.OpenComponent<YGrid<PersonelModel>>(14);
                    gridBuilder.AddComponentParameter(15, "Config", GridConfig);
                    gridBuilder.AddComponentParameter(16, "Columns", GridColumns);
                    gridBuilder.AddComponentParameter(17, "IsReadOnly", true);
                    // A double-click goes to gridDoubleClickedRow, which either returns the row to
                    // a popup or opens the edit card.
                    gridBuilder.AddComponentParameter(18, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    gridBuilder.AddComponentParameter(19, "DevExtremeDataSource", DataSource);
                    // Each right-click rebuilds the menu. The row is selected first because Delete
                    // reads SelectedDataItem rather than the clicked index.
                    gridBuilder.AddComponentParameter(20, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, (e) =>
                    {
                        grid?.SelectRow(e.VisibleIndex, true);

                        // Refresh rebuilds the data source through LoadGridData instead of
                        // reloading the grid.
                        GridHelper.AddCustomItem(e, Localizer["yenile"], () => {
                            LoadGridData();
                        }, "fas fa-arrows-rotate", true);
                        // Opens the card page with the clicked row's a_id. The permission string
                        // and permissionManager are handed to AddCustomItem along with the item.
                        GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
                        {
                            if (grid?.GetDataItem(e.VisibleIndex) is PersonelModel row)
                            {
                                var layout = TabPageManager.GetTabLayout();
                                // The a_id ?? 0 fallback sends id 0 when the row has no a_id.
                                if (layout != null) await layout.OpenPage<Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel>(("id", row?.a_id ?? 0));
                            }
                        }, "fas fa-edit", true, false, "Finans.Personel.Tanimlari.Duzenle", permissionManager);
                        GridHelper.AddCustomItem(e, Localizer["sil"], async () =>
                        {
                            await ClickedDeleteButton();
                        }, "fas fa-x", true, false, "Finans.Personel.Tanimlari.Sil", permissionManager);
                    }));
                    // Stores the grid instance so handlers and the data source loader can reach it
                    // after rendering.
                    gridBuilder.AddComponentReferenceCapture(21, value =>
                    {
                        grid = (YGrid<PersonelModel>)value;
                    });
                    gridBuilder.CloseComponent();
                }));
                childBuilder.AddComponentReferenceCapture(22, value =>
                {
                    gridView = (GridViewTemplate)value;
                });
                childBuilder.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            // Markup whitespace between elements. It has no effect on layout logic.
            __builder.AddMarkupContent(23, "\r\n\r\n");
            __builder.OpenComponent<MessageBox>(24);
            __builder.AddComponentReferenceCapture(25, value =>
            {
                MessageBox = (MessageBox)value;
            });
            __builder.CloseComponent();
            __builder.AddMarkupContent(26, "\r\n");
            __builder.OpenComponent<ToastProvider>(27);
            __builder.AddComponentReferenceCapture(28, value =>
            {
                Toast = (ToastProvider)value;
            });
            __builder.CloseComponent();
        }

        /// <summary>
        /// Columns are built before the first render. The footer is stored as a fragment that takes
        /// a context it never reads.
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeColumnConfigs();
            Title = Localizer["personel"];
            // The fragment reuses the name __builder for its own builder. Its sequence numbers
            // continue from 29 so they never overlap the main tree's numbers.
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(29, "div");
                __builder.AddAttribute(30, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(31);
                __builder.AddComponentParameter(32, "TooltipText", (string)Localizer["ekle"]);
                __builder.AddComponentParameter(33, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(34, "IconCssClass", "fas fa-plus fs-4");
                __builder.AddComponentParameter(35, "Permission", "Finans.Personel.Tanimlari.Ekle");
                __builder.AddComponentParameter(36, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    // The add button passes this page itself to OpenPage instead of an ("id",
                    // value) tuple as the edit paths do.
                    if(layout != null) await layout.OpenPage<Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel>(this);
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(37, "\r\n\r\n                ");

                __builder.OpenComponent<QuavinexTooltipButton>(38);
                __builder.AddComponentParameter(39, "TooltipText", (string)Localizer["duzenle"]);
                __builder.AddComponentParameter(40, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(41, "IconCssClass", "fas fa-edit fs-4");
                __builder.AddComponentParameter(42, "Permission", "Finans.Personel.Tanimlari.Duzenle");
                __builder.AddComponentParameter(43, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // The edit button does nothing when no row is selected.
                    if (grid?.SelectedDataItem is not PersonelModel row) return;
                    var layout = TabPageManager.GetTabLayout();
                    if(layout != null) await layout.OpenPage<Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel>(("id", row?.a_id ?? 0));
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(44, "\r\n\r\n                ");

                __builder.OpenComponent<QuavinexTooltipButton>(45);
                __builder.AddComponentParameter(46, "TooltipText", (string)Localizer["yenile"]);
                __builder.AddComponentParameter(47, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(48, "IconCssClass", "fas fa-repeat fs-4");
                // Refresh carries no Permission parameter, unlike the add, edit and delete
                // buttons.
                __builder.AddComponentParameter(49, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                __builder.CloseComponent();
                __builder.AddMarkupContent(50, "\r\n\r\n                ");

                __builder.OpenComponent<QuavinexTooltipButton>(51);
                __builder.AddComponentParameter(52, "TooltipText", (string)Localizer["sil"]);
                __builder.AddComponentParameter(53, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(54, "IconCssClass", "fas fa-trash-alt fs-4");
                __builder.AddComponentParameter(55, "Permission", "Finans.Personel.Tanimlari.Sil");
                __builder.AddComponentParameter(56, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                __builder.CloseComponent();
                __builder.AddMarkupContent(57, "\r\n\r\n                ");

                __builder.OpenComponent<QuavinexTooltipButton>(58);
                __builder.AddComponentParameter(59, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(60, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(61, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(62, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    // Closes this page through the current tab layout, passing true as the second
                    // argument.
                    if(layout != null) await layout.ClosePage(this, true);
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };

            
            base.OnInitialized();
        }

        /// <summary>
        /// Loading is deferred to the first render because the grid and gridView references only
        /// exist after that render. Later renders never reload.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                StateHasChanged();

                LoadGridData();
            }
            base.OnAfterRender(firstRender);
        }

        protected virtual void LoadGridData()
        {
            // The URI is resolved against the app's navigation base, so a relative
            // ApiHelper.BaseAddress becomes absolute.
            var requestUri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/personel/pagerlist");

            // The data source calls this loader with a request url and cancellation token each
            // time the grid needs rows, for example on paging.
            DataSource = new GridDevExtremeDataSource<PersonelModel>(async (url, cancellationToken) =>
            {
                // The panel is shown and a render is requested through InvokeAsync, because the
                // loader may not run on the renderer's synchronization context.
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);
                // Casts directly to CustomAuthStateProvider. A provider of any other type would
                // throw InvalidCastException here.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                
                var client = Api.GetHttpClient(token);

                // Filters come from the grid view template. They are null if gridView was never
                // captured.
                var filters = gridView?.GetFilters(false);

                var (stream, totalCount) = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, client, filters, grid?.GridRef);
                
                // A totalCount of -1 leaves ItemCount unchanged. Any other value sets the count
                // the pager uses.
                if(totalCount != -1 && grid != null && grid.GridRef != null)
                {
                    grid.GridRef.ItemCount = totalCount;
                }
				
                // The panel is hidden only when CheckRequestLoadingState accepts this url.
                // Otherwise it stays visible after this request.
                if (GridHelper.CheckRequestLoadingState(url)) LoadingPanelVisible = false;
                await InvokeAsync(StateHasChanged);
                return stream;
            }, requestUri);

            // Any exception from the data source goes to GridHelper.GridException, together with
            // the NavigationManager.
            DataSource.ExceptionHandler = e =>
            {
                GridHelper.GridException(Navigation, e);
            };
        }

        /// <summary>
        /// Resolves the clicked row by its visible index. Rows that are not PersonelModel are
        /// ignored.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);

            var row = grid?.GetDataItem(e.VisibleIndex);

            if (row is PersonelModel model)
            {
                if (FromPopup)
                {
                    var layoutf = TabPageManager.GetTabLayout();

                    if (layoutf != null)
                    {
                        // Popups are closed before the model is sent back through SendPopupData.
                        await layoutf.ClosePopups();
                        await layoutf.SendPopupData(model);
                    }
                }
                else
                {
                    // A double-click has no permission wrapper of its own, so the edit permission
                    // is checked here. Without it the handler silently returns.
                    if (!permissionManager.HasPermission("Finans.Personel.Tanimlari.Duzenle")) return;
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null) await layout.OpenPage<Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel>(("id", model?.a_id ?? 0));
                }
            }
        }

        /// <summary>
        /// Asks for confirmation before checking the selection. With no row selected, the user
        /// answers Yes and then sees the "select a record" error toast.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

            if (result == DialogResult.Yes)
            {
                try
                {
                    var model = grid?.SelectedDataItem as PersonelModel;

                    if (model is null)
                    {
                        Toast?.ShowError(Localizer["silmekicinkasaseciniz"]);
                        return;
                    }

                    // Sends the delete request with the record's a_id as a string, and uses the
                    // returned Status and Response without awaiting.
                    var delete = Api.Send<bool>(EndPoints.PersonelDelete, ("id", model.a_id.ToString()));

                    // Success needs three things at once: HTTP 200, DURUM equal to the
                    // ISLEM_SONUCU message from EnumsHelper, and ICERIK true. For example, a 200
                    // response with ICERIK false shows the error toast with MESAJ appended.
                    if (delete.Status == System.Net.HttpStatusCode.OK
                        && delete.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_SONUCU) && (delete.Response?.ICERIK ?? false))
                    {
                        Toast?.ShowSuccess(Localizer["silmeislemibasariyletamamlandi"]);
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["silmeislemisirasindabirhataolustu"] + " " + delete?.Response?.MESAJ);
                    }

                    // The grid reloads after both success and failure, so the list reflects the
                    // server's current state.
                    grid?.Reload();
                }
                catch (Exception ecpt)
                {

                }
            }
        }

        /// <summary>
        /// columnIndex runs 0 to 8 across the nine columns in declaration order. The second
        /// argument of each column is the PersonelModel field name it reads.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int columnIndex = 0;
            builder.AddReadOnlyColumn(Localizer["id"], $"a_id", columnIndex++).Width("auto").MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["kodu"], $"a_kod", columnIndex++).Width("auto").MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["adi"], $"a_adi", columnIndex++).Width("auto").MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["cinsiyet"], $"a_cinsiyet", columnIndex++).Width("auto").MinWidth(120).Format("N2");
            builder.AddReadOnlyColumn(Localizer["gsm"], $"a_gsm", columnIndex++).Width("auto").MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["telefon"], $"a_tel", columnIndex++).Width("auto").MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["meslek"], $"meslek", columnIndex++).Width("auto").MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["gorev"], $"gorev", columnIndex++).Width("auto").MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["bolum"], $"bolum", columnIndex++).Width("auto").MinWidth(120);
            GridColumns = builder.Build();
        }

        /// <summary>
        /// A new GridConfig is built on every access, so each render passes a fresh instance. The
        /// height is the only value that depends on FromPopup.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig()
        {
            Id = "grid-ceksenetbordrolari-ara",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = GridSelectionMode.RowClick
        };

        /// <summary>
        /// Dispose is empty, so nothing is unsubscribed or released when the page closes.
        /// </summary>
        public void Dispose()
        {
        }


        #endregion
    }
}
