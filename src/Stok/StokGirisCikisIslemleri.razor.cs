/*
 * Lists stock documents in a paged, read-only grid whose rows come from the
 * giriscikisislemlistpager endpoint through a DevExtreme data source, which is created only after
 * the first render. A row double click, or an "open" action from the mobile list, checks the
 * Stok.Depo.Cikis.Duzenle permission and then hands the row's tur and id to belgeAc, which opens
 * the record page in the current tab layout. OnInitialized builds the columns and a footer
 * fragment in which two buttons show one shared context menu, and each item in that menu opens an
 * empty record with a fixed tur. OnCreatingPage loads filter values for tur "C" into FilterCache.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Net.Http;

namespace Client.Pages.Stok
{
    public partial class StokGirisCikisIslemleri : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Injections
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] protected AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] global::Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        #endregion

        /// <summary>
        /// MessageBox and Toast are set only through component references, so both stay null until
        /// something renders and captures them.
        /// </summary>
        protected MessageBox? MessageBox { get; set; }
        protected ToastProvider? Toast { get; set; }
        protected YGrid<StokGirisCikisListModel>? grid { get; set; }
        protected GridViewTemplate? gridView { get; set; }
        /// <summary>
        /// Starts as true so the loading panel is visible until the first response hides it.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Null until OnAfterRender first runs LoadGridData, and replaced whenever LoadGridData
        /// runs again.
        /// </summary>
        protected GridDevExtremeDataSource<StokGirisCikisListModel>? DataSource { get; set; }
        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        protected DxContextMenu? FooterAddContextMenu { get; set; }
        /// <summary>
        /// Holds the filter value lists from OnCreatingPage; it stays empty when that request fails
        /// or its DURUM does not match.
        /// </summary>
        protected List<FiltreDegerListesi> FilterCache { get; set; } = new();

        /// <summary>
        /// Opens the record page with the given tur and id, and does nothing when no tab layout is
        /// available. Every call in this file passes both arguments, so the defaults (tur 6, id 0)
        /// never apply here; the footer menu passes id 0 for a new document.
        /// </summary>
        private async Task belgeAc(int tur = 6, int id = 0)
        {
            // TabPageLayout referansı al
            var tabPageLayout = TabPageManager.GetTabLayout();
            if (tabPageLayout != null)
            {
                // Kayıt sayfasını aç (SinglePage = true)
                await tabPageLayout.OpenPage<StokGirisIslemleriKayit.StokGirisIslemleriKayit>(("id", id), ("tur", tur));
            }
        }

        /// <summary>
        /// The data source is created here rather than in OnInitialized, and the mobile list is
        /// also asked to load here.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                LoadGridData();
                // The grid receives the data source made here on the next render.
                StateHasChanged();

                // The mobile list reference is only set by a render-time reference capture, so it
                // can still be null, and it is checked before LoadMobileData is called.
                if (_stokGirisCikisMobile != null)
                {
                    _stokGirisCikisMobile.LoadMobileData();
                }
            }
        }

        /// <summary>
        /// Each call replaces DataSource with a new loader bound to the absolute pager URL, and the
        /// grid then uses that loader for its requests.
        /// </summary>
        protected virtual void LoadGridData()
        {
            //  Sayfa ilk yüklendiğinde bu metodu çalıştır
            var apiUrl = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/stokislem/giriscikisislemlistpager");

            // The loader runs for every grid request with that request's URL and cancellation
            // token. It reads the grid, grid view and token afresh on each call, so references
            // captured after the source was built are still used.
            DataSource = new GridDevExtremeDataSource<StokGirisCikisListModel>(async (url, cancellationToken) =>
            {
                // The panel is shown before the request goes out. InvokeAsync runs StateHasChanged
                // on the renderer's context because the loader may be called outside it.
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);
                // The cast assumes the registered provider is a CustomAuthStateProvider. Any other
                // provider type throws InvalidCastException at this line.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var apiClient = Api.GetHttpClient(token);
                // Null when the grid view template has not been captured yet, and that null is
                // passed on unchanged.
                var filters = gridView?.GetFilters();

                // Item1 is the row data that goes back to the grid, and Item2 is the total count,
                // where -1 means no count was given.
                var res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, apiClient, filters, grid?.GridRef);
                if (res.Item2 != -1)
                {
                    // Gelen count te sorun olmadığını farz ediyoruz. dolayısıyla Grid kantiteyide ona göre setliyoruz.
                    if (grid != null && grid.GridRef != null)
                    {
                        // For example, a reported count of 137 sets ItemCount to 137, while a
                        // count of -1 skips this block and leaves the previous ItemCount in place.
                        grid.GridRef.ItemCount = res.Item2;
                    }
                }
                // The panel is hidden only when the helper accepts this URL; otherwise it stays
                // visible after the response.
                if (GridHelper.CheckRequestLoadingState(url))
                {
                    LoadingPanelVisible = false;
                }
                // A second re-render is needed so that the new LoadingPanelVisible value and the
                // new ItemCount are shown.
                await InvokeAsync(StateHasChanged);

                return res.Item1;
            }, apiUrl);

            // Exceptions raised by the loader are handed to GridHelper.GridException together with
            // the NavigationManager.
            DataSource.ExceptionHandler = e => GridHelper.GridException(Navigation, e);
        }

        /// <summary>
        /// YMobilePager'dan gelen item click eventini handle eder
        /// </summary>
        /// <param name="args">String: Aksiyon tipi ("open"), StokGirisCikisListModel: Tıklanan item</param>
        private async Task HandleItemClick((string, StokGirisCikisListModel) args)
        {
            var (action, item) = args;
            // Only the "open" action with a non-null item is acted on; any other action string is
            // ignored.
            if (action == "open" && item != null)
            {
                await gridDoubleClickedRow(item);
            }
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Without the edit permission the double click has no effect, so the record page
            // cannot be opened from the grid.
            if (!permissionManager.HasPermission("Stok.Depo.Cikis.Duzenle"))
                return;


            await Task.Delay(0);
            // Looks up the row by its visible index. The result is null when the grid is not
            // captured or when the item is not a StokGirisCikisListModel.
            var data = grid?.GetDataItem(e.VisibleIndex) as StokGirisCikisListModel;
            if (data != null)
            {
                await belgeAc(data?.tur ?? 0, data?.id ?? 0);
            }
        }
        /// <summary>
        /// This overload serves the mobile list path and applies the same permission check as the
        /// grid overload.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(StokGirisCikisListModel data)
        {
            if (!permissionManager.HasPermission("Stok.Depo.Cikis.Duzenle"))
                return;

            await Task.Delay(0);
            if (data != null)
            {
                await belgeAc(data?.tur ?? 0, data?.id ?? 0);
            }
        }

        protected override void OnInitialized()
        {
            // Replaces the initial Title with its localized text.
            Title = Localizer["stokcikisislemleri"];
            // Builds the content that FooterFragment returns: a tooltip button, the add context
            // menu and an arrow button. Both buttons carry the Stok.Depo.Cikis.Ekle key and show
            // the same menu at the mouse position, and the context argument is not used.
            _footerFragment = context => builder =>
            {
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(0);
                builder.AddComponentParameter(1, "TooltipText", (string)Localizer["yeni"]);
                builder.AddComponentParameter(2, "CssClass", "cursor-pointer h-30px w-30px btn btn-icon btn-click btn-custom text-hover-primary");
                builder.AddComponentParameter(3, "IconCssClass", "fas fa-plus fs-4");
                builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) =>
                {
                    // FooterAddContextMenu is assigned by the reference capture further down,
                    // after the menu has rendered once.
                    await FooterAddContextMenu.ShowAsync(e);
                }));
                builder.AddComponentParameter(5, "Permission", "Stok.Depo.Cikis.Ekle");
                builder.CloseComponent();
                builder.AddMarkupContent(6, "\r\n         \r\n                   ");
                builder.OpenComponent<DevExpress.Blazor.DxContextMenu>(7);
                builder.AddComponentParameter(8, "CssClass", "fs-4 mb-6");
                builder.AddComponentParameter(9, "PositionTarget", "#section-Overview .target-container");
                // Each menu item opens a new record (id 0) with a fixed tur, which is 4, 5, 45, 52
                // and 10 in menu order.
                builder.AddAttribute(10, "Items", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<DevExpress.Blazor.DxContextMenuItem>(0);
                    __builder3.AddComponentParameter(1, "Text", (string)Localizer["malcikisi"]);
                    __builder3.AddComponentParameter(2, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder3.AddComponentParameter(3, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(
                                                             this, async () =>
                    {
                        await belgeAc(4, 0);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(4, "\r\n                   ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxContextMenuItem>(5);
                    __builder3.AddComponentParameter(6, "Text", (string)Localizer["sairciktisi"]);
                    __builder3.AddComponentParameter(7, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder3.AddComponentParameter(8, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(
                                                             this, async () =>
                    {
                        await belgeAc(5, 0);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(9, "\r\n                   ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxContextMenuItem>(10);
                    __builder3.AddComponentParameter(11, "Text", (string)Localizer["sayimcikisi"]);
                    __builder3.AddComponentParameter(12, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder3.AddComponentParameter(13, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(
                                                             this, async () =>
                    {
                        await belgeAc(45, 0);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(14, "\r\n                   ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxContextMenuItem>(15);
                    __builder3.AddComponentParameter(16, "Text", (string)Localizer["uretimecikis"]);
                    __builder3.AddComponentParameter(17, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder3.AddComponentParameter(18, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(
                                                             this, async () =>
                    {
                        await belgeAc(52, 0);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(19, "\r\n                   ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxContextMenuItem>(20);
                    __builder3.AddComponentParameter(21, "Text", (string)Localizer["cikistransfer"]);
                    __builder3.AddComponentParameter(22, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder3.AddComponentParameter(23, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(
                                                             this, async () =>
                    {
                        await belgeAc(10, 0);
                    }));
                    __builder3.CloseComponent();
                }));
                // The capture runs each time the footer renders, so both buttons always show the
                // most recently rendered menu instance.
                builder.AddComponentReferenceCapture(24, __value =>
                {
                    FooterAddContextMenu = (DevExpress.Blazor.DxContextMenu)__value;
                });
                builder.CloseComponent();
                builder.AddMarkupContent(25, "\r\n                   ");
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(26);
                builder.AddComponentParameter(27, "CssClass", "cursor-pointer h-30px w-30px btn btn-icon btn-click btn-custom text-hover-primary");
                builder.AddComponentParameter(28, "IconCssClass", "fas fa-angle-down fs-4");
                builder.AddComponentParameter(29, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) =>
                {
                    await FooterAddContextMenu.ShowAsync(e);
                }));
                builder.AddComponentParameter(30, "Permission", "Stok.Depo.Cikis.Ekle");
                builder.CloseComponent();
            };

            // Columns are built during initialization, so GridColumns is filled before the first
            // render passes it to the grid.
            InitializeColumnConfigs();

            base.OnInitialized();
        }

        /// <summary>
        /// Each column takes the current index and then increments it, so tur gets 0, id gets 1 and
        /// sube_id gets 10. The two id columns at the end are hidden but keep their positions.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();

            int index = 0;

            builder.AddReadOnlyColumn(Localizer["evrakturu"], "tur", index++).Width("90px");
            builder.AddReadOnlyColumn(Localizer["evrakid"], "id", index++).Width("90px");
            builder.AddReadOnlyColumn(Localizer["tarih"], "tarih", index++).Width("150px");
            builder.AddReadOnlyColumn(Localizer["islemno"], "kod", index++).MinWidth(200).Width("200px");
            builder.AddReadOnlyColumn(Localizer["belgeno"], "belge_no", index++).MinWidth(200).Width("200px");
            builder.AddReadOnlyColumn(Localizer["tutar"], "tutar_toplam", index++).Width("100px");
            builder.AddReadOnlyColumn(Localizer["subeadi"], "sube_adi", index++).MinWidth(200).Width("200px");
            builder.AddReadOnlyColumn(Localizer["depoadi"], "depo_adi", index++).MinWidth(200).Width("200px");
            builder.AddReadOnlyColumn(Localizer["aciklama"], "aciklama", index++).MinWidth(200).Width("200px");
            builder.AddReadOnlyColumn(Localizer["depoid"], "depo_id", index++).Width("90px").Hidden();
            builder.AddReadOnlyColumn(Localizer["subeid"], "sube_id", index++).Width("90px").Hidden();

            GridColumns = builder.Build();
        }

        /// <summary>
        /// A new config is built on every read, so the height follows FromPopup at that moment:
        /// 80vh minus 110px inside a popup and 100vh minus 100px otherwise.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "stokgiriscikisislemleri-1",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,  // DevExtreme grid için pagination
            ShowSelectionColumn = true,  // DevExtreme grid için checkbox sutunu
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple,  // Çoklu seçim
            ShowRowContextMenu = true,  // Satır context menüsü

        };

        /// <summary>
        /// Sayfa oluşturulurken çalışır
        /// Combobox'lar için veri kaynaklarını hazırlar
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // Requests the filter value lists with tur "C". The result is used only when the HTTP
            // status is OK and DURUM equals the message text for NUMARATOR.NORMAL.
            var response = Api.Send<List<FiltreDegerListesi>>(EndPoints.StokIslemFiltreListesi, ("tur", "C"));
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.NORMAL))
                {
                    // A null ICERIK becomes an empty list, so FilterCache is never set to null
                    // here.
                    FilterCache = response.Response.ICERIK ?? new List<FiltreDegerListesi>();
                }
            }
        }

        #region ITabLayoutPage Implementation

        // Private fields
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        /// <summary>
        /// This field is read only in OnAfterRender, where a non-null value gets LoadMobileData.
        /// </summary>
        private Pages.Stok.StokGirisCikisMobil.StokGirisMobil? _stokGirisCikisMobile;

        // ITabLayoutPage Properties

        public string Title { get; set; } = "Stok Giriş Çıkış İşlemleri";
        /// <summary>
        /// Fixed identifier that this page reports through the tab page contract.
        /// </summary>
        public string Id { get; set; } = "stok_stokgiriscikisislemlerilist";
        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true for this page.
        /// </summary>
        public bool SinglePage => true;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Master;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; } = TabLayoutFooterButtonType.Nothing;

        // IFooterComponent implementation
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public Dictionary<string, object>? PageParameters { get; set; }

        #endregion

        // Popup Mode
        public bool FromPopup { get; set; } = false;

        // ITabLayoutPage & IDisposable implementations
        public void Dispose()
        {
        }
    }
}
