/*
 * Builds a bank card list page that shows bank records in a paged server-side grid on wider
 * screens and in a separate mobile component on narrow ones, with a popup form for adding and
 * editing a record. The grid pulls rows through a DevExtreme data source that calls the banka
 * pagerlist endpoint with the user's token and the filters of the surrounding grid view. Footer
 * buttons, row double clicks and mobile item actions all lead into the same popup and delete
 * paths. Every editor in the popup binds to the shared ModelObject, and Submit sends it to the
 * insert or update endpoint depending on whether its id is zero. OnInitialized must run first to
 * build the columns and footer, and OnAfterRender on the first render loads both views once the
 * component references have been captured.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Serilog;
using Starterkit._keenthemes.libs;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.Json;

namespace Client.Pages.FinansYonetimi.Banka
{
    /// <summary>
    /// Hosted as a tab page through ITabLayoutPage: the tab layout reads Title, Id, FooterType and
    /// FooterFragment, and this page asks the same layout to reopen it after saving or to close it
    /// from the close button.
    /// </summary>
    public class BankaAra : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Injects
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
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
        [Inject] IKTTheme KTTheme { get; set; }
        #endregion

        #region Properties

        #region ITabLayoutPage Implementation
        /// <summary>
        /// This literal holds only until OnInitialized replaces it with the localized value of the
        /// banka key.
        /// </summary>
        public string Title { get; set; } = "Banka";
        /// <summary>
        /// Also passed as pageId to GridViewTemplate together with the gridId BankaKartModel, so
        /// changing it changes the key that template receives for this page's grid.
        /// </summary>
        public string Id { get; set; } = "finansyonetimi_banka_bankalist";
        /// <summary>
        /// The custom footer type pairs with FooterFragment, which OnInitialized fills with this
        /// page's own row of buttons.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        #endregion

        protected Client.Components.General.ToastProvider Toast { get; set; }
        /// <summary>
        /// Bound two ways to the DxPopup. Handlers open the popup by setting this to true and
        /// calling StateHasChanged, and a successful save clears it only when a tab layout is
        /// found.
        /// </summary>
        protected bool IsPopupVisible { get; set; } = false;
        /// <summary>
        /// Starts true so the loading panel covers the grid until the first data request finishes;
        /// the data source callback sets it again around each request.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;

        /// <summary>
        /// Holds every EBANKA member, including Yok, as the combo box items; choosing Yok hides the
        /// three e-bank fields in the popup.
        /// </summary>
        protected List<EBANKA> EBankaList { get; set; } = Enum.GetValues(typeof(EBANKA)).Cast<EBANKA>().ToList();

        // Ana model
        protected virtual BankaKartModel ModelObject { get; set; } = new BankaKartModel();

        // Grid kolonları
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();

        // Grid data source
        protected GridDevExtremeDataSource<BankaKartModel> BankaDataSource { get; set; }

        // Grid referansı
        protected YGrid<BankaKartModel> grid { get; set; } = default!;
        /// <summary>
        /// Captured from the GridViewTemplate render. LoadGridData asks it for the current filters,
        /// and it stays null until the first render completes.
        /// </summary>
        protected GridViewTemplate gridView { get; set; } = default!;

        // Mobil component referansı
        private BankaKartiMobil.BankaKartiMobil bankaKartiMobil;

        #endregion

        #region Render

        /// <summary>
        /// The render tree is built by explicit builder calls, each with a fixed sequence number
        /// that Blazor's diffing uses to match nodes between renders. Any new call needs its own
        /// unused constant, and numbers must never be computed at runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // When the page is shown inside a popup the root fills its container; otherwise it
            // gets horizontal margins as a normal tab page.
            __builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            // Mobil görünüm
            __builder.OpenElement(2, "div");
            // Both views are always placed in the render tree, and only the Bootstrap display
            // classes decide which one is visible. So both components exist and both load data on
            // the first render.
            __builder.AddAttribute(3, "class", "d-block d-md-none");
            __builder.OpenComponent<BankaKartiMobil.BankaKartiMobil>(4);
            // The mobile component reports an (action, item) tuple, and HandleItemClick routes it
            // by the action string.
            __builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, BankaKartModel)>(this, HandleItemClick));
            __builder.AddComponentReferenceCapture(6, value => bankaKartiMobil = (BankaKartiMobil.BankaKartiMobil)value);
            __builder.CloseComponent();
            __builder.CloseElement();

            // Masaüstü görünüm
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "d-none d-md-block");
            __builder.OpenComponent<LoadingPanelComponent>(9);
            __builder.AddComponentParameter(10, "Text", (string)Localizer["yukleniyor"]);
            __builder.AddComponentParameter(11, "ApplyBackgroundShading", true);
            __builder.AddComponentParameter(12, "ZIndex", (int?)10);
            // Two-way binding: LoadingPanelVisible drives the panel, and VisibleChanged writes
            // back any change the panel makes itself.
            __builder.AddComponentParameter(13, "Visible", LoadingPanelVisible);
            __builder.AddComponentParameter(14, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { LoadingPanelVisible = value; }));
            __builder.AddAttribute(15, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridViewTemplate>(16);
                // On the first render grid is still null, so this parameter is null. The
                // StateHasChanged in OnAfterRender renders again after the reference capture, so
                // the template then receives the real GridRef.
                __builder2.AddComponentParameter(17, "grid", grid?.GridRef);
                __builder2.AddComponentParameter(18, "pageId", Id);
                __builder2.AddComponentParameter(19, "gridId", "BankaKartModel");
                __builder2.AddAttribute(20, "GridBody", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<YGrid<BankaKartModel>>(21);
                    // GridConfig is a computed property, so each render passes a freshly built
                    // config object.
                    __builder3.AddComponentParameter(22, "Config", GridConfig);
                    __builder3.AddComponentParameter(23, "Columns", GridColumns);
                    // Rows are read-only in the grid itself; editing happens through the popup
                    // opened by a double click, the edit button or the mobile open action.
                    __builder3.AddComponentParameter(24, "IsReadOnly", true);
                    __builder3.AddComponentParameter(25, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    // BankaDataSource is null until LoadGridData runs after the first render, and
                    // each later LoadGridData call hands the grid a new source object.
                    __builder3.AddComponentParameter(26, "DevExtremeDataSource", BankaDataSource);
                    // The captured reference is used by all grid operations below; every use goes
                    // through the null-conditional operator because it is unset before the first
                    // render.
                    __builder3.AddComponentReferenceCapture(27, value => grid = (YGrid<BankaKartModel>)value);
                    __builder3.CloseComponent();
                }));
                __builder2.AddComponentReferenceCapture(28, value => gridView = (GridViewTemplate)value);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();

            // Kayıt popup'ı
            __builder.OpenComponent<DxPopup>(29);
            // The header shows the new-record text in both add and edit mode; only the footer
            // button text changes with ModelObject.id.
            __builder.AddComponentParameter(30, "HeaderText", (string)Localizer["bankayenkayit"]);
            __builder.AddComponentParameter(31, "Scrollable", true);
            __builder.AddComponentParameter(32, "ShowFooter", true);
            __builder.AddComponentParameter(33, "Width", "700px");
            __builder.AddComponentParameter(34, "Visible", IsPopupVisible);
            // When the popup closes by its own means, false is written back here; ModelObject
            // keeps whatever was typed until the next open replaces it.
            __builder.AddComponentParameter(35, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { IsPopupVisible = value; }));
            __builder.AddAttribute(36, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => __builder2 =>
            {
                __builder2.OpenComponent<QUAVINEXInput<string>>(37);
                __builder2.AddComponentParameter(38, "TooltipText", (string)Localizer["tooltip_finans_banka_bankaara_bankakodu"]);
                __builder2.AddComponentParameter(39, "InputGroupType", InputGroupType.Code);
                // The limit of 30 characters applies alike to the code, the name and all three
                // e-bank fields.
                __builder2.AddComponentParameter(40, "MaxLength", (int?)30);
                __builder2.AddComponentParameter(41, "Label", (string)Localizer["bankakodu"]);
                __builder2.AddComponentParameter(42, "LabelCssClass", "col-2");
                // F5 in the code field refills ModelObject.kod using the same GetMaxSayiTablo call
                // that OpenNewPopup makes, and it does so in edit mode too, overwriting the loaded
                // code.
                __builder2.AddComponentParameter(43, "ShortcutKeys", new List<string> { "F5" });
                __builder2.AddComponentParameter(44, "OnShortcutKey", EventCallback.Factory.Create<KeyboardEventArgs>(this, e =>
                {
                    ModelObject.kod = ApiManager.GetMaxSayiTablo(Api, "bankakart", "a_id");
                }));
                __builder2.AddComponentParameter(45, "Value", ModelObject.kod);
                __builder2.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ModelObject.kod = value; }));
                // ValueExpression tells the input which model member it is bound to; Blazor
                // editors use this to identify the field.
                __builder2.AddComponentParameter(47, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.kod));
                __builder2.CloseComponent();

                __builder2.OpenComponent<QUAVINEXInput<string>>(48);
                __builder2.AddComponentParameter(49, "TooltipText", (string)Localizer["tooltip_finans_banka_bankaara_bankaadi"]);
                __builder2.AddComponentParameter(50, "InputGroupType", InputGroupType.Text);
                __builder2.AddComponentParameter(51, "MaxLength", (int?)30);
                __builder2.AddComponentParameter(52, "Label", (string)Localizer["bankaadi"]);
                __builder2.AddComponentParameter(53, "LabelCssClass", "col-2");
                __builder2.AddComponentParameter(54, "Value", ModelObject.adi);
                __builder2.AddComponentParameter(55, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ModelObject.adi = value; }));
                __builder2.AddComponentParameter(56, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.adi));
                __builder2.CloseComponent();

                // The combo box edits the nullable enum _ebanka, while the read-only rules further
                // down read the separate ebanka member of the same model.
                __builder2.OpenComponent<ComboBoxInput<EBANKA, EBANKA?>>(57);
                __builder2.AddComponentParameter(58, "TooltipText", (string)Localizer["tooltip_finans_banka_bankaara_ebanka"]);
                __builder2.AddComponentParameter(59, "NullText", "E-banka seçiniz");
                __builder2.AddComponentParameter(60, "Data", EBankaList);
                __builder2.AddComponentParameter(61, "Label", (string)Localizer["ebanka"]);
                __builder2.AddComponentParameter(62, "ClearButtonDisplayMode", DataEditorClearButtonDisplayMode.Auto);
                __builder2.AddComponentParameter(63, "Value", ModelObject._ebanka);
                __builder2.AddComponentParameter(64, "ValueChanged", EventCallback.Factory.Create<EBANKA?>(this, value => { ModelObject._ebanka = value; }));
                __builder2.AddComponentParameter(65, "ValueExpression", (Expression<Func<EBANKA?>>)(() => ModelObject._ebanka));
                __builder2.CloseComponent();

                // The e-bank fields appear only when the selection differs from EBANKA.Yok. A null
                // selection is compared as default(EBANKA), so whether they show with no selection
                // depends on which member has the value zero.
                if (ModelObject._ebanka.GetValueOrDefault() != EBANKA.Yok)
                {
                    __builder2.OpenComponent<QUAVINEXInput<string>>(66);
                    __builder2.AddComponentParameter(67, "TooltipText", (string)Localizer["tooltip_finans_banka_bankaara_ebankakullaniciadi"]);
                    __builder2.AddComponentParameter(68, "InputGroupType", InputGroupType.Text);
                    __builder2.AddComponentParameter(69, "MaxLength", (int?)30);
                    __builder2.AddComponentParameter(70, "Label", (string)Localizer["ebankakullaniciadi"]);
                    // The user name field is editable only when ModelObject.ebanka is 1, 2, 3, 4,
                    // 5, 7, 8 or 9. For example, a value of 6, or a null read as 0, leaves it
                    // read-only.
                    __builder2.AddComponentParameter(71, "ReadOnly", !new List<int> { 1, 2, 3, 4, 5, 7, 8, 9 }.Contains(ModelObject.ebanka.GetValueOrDefault()));
                    __builder2.AddComponentParameter(72, "Value", ModelObject.kullanici);
                    __builder2.AddComponentParameter(73, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ModelObject.kullanici = value; }));
                    __builder2.AddComponentParameter(74, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.kullanici));
                    __builder2.CloseComponent();

                    __builder2.OpenComponent<QUAVINEXInput<string>>(75);
                    __builder2.AddComponentParameter(76, "TooltipText", (string)Localizer["tooltip_finans_banka_bankaara_ebankasifre"]);
                    __builder2.AddComponentParameter(77, "InputGroupType", InputGroupType.Text);
                    __builder2.AddComponentParameter(78, "MaxLength", (int?)30);
                    __builder2.AddComponentParameter(79, "Label", (string)Localizer["ebankasifre"]);
                    // This uses the same editable set as the user name field, so user name and
                    // password always unlock together.
                    __builder2.AddComponentParameter(80, "ReadOnly", !new List<int> { 1, 2, 3, 4, 5, 7, 8, 9 }.Contains(ModelObject.ebanka.GetValueOrDefault()));
                    __builder2.AddComponentParameter(81, "Value", ModelObject.sifre);
                    __builder2.AddComponentParameter(82, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ModelObject.sifre = value; }));
                    __builder2.AddComponentParameter(83, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.sifre));
                    __builder2.CloseComponent();

                    __builder2.OpenComponent<QUAVINEXInput<string>>(84);
                    __builder2.AddComponentParameter(85, "TooltipText", (string)Localizer["tooltip_finans_banka_bankaara_ebankahesapno"]);
                    __builder2.AddComponentParameter(86, "InputGroupType", InputGroupType.Text);
                    __builder2.AddComponentParameter(87, "MaxLength", (int?)30);
                    __builder2.AddComponentParameter(88, "Label", (string)Localizer["ebankahesapno"]);
                    // The account number uses a narrower set: with ebanka 2, 5 or 9 it is
                    // editable, while 1, for instance, unlocks user name and password but keeps
                    // this field read-only.
                    __builder2.AddComponentParameter(89, "ReadOnly", !new List<int> { 2, 5, 9 }.Contains(ModelObject.ebanka.GetValueOrDefault()));
                    __builder2.AddComponentParameter(90, "Value", ModelObject.hesapno);
                    __builder2.AddComponentParameter(91, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ModelObject.hesapno = value; }));
                    __builder2.AddComponentParameter(92, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.hesapno));
                    __builder2.CloseComponent();
                }
            }));
            __builder.AddAttribute(93, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(context => __builder2 =>
            {
                __builder2.OpenComponent<DxButton>(94);
                __builder2.AddComponentParameter(95, "RenderStyle", ButtonRenderStyle.Danger);
                __builder2.AddComponentParameter(96, "Text", (string)Localizer["vazgec"]);
                __builder2.AddComponentParameter(97, "style", "margin-right:5px;");
                // Cancel only hides the popup; nothing is sent to the server and the grid is left
                // as it is.
                __builder2.AddComponentParameter(98, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IsPopupVisible = false; }));
                __builder2.CloseComponent();

                __builder2.OpenComponent<DxButton>(99);
                __builder2.AddComponentParameter(100, "RenderStyle", ButtonRenderStyle.Primary);
                // A zero id marks a record not yet saved, the same test Submit uses to choose
                // insert over update.
                __builder2.AddComponentParameter(101, "Text", ModelObject.id == 0 ? "Ekle" : "Güncelle");
                // Submit runs as an EventCallback on this component, so the page renders again
                // after it completes.
                __builder2.AddComponentParameter(102, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Submit));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();

            // The captured ToastProvider serves every Toast?.Show call; any message issued before
            // it is captured is skipped by the null-conditional operator.
            __builder.OpenComponent<ToastProvider>(103);
            __builder.AddComponentReferenceCapture(104, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();
        }

        #endregion

        #region Lifecycle Methods

        /// <summary>
        /// Runs before the first render, so the columns and the footer fragment exist by the time
        /// BuildRenderTree and the tab layout read them.
        /// </summary>
        protected override void OnInitialized()
        {
            // Column configs'i önce initialize et
            InitializeColumnConfigs();

            Title = Localizer["banka"];
            // The fragment ignores its context and renders one row of icon buttons. Add, edit and
            // delete each carry a permission name; refresh and close carry none.
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", (string)Localizer["ekle"]);
                __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-plus");
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OpenNewPopup));
                __builder.AddComponentParameter(7, "Permission", "Finans.Banka.BankaKarti.Ekle");
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(8);
                __builder.AddComponentParameter(9, "TooltipText", (string)Localizer["duzenle"]);
                // Edit and delete are hidden below the md breakpoint because they act on the grid
                // selection, which only the desktop view has; the mobile view deletes through its
                // own item actions.
                __builder.AddComponentParameter(10, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(11, "IconCssClass", "fas fa-edit fs-2");
                __builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedEditButton));
                __builder.AddComponentParameter(13, "Permission", "Finans.Banka.BankaKarti.Duzenle");
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(14);
                __builder.AddComponentParameter(15, "TooltipText", (string)Localizer["yenile"]);
                __builder.AddComponentParameter(16, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(17, "IconCssClass", "fas fa-repeat");
                // Refresh rebuilds the data source. As an EventCallback on this component, the
                // click triggers a render that hands the new source to the grid.
                __builder.AddComponentParameter(18, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(19);
                __builder.AddComponentParameter(20, "TooltipText", (string)Localizer["sil"]);
                __builder.AddComponentParameter(21, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(22, "IconCssClass", "fas fa-trash-alt");
                __builder.AddComponentParameter(23, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                __builder.AddComponentParameter(24, "Permission", "Finans.Banka.BankaKarti.Sil");
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(25);
                __builder.AddComponentParameter(26, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(27, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(28, "IconCssClass", "fas fa-times");
                __builder.AddComponentParameter(29, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Close looks up the current tab layout and asks it to close this page; if no
                    // layout is found, the click does nothing.
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                        await tabLayout.ClosePage(this, true);
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };
            base.OnInitialized();
        }
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        
        /// <summary>
        /// Reference captures are set only after the first render, so the grid data source and the
        /// mobile load start here rather than in OnInitialized.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // Queues another render so parameters that read captured references, such as the
                // GridRef passed to GridViewTemplate, are no longer null.
                StateHasChanged();
                LoadGridData();

                // Mobil component'ini initialize et
                if (firstRender && bankaKartiMobil != null)
                {
                    // Because the mobile component is always in the tree, its reference is set
                    // after the first render, and its data loads even when the desktop view is the
                    // visible one.
                    bankaKartiMobil?.LoadMobileData();
                }
            }
            base.OnAfterRender(firstRender);
        }
        #endregion

        #region Grid Methods
        /// <summary>
        /// Each call builds a new DevExtreme data source bound to the pagerlist URL. The grid runs
        /// the callback for each load, passing the URL and a cancellation token.
        /// </summary>
        protected virtual void LoadGridData()
        {
            // API URL'ini oluştur
            var url = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/banka/pagerlist");

            BankaDataSource = new GridDevExtremeDataSource<BankaKartModel>(
                async (string url, CancellationToken cancellationToken) =>
                {
                    // Shows the loading panel and renders through InvokeAsync, since the callback
                    // may run outside the renderer's synchronization context.
                    LoadingPanelVisible = true;
                    await InvokeAsync(StateHasChanged);
                    // The auth provider is cast directly to CustomAuthStateProvider to read
                    // UserToken, so the registered provider must be that type.
                    var customAuth = (CustomAuthStateProvider)authProvider;
                    var userToken = customAuth.UserToken;
                    var httpClient = Api.GetHttpClient(userToken);

                    // Null filters are passed while gridView has not been captured yet.
                    var filters = gridView?.GetFilters(false);

                    var res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, httpClient, filters, grid?.GridRef);

                    // A count of -1 leaves the grid's ItemCount as it was; any other count is
                    // written to GridRef so paging can show the total.
                    if (res.Item2 != -1 && grid != null && grid.GridRef != null)
                        grid.GridRef.ItemCount = res.Item2;

                    // The panel is hidden only when GridHelper.CheckRequestLoadingState returns
                    // true for this URL; otherwise it stays up after this request.
                    if (GridHelper.CheckRequestLoadingState(url))
                        LoadingPanelVisible = false;
                    await InvokeAsync(StateHasChanged);
                    // Item1 of the helper's result is what the data source receives as the loaded
                    // data.
                    return res.Item1;
                },
                url)
            {
                // Exceptions from loading are passed, together with the NavigationManager, to
                // GridHelper.GridException.
                ExceptionHandler = e => GridHelper.GridException(Navigation, e)
            };
        }

        /// <summary>
        ///     Kullanıcı Grid satırında CİFT TIKLAMA yaptığında çalışan metod
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Without the edit permission a double click is ignored, with no toast.
            if (!permissionManager.HasPermission("Finans.Banka.BankaKarti.Duzenle"))
            {
                return;
            }

            await Task.Delay(0);

            // Seçili satırın veri öğesini al
            var dataItem = grid?.GetDataItem(e.VisibleIndex);

            // The popup opens only when the row's data item is a BankaKartModel; a null item
            // leaves it closed.
            if (dataItem is BankaKartModel clickedItem)
            {
                // ModelObject is replaced by a copy of the clicked row's item, and the popup inputs
                // bind to that copy.
                ModelObject = JsonSerializer.Deserialize<BankaKartModel>(JsonSerializer.Serialize(clickedItem)) ?? new BankaKartModel();

                IsPopupVisible = true;
                StateHasChanged();
            }
        }

        /// <summary>
        /// This overload is used by the mobile "open" action. Like the double click, it needs the
        /// edit permission, and then opens the popup for any non-null item.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(BankaKartModel bankaKart)
        {
            if (!permissionManager.HasPermission("Finans.Banka.BankaKarti.Duzenle"))
            {
                return;
            }

            await Task.Delay(0);

            if (bankaKart != null)
            {
                // This uses the same serialize-then-deserialize copy as the grid double click, so
                // popup edits do not touch the item the mobile list passed in.
                ModelObject = JsonSerializer.Deserialize<BankaKartModel>(JsonSerializer.Serialize(bankaKart)) ?? new BankaKartModel();
                IsPopupVisible = true;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Düzenleme buttonuna tıklandığı zaman çalışan metod
        /// </summary>
        protected virtual async Task ClickedEditButton()
        {
            // When several rows are selected, only the last one is edited. GetType must equal
            // BankaKartModel exactly, so an instance of a derived type would not open the popup.
            var selectedDatas = grid?.GetSelectedDatas<BankaKartModel>()?.LastOrDefault()?.GetType();
            if (selectedDatas == typeof(BankaKartModel))
            {
                var selected = grid?.GetSelectedDatas<BankaKartModel>()?.LastOrDefault();
                // The selected object itself becomes ModelObject, so the popup inputs write
                // directly into the item taken from the grid selection.
                ModelObject = selected ?? new BankaKartModel();

                IsPopupVisible = true;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Silme buttonuna tıklandığı zaman çalışan metod
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            // Collects the ids of all selected rows. With no grid reference the list is empty, and
            // nothing happens, not even the question.
            var selectedDatas = grid?.SelectedDataItems.Cast<BankaKartModel>().Select(p => p.id).ToList() ?? new List<int>();
            if (selectedDatas.Count > 0)
            {
                // The confirmation is asked once for the whole selection; any answer other than
                // Yes leaves everything untouched.
                var res = await messageBoxManager?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
                if (res == DialogResult.Yes)
                {
                    // Each id is deleted with its own request and gets its own toast. For example,
                    // three selected rows where the second fails give two success toasts and one
                    // error toast, and the grid reloads once after the loop.
                    foreach (var id in selectedDatas)
                    {
                        var ress = Api.Send<bool>(EndPoints.BankaDelete, ("id", id.ToString()));
                        // A delete counts as done only when the HTTP status is OK, DURUM equals
                        // the message for NUMARATOR.Basarili, and ICERIK is true; a missing
                        // response reads ICERIK as false.
                        if (ress.Status == HttpStatusCode.OK && ress.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && (ress.Response?.ICERIK ?? false))
                        {
                            ModelObject = new BankaKartModel();
                            // After a successful delete, the edit model and the page parameters
                            // are cleared, so no deleted record stays loaded in the popup or in
                            // PageParameters.
                            PageParameters = new Dictionary<string, object>();
                            await InvokeAsync(StateHasChanged);
                            Toast?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"]);
                        }
                        else
                        {
                            // The server's message takes precedence; the localized fallback is
                            // used only when MESAJ or the whole response is null.
                            Toast?.ShowError(ress.Response?.MESAJ ?? (string)Localizer["silmeislemisirasindabirhataolustu"]);
                        }
                    }

                    // Reset grid state
                    grid?.DeselectAllAsync();
                    // Clears the selection and reloads the grid, so the removed rows disappear and
                    // are not left selected.
                    grid?.Reload();
                }

            }

        }

        /// <summary>
        /// Silme buttonuna tıklandığı zaman çalışan metod
        /// </summary>
        protected virtual async Task ClickedDeleteButton(BankaKartModel bankakart)
        {
                // Here the question comes before the null check, so a null item still asks for
                // confirmation and then shows the select-a-row error.
                var res = await messageBoxManager?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
                if (res == DialogResult.Yes)
                {
                    if (bankakart == null)
                    {
                        Toast?.ShowError(Localizer["satirseciniz"]);
                    }
                    else
                    {
                        // Uses the same delete endpoint and success test as the grid delete, for a
                        // single id. Afterwards only the mobile list is refreshed; the desktop
                        // grid is not reloaded by this path.
                        var ress = Api.Send<bool>(EndPoints.BankaDelete, ("id", bankakart.id.ToString()));
                        if (ress.Status == HttpStatusCode.OK && ress.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && (ress.Response?.ICERIK ?? false))
                        {
                            ModelObject = new BankaKartModel();
                            PageParameters = new Dictionary<string, object>();
                            await InvokeAsync(StateHasChanged);
                            Toast?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"]);

                        }
                        else
                        {
                            Toast?.ShowError(ress.Response?.MESAJ ?? (string)Localizer["silmeislemisirasindabirhataolustu"]);
                        }
                        // Mobil component'ini refresh et
                        bankaKartiMobil?.LoadMobileData();
                    }
                }

        }


        /// <summary>
        /// Set_Ekle-Güncelle işlemlerinin yapılmasını sağlar
        /// </summary>
        protected virtual async Task Submit()
        {
            // Only null is rejected here: an empty code or name string passes this check and is
            // sent to the server.
            if (ModelObject.adi == null || ModelObject.kod == null)
            {
                Toast?.ShowError(Localizer["bankakoduvreadybosolamaz"]);
                return;
            }

            // A zero id means the record came from OpenNewPopup and has not been stored, so it
            // goes to insert; any other id goes to update.
            if (ModelObject.id == 0)
            {
                var res = Api.Send<int>(EndPoints.BankaInsert, ModelObject);
                if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    // For an insert, a successful envelope whose ICERIK is 0 is still reported as
                    // a failure. The returned value is not written back into ModelObject.
                    if (res.Response.ICERIK == 0)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfendetekrardeneyiniz"]);
                    }
                    else
                    {
                        Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
                    }

                    // Load updated
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        // The page is reopened through the tab layout with ModelObject's id as the
                        // parameter. The popup closes only when a layout is found; otherwise it
                        // stays open.
                        await tabLayout.OpenPage<BankaAra>(("id", ModelObject?.id??0));
                        IsPopupVisible = false;
                    }
                }
                else
                {
                    // The error toast prefers the server's MESAJ and falls back to the localized
                    // save-error text.
                    Toast?.ShowError(res.Response?.MESAJ ?? (string)Localizer["kayitislemisirasindabirhataolustu"]);
                }
            }
            else
            {
                var res = Api.Send<bool>(EndPoints.BankaUpdate,ModelObject);
                if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    // For an update the envelope can succeed while ICERIK is false; this is shown
                    // as a failure, yet the page is still reopened below.
                    if (res.Response.ICERIK == false)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfendetekrardeneyiniz"]);
                    }
                    else
                    {

                        Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
                    }

                    // Load updated
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.OpenPage<BankaAra>(("id", ModelObject?.id??0));
                        IsPopupVisible = false;
                    }
                }
                else
                {
                    Toast?.ShowError(res.Response?.MESAJ ?? (string)Localizer["kayitislemisirasindabirhataolustu"]);
                }
            }

            // Reset grid state
            grid?.DeselectAllAsync();
            // Reached after every insert or update attempt that passed the null check, successful
            // or not, so the selection is cleared and the data refetched each time.
            grid?.Reload();
        }

        /// <summary>
        /// Starts a new record: a fresh model with id 0, so the footer button reads Ekle and Submit
        /// inserts. Its code is prefilled from GetMaxSayiTablo, called with bankakart and a_id.
        /// </summary>
        protected virtual void OpenNewPopup()
        {
            ModelObject = new BankaKartModel();
            ModelObject.kod = ApiManager.GetMaxSayiTablo(Api, "bankakart", "a_id");

            IsPopupVisible = true;
            StateHasChanged();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Routes mobile item actions: open goes to the permission-checked edit path, and delete
        /// goes to the single-item delete. Any other action string shows an error toast naming it.
        /// </summary>
        private async Task HandleItemClick((string action, BankaKartModel item) e)
        {
            switch (e.action)
            {
                case "open":
                    await gridDoubleClickedRow(e.item);
                    break;
                case "delete":
                    await ClickedDeleteButton(e.item);
                    break;
                default:
                    Toast?.ShowError($"Bilinmeyen işlem: {e.action}");
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Grid kolonlarını initialize eder
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            // Columns are numbered by index in the order they are added: 0 for id, 1 for code and
            // 2 for name. Inserting a column here shifts the positions of those after it.
            var builder = new GridColumnsBuilder();
            var index = 0;

            builder.AddReadOnlyColumn(Localizer["bankaid"], nameof(BankaKartModel.id), index++).MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["bankakodu"], nameof(BankaKartModel.kod), index++).MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["bankaadi"], nameof(BankaKartModel.adi), index++).MinWidth(120).Width("auto");

            // Replaces GridColumns with the built list. OnInitialized calls this before the first
            // render, so the grid never renders without columns.
            GridColumns = builder.Build();
        }

        /// <summary>
        /// Rebuilt on each access. The height shrinks to fit inside a popup when FromPopup is set,
        /// and multiple selection with a selection column is what lets ClickedDeleteButton delete
        /// several rows at once.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "grid-banka-ara",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = GridSelectionMode.Multiple
        };

        #region ITabLayoutPage
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// Reset to an empty dictionary after each successful delete.
        /// </summary>
        public Dictionary<string, object>? PageParameters { get; set; }
        /// <summary>
        /// Backed by _footerFragment, so the layout reads the fragment built in OnInitialized, and
        /// a value set by the layout replaces it.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        /// <summary>
        /// Set by the host when the page is shown in a popup; it switches the root layout classes
        /// and the grid height.
        /// </summary>
        public bool FromPopup { get; set; } = false;

        public void Dispose()
        {
        }
        #endregion
    }
}
