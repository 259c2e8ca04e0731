/*
 * Shows branch records (SubeModel) from the SubeKartGetList endpoint in a read-only,
 * single-selection grid, hosted as a tab page by the tab layout. The layout calls OnCreatingPage
 * first, which builds the columns and the footer buttons and then loads the rows; reopening the
 * page calls OnSinglePageAlreadyOpenOpened, which only reloads. Footer buttons, the row context
 * menu and a row double-click lead to the same few actions: opening SubeTanimlari for a row id,
 * deleting the selected row after confirmation, or reloading. DataSource and LoadingPanelVisible
 * are shared between the render tree and these handlers. The grid, MessageBox and Toast references
 * are filled in by reference capture during rendering. When FromPopup is set, a double-click hands
 * the row back to the popup's opener instead of opening an edit page.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Generic;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Utilities;
using ClosedXML.Excel;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using String = System.String;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using Starterkit._keenthemes.partials;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.Options;
using System.Net.Http.Headers;
using Client.Components.General;
using Client.Components.Grid;
using QUAVINEXModels.Models.GoogleSheets;
using Microsoft.AspNetCore.Components.Web;
using Client.Components.Utilities;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Models.Results;
using Client.Services;

namespace Client.Pages.SistemAraclari
{
    /// <summary>
    /// Implements ITabLayoutPage so that TabLayoutManager can create, reopen and close it through
    /// the members below.
    /// </summary>
    public class SubeListesi : ComponentBase, IDisposable,ITabLayoutPage
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        /// <summary>
        /// Checked directly before editing on double-click, and handed to GridHelper.AddCustomItem
        /// together with a permission key for the Düzenle and Sil menu items.
        /// </summary>
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject] private MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject]
        private HttpClient HttpClient { get; set; } = default!;

        [Inject]
        private TabLayoutManager TabPageManager { get; set; }

        [Inject]
        private EnumService EnumService { get; set; } = default!;
        [Inject]
        private DateTimeService DateTimeService { get; set; } = default!;


        [Inject]
        private IJSRuntime JsRuntime { get; set; } = default!;

        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; } = default!;

        [Inject]
        private ParametreService parametreler { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; } = default!;

        [Inject]
        private ShortcutManager ShortcutManager { get; set; } = default!;

        [Inject]
        private Services.ApiService Api { get; set; } = default!;
        [Inject]
        private Services.LoadingManager LoadingManager { get; set; } = default!;
        [Inject]
        private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Assigned by the reference capture inside the grid body during rendering, so it is null
        /// until the first render completes.
        /// </summary>
        private Client.Components.Grid.YGrid<SubeModel>? grid { get; set; } = null;
        private GridViewTemplate gridViewTemplate { get; set; }

        /// <summary>
        /// Replaced as a whole by LoadGridData only after a successful response, and passed to the
        /// grid as its DataSource on each render.
        /// </summary>
        public List<SubeModel> DataSource { get; set; } = new();

        /// <summary>
        /// Starts true so the loading panel covers the grid until the first load ends; the panel's
        /// VisibleChanged callback writes back into it.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;



        private Components.General.MessageBox? MessageBox { get; set; }
        private ToastProvider? Toast { get; set; }

        /// <summary>
        /// Maps the clicked visible row to its data item; if it is not a SubeModel or no tab layout
        /// is available, nothing happens. In popup mode, popups are closed and then the chosen
        /// model is sent to the layout. Otherwise the edit page opens only with the Duzenle
        /// permission, and without it the method returns silently.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            var record = grid?.GetDataItem(e.VisibleIndex);
            var Model = record as SubeModel;
            if (Model != null)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {

                    if (FromPopup)
                    {
                        await layout.ClosePopups();
                        await layout.SendPopupData(Model);
                    }
                    else
                    {

                        if (!permissionManager.HasPermission("SistemAraclari.SubeTanimlari.Duzenle"))
                            return;
                        // Model is already known to be non-null here, so the row's id is what gets
                        // passed as the "id" parameter.
                        await layout.OpenPage<SubeTanimlari>(("id", Model?.id ?? 0));
                    }
                }
            }

        }



        /// <summary>
        /// Api.Send is called synchronously, so the page waits for the list. The rows are replaced
        /// only when the status is OK and DURUM equals the success message. On any other result,
        /// DataSource keeps its previous rows, the panel is hidden and the error is shown.
        /// </summary>
        protected virtual void LoadGridData()
        {
            LoadingPanelVisible = true;

            // The response carries DURUM (status text), MESAJ (message) and ICERIK (payload),
            // which are checked below.
            var result = Api.Send<List<SubeModel>>(EndPoints.SubeKartGetList);
            if (result.Status == HttpStatusCode.OK)
            {
                // An HTTP 200 alone is not enough; DURUM must also equal the text for
                // NUMARATOR.Basarili before any rows are taken.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    // A successful response with a null payload becomes an empty list, so the grid
                    // is cleared rather than given null.
                    DataSource = result.Response?.ICERIK ?? new List<SubeModel>();
                    LoadingPanelVisible = false;
                    StateHasChanged();
                    return;
                }
            }
            LoadingPanelVisible = false;
            // Reached both for a non-OK HTTP status and for an unsuccessful DURUM; when there is
            // no response or no MESAJ, the localized "birhataolustu" text is shown.
            Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhataolustu"]);
            StateHasChanged();
        }
        /// <summary>
        /// Renders a div holding the loading panel, which wraps GridViewTemplate, which in turn
        /// wraps the YGrid; the MessageBox and ToastProvider come after it. The numeric sequence
        /// arguments are what Blazor uses to match elements between renders, so they must stay
        /// unique and unchanged.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            __builder.OpenComponent<Client.Components.General.LoadingPanelComponent>(2);
            __builder.AddComponentParameter(3, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["yukleniyor"]));
            __builder.AddComponentParameter(4, "ApplyBackgroundShading", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(5, "ZIndex", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(new System.Nullable<int>(10)));
            __builder.AddComponentParameter(6, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.LoadingPanelVisible));
            __builder.AddComponentParameter(7, "VisibleChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => LoadingPanelVisible = __value, this.LoadingPanelVisible))));
            __builder.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Client.Components.General.GridViewTemplate>(9);
                // grid is still null on the first render, so the template first gets null and
                // receives GridRef on a later render.
                __builder2.AddComponentParameter(10, "grid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Client.Components.General.GridView?>(grid?.GridRef));
                // The page Id ("sube_list") and the fixed grid id "SubeModel" together identify
                // this grid to the template.
                __builder2.AddComponentParameter(11, "pageId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Id));
                __builder2.AddComponentParameter(12, "gridId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("SubeModel"));
                __builder2.AddAttribute(13, "GridBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Client.Components.Grid.YGrid<SubeModel>>(14);
                    // GridConfig builds a new configuration object on every read, so each render
                    // passes a fresh instance.
                    __builder3.AddComponentParameter(15, "Config", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Client.Components.General.Y_Grid.GridConfig?>(GridConfig));
                    __builder3.AddComponentParameter(16, "Columns", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Client.Components.General.Y_Grid.GridColumnConfig>?>(GridColumns));
                    __builder3.AddComponentParameter(17, "IsReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(18, "RowDoubleClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<DevExpress.Blazor.GridRowClickEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.GridRowClickEventArgs>(this, gridDoubleClickedRow)));
                    __builder3.AddComponentParameter(19, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.SubeModel>?>(DataSource));
                    // The right-clicked row is selected first, because Sil works on
                    // SelectedDataItem and would otherwise act on a different or missing
                    // selection.
                    __builder3.AddComponentParameter(20, "OnRowContextMenu", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Client.Components.Models.RowContextMenuArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Client.Components.Models.RowContextMenuArgs>(this, (Client.Components.Models.RowContextMenuArgs e) => {
                        grid?.SelectRow(e.VisibleIndex, true);
                        Client.Utilities.GridHelper.AddCustomItem(e, ((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["yenile"], async () => {
    // Reloads synchronously inside the async lambda.
    LoadGridData();
}, "fas fa-arrows-rotate", true, false, "", null);
                        Client.Utilities.GridHelper.AddCustomItem(e, ((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["duzenle"], async () => {
    // Uses the right-clicked row by VisibleIndex rather than the selection; the permission check
    // for this item is handled by AddCustomItem through the key and manager passed after the
    // lambda.
    var record = grid?.GetDataItem(e.VisibleIndex);
    var Model = record as SubeModel;
    if (Model != null)
    {
        var layout = TabPageManager.GetTabLayout();
        if (layout != null)
        {
            await layout.OpenPage<SubeTanimlari>(("id", Model?.id ?? 0));
        }
    }
}, "fas fa-edit", (grid?.SelectedDataItems.Count <= 1), false, "SistemAraclari.SubeTanimlari.Duzenle", permissionManager);
                        Client.Utilities.GridHelper.AddCustomItem(e, ((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["sil"], async () => {
    await ClickedDeleteButton();
}, "fas fa-x", (grid?.SelectedDataItems.Count <= 1), false, "SistemAraclari.SubeTanimlari.Sil", permissionManager);
                    })));
                    __builder3.AddAttribute(21, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddMarkupContent(22, ">\r\n                ");
                    }));
                    // Runs on each render and keeps the grid field pointing at the live component
                    // used by the handlers.
                    __builder3.AddComponentReferenceCapture(23, (__value) => {
                        grid = (Client.Components.Grid.YGrid<QUAVINEXModels.Models.Api.SubeModel>?)__value;
                    });
                    __builder3.CloseComponent();
                }));
                __builder2.AddComponentReferenceCapture(24, (__value) => {
                    gridViewTemplate = (Client.Components.General.GridViewTemplate?)__value;
                });
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(25, "\r\n\r\n");
            __builder.OpenComponent<Client.Components.General.MessageBox>(26);
            __builder.AddComponentReferenceCapture(27, (__value) => {
                MessageBox = (Client.Components.General.MessageBox?)__value;
            });
            __builder.CloseComponent();
            __builder.AddMarkupContent(28, "\r\n");
            __builder.OpenComponent<Client.Components.General.ToastProvider>(29);
            __builder.AddComponentReferenceCapture(30, (__value) => {
                Toast = (Client.Components.General.ToastProvider?)__value;
            });
            __builder.CloseComponent();
        }

        //tablayout
        public string Title { get; set; } = "Şube";
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }

        /// <summary>
        /// Also passed to GridViewTemplate as pageId.
        /// </summary>
        public string Id { get; set; } = "sube_list";
        /// <summary>
        /// Fixed at true; OnSinglePageAlreadyOpenOpened is the hook that reloads the rows when this
        /// page is requested again.
        /// </summary>
        public bool SinglePage
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Custom, matching the FooterFragment that OnCreatingPage assigns.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; } = null;

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Null until OnCreatingPage sets _footerFragment.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get
            {
                return _footerFragment;
            }
            set
            {
                _footerFragment = value;
            }
        }

        /// <summary>
        /// Switches a double-click from editing to returning the row, and gives the grid a shorter
        /// height in GridConfig.
        /// </summary>
        public bool FromPopup { get; set; } = false;

        public void Dispose()
        {
        }

        /// <summary>
        /// Asks for confirmation first; any answer other than Yes ends the method with no request.
        /// After Yes, a missing selection shows an error and returns without reloading. The delete
        /// counts as successful only when the status is OK, DURUM is the success text and ICERIK is
        /// true; every other outcome shows the error text with MESAJ appended.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            // First, check if the user confirms the delete operation
            Components.Utilities.DialogResult messageResult = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

            if (messageResult == Components.Utilities.DialogResult.Yes)
            {
                var selectedModel = grid?.SelectedDataItem as SubeModel;

                if (selectedModel == null)
                {
                    Toast?.ShowError(Localizer["silmekicinsubeseciniz"]);
                    return; // Exit the method if no item is selected
                }
                // The id is sent as a string query value under the "id" key.
                var result = Api.Send<bool>(EndPoints.SubeDelete, ("id", selectedModel.id.ToString()));
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        if (result.Response?.ICERIK == true)
                        {
                            Toast?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"]);
                        }
                        else
                            Toast?.ShowError(Localizer[$"{Localizer["silmeislemisirasindabirhataolustu"]} {result.Response?.MESAJ}"]);
                    }
                    else
                        Toast?.ShowError(Localizer[$"{Localizer["silmeislemisirasindabirhataolustu"]} {result.Response?.MESAJ}"]);
                }
                else
                    Toast?.ShowError(Localizer[$"{Localizer["silmeislemisirasindabirhataolustu"]} {result.Response?.MESAJ}"]);


                // Runs after both success and failure, so the grid shows the server's current list
                // either way.
                LoadGridData();
            }
        }

        /// <summary>
        /// Columns are built before anything else because the grid reads GridColumns when it
        /// renders. The title and footer are set next, and loading the rows comes last. The event
        /// argument is not used.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            InitializeColumnConfigs();

            Title = Localizer?["sube"] ?? "sube";

            // Builds five buttons: Ekle, Düzenle and Sil each carry a permission key, while Yenile
            // and Kapat have none.
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(31, "div");
                __builder.AddAttribute(32, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                __builder.OpenComponent<QuavinexTooltipButton>(33);
                __builder.AddComponentParameter(34, "TooltipText", Localizer?["ekle"] ?? "Ekle");
                __builder.AddComponentParameter(35, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(36, "IconCssClass", "fas fa-plus fs-4");
                __builder.AddComponentParameter(37, "Permission", "SistemAraclari.SubeTanimlari.Ekle");
                __builder.AddComponentParameter(38, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        // Passes this page instead of an id tuple, so SubeTanimlari opens without
                        // a record id, unlike the edit paths.
                        await layout.OpenPage<SubeTanimlari>(this);
                    }
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(39, "\r\n                ");
                __builder.OpenComponent<QuavinexTooltipButton>(40);
                __builder.AddComponentParameter(41, "TooltipText", Localizer?["duzenle"] ?? "Düzenle");
                __builder.AddComponentParameter(42, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(43, "IconCssClass", "fas fa-edit fs-4");
                __builder.AddComponentParameter(44, "Permission", "SistemAraclari.SubeTanimlari.Duzenle");
                __builder.AddComponentParameter(45, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    // With no selected row, the edit button does nothing and shows no message.
                    if (grid?.SelectedDataItem != null)
                    {
                        var layout = TabPageManager.GetTabLayout();
                        if (layout != null)
                        {
                            // The selected item is cast to SubeModel; if the cast fails, id 0 is
                            // sent.
                            await layout.OpenPage<SubeTanimlari>(("id", (grid?.SelectedDataItem as SubeModel)?.id ?? 0));
                        }
                    }
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(46, "\r\n                ");
                __builder.OpenComponent<QuavinexTooltipButton>(47);
                __builder.AddComponentParameter(48, "TooltipText", Localizer?["yenile"] ?? "Yenile");
                __builder.AddComponentParameter(49, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(50, "IconCssClass", "fas fa-repeat fs-4");
                __builder.AddComponentParameter(51, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { LoadGridData(); }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(52, "\r\n                ");
                __builder.OpenComponent<QuavinexTooltipButton>(53);
                __builder.AddComponentParameter(54, "TooltipText", Localizer?["sil"] ?? "Sil");
                __builder.AddComponentParameter(55, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(56, "IconCssClass", "fas fa-trash-alt fs-4");
                __builder.AddComponentParameter(57, "Permission", "SistemAraclari.SubeTanimlari.Sil");
                __builder.AddComponentParameter(58, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => { await ClickedDeleteButton(); }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(59, "\r\n                ");
                __builder.OpenComponent<QuavinexTooltipButton>(60);
                __builder.AddComponentParameter(61, "TooltipText", Localizer?["kapat"] ?? "Kapat");
                __builder.AddComponentParameter(62, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(63, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(64, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        // Asks the layout to close this page, passing true as the second argument.
                        await layout.ClosePage(this, true);
                    }
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
            };

            // The first load happens here, after the columns and footer exist, with the loading
            // panel still visible from its initial value.
            LoadGridData();
        }

        /// <summary>
        /// Only refreshes the rows; the columns and footer from the first creation stay as they
        /// are.
        /// </summary>
        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            LoadGridData();
        }



        protected List<Client.Components.General.Y_Grid.GridColumnConfig> GridColumns { get; set; } = new();

        /// <summary>
        /// The counter gives the columns the order 0, 1, 2 in the sequence they are added. The "id"
        /// column is 50 wide and hidden, "kod" and "adi" size automatically, and each column is
        /// bound by its field-name string. When Localizer is null, the resource key itself is used
        /// as the caption.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var col = new Client.Components.General.Y_Grid.GridColumnsBuilder();

            var i = 0;
            col.AddReadOnlyColumn(Localizer?["subeid"] ?? "subeid", "id", i++).Width("50").Hidden();
            col.AddReadOnlyColumn(Localizer?["subekodu"] ?? "subekodu", "kod", i++).Width("auto");
            col.AddReadOnlyColumn(Localizer?["subeadi"] ?? "subeadi", "adi", i++).Width("auto");

            GridColumns = col.Build();
        }

        protected Client.Components.General.Y_Grid.GridConfig GridConfig
        {
            // Single selection matches the delete and edit handlers, which each read one
            // SelectedDataItem. ShowRowContextMenu pairs with the OnRowContextMenu handler in the
            // render tree. In popup mode the height is calc(80vh - 110px), otherwise calc(100vh -
            // 100px).
            get => new Client.Components.General.Y_Grid.GridConfig()
            {
                Id = $"grid-sube-ara",
                Height = FromPopup==true ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
                EnablePaging = true,
                ShowSelectionColumn = true,
                ShowRowContextMenu = true,
                SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.SingleSelection,
            };
        }
    }
}
