/*
 * Renders the stock entry document list: a mobile list below the md breakpoint and, from md up, a
 * loading panel around a grid view template that holds date and document-type filters and a
 * read-only paged grid. BuildRenderTree captures the grid, grid view, mobile list, message box and
 * toast references. OnAfterRender then creates the DataSource, whose loader reads the filters and
 * the grid reference on each request to the girisislemlistpager endpoint. OnCreatingPage fills
 * FilterCache for tur "G", and BuildFilters reads it on every render to supply the type filter
 * items. Row double clicks and mobile "open" actions check Stok.Depo.Giris.Duzenle before belgeAc
 * opens the record page, and the footer adds create, refresh and close buttons.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.Stok.StokGirisCikisMobil;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Net.Http;


namespace Client.Pages.Stok
{
    /// <summary>
    /// Writes its render tree by hand in BuildRenderTree instead of relying on markup.
    /// </summary>
    public class StokGirisIslemleri : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Injections
        /// <summary>
        /// Dil Çeviri Yöneticisi
        /// </summary>
        [Inject]
        IStringLocalizer<Resource> Localizer { get; set; }

        /// <summary>
        /// Spesifik izinleri Yönetiri
        /// </summary>
        [Inject] PermissionManager permissionManager { get; set; }

        /// <summary>
        /// Besides the localizer, the permission manager, NavigationManager, the tab layout
        /// manager, the auth provider and ApiService, none of these injected services is read in
        /// this class.
        /// </summary>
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
        [Inject] global::Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        #endregion

        /// <summary>
        /// Filled by OnCreatingPage and read on every render by BuildFilters. Values that arrive
        /// after a render appear in the type filter on the next render.
        /// </summary>
        protected List<FiltreDegerListesi> FilterCache { get; set; } = new();
        protected MessageBox? MessageBox { get; set; }
        protected ToastProvider? Toast { get; set; }
        protected GridViewTemplate? gridView { get; set; }
        /// <summary>
        /// Assigned by the reference capture inside GridBody, so it is null during the first render
        /// and the loader reads its GridRef only when a request runs.
        /// </summary>
        protected Client.Components.Grid.YGrid<StokGirisIslemListModel>? grid { get; set; }
        /// <summary>
        /// Starts as true and is bound two ways to the loading panel through Visible and
        /// VisibleChanged.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Null on the first render, and the grid then receives it on the render that OnAfterRender
        /// triggers.
        /// </summary>
        protected GridDevExtremeDataSource<StokGirisIslemListModel>? DataSource { get; set; }
        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        /// <summary>
        /// Assigned by the footer's reference capture, and both add buttons read it when clicked.
        /// </summary>
        protected DxContextMenu? FooterAddContextMenu { get; set; }

        /// <summary>
        /// Opens the record page in the current tab layout with the given tur and id, and does
        /// nothing when no layout is available. All callers pass both values, with id 0 from the
        /// footer menu for a new document.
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
        /// Both the grid and the mobile list have rendered by this point, so the data source can be
        /// built and the mobile list reference is available.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                LoadGridData();
                // The grid receives the data source made here on the next render.
                StateHasChanged();

                // Both the mobile and desktop blocks are always in the render tree, because CSS
                // classes only hide one of them, so the mobile list loads its data here alongside
                // the grid.
                if (stokGirisMobil != null)
                {
                    stokGirisMobil.LoadMobileData();
                }
            }
        }

        /// <summary>
        /// Each call builds a new loader bound to the absolute pager URL and discards the previous
        /// one. The footer's refresh button calls it again for this reason.
        /// </summary>
        protected virtual void LoadGridData()
        {
            var apiUrl = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/stokislem/girisislemlistpager");
            // The grid calls this lambda for every request, and each call reads the token, filters
            // and grid reference at that moment rather than when the source was built.
            DataSource = new GridDevExtremeDataSource<StokGirisIslemListModel>(async (url, cancellationToken) =>
            {
                // Shows the panel before the request starts. InvokeAsync runs StateHasChanged on
                // the renderer's context, which the loader may be outside of.
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);
                // The cast requires the registered provider to be a CustomAuthStateProvider. Any
                // other provider type throws InvalidCastException here.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var apiClient = Api.GetHttpClient(token);

                // Filterlar
                var filters = gridView?.GetFilters();

                // The tuple's Item1 is the rows returned to the grid, and Item2 is the total
                // count, where -1 means no count was given.
                var res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, apiClient, filters, grid?.GridRef);

                if (res.Item2 != -1)
                {
                    // Gelen count te sorun olmadığını farz ediyoruz. dolayısıyla Grid kantiteyide ona göre setliyoruz.
                    if (grid != null && grid.GridRef != null)
                    {
                        // For example, a count of 58 sets ItemCount to 58, while a count of -1
                        // skips this line and keeps the earlier value.
                        grid.GridRef.ItemCount = res.Item2;
                    }
                }

                // The panel is hidden only when the helper accepts this request URL; otherwise it
                // stays up.
                if (GridHelper.CheckRequestLoadingState(url))
                {
                    LoadingPanelVisible = false;
                }
                // Re-renders so that the updated panel state and item count are shown.
                await InvokeAsync(StateHasChanged);

                return res.Item1;
            }, apiUrl);

            // Exceptions from the loader are routed to GridHelper.GridException together with
            // NavigationManager.
            DataSource.ExceptionHandler = e => GridHelper.GridException(Navigation, e);
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Without the edit permission a double click does nothing.
            if (!permissionManager.HasPermission("Stok.Depo.Giris.Duzenle")) return;

            await Task.Delay(0);
            // Finds the clicked row by its visible index. The result is null when the grid is not
            // captured or when the item has another type, and in that case nothing opens.
            var data = grid?.GetDataItem(e.VisibleIndex) as StokGirisIslemListModel;
            if (data != null)
            {
                await belgeAc(data?.tur ?? 0, data?.id ?? 0);
            }
        }
        /// <summary>
        /// This overload serves the mobile list. A null item passes the permission check and is
        /// then ignored.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(StokGirisIslemListModel girisislem)
        {
            if (!permissionManager.HasPermission("Stok.Depo.Giris.Duzenle")) return;

            await Task.Delay(0);
            if (girisislem != null)
            {
                await belgeAc(girisislem?.tur ?? 0, girisislem?.id ?? 0);
            }
        }

        /// <summary>
        /// YMobilePager'dan gelen item click eventini handle eder
        /// </summary>
        /// <param name="e">String: Aksiyon tipi ("open"), StokGirisIslemListModel: Tıklanan item</param>
        private async Task HandleItemClick((string Action, StokGirisIslemListModel Item) e)
        {
            var (action, item) = e;
            // Any action other than "open" is dropped. The item is not null-checked here because
            // gridDoubleClickedRow does that check.
            if (action == "open")
            {
                await gridDoubleClickedRow(item);
            }
        }

        /// <summary>
        /// Sequence numbers are constants because Blazor diffs the tree by them, so reordering or
        /// reusing numbers inside one builder breaks updates. Child fragments such as BuildFilters
        /// use their own builders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // The popup layout takes the full height and width of its container, while the tab
            // layout adds horizontal margin only.
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");
            builder.OpenElement(2, "div");
            // Bootstrap's d-md-none shows the mobile list only below the md breakpoint, and the
            // d-none d-md-block block below shows the grid from md up.
            builder.AddAttribute(3, "class", "d-block d-md-none");
            builder.OpenComponent<StokGirisMobil>(4);
            // The mobile list reports clicks as an (action, item) tuple to HandleItemClick, and
            // the receiver this makes the page re-render after each click.
            builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, StokGirisIslemListModel)>(this, HandleItemClick));
            // Passes "giris" so that the mobile list serves the entry side.
            builder.AddComponentParameter(6, "StokGirisCikis", "giris");
            // The reference assigned here is what OnAfterRender uses to call LoadMobileData.
            builder.AddComponentReferenceCapture(7, __value =>
            {
                stokGirisMobil = (StokGirisMobil)__value;
            });
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n    \r\n    ");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-none d-md-block");
            builder.OpenComponent<LoadingPanelComponent>(11);
            builder.AddComponentParameter(12, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(13, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(14, "ZIndex", (int?)10);
            // VisibleChanged writes the panel's own visibility changes back to
            // LoadingPanelVisible, so later renders keep that value.
            builder.AddComponentParameter(15, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(16, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool __value) =>
            {
                LoadingPanelVisible = __value;
            }));
            builder.AddComponentParameter(17, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridViewTemplate>(18);
                // This is null on the first render because grid is captured later in the same
                // render; the template receives the reference on a later render.
                __builder2.AddComponentParameter(19, "grid", grid?.GridRef);
                // The page Id is passed to the template as pageId, together with a fixed grid id.
                __builder2.AddComponentParameter(20, "pageId", Id);
                __builder2.AddComponentParameter(21, "gridId", "StokGirisIslemListModel");
                // The filters are passed as a method group; BuildFilters runs whenever the
                // template renders that fragment, so it sees the current FilterCache.
                __builder2.AddComponentParameter(22, "Filters", (RenderFragment)BuildFilters);
                __builder2.AddComponentParameter(33, "GridBody", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<Client.Components.Grid.YGrid<StokGirisIslemListModel>>(34);
                    // GridConfig builds a new config object on every render, based on the current
                    // FromPopup.
                    __builder3.AddComponentParameter(35, "Config", GridConfig);
                    __builder3.AddComponentParameter(36, "Columns", GridColumns);
                    __builder3.AddComponentParameter(37, "IsReadOnly", true);
                    // Choosing GridRowClickEventArgs as the callback type selects the index-based
                    // overload of gridDoubleClickedRow.
                    __builder3.AddComponentParameter(38, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    // This is null until OnAfterRender runs LoadGridData and re-renders the page.
                    __builder3.AddComponentParameter(39, "DevExtremeDataSource", DataSource);
                    __builder3.AddComponentReferenceCapture(40, __value =>
                    {
                        grid = (Client.Components.Grid.YGrid<StokGirisIslemListModel>)__value;
                    });
                    __builder3.CloseComponent();
                }));
                // Gives LoadGridData's loader access to GetFilters.
                __builder2.AddComponentReferenceCapture(41, __value =>
                {
                    gridView = (GridViewTemplate)__value;
                });
                __builder2.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(42, "\r\n\r\n");
            // MessageBox and Toast exist only through these captures, and nothing in this class
            // reads them.
            builder.OpenComponent<Client.Components.General.MessageBox>(43);
            builder.AddComponentReferenceCapture(44, __value =>
            {
                MessageBox = (Client.Components.General.MessageBox)__value;
            });
            builder.CloseComponent();
            builder.AddMarkupContent(45, "\r\n");
            builder.OpenComponent<Client.Components.General.ToastProvider>(46);
            builder.AddComponentReferenceCapture(47, __value =>
            {
                Toast = (Client.Components.General.ToastProvider)__value;
            });
            builder.CloseComponent();
        }

        /// <summary>
        /// Tarih ve belge türü filtrelerini oluşturur
        /// </summary>
        private void BuildFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(23);
            builder.AddComponentParameter(24, "Caption", (string)Localizer["tarih"]);
            builder.AddComponentParameter(25, "Name", "tarih");
            builder.CloseComponent();
            builder.AddMarkupContent(26, "\r\n                    ");
            builder.OpenComponent<CustomFilterComponent<MaxIdModel>>(27);
            // Each element of degerleri must be a JObject, otherwise Cast throws, and each element
            // is mapped to a MaxIdModel. When the entry or its list is missing, the filter gets an
            // empty list instead of null.
            var turItems = FilterCache.FirstOrDefault(l => l.adi == "tur")?.degerleri?
                .Cast<JObject>()
                .Select(l => l.ToObject<MaxIdModel>()!)
                .ToList() ?? new List<MaxIdModel>();
            builder.AddComponentParameter(28, "Items", turItems);
            builder.AddComponentParameter(29, "Caption", (string)Localizer["belgeturu"]);
            builder.AddComponentParameter(30, "Name", "tur");
            // The items show their Adi property and use Id as the value.
            builder.AddComponentParameter(31, "TextFieldName", "Adi");
            builder.AddComponentParameter(32, "ValueFieldName", "Id");
            builder.CloseComponent();
        }

        /// <summary>
        /// The columns are built here, before any render, so the grid gets them on its first
        /// render.
        /// </summary>
        protected override void OnInitialized()
        {
            // Kolon konfigürasyonlarını oluştur
            InitializeColumnConfigs();

            // Replaces the initial Title with its localized text.
            Title = Localizer["stokgirisislemleri"];

            // Builds the content that FooterFragment returns: the add context menu, two add
            // buttons keyed to Stok.Depo.Giris.Ekle, and edit, refresh and close buttons. The
            // context argument is not used.
            _footerFragment = context => builder =>
            {
                builder.OpenComponent<DxContextMenu>(0);
                builder.AddComponentParameter(1, "CssClass", "fs-4 mb-6");
                builder.AddComponentParameter(2, "PositionTarget", "#section-Overview .target-container");
                // Each menu item opens a new record (id 0) with a fixed tur, which is 6, 7, 8, 9
                // and 51 in menu order.
                builder.AddComponentParameter(3, "Items", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<DevExpress.Blazor.DxContextMenuItem>(0);
                    __builder3.AddComponentParameter(1, "Text", (string)Localizer["malgirisi"]);
                    __builder3.AddComponentParameter(2, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder3.AddComponentParameter(3, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(
                                                             this, async () =>
                    {
                        await belgeAc(6, 0);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(4, "\r\n                   ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxContextMenuItem>(5);
                    __builder3.AddComponentParameter(6, "Text", (string)Localizer["sairgirisi"]);
                    __builder3.AddComponentParameter(7, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder3.AddComponentParameter(8, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(
                                                             this, async () =>
                    {
                        await belgeAc(7, 0);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(9, "\r\n                   ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxContextMenuItem>(10);
                    __builder3.AddComponentParameter(11, "Text", (string)Localizer["sayimgirisi"]);
                    __builder3.AddComponentParameter(12, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder3.AddComponentParameter(13, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(
                                                             this, async () =>
                    {
                        await belgeAc(8, 0);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(14, "\r\n                   ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxContextMenuItem>(15);
                    __builder3.AddComponentParameter(16, "Text", (string)Localizer["devirgirisi"]);
                    __builder3.AddComponentParameter(17, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder3.AddComponentParameter(18, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(
                                                             this, async () =>
                    {
                        await belgeAc(9, 0);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(19, "\r\n                   ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxContextMenuItem>(20);
                    __builder3.AddComponentParameter(21, "Text", (string)Localizer["uretimdengiris"]);
                    __builder3.AddComponentParameter(22, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder3.AddComponentParameter(23, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(
                                                             this, async () =>
                    {
                        await belgeAc(51, 0);
                    }));
                    __builder3.CloseComponent();
                }));
                // The capture runs on each footer render, so the add buttons always show the most
                // recently rendered menu.
                builder.AddComponentReferenceCapture(24, __value =>
                {
                    FooterAddContextMenu = (DevExpress.Blazor.DxContextMenu)__value;
                });
                builder.CloseComponent();
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "d-flex flex-nowrap flex-row input-group me-2 pe-2 w-70px hover-elevate-up");
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(29);
                builder.AddComponentParameter(30, "TooltipText", (string)Localizer["yeni"]);
                builder.AddComponentParameter(31, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up");
                builder.AddComponentParameter(32, "IconCssClass", "fas fa-plus fs-4");
                builder.AddComponentParameter(33, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) =>
                {
                    // The menu opens at the mouse position, and both the plus and arrow buttons
                    // share this behaviour.
                    await FooterAddContextMenu.ShowAsync(e);
                }));
                builder.AddComponentParameter(34, "Permission", "Stok.Depo.Giris.Ekle");
                builder.CloseComponent();
                builder.AddMarkupContent(35, "\r\n\r\n                   ");
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(36);
                builder.AddComponentParameter(37, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up");
                builder.AddComponentParameter(38, "IconCssClass", "fas fa-angle-down fs-4");
                builder.AddComponentParameter(39, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) =>
                {
                    await FooterAddContextMenu.ShowAsync(e);
                }));
                builder.AddComponentParameter(40, "Permission", "Stok.Depo.Giris.Ekle");
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(41, "\r\n\r\n               ");
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(42);
                builder.AddComponentParameter(43, "TooltipText", (string)Localizer["duzenle"]);
                builder.AddComponentParameter(44, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(45, "IconCssClass", "fas fa-edit fs-4");
                builder.AddComponentParameter(46, "Permission", "Stok.Depo.Giris.Duzenle");
                builder.CloseComponent();
                builder.AddMarkupContent(47, "\r\n\r\n               ");
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(48);
                builder.AddComponentParameter(49, "TooltipText", (string)Localizer["yenile"]);
                builder.AddComponentParameter(50, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(51, "IconCssClass", "fas fa-repeat fs-4");
                // Refresh builds a new DataSource. EventCallback with this as receiver re-renders
                // the page after the handler, which is how the grid receives the new source.
                builder.AddComponentParameter(52, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    LoadGridData();
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(53, "\r\n\r\n               ");
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(54);
                builder.AddComponentParameter(55, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(56, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(57, "IconCssClass", "fas fa-times fs-4");
                // Asks the current tab layout to close this page, and does nothing when no layout
                // is found.
                builder.AddComponentParameter(58, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var parent = TabPageManager.GetTabLayout();
                    if (parent != null)
                    {
                        await parent.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();
                builder.CloseElement();
            };

            base.OnInitialized();
        }

        /// <summary>
        /// Kolon konfigürasyonlarını oluşturur
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();

            int index = 0;

            // Evrak türü
            builder.AddReadOnlyColumn(Localizer["evrakturu"], "tur", index++).Width("auto");
            builder.AddReadOnlyColumn(Localizer["evrakid"], "id", index++).Width("auto");

            // Tarih
            builder.AddReadOnlyColumn(Localizer["tarih"], "tarih", index++).Width("auto");

            // Kod
            builder.AddReadOnlyColumn(Localizer["islemno"], "kod", index++).Width("auto");

            // Belge No
            builder.AddReadOnlyColumn(Localizer["belgeno"], "belge_no", index++).Width("auto");

            // Açıklama
            builder.AddReadOnlyColumn(Localizer["aciklama"], "aciklama", index++).MinWidth(200).Width("auto");

            // Tutar Toplamı
            builder.AddReadOnlyColumn(Localizer["tutar"], "tutar_toplam", index++).Width("auto");

            // Şube Adı
            builder.AddReadOnlyColumn(Localizer["subeadi"], "sube_adi", index++).Width("auto");

            // Depo Adı
            builder.AddReadOnlyColumn(Localizer["depoadi"], "depo_adi", index++).Width("auto");

            // Depo ID (gizli)
            builder.AddReadOnlyColumn(Localizer["depoid"], "depo_id", index++).Width("auto").Hidden();

            // Şube ID (gizli)
            builder.AddReadOnlyColumn(Localizer["subeid"], "sube_id", index++).Width("auto").Hidden();

            GridColumns = builder.Build();
        }

        /// <summary>
        /// A fresh config is created on every read, and its height follows FromPopup in the same
        /// way as in the exit list.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-stokgirisislemi-ara",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,  // DevExtreme grid için pagination
            ShowSelectionColumn = true,  // DevExtreme grid için checkbox sutunu
            ShowRowContextMenu = true,  // Satır kontekst menusu
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple  // Çoklu seçim
        };

        /// <summary>
        /// Sayfa oluşturulurken çalışır
        /// Combobox'lar için veri kaynaklarını hazırlar
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // Requests the filter lists with tur "G". FilterCache is replaced only when the status
            // is OK and DURUM matches the NORMAL message; otherwise the earlier cache is kept.
            var response = Api.Send<List<FiltreDegerListesi>>(EndPoints.StokIslemFiltreListesi, ("tur", "G"));
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.NORMAL))
                {
                    // A null ICERIK becomes an empty list, so BuildFilters never finds FilterCache
                    // set to null.
                    FilterCache = response.Response.ICERIK ?? new List<FiltreDegerListesi>();
                }
            }
        }

        #region ITabLayoutPage Implementation
        // Private fields
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree and read in OnAfterRender.
        /// </summary>
        private StokGirisMobil? stokGirisMobil;

        public string Title { get; set; } = "Stok Giriş İşlemleri";
        /// <summary>
        /// Also sent to GridViewTemplate as pageId.
        /// </summary>
        public string Id { get; set; } = "stok_stokgirisislemlerilist";

        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Master;
        /// <summary>
        /// Left at the enum's default value, unlike the exit list, which sets Nothing explicitly.
        /// </summary>
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; }

        // IFooterComponent implementation
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        // Popup Mode
        public bool FromPopup { get; set; } = false;

        public void Dispose()
        {
        }

        #endregion
    }
}
