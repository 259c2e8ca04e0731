/*
 * Shows a paged, filterable grid of request documents loaded from the "/talep/listpager" endpoint
 * and hosts it as a single-instance tab page. OnInitialized builds the tab footer toolbar by hand;
 * after the first render LoadGridData creates the grid's data source, which sends the template's
 * filters with each request and updates the loading panel and item count. The footer's add buttons
 * and a grid double-click all go through belgeAc, which checks permissions and opens a TalepKayit
 * tab. Deleting confirms first, then sends one delete request per selected row and reports a
 * combined result.
 */
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Components;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepList : ComponentBase, ITabLayoutPage, IDisposable
    {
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

        /// <summary>
        /// Starts true so the loading panel shows until a data request finishes; only the data
        /// source callback in LoadGridData sets it back to false.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;

        protected List<FiltreDegerListesi> FilterCache { get; set; } = new List<FiltreDegerListesi>();

        /// <summary>
        /// This default is replaced by the localized title in OnInitialized.
        /// </summary>
        public string Title { get; set; } = "Talep Fişleri";
        public string Id { get; set; } = "satinalma_talep_list";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.ListButtons;


        protected MessageBox MessageBox { get; set; }
        protected ToastProvider? Toast { get; set; }
        /// <summary>
        /// grid and gridViewTemplate are read with null-conditional access throughout, so code that
        /// runs before they are assigned skips the grid work instead of throwing.
        /// </summary>
        protected GridView grid { get; set; }
        protected GridViewTemplate gridViewTemplate { get; set; }

        protected KayitSayisi KayitSayisi { get; set; }

        /// <summary>
        /// Replaced by a new instance on every LoadGridData call, so the refresh button rebuilds
        /// the data source rather than reloading the grid.
        /// </summary>
        protected GridDevExtremeDataSource<TalepListModel> DataSource { get; set; }
        /// <summary>
        /// Built once in OnInitialized and exposed to the tab layout through FooterFragment.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        DxContextMenu? FooterAddContextMenu_BelgeKopyala { get; set; }
        /// <summary>
        /// Assigned by the reference capture in the footer fragment; the drop-down arrow button
        /// calls ShowAsync on it.
        /// </summary>
        protected DxContextMenu? FooterAddContextMenu_BelgeOlustur { get; set; }
        /// <summary>
        /// Builds the footer with manual render-tree calls: a context menu for choosing the
        /// document type, then a toolbar with add, drop-down, refresh, delete and close buttons.
        /// </summary>
        protected override void OnInitialized()
        {
            Title = Localizer["talepfisleri"];
            _footerFragment = context => builder =>
            {
                // The menu's two items each open a new document (id 0), one with type 130 and one
                // with type 131; it only appears when the arrow button shows it.
                builder.OpenComponent<DxContextMenu>(0);
                builder.AddAttribute(1, "CssClass", "fs-4 mb-6");
                builder.AddAttribute(2, "Items", (RenderFragment)(builder2 =>
                {
                    // Yeni Belge
                    builder2.OpenComponent<DxContextMenuItem>(0);
                    builder2.AddAttribute(1, nameof(DxContextMenuItem.Text), Localizer["satinalmatalepfisi"]);
                    builder2.AddAttribute(2, nameof(DxContextMenuItem.IconCssClass), "menu-icon-sort-by menu-icon");
                    builder2.AddAttribute(3, nameof(DxMenuItem.Click), EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () =>
                    {
                        await belgeAc(130, 0);
                    }));
                    builder2.CloseComponent();

                    builder2.AddMarkupContent(4, "\r\n                    ");
                    builder2.OpenComponent<DxContextMenuItem>(5);
                    builder2.AddAttribute(1, nameof(DxContextMenuItem.Text), Localizer["satinalmatalepfisiithalat"]);
                    builder2.AddAttribute(2, nameof(DxContextMenuItem.IconCssClass), "menu-icon-sort-by menu-icon");
                    builder2.AddAttribute(3, nameof(DxMenuItem.Click), EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () =>
                    {
                        await belgeAc(131, 0);
                    }));
                    builder2.CloseComponent();
                }));
                // The captured reference is only available after the menu has rendered, and the
                // arrow button's click handler depends on it.
                builder.AddComponentReferenceCapture(6, (__value) =>
                {
                    FooterAddContextMenu_BelgeOlustur = (DxContextMenu)__value;
                });
                builder.CloseComponent();
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "d-flex align-items-center mt-2 py-2 mb-6 fs-4");

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "d-flex flex-nowrap flex-row input-group me-2 pe-2 w-70px hover-elevate-up");

                // The plus button opens a new document using belgeAc's defaults for the rest: type
                // 130 and id 0.
                builder.OpenComponent<QuavinexTooltipButton>(11);
                builder.AddAttribute(12, "TooltipText", Localizer["ekle"]);
                builder.AddAttribute(13, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control p-1");
                builder.AddAttribute(14, "IconCssClass", "fas fa-plus fs-4");
                builder.AddAttribute(15, "Permission", "SatinAlma.TalepFisleri.Ekle");
                builder.AddAttribute(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await belgeAc(tur: 130);
                }));
                builder.CloseComponent();

                builder.AddMarkupContent(17, "\r\n\r\n                    ");
                // Passes the click's mouse event to ShowAsync, which opens the type menu at the
                // click.
                builder.OpenComponent<QuavinexTooltipButton>(18);
                builder.AddAttribute(19, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control p-1");
                builder.AddAttribute(20, "IconCssClass", "fas fa-angle-down fs-4");
                builder.AddAttribute(21, "Permission", "SatinAlma.TalepFisleri.Ekle");
                builder.AddAttribute(22, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) =>
                {
                    await FooterAddContextMenu_BelgeOlustur.ShowAsync(e);
                }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(23, "\r\n\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(24);
                builder.AddAttribute(25, "TooltipText", Localizer["yenile"]);
                builder.AddAttribute(26, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-1");
                builder.AddAttribute(27, "IconCssClass", "fas fa-repeat fs-4");
                // Refresh calls LoadGridData, which replaces DataSource and its request callback.
                builder.AddAttribute(28, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    LoadGridData();
                }));
                builder.CloseComponent();

                builder.AddMarkupContent(29, "\r\n\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(30);
                builder.AddAttribute(31, "TooltipText", Localizer["sil"]);
                builder.AddAttribute(32, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-1");
                builder.AddAttribute(33, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddAttribute(34, "Permission", "SatinAlma.TalepFisleri.Sil");
                builder.AddAttribute(35, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedItems));
                builder.CloseComponent();

                builder.AddMarkupContent(36, "\r\n\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(37);
                builder.AddAttribute(38, "TooltipText", Localizer["kapat"]);
                builder.AddAttribute(39, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-1");
                builder.AddAttribute(40, "IconCssClass", "fas fa-times fs-4");
                // Closes this page through the tab layout; if GetTabLayout returns null, the click
                // does nothing.
                builder.AddAttribute(41, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var parent = TabPageManager.GetTabLayout();
                    if (parent != null)
                        await parent.ClosePage(this, true);
                }));
                builder.CloseComponent();
                builder.CloseElement();
            };
            base.OnInitialized();
        }

        /// <summary>
        /// Data loads only on the first render, after the markup has rendered, so later renders do
        /// not recreate the data source.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                LoadGridData();
            }
            base.OnAfterRender(firstRender);
        }
        protected virtual void LoadGridData()
        {
            // The endpoint path is appended to ApiHelper.BaseAddress and made absolute against the
            // app's base URI.
            Uri requestUri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + $"/talep/listpager");

            // The grid calls this callback for each page request, passing the request url and a
            // cancellation token.
            DataSource = new(async (url, cancellationToken) =>
            {
                // The work runs inside Task.Run, so the state changes go through
                // InvokeAsync(StateHasChanged).
                return await Task.Run(async () =>
                {
                    LoadingPanelVisible = true;
                    await InvokeAsync(StateHasChanged);

                    // The cast requires the registered provider to be a CustomAuthStateProvider;
                    // any other type throws InvalidCastException here.
                    string token = ((CustomAuthStateProvider)authProvider).UserToken;
                    var request = Api.GetHttpClient(token);

                    // When there is no template, or it returns no filter list, an empty list is
                    // sent, so the request still goes out without filters.
                    List<Filtre>? filtreler = gridViewTemplate?.GetFilters(false);
                    if (filtreler == null)
                        filtreler = new List<Filtre>();
                    var res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, request, filtreler, grid);

                    // A total count of -1 leaves grid.ItemCount unchanged.
                    if (res.totalCount != -1 && grid != null)
                        grid.ItemCount = res.totalCount;

                    // The panel is hidden only when GridHelper.CheckRequestLoadingState accepts
                    // this url; otherwise it stays visible after the request.
                    if (GridHelper.CheckRequestLoadingState(url))
                        LoadingPanelVisible = false;

                    await InvokeAsync(StateHasChanged);
                    return res.stream;
                });
            }, requestUri);

            // Load errors go to GridHelper.GridException together with the NavigationManager
            // rather than propagating.
            DataSource.ExceptionHandler = (e) =>
            {
                GridHelper.GridException(Navigation, e);
            };
        }

        /// <summary>
        /// Opens the double-clicked row with that row's own type and id; if GetDataItem does not
        /// return a TalepListModel, nothing happens.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);

            if (grid?.GetDataItem(e.VisibleIndex) is TalepListModel item)
            {
                await belgeAc(item.tur, item.id);
            }
        }

        async Task belgeAc(int tur = 130, int id = 0)
        {
            // Opening a row needs the edit permission; creating a new document needs the add
            // permission. Without it the method returns silently, with no message.
            if (!permissionManager.HasPermission(id == 0 ? "SatinAlma.TalepFisleri.Ekle" : "SatinAlma.TalepFisleri.Duzenle"))
                return;

            // The tab layout is looked up on every call; when there is none, the permission check
            // has passed but no page opens.
            var parent = TabPageManager.GetTabLayout();

            if (parent != null)
            {
                // TalepKayit receives the values as named parameters, for example ("id", 0) and
                // ("tur", 130) from the plus button.
                await parent.OpenPage<TalepKayit>(
                    ("id", id)
                , ("tur", tur)
                );
            }
        }

        /// <summary>
        /// Deletion runs only after the user answers Yes in the confirmation box; after that, each
        /// selected row is handled on its own.
        /// </summary>
        protected virtual async Task DeleteSelectedItems()
        {
            if (await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru") == Components.Utilities.DialogResult.Yes)
            {
                List<TalepListModel>? datas = grid != null ? GridHelper.GetSelectedDatas<TalepListModel>(grid) : null;
                // A null selection, whether from a missing grid or from the helper, produces a
                // "select a row" error toast and no requests.
                if (datas == null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                int success = 0;
                string unsuccessMessage = "";
                foreach (TalepListModel data in datas)
                {
                    // Approved rows are never sent for deletion; their number is added to the
                    // failure text and they count as not deleted.
                    if (data.onay == true)
                    {
                        unsuccessMessage = unsuccessMessage + $"{data.islem_no} {Localizer["silinemedionaylibelgelsilinemez"]}<br />";
                        continue;
                    }
                    // Requests are sent one after another, one per row, using the row's type and
                    // id as string parameters.
                    RequestResultModel<bool> result = Api.Send<bool>(EndPoints.DeleteTalep, ("tur", data.tur.ToString()), ("id", data.id.ToString()));

                    // A row counts as deleted only when the status is 200, a response body exists,
                    // and its DURUM equals the ISLEM_BASARILI message.
                    if (result.Status == System.Net.HttpStatusCode.OK && result.Response != null &&
                        result.Response.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_BASARILI))
                    {
                        success++;
                        continue;
                    }

                    // Failed rows add their number and the server's MESAJ to the report; each line
                    // ends with a <br /> for the toast.
                    unsuccessMessage = unsuccessMessage + $"{data.islem_no} {Localizer["silinemedi"]} {result.Response?.MESAJ}.<br />";
                    continue;
                }
                // For example, with 3 rows selected, one approved and one rejected by the server,
                // success is 1 and the error toast shows "1/3" followed by two failure lines.
                if (success == datas.Count)
                    Toast?.ShowSuccess(Localizer["belgelerbasariylasilindi"]);
                else
                    Toast?.ShowError(success + $"/{datas.Count} {Localizer["adetbelgesilindi"]}<br />" + unsuccessMessage);

                // The grid reloads whatever the outcome, so any rows that were deleted disappear.
                grid?.Reload();
            }
        }

        /// <summary>
        /// Passes the grid's current filters, with the same null-to-empty rule the data request
        /// uses, to the count component under the "TALEP" key.
        /// </summary>
        protected virtual void KayitSayisiAc()
        {
            List<Filtre>? filtreler = gridViewTemplate?.GetFilters(false);
            if (filtreler == null)
                filtreler = new List<Filtre>();

            KayitSayisi?.Init("TALEP", filtreler);
        }

        #region ITabLayoutPage Implementation
        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Because this is true, the tab layout is expected to bring back the open page instead of
        /// opening a second one, and it calls OnSinglePageAlreadyOpenOpened.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set { _footerFragment = value; } }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Runs when the already-open page is brought back: it clears the current selection and
        /// reloads the grid so the list is fresh.
        /// </summary>
        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            grid?.ClearSelection();
            grid?.DeselectAllAsync();
            grid?.Reload();
            return;
        }

        #endregion


        #region Dispose Method

        public void Dispose()
        {
        }
        #endregion

    }
}
