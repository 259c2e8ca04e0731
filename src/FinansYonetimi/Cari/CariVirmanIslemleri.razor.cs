/*
 * Lists current-account transfer documents ("virman") and lets the user open, create, delete and
 * back them up. Markup is built in BuildRenderTree, with a mobile list shown below the md
 * breakpoint and a YGrid shown from md up; both views get the same type-code list that
 * OnCreatingPage loads from the API. Component references such as grid, gridView, MessageBox and
 * Toast are only set after the first render, so OnAfterRender starts data loading. Opening goes
 * through the tab layout to CariVirmanFisi, and deletes and backups call the API once per action
 * and report through the Toast.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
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
using Client.Models.Results;
using Client.Pages.Comps;
using Client.Pages.SatisDagitim.Components;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;

namespace Client.Pages.FinansYonetimi.Cari
{
    /// <summary>
    /// Tab page for the transfer list. It implements ITabLayoutPage so the tab layout can read its
    /// Title, Id, footer and parameters.
    /// </summary>
    public class CariVirmanIslemleri:ComponentBase,ITabLayoutPage,IDisposable
    {
        //================================================================================================			
        //GENEL OZELLİKLER
        //================================================================================================
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] PermissionManager permissionManager { get; set; } = default!;
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] HttpClient HttpClient { get; set; } = default!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] private EnumService EnumService { get; set; } = default!;
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] ApiService Api { get; set; } = default!;
        [Inject] LoadingManager LoadingManager { get; set; } = default!;
        [Inject] IKTTheme KTTheme { get; set; } = default!;
        /// <summary>
        /// Footer markup for the tab layout. It is built once in OnInitialized and handed out
        /// through FooterFragment.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Set by the reference capture on the mobile component, so it stays null until the first
        /// render completes.
        /// </summary>
        private CariVirmanMobil.CariVirmanMobil cariVirmanMobil;
        public string Title { get; set; } = "Cari Virman İşlemleri";
        public string Id { get; set; } = "finansyonetimi_cari_carivirmanislemlerilist";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.SaveClose;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Fixed at true and cannot be changed through a setter.
        /// </summary>
        public bool SinglePage
        {
            get { return true; }
        }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set
            {
                _footerFragment = value;
            }
        }
        public bool FromPopup { get; set; } = false;
        public void Dispose()
        {
        }
        /// <summary>
        /// The fields below are filled only by reference captures in BuildRenderTree. Until the
        /// first render they are null, which is why most uses go through the null-conditional
        /// operator.
        /// </summary>
        protected KayitSayisi KayitSayisi { get; set; }
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        protected YGrid<CariHesapVirmanIslemiListModel> grid { get; set; }
        protected SelectCompanyList SelectCompanyList { get; set; }
        protected GridViewTemplate gridView { get; set; }
        protected GridDevExtremeDataSource<CariHesapVirmanIslemiListModel> DataSource { get; set; }
        protected DevExpress.Blazor.DxContextMenu ContextMenu_FaturaOlustur { get; set; }

        /// <summary>
        /// Sequence numbers passed to the builder must stay constant for each call site, because
        /// Blazor diffs renders by them. A new element needs new numbers, not renumbered old ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Inside a popup the page fills its container; otherwise it only gets horizontal
            // margins.
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");
            builder.OpenElement(2, "div");
            // Both the mobile list and the desktop grid are always in the DOM; CSS alone decides
            // which one is visible.
            builder.AddAttribute(3, "class", "d-block d-md-none");
            builder.OpenComponent<CariVirmanMobil.CariVirmanMobil>(4);
            builder.AddComponentParameter(5, "OnItemClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<(string, CariHesapVirmanIslemiListModel)>(this, new Func<(string, CariHesapVirmanIslemiListModel), Task>(HandleItemClick)));
            // The same list instance that OnCreatingPage fills, so the mobile view sees the type
            // codes without a separate request.
            builder.AddComponentParameter(6, "FilterCache", Filter_FaturaTurId);
            builder.AddComponentReferenceCapture(7, (__value) => {
              cariVirmanMobil = (CariVirmanMobil.CariVirmanMobil) __value;
            });
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n    \r\n    ");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-none d-md-block");
            builder.OpenElement(11, "div");
            builder.OpenComponent<LoadingPanelComponent>(12);
            builder.AddComponentParameter(13, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(14, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(15, "ZIndex", (int?)10);
            builder.AddComponentParameter(16, "Visible", LoadingPanelVisible);
            // Two-way binding lets the panel itself change LoadingPanelVisible, for example when
            // it is dismissed.
            builder.AddComponentParameter(17, "VisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, (bool __value) => { LoadingPanelVisible = __value; }));
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(builder2 => {
              builder2.OpenComponent<GridViewTemplate>(19);
              // grid is null during the first render, so GridViewTemplate only receives the real
              // grid reference on a later render.
              builder2.AddComponentParameter(20, "grid", grid?.GridRef);
              builder2.AddComponentParameter(21, "pageId", Id);
              builder2.AddComponentParameter(22, "gridId", "CariHesapVirmanIslemiListModel");
              builder2.AddAttribute(23, "Filters", (RenderFragment)(builder3 => {
                builder3.OpenComponent<DateFilterComponent>(24);
                builder3.AddComponentParameter(25, "Caption", (string)Localizer["tarih"]);
                builder3.AddComponentParameter(26, "Name", "tarih");
                builder3.CloseComponent();
                builder3.AddMarkupContent(27, "\r\n                        ");
                builder3.OpenComponent<CustomFilterComponent<MaxIdModel>>(28);
                // The same list serves as both the choices and the default values, so every loaded
                // type code starts out in the defaults.
                builder3.AddComponentParameter(29, "Items", Filter_FaturaTurId);
                builder3.AddComponentParameter(30, "DefaultValues", Filter_FaturaTurId);
                builder3.AddComponentParameter(31, "Caption", (string)Localizer["islemturu"]);
                builder3.AddComponentParameter(32, "Name", "tur");
                builder3.AddComponentParameter(33, "TextFieldName", "Adi");
                builder3.AddComponentParameter(34, "ValueFieldName", "Id");
                builder3.CloseComponent();
              }));
              builder2.AddAttribute(35, "GridBody", (RenderFragment)(builder3 => {
                builder3.OpenComponent<YGrid<CariHesapVirmanIslemiListModel>>(36);
                builder3.AddComponentParameter(37, "Config", GridConfig);
                builder3.AddComponentParameter(38, "Columns", GridColumns);
                builder3.AddComponentParameter(39, "IsReadOnly", true);
                builder3.AddComponentParameter(40, "RowDoubleClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.GridRowClickEventArgs>(this, new Func<DevExpress.Blazor.GridRowClickEventArgs, Task>(gridDoubleClickedRow)));
                // DataSource is replaced as a whole by LoadGridData. The grid receives the new
                // instance only when this fragment renders again.
                builder3.AddComponentParameter(41, "DevExtremeDataSource", DataSource);
                builder3.AddComponentParameter(42, "OnRowContextMenu", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<RowContextMenuArgs>(this, (RowContextMenuArgs e) =>
                {
                    // The right-clicked row is selected first so that actions working on the
                    // selection, such as backup, include it.
                    grid?.SelectRow(e.VisibleIndex, true);
                    GridHelper.AddCustomItem(e, Localizer["yenile"], () => LoadGridData(), "fas fa-arrows-rotate", true, false, "", null);
                    // Edit reads tur and id from the clicked row's data item and requires the edit
                    // permission string passed to AddCustomItem.
                    GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
                    {
                        var row = grid?.GetDataItem(e.VisibleIndex) as CariHesapVirmanIslemiListModel;
                        if (row != null)
                        {
                            await belgeAc(row.tur, row.id);
                        }
                    }, "fas fa-edit", true, false, "Finans.Cari.VirmanIslemleri.Duzenle", permissionManager);
                    GridHelper.AddCustomItem(e, Localizer["yedekle"], async () => await BelgeYedekle(), "fas fa-code-compare", true, false, "", null);
                    // Record count uses the fixed key "CISVIR" with the filters active at the
                    // moment the menu item is clicked.
                    GridHelper.AddCustomItem(e, Localizer["kayitsayisi"], () => KayitSayisi?.Init("CISVIR", gridView?.GetFilters(false)), "fas fa-flag", true, true, "", null);
                }));
                builder3.AddComponentReferenceCapture(43, (__value) => {
                  grid = (YGrid<CariHesapVirmanIslemiListModel>) __value;
                });
                builder3.CloseComponent();
              }));
              builder2.AddComponentReferenceCapture(44, (__value) => {
                gridView = (GridViewTemplate) __value;
              });
              builder2.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(45, "\r\n");
            builder.OpenComponent<MessageBox>(46);
            builder.AddComponentReferenceCapture(47, (__value) => {
              MessageBox = (MessageBox) __value;
            });
            builder.CloseComponent();
            builder.AddMarkupContent(48, "\r\n");
            builder.OpenComponent<ToastProvider>(49);
            builder.AddComponentReferenceCapture(50, (__value) => {
              Toast = (ToastProvider) __value;
            });
            builder.CloseComponent();
            builder.AddMarkupContent(51, "\r\n\r\n");
            builder.OpenComponent<KayitSayisi>(52);
            builder.AddComponentReferenceCapture(53, (__value) => {
              KayitSayisi = (KayitSayisi) __value;
            });
            builder.CloseComponent();
            builder.AddMarkupContent(54, "\r\n");
            builder.OpenComponent<SelectCompanyList>(55);
            builder.AddComponentReferenceCapture(56, (__value) => {
              SelectCompanyList = (SelectCompanyList) __value;
            });
            builder.CloseComponent();
        }

        /// <summary>
        /// Columns and the localized title are set before the first render. The footer fragment is
        /// created here so the tab layout can render it independently of this component's tree.
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeColumnConfigs();
            Title = Localizer["carivirmanislemleri"];
            // The footer has its own builder, so its sequence numbers start again from 0 and do
            // not clash with BuildRenderTree.
            _footerFragment = (context) => builder =>
            {

              builder.OpenComponent<DxContextMenu>(0);
              builder.AddComponentParameter(1, "CssClass", "fs-4 mb-6");
              builder.AddComponentParameter(2, "PositionTarget", ".carihesapislemleri-dropdown-focus-element");
              builder.AddAttribute(3, "Items", (RenderFragment)(builder2 => {
              builder2.OpenComponent<DxContextMenuItem>(4);
              builder2.AddComponentParameter(5, "Text", (string)Localizer["carivirmanfisi"]);
              // Each of the three menu items calls belgeAc with a different fixed type code and no
              // id, so id keeps its default of 0.
              builder2.AddComponentParameter(6, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => belgeAc(83)));
              builder2.AddComponentParameter(7, "IconCssClass", "menu-icon-copy menu-icon");
              builder2.CloseComponent();
              builder2.AddMarkupContent(8, "\r\n                  ");
              builder2.OpenComponent<DxContextMenuItem>(9);
              builder2.AddComponentParameter(10, "Text", (string)Localizer["deviracilisfisi"]);
              builder2.AddComponentParameter(11, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => belgeAc(128)));
              builder2.AddComponentParameter(12, "IconCssClass", "menu-icon-cut menu-icon");
              builder2.CloseComponent();
              builder2.AddMarkupContent(13, "\r\n                  ");
              builder2.OpenComponent<DxContextMenuItem>(14);
              builder2.AddComponentParameter(15, "Text", (string)Localizer["topluborcalacakfisi"]);
              builder2.AddComponentParameter(16, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => belgeAc(84)));
              builder2.AddComponentParameter(17, "IconCssClass", "menu-icon-clear menu-icon");
              builder2.CloseComponent();
              }));
              // ContextMenu_FaturaOlustur exists only once the footer has rendered. The plus and
              // arrow buttons below both rely on it to open the same menu.
              builder.AddComponentReferenceCapture(18, (__value) => {
              ContextMenu_FaturaOlustur = (DevExpress.Blazor.DxContextMenu) __value;
              });
              builder.CloseComponent();
              builder.OpenElement(19, "div");
              builder.AddAttribute(20, "class", "d-flex align-items-center mt-2 py-2 me-2 mb-6");
              builder.OpenElement(21, "div");
              builder.AddAttribute(22, "class", "d-flex flex-nowrap flex-row input-group pe-2 w-60px");
              builder.OpenComponent<QuavinexTooltipButton>(23);
              builder.AddComponentParameter(24, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control p-2");
              builder.AddComponentParameter(25, "IconCssClass", "fas fa-plus fs-4");
              // The add button and the arrow button next to it behave the same way, and both are
              // gated by the add permission.
              builder.AddComponentParameter(26, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async (Microsoft.AspNetCore.Components.Web.MouseEventArgs e) => await ContextMenu_FaturaOlustur.ShowAsync(e)));
              builder.AddComponentParameter(27, "Permission", "Finans.Cari.VirmanIslemleri.Ekle");
              builder.CloseComponent();
              builder.AddMarkupContent(28, "\r\n                  ");
              builder.OpenComponent<QuavinexTooltipButton>(29);
              builder.AddComponentParameter(30, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control p-2");
              builder.AddComponentParameter(31, "IconCssClass", "fas fa-angle-down fs-4");
              builder.AddComponentParameter(32, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async (Microsoft.AspNetCore.Components.Web.MouseEventArgs e) => await ContextMenu_FaturaOlustur.ShowAsync(e)));
              builder.AddComponentParameter(33, "Permission", "Finans.Cari.VirmanIslemleri.Ekle");
              builder.CloseComponent();
              builder.CloseElement();
              builder.AddMarkupContent(34, "\r\n              ");
              builder.OpenComponent<QuavinexTooltipButton>(35);
              builder.AddComponentParameter(36, "TooltipText", (string)Localizer["yenile"]);
              builder.AddComponentParameter(37, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
              builder.AddComponentParameter(38, "IconCssClass", "fas fa-repeat fs-4");
              // Refresh replaces the whole data source instead of only reloading the grid.
              builder.AddComponentParameter(39, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, LoadGridData));
              builder.CloseComponent();
              builder.AddMarkupContent(40, "\r\n              ");
              builder.OpenComponent<QuavinexTooltipButton>(41);
              builder.AddComponentParameter(42, "TooltipText", (string)Localizer["sil"]);
              // Delete and backup are hidden below the md breakpoint. On mobile these actions go
              // through HandleItemClick instead.
              builder.AddComponentParameter(43, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
              builder.AddComponentParameter(44, "IconCssClass", "fas fa-trash-alt fs-4");
              builder.AddComponentParameter(45, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, DeleteSelectedItems));
              builder.AddComponentParameter(46, "Permission", "Finans.Cari.VirmanIslemleri.Sil");
              builder.CloseComponent();
              builder.AddMarkupContent(47, "\r\n              ");
              builder.OpenComponent<QuavinexTooltipButton>(48);
              builder.AddComponentParameter(49, "TooltipText", (string)Localizer["yedekle"]);
              builder.AddComponentParameter(50, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
              builder.AddComponentParameter(51, "IconCssClass", "fa-solid fa-code-compare fs-4");
              builder.AddComponentParameter(52, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => BelgeYedekle()));
              builder.CloseComponent();
              builder.AddMarkupContent(53, "\r\n              ");
              builder.OpenComponent<QuavinexTooltipButton>(54);
              builder.AddComponentParameter(55, "TooltipText", (string)Localizer["kapat"]);
              builder.AddComponentParameter(56, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
              builder.AddComponentParameter(57, "IconCssClass", "fas fa-times fs-4");
              builder.AddComponentParameter(58, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
              {
                  var tablayout = TabPageManager.GetTabLayout();
                  if (tablayout != null)
                  {
                      // The page closes itself through the tab layout; if there is no layout, the
                      // click does nothing.
                      await tablayout.ClosePage(this, true);
                  }
              }));
              builder.CloseComponent();
              builder.CloseElement();
            };
            base.OnInitialized();
        }
        /// <summary>
        /// Loads the type codes used by the filter and the mobile list. Data is appended only when
        /// the HTTP status is OK, DURUM equals the islemTamam message and ICERIK is not null;
        /// otherwise the list is left as it is. Each call appends with AddRange and nothing here
        /// clears the list, so calling it twice would duplicate entries.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            RequestResultModel<List<MaxIdModel>> resMax = Api.Send<List<MaxIdModel>>(EndPoints.GetMaxIdListByTur, new turParametre<string>("CISVIR"));
            if (resMax.Status == System.Net.HttpStatusCode.OK)
            {
                if (resMax.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.islemTamam) && resMax.Response.ICERIK != null)
                {
                    Filter_FaturaTurId.AddRange(resMax.Response.ICERIK);
                    // The list instance is changed in place, so a render has to be requested
                    // explicitly for the filter and the mobile list to show the new items.
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Loading starts only after the first render, because grid, gridView and cariVirmanMobil
        /// are assigned by reference captures during that render.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {

            if (firstRender)
            {
                // Requests another render so that GridViewTemplate receives the grid reference
                // that was still null on the first pass.
                StateHasChanged();
                LoadGridData();
                // firstRender is already known to be true here, so only the null check on the
                // mobile component decides whether mobile data is loaded.
                if (firstRender && cariVirmanMobil != null)
                {
                    cariVirmanMobil?.LoadMobileData();
                }

            }

            base.OnAfterRender(firstRender);
        }

        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Builds a new remote data source for the grid; the previous instance is dropped. The
        /// loader runs on every grid request, toggling the loading panel and updating the grid's
        /// item count.
        /// </summary>
        protected virtual void LoadGridData()
        {
            // The endpoint path is resolved against ApiHelper.BaseAddress through
            // NavigationManager, which produces an absolute URI.
            var baseUri = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/carihesap/virmanpagerlist");
            DataSource = new GridDevExtremeDataSource<CariHesapVirmanIslemiListModel>(
                async (url, cancellationToken) =>
                {
                    // The loader may run outside the renderer's context, so state changes are
                    // pushed through InvokeAsync.
                    LoadingPanelVisible = true;
                    await InvokeAsync(StateHasChanged);
                    // The cast requires the registered AuthenticationStateProvider to be
                    // CustomAuthStateProvider; any other type throws InvalidCastException.
                    string userToken = ((CustomAuthStateProvider)authProvider).UserToken;
                    HttpClient client = Api.GetHttpClient(userToken);
                    // Filters are read from the template on every request, so the current date and
                    // type choices apply to each page load.
                    var filters = gridView?.GetFilters(false);
                    var res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, client, filters, grid?.GridRef);
                    // An Item2 of -1 means the response carried no count, so the grid keeps its
                    // previous ItemCount.
                    if (res.Item2 != -1 && grid != null && grid.GridRef != null)
                    {
                        grid.GridRef.ItemCount = res.Item2;
                    }

                    // The panel is hidden only when GridHelper.CheckRequestLoadingState accepts
                    // this url; otherwise it stays visible after this request.
                    if (GridHelper.CheckRequestLoadingState(url))
                    {
                        LoadingPanelVisible = false;
                    }
                    await InvokeAsync(StateHasChanged);
                    return res.Item1;
                },
                baseUri
            );

            // Data-source errors go to GridHelper.GridException together with the
            // NavigationManager instead of propagating to the grid.
            DataSource.ExceptionHandler = (e) =>
            {
                GridHelper.GridException(Navigation, e);

            };
        }

        /// <summary>
        /// Opening a row requires the edit permission; without it the double-click is silently
        /// ignored.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(DevExpress.Blazor.GridRowClickEventArgs e)
        {

            if (!permissionManager.HasPermission("Finans.Cari.VirmanIslemleri.Duzenle")) return;

            await Task.Delay(0);
            // The row is looked up by visible index, so the result depends on the current paging
            // and sorting.
            var row = grid?.GetDataItem(e.VisibleIndex) as CariHesapVirmanIslemiListModel;
            if (row != null)
            {
                await belgeAc(row.tur, row.id);
            }
        }
        /// <summary>
        /// Entry point for the mobile view, which passes the model directly instead of a grid
        /// index. It applies the same permission check.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(CariHesapVirmanIslemiListModel virman)
        {
            if (!permissionManager.HasPermission("Finans.Cari.VirmanIslemleri.Duzenle")) return;

            await Task.Delay(0);
            if (virman != null)
            {
                await belgeAc(virman.tur, virman.id);
            }
        }
        /// <summary>
        /// Opens CariVirmanFisi in a new tab with id and tur as page parameters. Called with a type
        /// code only, it passes id 0; called with no arguments at all, it uses the default type
        /// code.
        /// </summary>
        private async Task belgeAc(int tur = 123, int id = 0)
        {
            var tablayout = TabPageManager.GetTabLayout();
            if (tablayout != null)
            {
                await tablayout.OpenPage<CariVirmanFisi>(("id", id), ("tur", tur));
            }
        }
        /// <summary>
        /// Dereferences virman without a null check, so callers must pass a non-null model.
        /// </summary>
        private async Task belgeAc(CariHesapVirmanIslemiListModel virman)
        {
            var tablayout = TabPageManager.GetTabLayout();
            if (tablayout != null)
            {
                await tablayout.OpenPage<CariVirmanFisi>(("id", virman.id), ("tur", virman.tur));
            }
        }
        /// <summary>
        /// Deletes every selected grid row after the user confirms. One request is sent per row,
        /// successes are counted and failures are collected. For example, with three rows selected
        /// and two deleted, the error toast is formatted with 2 and shows one fault line for the
        /// remaining row.
        /// </summary>
        protected virtual async Task DeleteSelectedItems()
        {
            if (await (MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru")) == DialogResult.Yes)
            {
                var datas = grid?.GetSelectedDatas<CariHesapVirmanIslemiListModel>();
                // Only a null result from GetSelectedDatas triggers the "select a row" error.
                if (datas == null)
                {
                    Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
                    return;
                }
                int success = 0;
                string faults = "";
                foreach (var row in datas)
                {
                    // tur and id are sent as strings, one delete request per row, in selection
                    // order. A failing row does not stop the loop.
                    Client.Models.Results.RequestResultModel<bool> res = Api.Send<bool>(EndPoints.CariVirmanFisiDelete, ("tur", row.tur.ToString()), ("id", row.id.ToString()));
                    if (res.Status == System.Net.HttpStatusCode.OK && res.Response != null && res.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.islemTamam))
                    {
                        success++;
                    }
                    else
                    {
                        // Each failure adds the document number and either the server message or a
                        // generic localized text. The <br /> separators put every failure on its
                        // own line in the toast.
                        faults += $"{row.belge_no} - {res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"].Value}<br />";
                    }
                }
                if (success == datas.Count)
                    Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                else
                {
                    Toast?.ShowError(string.Format(Localizer["silmebasarisizoldu"].Value, success) + "<br />" + faults);
                }
                // The grid reloads after every confirmed run, whether the deletes succeeded or
                // not.
                grid?.Reload();
            }
        }
        /// <summary>
        /// Single-record delete used by the mobile view. success can only be 0 or 1 here, so the
        /// toast shows either success or the one fault.
        /// </summary>
        protected virtual async Task DeleteSelectedItems(CariHesapVirmanIslemiListModel virman)
        {
            if (await (MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru")) == DialogResult.Yes)
            {
                int success = 0;
                string faults = "";

                Client.Models.Results.RequestResultModel<bool> res = Api.Send<bool>(EndPoints.CariVirmanFisiDelete, ("tur", virman.tur.ToString()), ("id", virman.id.ToString()));
                if (res.Status == System.Net.HttpStatusCode.OK && res.Response != null && res.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.islemTamam))
                {
                    success++;
                }
                else
                {
                    faults += $"{virman.belge_no} - {res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"].Value}<br />";
                }

                if (success > 0)
                    Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                else
                {
                    Toast?.ShowError(string.Format(Localizer["silmebasarisizoldu"].Value, success) + "<br />" + faults);
                }
                // Refreshes the mobile list rather than the grid, since this path comes from the
                // mobile view.
                cariVirmanMobil?.LoadMobileData();
            }
        }
        /// <summary>
        /// Backs up the selected grid rows to companies chosen in SelectCompanyList. One request
        /// model is built for every row and company pair; for example, two rows and three companies
        /// give six models. All of them go to the API in a single call.
        /// </summary>
        protected virtual async Task BelgeYedekle()
        {
            var datas = grid?.GetSelectedDatas<CariHesapVirmanIslemiListModel>();
            List<YedeklemeRequestModelWithTur> yedeklemeRequestModel = new();

            if (datas == null)
                return;
            // A null result from the company dialog means nothing was chosen, and the backup is
            // abandoned before any request is made.
            var sndRes = await SelectCompanyList?.Show();
            if (sndRes == null)
                return;
            datas.ForEach(r =>
            {
                sndRes.ForEach(f =>
                {
                    // Null entries in the company list are skipped. Each non-null entry supplies
                    // both the target company and the target database.
                    if (f != null)
                        yedeklemeRequestModel.Add(new YedeklemeRequestModelWithTur { target_company = f.Value.compId, resource_id = r.id, resource_tur = r.tur, target_database = f.Value.dbId });

                });
            });
            var sonuc = Api.Send<bool>(EndPoints.CariVirmanFisiYedekle, yedeklemeRequestModel);
            // Success requires HTTP OK, the islemTamam DURUM and ICERIK equal to true. A missing
            // ICERIK counts as failure.
            if (sonuc.Status == System.Net.HttpStatusCode.OK && sonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.islemTamam) && (sonuc.Response?.ICERIK ?? false))
            {
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            }
            else
            {
                Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {sonuc.Response?.MESAJ}");
            }
        }
        /// <summary>
        /// Backs up a single mobile-list record to every chosen company with one API call. A null
        /// model returns before the dialog is shown.
        /// </summary>
        protected virtual async Task BelgeYedekle(CariHesapVirmanIslemiListModel? virman)
        {
            if (virman == null)
                return;
            List<YedeklemeRequestModelWithTur> yedeklemeRequestModel = new();
            var sndRes = await SelectCompanyList?.Show();
            if (sndRes == null)
                return;

            sndRes.ForEach(f =>
                       {
                           if (f != null)
                               yedeklemeRequestModel.Add(new YedeklemeRequestModelWithTur
                               {
                                   target_company = f.Value.compId,
                                   target_database = f.Value.dbId,
                                   resource_id = virman.id,
                                   resource_tur = virman.tur
                               });

                       });
            var sonuc = Api.Send<bool>(EndPoints.CariVirmanFisiYedekle, yedeklemeRequestModel);
            if (sonuc.Status == System.Net.HttpStatusCode.OK && sonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.islemTamam) && (sonuc.Response?.ICERIK ?? false))
            {
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            }
            else
            {
                Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {sonuc.Response?.MESAJ}");
            }
        }
        /// <summary>
        /// Routes mobile-list actions by their string name. Any action other than "open", "delete"
        /// or "backup" is ignored.
        /// </summary>
        private async Task HandleItemClick((string Action, CariHesapVirmanIslemiListModel Virman) e)
        {
            switch (e.Action)
            {
                case "open":
                    await gridDoubleClickedRow(e.Virman);
                    break;
                case "delete":
                    await DeleteSelectedItems(e.Virman);
                    break;
                case "backup":
                    await BelgeYedekle(e.Virman);
                    break;
            }
        }
        /// <summary>
        /// Type codes shared by the grid filter and the mobile list. The list is filled by
        /// OnCreatingPage, not by a render.
        /// </summary>
        protected List<MaxIdModel> Filter_FaturaTurId { get; set; } = new List<MaxIdModel> { };

        //================================================================================================			
        //GRID OZELLİKLER
        //================================================================================================
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        /// <summary>
        /// Defines the twelve grid columns. idx counts up from 0, so each column's position is the
        /// order of these lines, and a column inserted here shifts all the ones after it.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            var idx = 0;
            // tur, id and sube_id are defined as columns but hidden, so they are part of the grid
            // layout without being shown.
            builder.AddReadOnlyColumn(Localizer["evrakturu"], "tur", idx++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["evrakturuadi"], "tur_adi", idx++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["evrakid"], "id", idx++).Width("80").Hidden();
            builder.AddReadOnlyColumn(Localizer["islemno"], "kod", idx++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["belgeno"], "belge_no", idx++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["tarih"], "tarih", idx++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["aciklama"], "aciklama", idx++).MinWidth(150).Width("auto");
            // Debit and credit use the N2 format, which shows two decimal places.
            builder.AddReadOnlyColumn(Localizer["borc"], "borc", idx++).MinWidth(150).Width("auto").Format("N2");
            builder.AddReadOnlyColumn(Localizer["alacak"], "alacak", idx++).MinWidth(150).Width("auto").Format("N2");
            // The "kesin" field is shown as a checkbox. The grid is marked read-only, so it is
            // displayed rather than edited.
            builder.AddCheckboxColumn(Localizer["onay"], "kesin", idx++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["subeid"], "sube_id", idx++).MinWidth(150).Width("auto").Hidden();
            builder.AddReadOnlyColumn(Localizer["subeadi"], "sube_adi", idx++).MinWidth(150).Width("auto");

            GridColumns = builder.Build();
        }

        /// <summary>
        /// Expression-bodied, so a new config is built on every access and Height always follows
        /// the current FromPopup value. Multiple selection allows the delete and backup actions to
        /// work on several rows at once.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "grid-carivirmanislemleri-ara",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = GridSelectionMode.Multiple
        };
    }
}
