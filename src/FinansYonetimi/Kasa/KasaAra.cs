/*
 * Shows a searchable list of Kasa records. Desktop screens get a paged DevExpress grid fed from
 * the kasa/pagerlist endpoint, and small screens get a KasaMobil list. A footer toolbar offers
 * new, edit, delete, refresh, copy-to-company and two report actions. Data loading starts in
 * OnAfterRender on the first render, where LoadGridData builds a DevExtreme data source; its
 * loader sends the user token and the gridView filters on every grid request. Edit, delete and
 * report actions read the grid's selected row and open other pages through the layout returned by
 * TabPageManager. FromPopup changes the page height, makes double-click send the chosen id back to
 * the popup's opener instead of opening the edit card, and turns off the mobile list actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Services;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.FinansYonetimi.Kasa
{
    /// <summary>
    /// Implements ITabLayoutPage so a tab layout can host it; SinglePage returns true, and when the
    /// page is opened again while already open, OnSinglePageAlreadyOpenOpened only reloads the
    /// grid.
    /// </summary>
    public class KasaAra : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] System.Net.Http.HttpClient HttpClient { get; set; }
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

        public string Title { get; set; } = "Kasa";
        /// <summary>
        /// Tab page identifier, also handed to GridViewTemplate as pageId.
        /// </summary>
        public string Id { get; set; } = "finansyonetimi_kasa_kasa";
        public Client.Components.Models.TabPageFooterType FooterType { get; set; } = Client.Components.Models.TabPageFooterType.RefreshClose;
        protected GridViewTemplate? gridView { get; set; }
        protected YGrid<KasaListResultModel>? grid { get; set; }
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        protected GridDevExtremeDataSource<KasaListResultModel> KasaDataSource { get; set; }
        /// <summary>
        /// Marked null! because it is only assigned by the reference capture in BuildRenderTree; it
        /// is null until the first render completes.
        /// </summary>
        private SelectCompanyList SelectCompanyList { get; set; } = null!;
        /// <summary>
        /// Starts true so the loading panel covers the grid until the data source loader first
        /// hides it.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Passed as the "id" parameter when RaporYazdir opens KasaRapor.
        /// </summary>
        public string IdRapor { get; set; } = "rapor_kasa";
        /// <summary>
        /// Passed as the "id" parameter when Yazdir opens KasaEkstreRapor.
        /// </summary>
        public string IdEkstre { get; set; } = "rapor_kasa_ekstre";

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;

        /// <summary>
        /// Builds the markup by hand; the literal sequence numbers are what Blazor's diff uses to
        /// match frames between renders, so any added frame needs its own unused number rather than
        /// a renumbering of existing ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // In popup mode the root fills its container; otherwise it is a normal column with
            // side margins.
            __builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            // Mobile list
            __builder.OpenElement(2, "div");
            // Below the md breakpoint only the mobile list is visible and from md up only the
            // grid, but both are rendered every time, which is why OnAfterRender loads data for
            // both.
            __builder.AddAttribute(3, "class", "d-block d-md-none");
            __builder.OpenComponent<KasaMobil.KasaMobil>(4);
            __builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, KasaListResultModel)>(this, HandleItemClick));
            // The captured KasaMobil is what LoadMobileData is later called on after the first
            // render and after deletes.
            __builder.AddComponentReferenceCapture(6, value => kasaMobil = (KasaMobil.KasaMobil)value);
            __builder.CloseComponent();
            __builder.CloseElement();

            // Desktop grid
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "d-none d-md-block");
            __builder.OpenComponent<LoadingPanelComponent>(9);
            __builder.AddComponentParameter(10, "Text", Localizer["yukleniyor"].Value);
            __builder.AddComponentParameter(11, "ApplyBackgroundShading", true);
            __builder.AddComponentParameter(12, "ZIndex", (int?)10);
            __builder.AddComponentParameter(13, "Visible", LoadingPanelVisible);
            // Keeps LoadingPanelVisible in step when the panel changes its own visibility.
            __builder.AddComponentParameter(14, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => LoadingPanelVisible = value));
            __builder.AddComponentParameter(15, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridViewTemplate>(16);
                // On the first render grid has not been captured yet, so null is passed here; the
                // StateHasChanged in OnAfterRender causes a second render that supplies the real
                // GridRef.
                __builder2.AddComponentParameter(17, "grid", grid?.GridRef);
                __builder2.AddComponentParameter(18, "pageId", Id);
                __builder2.AddComponentParameter(19, "gridId", "KasaListResultModel");
                __builder2.AddComponentParameter(20, "GridBody", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<YGrid<KasaListResultModel>>(21);
                    // GridConfig builds a new object on every read, so each render passes a config
                    // whose Height matches the current FromPopup.
                    __builder3.AddComponentParameter(22, "Config", GridConfig);
                    __builder3.AddComponentParameter(23, "Columns", GridColumns);
                    __builder3.AddComponentParameter(24, "IsReadOnly", true);
                    __builder3.AddComponentParameter(25, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    // Null on the first render; it is set by LoadGridData, called from
                    // OnAfterRender, before the queued second render runs.
                    __builder3.AddComponentParameter(26, "DevExtremeDataSource", KasaDataSource);
                    __builder3.AddComponentParameter(27, "OnRowContextMenu", EventCallback.Factory.Create<Client.Components.Models.RowContextMenuArgs>(this, (Client.Components.Models.RowContextMenuArgs e) =>
                    {
                        // Selects the right-clicked row first, because the delete item goes
                        // through ClickedDeleteButton, which acts on the grid's selected row
                        // rather than on e.VisibleIndex.
                        grid?.SelectRow(e.VisibleIndex, true);

                        Client.Utilities.GridHelper.AddCustomItem(e, Localizer["yenile"], () =>
                        {
                            // Refresh replaces the whole data source with a new instance instead
                            // of only reloading the grid.
                            LoadGridData();
                        }, "fas fa-arrows-rotate");

                        Client.Utilities.GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
                        {
                            // Edit reads the row at the captured VisibleIndex and opens the Kasa
                            // card with ("id", id), falling back to 0 when id is null.
                            var item = grid?.GetDataItem(e.VisibleIndex) as KasaListResultModel;
                            if (item != null)
                            {
                                var layout = TabPageManager.GetTabLayout();
                                if (layout != null)
                                {
                                    (string, object) model = ("id", item?.id ?? 0);
                                    await layout.OpenPage<Client.Pages.FinansYonetimi.Kasa.KasaKart.Kasa>(model);
                                }
                            }
                        }, "fas fa-edit", textPermission: "Finans.Kasa.Kasalar.Duzenle", permissionManager: permissionManager);

                        Client.Utilities.GridHelper.AddCustomItem(e, Localizer["sil"], async () =>
                        {
                            await ClickedDeleteButton();
                        }, "fas fa-x", textPermission: "Finans.Kasa.Kasalar.Sil", permissionManager: permissionManager);
                    }));
                    __builder3.AddComponentReferenceCapture(28, value => grid = (YGrid<KasaListResultModel>)value);
                    __builder3.CloseComponent();
                }));
                __builder2.AddComponentReferenceCapture(29, value => gridView = (GridViewTemplate)value);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.CloseElement();

            __builder.OpenComponent<MessageBox>(30);
            __builder.AddComponentReferenceCapture(31, value => MessageBox = (MessageBox)value);
            __builder.CloseComponent();

            __builder.OpenComponent<ToastProvider>(32);
            __builder.AddComponentReferenceCapture(33, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();

            // The company picker that Yedekle awaits to find out which companies and databases to
            // copy the selected record to.
            __builder.OpenComponent<SelectCompanyList>(34);
            __builder.AddComponentReferenceCapture(35, value => SelectCompanyList = (SelectCompanyList)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Runs once: builds the column list, sets the localized title and stores the footer
        /// toolbar fragment that FooterFragment exposes to the tab layout.
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeColumnConfigs();
            Title = Localizer["kasa"];

            // The footer ignores the context it is given and renders the same buttons each time;
            // its sequence numbers are separate from those in BuildRenderTree because it is a
            // different fragment.
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(40, "div");
                __builder.AddAttribute(41, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                // Yeni Butonu
                __builder.OpenComponent<QuavinexTooltipButton>(42);
                __builder.AddComponentParameter(43, "TooltipText", Localizer["yeni"].Value);
                __builder.AddComponentParameter(44, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(45, "IconCssClass", "fa fa-plus fs-4");
                __builder.AddComponentParameter(46, "Permission", "Finans.Kasa.Kasalar.Ekle");
                __builder.AddComponentParameter(47, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        // New opens an empty Kasa card, passing this page as the argument instead
                        // of an ("id", value) tuple.
                        await layout.OpenPage<Client.Pages.FinansYonetimi.Kasa.KasaKart.Kasa>(this);
                    }
                })));
                __builder.CloseComponent();

                // Duzenle Butonu
                __builder.OpenComponent<QuavinexTooltipButton>(48);
                __builder.AddComponentParameter(49, "TooltipText", Localizer["duzenle"].Value);
                // Edit, delete and copy are hidden on small screens, where the mobile list handles
                // its own row actions through HandleItemClick.
                __builder.AddComponentParameter(50, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(51, "IconCssClass", "las la-edit fs-4");
                __builder.AddComponentParameter(52, "Permission", "Finans.Kasa.Kasalar.Duzenle");
                __builder.AddComponentParameter(53, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    // Does nothing when no row is selected; otherwise opens the Kasa card for the
                    // selected id.
                    var item = grid?.SelectedDataItem as KasaListResultModel;
                    if (item != null)
                    {
                        var layout = TabPageManager.GetTabLayout();
                        if (layout != null)
                        {
                            (string, object) model = ("id", item?.id ?? 0);
                            await layout.OpenPage<Client.Pages.FinansYonetimi.Kasa.KasaKart.Kasa>(model);
                        }
                    }
                })));
                __builder.CloseComponent();

                // Sil Butonu
                __builder.OpenComponent<QuavinexTooltipButton>(54);
                __builder.AddComponentParameter(55, "TooltipText", Localizer["sil"].Value);
                __builder.AddComponentParameter(56, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(57, "IconCssClass", "las la-trash-alt fs-4");
                __builder.AddComponentParameter(58, "Permission", "Finans.Kasa.Kasalar.Sil");
                // Uses the parameterless overload, which deletes the grid's selected row after
                // asking for confirmation.
                __builder.AddComponentParameter(59, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ClickedDeleteButton)));
                __builder.CloseComponent();

                // yenile Butonu
                __builder.OpenComponent<QuavinexTooltipButton>(60);
                __builder.AddComponentParameter(61, "TooltipText", Localizer["yenile"].Value);
                __builder.AddComponentParameter(62, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(63, "IconCssClass", "bi bi-repeat fs-4");
                __builder.AddComponentParameter(64, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs e) => LoadGridData()));
                __builder.CloseComponent();

                // Yedekle Butonu
                __builder.OpenComponent<QuavinexTooltipButton>(80);
                __builder.AddComponentParameter(81, "TooltipText", Localizer["yedekle"].Value);
                __builder.AddComponentParameter(82, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(83, "IconCssClass", "fas fa-copy fs-4");
                __builder.AddComponentParameter(84, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Yedekle));
                __builder.CloseComponent();

                // Ekstre Yazdır Butonu
                __builder.OpenComponent<QuavinexTooltipButton>(65);
                __builder.AddComponentParameter(66, "TooltipText", Localizer["ekstre"].Value);
                __builder.AddComponentParameter(67, "CssClass", "w-35px h-35px btn btn-icon btn-light-info hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(68, "IconCssClass", "las la-file-alt fs-4");
                __builder.AddComponentParameter(69, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    // Shows an error toast when no row is selected; otherwise passes the id to
                    // Yazdir(int?), which opens the statement report.
                    var model = grid?.SelectedDataItem as KasaListResultModel;
                    if (model != null)
                    {
                        await Yazdir(model?.id);
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["yazdirmakistediginizkasayisecin"]);
                    }
                })));
                __builder.CloseComponent();

                // Rapor Yazdır Butonu
                __builder.OpenComponent<QuavinexTooltipButton>(70);
                __builder.AddComponentParameter(71, "TooltipText", Localizer["rapor"].Value);
                __builder.AddComponentParameter(72, "CssClass", "w-35px h-35px btn btn-icon btn-light-success hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(73, "IconCssClass", "las la-file-invoice fs-4");
                __builder.AddComponentParameter(74, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    // Same selection check as the statement button, but opens the general report
                    // through RaporYazdir(int?).
                    var model = grid?.SelectedDataItem as KasaListResultModel;
                    if (model != null)
                    {
                        await RaporYazdir(model?.id);
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["yazdirmakistediginizkasayisecin"]);
                    }
                })));
                __builder.CloseComponent();

                // Kapat Butonu
                __builder.OpenComponent<QuavinexTooltipButton>(75);
                __builder.AddComponentParameter(76, "TooltipText", Localizer["kapat"].Value);
                __builder.AddComponentParameter(77, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(78, "IconCssClass", "las la-times fs-4");
                __builder.AddComponentParameter(79, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        // Closes this page through the layout; the second argument is passed as
                        // true.
                        await layout.ClosePage(this, true);
                    }
                })));
                __builder.CloseComponent();

                __builder.CloseElement();
            };

            base.OnInitialized();
        }

        public Dictionary<string, object> PageParameters { get; set; }
        private RenderFragment<Client.Components.Models.TabPageLayoutFooterCreatingContext>? _footerFragment;

        public Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// Returns the fragment built in OnInitialized, so it is null if read before
        /// initialization.
        /// </summary>
        public RenderFragment<Client.Components.Models.TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        /// <summary>
        /// On the first render it queues a re-render with StateHasChanged and then, in the same
        /// call, creates the grid data source and loads the mobile list, so the queued render sees
        /// both the grid reference and KasaDataSource.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {

            if (firstRender)
            {
                StateHasChanged();
                LoadGridData();
                kasaMobil?.LoadMobileData();
            }

            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Builds a DevExtreme data source on the absolute URL of ApiHelper.BaseAddress +
        /// "/kasa/pagerlist"; the lambda runs on each grid data request, such as paging, sorting or
        /// filtering, and returns the response stream.
        /// </summary>
        protected virtual void LoadGridData()
        {
            var ds = Navigation.ToAbsoluteUri(Client.Utilities.ApiHelper.BaseAddress + "/kasa/pagerlist");

            KasaDataSource = new GridDevExtremeDataSource<KasaListResultModel>(async (url, cancelationToken) =>
            {
                // Shows the loading panel and re-renders before the request so the user sees it
                // while waiting.
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);
                // The cast requires the registered AuthenticationStateProvider to be
                // CustomAuthStateProvider; any other type throws InvalidCastException here.
                string token = ((Client.Providers.CustomAuthStateProvider)authProvider).UserToken!;
                System.Net.Http.HttpClient gridClient = Api.GetHttpClient(token);
                // Current filters come from GridViewTemplate; when gridView is not yet captured,
                // null is sent.
                List<QUAVINEXModels.Models.Api.Filtre>? filters = gridView?.GetFilters(false);
                (System.IO.Stream Stream, int TotalCount) res = await Client.Utilities.GridHelper.ExecuteDataSourceHttpRequest(
                      url,
                      cancelationToken,
                      gridClient,
                      filters,
                      grid?.GridRef
                  );
                // A TotalCount of -1 leaves ItemCount unchanged; any other value, for example 37,
                // becomes the grid's item count for paging.
                if (res.TotalCount != -1 && grid != null && grid.GridRef != null)
                {
                    grid.GridRef.ItemCount = res.TotalCount;
                }
                // The panel is hidden only when GridHelper reports this url's request as the one
                // that ends loading; otherwise it stays visible after this request.
                if (Client.Utilities.GridHelper.CheckRequestLoadingState(url))
                {
                    await Task.Delay(250);
                    LoadingPanelVisible = false;
                }
                await InvokeAsync(StateHasChanged);
                return res.Stream;

            }, ds);

            // Errors from the data source go to GridHelper.GridException together with
            // NavigationManager.
            KasaDataSource.ExceptionHandler = e => { Client.Utilities.GridHelper.GridException(Navigation, e); };
        }

        /// <summary>
        /// In popup mode a double-click closes the popups and sends a KasaModel carrying only the
        /// row's id to the opener; otherwise it opens the Kasa card, and it returns silently when
        /// the user lacks the edit permission.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);
            var model = grid?.GetDataItem(e.VisibleIndex) as KasaListResultModel;
            if (model != null)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    if (FromPopup)
                    {

                        await layout.ClosePopups();
                        await layout.SendPopupData<KasaModel>(new KasaModel { id = model.id });
                    }
                    else //modul olarak çalışıyorsa
                    {
                        var txtPermission = "Finans.Kasa.Kasalar.Duzenle";
                        if (!permissionManager.HasPermission(txtPermission))
                        {
                            return;
                        }

                        (string, object) value = ("id", model?.id ?? 0);
                        await layout.OpenPage<Client.Pages.FinansYonetimi.Kasa.KasaKart.Kasa>(value);
                    }
                }
            }
        }

        /// <summary>
        /// Opens KasaEkstreRapor with the page id IdEkstre, the kasa id and rapor_id 69; this
        /// overload checks only for a null id, while the model overload also rejects ids of 0 or
        /// less.
        /// </summary>
        protected virtual async Task Yazdir(int? kasaId)
        {
            if (kasaId != null)
            {
                popup?.Close();
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    // Here "id" is the report page identifier, and the record id travels
                    // separately as "kasaId".
                    var paramList = new (string, object)[]
                    {
                    ("id", IdEkstre),        // rapor sayfasının ID'si
                    ("kasaId", kasaId.Value),   // kasaId
                    ("rapor_id", 69)  //raporun Idsi
                    };

                    await layout.OpenPage<Client.Pages.FinansYonetimi.Kasa.Raporlar.KasaEkstreRapor>(paramList);
                }
            }
            else
            {
                Toast?.ShowError(Localizer["yazdirmakistediginizkasayisecin"]);
            }
        }

        /// <summary>
        /// Used by the mobile "ekstre" action; with id 0 or a null id it only shows the
        /// select-a-record error.
        /// </summary>
        protected virtual async Task Yazdir(KasaListResultModel kasa)
        {
            var model = kasa; int? kasaId = model.id;
            if (kasaId != null && kasaId > 0)
            {
                popup?.Close();
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    var paramList = new (string, object)[]
                    {
                    ("id", IdEkstre),        // rapor sayfasının ID'si
                    ("kasaId", kasaId.Value),   // kasaId
                    ("rapor_id", 69)  //raporun Idsi
                    };

                    await layout.OpenPage<Client.Pages.FinansYonetimi.Kasa.Raporlar.KasaEkstreRapor>(paramList);
                }
            }
            else
            {
                Toast?.ShowError(Localizer["yazdirmakistediginizkasayisecin"]);
            }
        }

        /// <summary>
        /// Same flow as Yazdir(int?) but opens KasaRapor with IdRapor and rapor_id 68.
        /// </summary>
        protected virtual async Task RaporYazdir(int? kasaId)
        {
            if (kasaId != null)
            {
                popup?.Close();
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    var paramList = new (string, object)[]
                    {
                    ("id", IdRapor),        // rapor sayfasının ID'si
                    ("kasaId", kasaId.Value),   // kasaId
                    ("rapor_id", 68)  //raporun Idsi
                    };

                    await layout.OpenPage<Client.Pages.FinansYonetimi.Kasa.Raporlar.KasaRapor>(paramList);
                }
            }
            else
            {
                Toast?.ShowError(Localizer["yazdirmakistediginizkasayisecin"]);
            }
        }

        /// <summary>
        /// Used by the mobile "rapor" action; ids of 0 or less are rejected the same way as in the
        /// Yazdir model overload.
        /// </summary>
        protected virtual async Task RaporYazdir(KasaListResultModel kasa)
        {
            var model = kasa; int? kasaId = model.id;
            if (kasaId != null && kasaId > 0)
            {
                popup?.Close();
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    var paramList = new (string, object)[]
                    {
                    ("id", IdRapor),        // rapor sayfasının ID'si
                    ("kasaId", kasaId.Value),   // kasaId
                    ("rapor_id", 68)  //raporun Idsi
                    };

                    await layout.OpenPage<Client.Pages.FinansYonetimi.Kasa.Raporlar.KasaRapor>(paramList);
                }
            }
            else
            {
                Toast?.ShowError(Localizer["yazdirmakistediginizkasayisecin"]);
            }
        }

        /// <summary>
        /// Copies the selected record to other companies: the user picks targets in
        /// SelectCompanyList, one request model is built per chosen target, and all of them go to
        /// KasaYedekle in a single call.
        /// </summary>
        protected virtual async Task Yedekle()
        {
            var model = grid?.SelectedDataItem as KasaListResultModel;
            if (model != null)
            {
                List<YedeklemeRequestModelWithTur> models = new();
                if (model != null)
                {
                    var tabPageLayout = await SelectCompanyList?.Show();
                    // A null result from Show means nothing is sent and no toast is shown.
                    if (tabPageLayout != null)
                    {
                        foreach (var item in tabPageLayout)
                        {
                            // Null entries are skipped; for example, picking two companies yields
                            // two models that share resource_id but differ in target_company and
                            // target_database.
                            if (item != null)
                            {
                                models.Add(new()
                                {
                                    target_company = item.Value.compId,
                                    resource_id = model.id,
                                    target_database = item.Value.dbId
                                });
                            }
                        }
                        var result = Api.Send<bool>(Client.Utilities.EndPoints.KasaYedekle, models);
                        // Success needs all three of HTTP OK, a DURUM equal to the SUCCESS message
                        // and ICERIK true; otherwise the error toast appends the server's MESAJ.
                        if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS) && result.Response?.ICERIK == true)
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                        }
                        else
                        {
                            Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {result.Response?.MESAJ}");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches actions from the mobile list by their string key; in popup mode every action
        /// is ignored, and an unknown key shows an error toast with that key.
        /// </summary>
        private async Task HandleItemClick((string, KasaListResultModel) e)
        {
            if (FromPopup)
            {
                return;
            }

            switch (e.Item1)
            {
                case "delete":
                    await ClickedDeleteButton(e.Item2);
                    break;

                case "rapor":
                    await RaporYazdir(e.Item2);
                    break;

                case "ekstre":
                    await Yazdir(e.Item2);
                    break;

                // "edit" goes through SelectItem, which opens KasaIslemleriKayit rather than the
                // Kasa card used by the desktop edit.
                case "edit":
                    await SelectItem(e.Item2);
                    break;
                default:
                    Toast?.ShowError($"Bilinmeyen işlem: {e.Item1}");
                    break;
            }
        }

        public async Task OnSinglePageAlreadyOpenOpened(Client.Components.Models.TabLayoutCreatingPageEventArgs e)
        {
            grid?.Reload();
        }

        public void Dispose()
        {
        }

        public bool PopupMultipleSelect { get; set; } = false;

        /// <summary>
        /// In popup mode it returns the choice to the opener: the grid's selected rows when
        /// PopupMultipleSelect is set, otherwise a JSON round-trip copy of the given model, so the
        /// receiver gets a new instance rather than the grid's row object.
        /// </summary>
        protected virtual async Task SelectItem(KasaListResultModel model)
        {
            if (FromPopup)
            {
                if (PopupMultipleSelect == true)
                {
                    await SelectMultiple(grid.GetSelectedDatas<KasaListResultModel>());
                }
                else
                {
                    var layoutf = TabPageManager.GetTabLayout();
                    if (layoutf != null)
                    {
                        string json = Newtonsoft.Json.JsonConvert.SerializeObject(model);
                        await layoutf.ClosePopups();
                        await layoutf.SendPopupData<KasaListResultModel>(Newtonsoft.Json.JsonConvert.DeserializeObject<KasaListResultModel>(json) ?? new());
                    }
                }
                return;
            }
            // Outside popup mode it opens KasaIslemleriKayit with ("id", id), using 0 when the
            // copied model or its id is null.
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                KasaListResultModel selectedModel = Newtonsoft.Json.JsonConvert.DeserializeObject<KasaListResultModel>(Newtonsoft.Json.JsonConvert.SerializeObject(model));
                (string, object) item = ("id", selectedModel?.id ?? 0);
                await layout.OpenPage<KasaIslemleriKayit>(item);
            }
        }

        /// <summary>
        /// Acts only in popup mode, where it closes the popups and sends the whole list to the
        /// opener.
        /// </summary>
        protected virtual async Task SelectMultiple(List<KasaListResultModel> model)
        {
            if (FromPopup)
            {
                var layoutf = TabPageManager.GetTabLayout();
                if (layoutf != null)
                {
                    await layoutf.ClosePopups();
                    await layoutf.SendPopupData(model);
                }
            }
        }

        /// <summary>
        /// Deletes the grid's selected row after a yes answer, showing a success or error toast,
        /// then reloads the grid whatever the outcome so it matches the server, and refreshes the
        /// mobile list outside popup mode.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            var model = grid?.SelectedDataItem as KasaListResultModel;
            if (model != null)
            {
                var confirm = await messageBoxManager?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
                if (confirm == DialogResult.Yes)
                {
                    var selectedIds = grid?.GetSelectedDatas<KasaListResultModel>();
                    // The id is taken from the first of GetSelectedDatas; with SingleRow selection
                    // mode that is the one selected row.
                    var result = Api.Send<bool>(Client.Utilities.EndPoints.KasaDelete, new (string, string)[] { ("id", selectedIds.First().id.ToString()) });
                    if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS) && result.Response?.ICERIK == true)
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                    }
                    else
                    {
                        Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"].Value} {result.Response?.MESAJ}");
                    }
                    grid?.Reload();
                    if (!FromPopup) //FOR POPUPS
                    {
                        await kasaMobil?.LoadMobileData();
                    }
                }
            }
            else
            {
                Toast?.ShowError("Silmek istediğiniz satırı seçiniz");
            }
        }

        /// <summary>
        /// Mobile list delete: does nothing in popup mode, and asks for confirmation before
        /// checking for a null record, so the select-a-row error appears only after a yes answer.
        /// On completion only the mobile list is reloaded.
        /// </summary>
        protected virtual async Task ClickedDeleteButton(KasaListResultModel kasa)
        {
            if (!FromPopup) // DISABLE GRID ROW INTERACTION WHEN USED WITH POPUP
            {

                var confirm = await messageBoxManager?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
                if (confirm == DialogResult.Yes)
                {
                    if (kasa == null)
                    {
                        Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
                        return;
                    }

                    var result = Api.Send<bool>(Client.Utilities.EndPoints.KasaDelete, new (string, string)[] { ("id", kasa.id.ToString()) });
                    if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS) && result.Response?.ICERIK == true)
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                    }
                    else
                    {
                        Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"].Value} {result.Response?.MESAJ}");
                    }

                    if (!FromPopup) //FOR POPUPS
                    {
                        await kasaMobil?.LoadMobileData();
                    }
                }
            }
        }

        /// <summary>
        /// Switches popup behaviour across the page: layout and grid height, what a double-click
        /// does, mobile actions, and SelectItem's result handling.
        /// </summary>
        public bool FromPopup { get; set; } = false;
        protected Client.Components.General.Popup? popup { get; set; }
        /// <summary>
        /// Filled by InitializeColumnConfigs during OnInitialized; it is empty until then.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        /// <summary>
        /// Özelleştirilmiş kolonları oluşturur ve GridColumns'a atar
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            // Kolonları oluşturalım
            var builder = new GridColumnsBuilder();

            // colIndex++ numbers the columns 0 to 5 in the order listed; the id column is hidden
            // but formatted as an integer, and bakiye is shown with two decimals and
            // right-aligned.
            int colIndex = 0;
            builder.AddReadOnlyColumn(Localizer["kasaid"], "id", colIndex++).MinWidth(50).Width("auto").AlignLeft().Format("D").Hidden();
            builder.AddReadOnlyColumn(Localizer["kasakodu"], "kod", colIndex++).MinWidth(50).Width("auto");
            builder.AddReadOnlyColumn(Localizer["kasaadi"], "adi", colIndex++).MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["sube"], "sube", colIndex++).MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["bakiye"], "bakiye", colIndex++).MinWidth(100).Width("auto").Format("N2").AlignRight();
            builder.AddReadOnlyColumn(Localizer["bturu"], "bakiye_tur", colIndex++).MinWidth(50).Width("auto");

            // GridColumns'a atayalım
            GridColumns = builder.Build();
        }

        /// <summary>
        /// SingleRow selection is what lets the delete and edit paths treat the first selected item
        /// as the only one; the popup height leaves room for the popup frame.
        /// </summary>
        protected Client.Components.General.Y_Grid.GridConfig GridConfig => new()
        {
            Id = "grid-kasa-ara",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.SingleRow,
        };

        /// <summary>
        /// Set only by the reference capture in BuildRenderTree, so callers use ?. in case the list
        /// has not rendered yet.
        /// </summary>
        private KasaMobil.KasaMobil? kasaMobil;

    }
}
