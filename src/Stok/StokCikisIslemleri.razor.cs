/*
 * A tab page that lists stock documents read from the cikisislemlistpager endpoint, in a
 * read-only, server-paged grid on medium and wider screens and in a StokGirisMobil list on narrow
 * ones. OnInitialized first builds the column set and a custom footer. OnCreatingPage fetches the
 * filter values that feed the document type filter. The first OnAfterRender creates the grid's
 * data source and starts the mobile load. The grid and filter template references are captured
 * during rendering and read back by the data source callback, which also toggles the shared
 * LoadingPanelVisible flag. Double clicks, mobile "open" clicks and footer menu items all end in
 * belgeAc, which opens the record page in the tab layout.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.GenelModeller;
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
using Client.Models.Results;
using Client.Pages.Stok.StokGirisCikisMobil;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.XtraPrinting.BarCode.Native;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json.Linq;
using Starterkit._keenthemes.libs;
using System.Linq;
using System.Net;

namespace Client.Pages.Stok
{
    /// <summary>
    /// Implements ITabLayoutPage, so beside the page itself it exposes the title, id, footer
    /// fragment and footer type that the tab layout host reads.
    /// </summary>
    public class StokCikisIslemleri : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Replaced by the localized text in both OnInitialized and OnCreatingPage, so this literal
        /// only shows before those run.
        /// </summary>
        public string Title { get; set; } = "Stok Çıkış İşlemleri";
        /// <summary>
        /// Passed to GridViewTemplate as pageId when the page renders.
        /// </summary>
        public string Id { get; set; } = "stok_stokcikisislemlerilist";
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// Set by reference capture inside BuildRenderTree, so it stays null until the grid
        /// template has rendered once; LoadGridData reads it with null-conditional access for that
        /// reason.
        /// </summary>
        protected GridViewTemplate gridView { get; set; }
        /// <summary>
        /// Also captured during rendering; its GridRef supplies the grid to the request helper and
        /// receives the total row count.
        /// </summary>
        protected YGrid<StokGirisIslemListModel> grid { get; set; }
        /// <summary>
        /// Null until OnAfterRender(true) calls LoadGridData, so the grid's first render has no
        /// data source.
        /// </summary>
        protected GridDevExtremeDataSource<StokGirisIslemListModel> DataSource { get; set; }
        /// <summary>
        /// Captured from the mobile list component; OnAfterRender calls LoadMobileData only once
        /// this reference exists.
        /// </summary>
        StokGirisCikisMobil.StokGirisMobil stokGirisMobil;
        /// <summary>
        /// Captured when the footer fragment renders; both add buttons show this menu at the
        /// pointer position.
        /// </summary>
        protected DxContextMenu FooterAddContextMenu { get; set; }
        /// <summary>
        /// Starts empty so the render-time lookup of the "tur" entry yields an empty item list
        /// until OnCreatingPage replaces it.
        /// </summary>
        protected List<FiltreDegerListesi> FilterCache { get; set; } = new List<FiltreDegerListesi>();

        /// <summary>
        /// Opens the StokGirisIslemleriKayit page in the current tab layout with the given tur and
        /// id; footer menu items pass id 0, grid and mobile clicks pass the record's own id.
        /// Nothing happens when no tab layout is available.
        /// </summary>
        async Task belgeAc(int tur = 1, int id = 0)
        {
            TabPageLayout? pageLayout = TabPageManager.GetTabLayout();
            if (pageLayout is not null)
            {
                await pageLayout.OpenPage<StokGirisIslemleriKayit.StokGirisIslemleriKayit>(("id", (object)id), ("tur", (object)tur));
            }
        }

        /// <summary>
        /// On the first render only, the data source is built and the page re-renders so the grid
        /// picks it up, then the mobile list is asked to load its own data.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                LoadGridData();
                // The grid receives the data source made here on the next render.
                StateHasChanged();
                if (stokGirisMobil != null)
                {
                    stokGirisMobil.LoadMobileData();
                }
            }
        }

        /// <summary>
        /// Builds a fresh GridDevExtremeDataSource on every call; the refresh button calls this
        /// too, so refreshing replaces the instance rather than reloading the old one.
        /// </summary>
        protected virtual void LoadGridData()
        {
            Uri url = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/stokislem/cikisislemlistpager");
            // The lambda's url parameter shadows the outer one: the data source hands in the
            // request url for each load, while the outer url is only its base.
            DataSource = new GridDevExtremeDataSource<StokGirisIslemListModel>(async (url, cancellationToken) =>
            {
                // The loading panel is shown before the HTTP request, and InvokeAsync is used
                // because the data source may invoke this callback outside the component's render
                // context.
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);

                // Casts the injected provider; a registered AuthenticationStateProvider of any
                // other type throws InvalidCastException here.
                string userToken = ((CustomAuthStateProvider)authProvider).UserToken;
                HttpClient httpclient = Api.GetHttpClient(userToken);

                // Filters come from the GridViewTemplate; when the template has not been captured
                // yet the request is sent with null filters.
                List<Filtre> filtre = gridView?.GetFilters(false);
                // Item1 holds the rows returned to the grid and Item2 the total count, where -1
                // means no count came back.
                var res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, httpclient, filtre, grid?.GridRef);
                
                // ItemCount is only overwritten when a count exists and the grid reference has
                // been captured, so a -1 result keeps the previous count.
                if (res.Item2 != -1 && grid is not null && grid.GridRef is not null)
                {
                    grid.GridRef.ItemCount = res.Item2;
                }

                // The panel is hidden only when the helper reports the request state for this url
                // as finished; otherwise it stays visible until a later load clears it.
                if (GridHelper.CheckRequestLoadingState(url))
                {
                    LoadingPanelVisible = false;
                }

                await InvokeAsync(StateHasChanged);
                return res.Item1;
            }, url);

            // Errors raised while loading are handed to GridHelper.GridException together with the
            // NavigationManager.
            DataSource.ExceptionHandler = (e) => GridHelper.GridException(Navigation, e);
        }

        /// <summary>
        /// Grid overload for RowDoubleClick: without the Stok.Depo.Cikis.Duzenle permission the
        /// click is ignored and no page opens.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            if (!permissionManager.HasPermission("Stok.Depo.Cikis.Duzenle"))
                return;
            
            await Task.Delay(0);
            // The row is fetched by its visible index; if the item is null or not a
            // StokGirisIslemListModel the pattern fails and nothing opens.
            if (grid?.GetDataItem(e.VisibleIndex) is StokGirisIslemListModel girisislem)
            {
                await belgeAc(girisislem?.tur ?? 0, girisislem?.id ?? 0);
            }
        }

        /// <summary>
        /// This overload is reached from the mobile list through HandleItemClick. It checks
        /// Stok.Depo.Cikis.Duzenle like the grid overload.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(StokGirisIslemListModel girisislem)
        {
            if (!permissionManager.HasPermission("Stok.Depo.Cikis.Duzenle"))
                return;

            await Task.Delay(0);
            if (girisislem is not null)
            {
                await belgeAc(girisislem?.tur ?? 0, girisislem?.id ?? 0);
            }
        }
        /// <summary>
        /// Receives the (action, record) tuple raised by the mobile list; only the "open" action is
        /// handled and any other action string is ignored.
        /// </summary>
        async Task HandleItemClick((string action, StokGirisIslemListModel girisislem) e)
        {
            var (action, girisislem) = e;

            if (action == "open")
            {
                await this.gridDoubleClickedRow(girisislem);
            }
        }

        /// <summary>
        /// Columns are built here, before the first render, so the grid already has its Columns
        /// parameter when it first appears.
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeColumnConfigs();
            Title = Localizer["stokcikisislemleri"];
            // The footer holds a context menu of six "new document" items followed by a toolbar:
            // two buttons that open that menu, an edit button, a refresh button and a close
            // button.
            _footerFragment = (TabPageLayoutFooterCreatingContext context) => builder =>
            {
                builder.OpenComponent<DxContextMenu>(48);
                builder.AddComponentParameter(49, "CssClass", "fs-4 mb-6");
                builder.AddComponentParameter(50, "PositionTarget", "#section-Overview .target-container");
                builder.AddAttribute(51, "Items", (RenderFragment)(menuBuilder =>
                {
                    // Each item uses four sequence numbers (sequence to sequence+3), so items step
                    // by five with a markup line between them: the first uses 52 to 55, the markup
                    // takes 56 and the next item starts at 57; the last uses 77 to 80, leaving 81
                    // for the reference capture.
                    AddFooterMenuItem(menuBuilder, 52, "malcikisi", 1);
                    menuBuilder.AddMarkupContent(56, "\r\n                    ");
                    AddFooterMenuItem(menuBuilder, 57, "firecikisi", 2);
                    menuBuilder.AddMarkupContent(61, "\r\n                    ");
                    AddFooterMenuItem(menuBuilder, 62, "saircikis", 3);
                    menuBuilder.AddMarkupContent(66, "\r\n                    ");
                    AddFooterMenuItem(menuBuilder, 67, "sayimcikisi", 4);
                    menuBuilder.AddMarkupContent(71, "\r\n                    ");
                    AddFooterMenuItem(menuBuilder, 72, "devircikisi", 5);
                    menuBuilder.AddMarkupContent(76, "\r\n                    ");
                    // The value 52 is passed as-is as the tur for a new document, like the 1 to 5
                    // of the items above.
                    AddFooterMenuItem(menuBuilder, 77, "uretimecikis", 52);
                }));
                builder.AddComponentReferenceCapture(81, __value => FooterAddContextMenu = (DxContextMenu)__value);
                builder.CloseComponent();

                builder.OpenElement(82, "div");
                builder.AddAttribute(83, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenElement(84, "div");
                builder.AddAttribute(85, "class", "d-flex flex-nowrap flex-row input-group me-2 pe-2 w-70px hover-elevate-up");

                builder.OpenComponent<QuavinexTooltipButton>(86);
                builder.AddComponentParameter(87, "TooltipText", (string)Localizer["yeni"]);
                builder.AddComponentParameter(88, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up");
                builder.AddComponentParameter(89, "IconCssClass", "fas fa-plus fs-4");
                // ShowAsync receives the click's MouseEventArgs, so the menu opens where the
                // pointer was.
                builder.AddComponentParameter(90, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) => await FooterAddContextMenu.ShowAsync(e)));
                // Hands the add permission name to the button, the same name for both add buttons.
                builder.AddComponentParameter(91, "Permission", "Stok.Depo.Cikis.Ekle");
                builder.CloseComponent();

                builder.AddMarkupContent(92, "\r\n                    ");
                builder.OpenComponent<QuavinexTooltipButton>(93);
                builder.AddComponentParameter(94, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up");
                builder.AddComponentParameter(95, "IconCssClass", "fas fa-angle-down fs-4");
                builder.AddComponentParameter(96, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) => await FooterAddContextMenu.ShowAsync(e)));
                builder.AddComponentParameter(97, "Permission", "Stok.Depo.Cikis.Ekle");
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(98, "\r\n\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(99);
                builder.AddComponentParameter(100, "TooltipText", (string)Localizer["duzenle"]);
                builder.AddComponentParameter(101, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(102, "IconCssClass", "fas fa-edit fs-4");
                builder.AddComponentParameter(103, "Permission", "Stok.Depo.Cikis.Duzenle");
                builder.CloseComponent();

                builder.AddMarkupContent(104, "\r\n\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(105);
                builder.AddComponentParameter(106, "TooltipText", (string)Localizer["yenile"]);
                builder.AddComponentParameter(107, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(108, "IconCssClass", "fas fa-repeat fs-4");
                // LoadGridData swaps in a new DataSource; because the EventCallback targets this
                // component, the click triggers a re-render that passes the new instance to the
                // grid.
                builder.AddComponentParameter(109, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs e) => LoadGridData()));
                builder.CloseComponent();

                builder.AddMarkupContent(110, "\r\n\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(111);
                builder.AddComponentParameter(112, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(113, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(114, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(115, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Closes this page through the tab layout; if no layout is available the click
                    // does nothing.
                    var pageLayout = TabPageManager.GetTabLayout();
                    if (pageLayout is not null)
                    {
                        await pageLayout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
            base.OnInitialized();

            // Local helper that renders one DxContextMenuItem; its Click closes over tur, so each
            // item opens a new, unsaved record (id 0) of its own document type.
            void AddFooterMenuItem(RenderTreeBuilder menuBuilder, int sequence, string textKey, int tur)
            {
                menuBuilder.OpenComponent<DxContextMenuItem>(sequence);
                menuBuilder.AddComponentParameter(sequence + 1, "Text", (string)Localizer[textKey]);
                menuBuilder.AddComponentParameter(sequence + 2, "IconCssClass", "menu-icon-sort-by menu-icon");
                menuBuilder.AddComponentParameter(sequence + 3, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () => await belgeAc(tur, 0)));
                menuBuilder.CloseComponent();
            }
        }

        /// <summary>
        /// Loads the filter value lists for the "C" type through a synchronous Api.Send call.
        /// FilterCache is replaced only when the HTTP status is OK and DURUM matches the OK
        /// message; any other result leaves the previous cache in place, and a null ICERIK becomes
        /// an empty list.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            Title = Localizer["stokcikisislemleri"];

            RequestResultModel<List<FiltreDegerListesi>> res = Api.Send<List<FiltreDegerListesi>>(EndPoints.StokIslemFiltreListesi, new[] { ("tur", "C") });
            if (res.Status == HttpStatusCode.OK)
            {
                if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                {
                    FilterCache = res.Response.ICERIK ?? new List<FiltreDegerListesi>();
                }
            }
        }

        /// <summary>
        /// Defines eleven read-only columns whose order comes from index++, giving positions 0 to
        /// 10 in the order written; Build then stores the result in GridColumns for the render.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var columnsBuilder = new GridColumnsBuilder();
            int index = 0;

            columnsBuilder
                .AddReadOnlyColumn(Localizer["evrakturu"], nameof(StokGirisIslemListModel.tur), index++)
                    .Width("auto");

            columnsBuilder
                      .AddReadOnlyColumn(Localizer["evrakid"] , nameof(StokGirisIslemListModel.id ), index++)
                     .Width("auto");

            columnsBuilder
                .AddReadOnlyColumn(Localizer["tarih"], nameof(StokGirisIslemListModel.tarih), index++)
                    .Width("auto");

            columnsBuilder
                .AddReadOnlyColumn(Localizer["islemno"], nameof(StokGirisIslemListModel.kod), index++)
                    .Width("auto");

            columnsBuilder
                .AddReadOnlyColumn(Localizer["belgeno"], nameof(StokGirisIslemListModel.belge_no), index++)
                    .Width("auto");


            // The description column gets a 200 minimum width on top of auto width, so it does not
            // shrink below that.
            columnsBuilder
                .AddReadOnlyColumn(Localizer["aciklama"], nameof(StokGirisIslemListModel.aciklama), index++)
                     .MinWidth(200)
                     .Width("auto");

            columnsBuilder
                .AddReadOnlyColumn(Localizer["tutar"], nameof(StokGirisIslemListModel.tutar_toplam), index++)
                    .Width("auto");

            columnsBuilder
            .AddReadOnlyColumn(Localizer["subeadi"], nameof(StokGirisIslemListModel.sube_adi), index++)
                    .Width("auto");

            columnsBuilder
                .AddReadOnlyColumn(Localizer["depoadi"], nameof(StokGirisIslemListModel.depo_adi), index++)
                    .Width("auto");

            // The depot and branch id columns are hidden, so they stay in the column set without
            // being shown.
            columnsBuilder
                .AddReadOnlyColumn(Localizer["depoid"], nameof(StokGirisIslemListModel.depo_id), index++)
                    .Width("auto")
                    .Hidden();


            columnsBuilder
                 .AddReadOnlyColumn(Localizer["subeid"], nameof(StokGirisIslemListModel.sube_id), index++)
                    .Width("auto")
                    .Hidden();

            GridColumns = columnsBuilder.Build();
        }

        /// <summary>
        /// Both layouts are rendered every time: the mobile list sits in a d-block d-md-none
        /// wrapper and the grid in a d-none d-md-block wrapper, so screen width only decides which
        /// one is visible. The outer wrapper's classes depend on FromPopup.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "d-block d-md-none");

            __builder.OpenComponent<Client.Pages.Stok.StokGirisCikisMobil.StokGirisMobil>(4);
            // Mobile item clicks are routed to HandleItemClick, and "cikis" tells the shared
            // mobile list which direction of records to show.
            __builder.AddComponentParameter(5, "OnItemClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<(string, StokGirisIslemListModel)>>(EventCallback.Factory.Create<(string, StokGirisIslemListModel)>(this, HandleItemClick)));
            __builder.AddComponentParameter(6, "StokGirisCikis", "cikis");
            __builder.AddComponentReferenceCapture(7, __value => stokGirisMobil = (Client.Pages.Stok.StokGirisCikisMobil.StokGirisMobil)__value);
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.AddMarkupContent(8, "\r\n    \r\n    ");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "d-none d-md-block");

            __builder.OpenComponent<Client.Components.General.LoadingPanelComponent>(11);
            __builder.AddComponentParameter(12, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)(Localizer["yukleniyor"])));
            __builder.AddComponentParameter(13, "ApplyBackgroundShading", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(14, "ZIndex", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(10));
            // Bound both ways to LoadingPanelVisible, so the panel and the data source callback
            // share one flag.
            __builder.AddComponentParameter(15, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(LoadingPanelVisible));
            __builder.AddComponentParameter(16, "VisibleChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<bool>>(EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => LoadingPanelVisible = __value, LoadingPanelVisible))));
            __builder.AddAttribute(17, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Client.Components.General.GridViewTemplate>(18);
                // On the first render grid is still null, because it is captured only after its
                // own component renders, so the template gets a GridRef only from later renders.
                __builder2.AddComponentParameter(19, "grid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridView>(grid?.GridRef));
                __builder2.AddComponentParameter(20, "pageId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Id));
                __builder2.AddComponentParameter(21, "gridId", "StokCikisIslemListModel");

                __builder2.AddAttribute(22, "Filters", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Client.Components.FilterComponent.DateFilterComponent>(23);
                    __builder3.AddComponentParameter(24, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)(Localizer["tarih"])));
                    __builder3.AddComponentParameter(25, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("tarih"));
                    __builder3.CloseComponent();

                    __builder3.AddMarkupContent(26, "\r\n                    ");
                    __builder3.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<MaxIdModel>>(27);
                    // Reads the FilterCache entry named "tur", casts each value to JObject and
                    // converts it to MaxIdModel; if the entry or its values are missing, the
                    // filter gets an empty list. Items show Adi as text and use Id as the value.
                    __builder3.AddComponentParameter(28, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<MaxIdModel>>(FilterCache?.FirstOrDefault(l => l.adi == "tur")?.degerleri?.Cast<JObject>()?.Select(l => l.ToObject<MaxIdModel>())?.ToList() ?? new List<MaxIdModel>()));
                    __builder3.AddComponentParameter(29, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)(Localizer["belgeturu"])));
                    __builder3.AddComponentParameter(30, "Name", "tur");
                    __builder3.AddComponentParameter(31, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Adi"));
                    __builder3.AddComponentParameter(32, "ValueFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Id"));
                    __builder3.CloseComponent();
                }));

                __builder2.AddAttribute(33, "GridBody", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Client.Components.Grid.YGrid<StokGirisIslemListModel>>(34);
                    __builder3.AddComponentParameter(35, "Config", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Client.Components.General.Y_Grid.GridConfig>(GridConfig));

                    __builder3.AddComponentParameter(36, "Columns", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<GridColumnConfig>>(GridColumns));
                    __builder3.AddComponentParameter(37, "IsReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));

                    // Double clicks reach the GridRowClickEventArgs overload, which checks the
                    // edit permission before opening.
                    __builder3.AddComponentParameter(38, "RowDoubleClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<GridRowClickEventArgs>>(EventCallback.Factory.Create<GridRowClickEventArgs>(this, this.gridDoubleClickedRow)));
                    __builder3.AddComponentParameter(39, "DevExtremeDataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridDevExtremeDataSource<StokGirisIslemListModel>>(DataSource));
                    __builder3.AddComponentReferenceCapture(40, __value => grid = (Client.Components.Grid.YGrid<StokGirisIslemListModel>)__value);
                    __builder3.CloseComponent();
                }));
                __builder2.AddComponentReferenceCapture(41, __value => gridView = (Client.Components.General.GridViewTemplate)__value);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(42, "\r\n");
            __builder.OpenComponent<Client.Components.General.MessageBox>(43);
            __builder.AddComponentReferenceCapture(44, __value => MessageBox = (Client.Components.General.MessageBox)__value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(45, "\r\n");
            __builder.OpenComponent<Client.Components.General.ToastProvider>(46);
            __builder.AddComponentReferenceCapture(47, __value => Toast = (Client.Components.General.ToastProvider)__value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Expression-bodied, so every access (each render) creates a new GridConfig; the grid
        /// height leaves room for the popup frame when FromPopup is set and fills the window
        /// otherwise.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig()
        {
            Id = "grid-stokcikisislemi-ara",
            Height = FromPopup ? $"calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = GridSelectionMode.Row
          
        };

        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        /// <summary>
        /// LoadGridData expects this to be a CustomAuthStateProvider in order to read UserToken.
        /// </summary>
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
        /// <summary>
        /// Supplies both the token-bearing HttpClient used by the grid loader and the Send call
        /// used for the filter lists.
        /// </summary>
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        public Components.Interface.ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Returns the fragment assigned in OnInitialized, so it is null if read before
        /// initialization.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        /// <summary>
        /// Changes both the outer wrapper classes and the grid height.
        /// </summary>
        public bool FromPopup { get; set; }

        /// <summary>
        /// Starts true, so the panel covers the grid from the first render until a finished load
        /// clears it.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;

        public void Dispose()
        {

        }
    }
}
