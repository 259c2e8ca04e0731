/*
 * Shows stock records in a read-only, multi-select, paged grid that loads from the
 * "/jetstok/stok/list" endpoint, and sends the selected stocks to a create endpoint. On
 * initialization it builds the column set and installs a footer with transfer, reload and close
 * buttons on the hosting tab page. After the first render it creates the remote data source that
 * the grid pulls pages from. Rows that have a product id are colored by their "guncel" value. A
 * transfer asks for confirmation, posts the selected stock ids, and reports per-item failures or
 * success in a toast. Unless it returns early, it then reloads the grid.
 */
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
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.XtraPrinting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;
using System.Net.Http.Json;
using System.Net;
using Microsoft.JSInterop;
using QUAVINEXModels.Models.ERP.ModernSelectBoxes;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Database;
using Microsoft.AspNetCore.Http;
using System.Linq;

namespace Client.Pages.ETicaret.StokAktarim
{
    /// <summary>
    /// The markup is built by hand in BuildRenderTree rather than from a .razor template, so the
    /// grid, message box and toast references are obtained only through reference captures during
    /// rendering.
    /// </summary>
    public class QUAVINEXPazaryeri : ComponentBase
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

        [Parameter] public ITabLayoutPage MainPage { get; set; }

        /// <summary>
        /// Stays null until LoadGridData runs after the first render, so the first render hands the
        /// grid no data source. Each reload replaces it with a new instance.
        /// </summary>
        protected GridDevExtremeDataSource<JetStokListModel> StokDataSource;

        private MessageBox MessageBox { get; set; }
        private ToastProvider Toast { get; set; }
        /// <summary>
        /// Null until the first render captures it. For that reason every use goes through a null
        /// check or the null-conditional operator.
        /// </summary>
        private YGrid<JetStokListModel> grid { get; set; }
        private GridViewTemplate gridView { get; set; }

        /// <summary>
        /// Filled by InitializeColumnConfigs in OnInitializedAsync, before the first render reads
        /// it.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");

            builder.OpenComponent<GridViewTemplate>(2);
            // On the first render the grid reference has not been captured yet, so this passes
            // null. The extra render requested in OnAfterRenderAsync is what delivers the real
            // GridRef.
            builder.AddComponentParameter(3, "grid", grid?.GridRef);
            builder.AddAttribute(4, "GridBody", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<YGrid<JetStokListModel>>(5);
                gridBuilder.AddComponentParameter(6, "Config", GridConfig);
                gridBuilder.AddComponentParameter(7, "Columns", GridColumns);
                gridBuilder.AddComponentParameter(8, "IsReadOnly", true);
                gridBuilder.AddComponentParameter(9, "CustomizeElement", (Action<GridCustomizeElementEventArgs>)Grid_CustomizeElement);
                gridBuilder.AddComponentParameter(10, "DevExtremeDataSource", StokDataSource);
                // Stores the grid instance so that LoadGridData, Aktar and the data source loader
                // can reach its selection, row count and GridRef.
                gridBuilder.AddComponentReferenceCapture(11, value => grid = (YGrid<JetStokListModel>)value);
                gridBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(12, value => gridView = (GridViewTemplate)value);
            builder.CloseComponent();

            builder.CloseElement();

            builder.AddMarkupContent(13, "\r\n\r\n");

            builder.OpenComponent<MessageBox>(14);
            builder.AddComponentReferenceCapture(15, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.AddMarkupContent(16, "\r\n");

            builder.OpenComponent<ToastProvider>(17);
            builder.AddComponentReferenceCapture(18, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // Columns must exist before the first render, because BuildRenderTree passes
            // GridColumns straight to the grid.
            InitializeColumnConfigs();

            // The footer is a fragment stored on the hosting tab page and rendered by that page,
            // not by this component. Its buttons still call back into this instance.
            MainPage.FooterFragment = context => builder =>
            {
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(21);
                builder.AddComponentParameter(22, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(23, "IconCssClass", "fa-solid fa-code-compare fs-4");
                builder.AddComponentParameter(24, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    await Aktar();
                }));
                builder.CloseComponent();

                builder.AddMarkupContent(25, @"

                ");

                builder.OpenComponent<QuavinexTooltipButton>(26);
                builder.AddComponentParameter(27, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(28, "IconCssClass", "fas fa-repeat fs-4");
                // Reload rebuilds the data source from scratch instead of refreshing the existing
                // one.
                builder.AddComponentParameter(29, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                builder.AddMarkupContent(30, @"

                ");

                builder.OpenComponent<QuavinexTooltipButton>(31);
                builder.AddComponentParameter(32, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(33, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(34, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    // When no tab layout is available, the close button does nothing.
                    TabPageLayout tabLayout = TabPageManager.GetTabLayout();

                    if (tabLayout != null)
                    {
                        await tabLayout.ClosePage(MainPage, true);
                    }
                }));
                builder.CloseComponent();
                builder.CloseElement();
            };

            // Asks the tab layout to re-render the page so the footer assigned above becomes
            // visible. This is skipped when there is no layout.
            TabPageLayout TabPageManager1 = TabPageManager.GetTabLayout();

            if (TabPageManager1 != null)
            {
                await TabPageManager1.RefreshPage(MainPage);
            }

            await base.OnInitializedAsync();
        }

        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Forces a second render so the grid reference captured during the first one
                // reaches GridViewTemplate.
                await InvokeAsync(StateHasChanged);

                // The data source is created only after the first render. This lets its loader
                // find the captured grid when it sets the row count.
                await LoadGridData();
            }


            await base.OnAfterRenderAsync(firstRender);
        }



        // ------------------------------ GRID  ------------------------------

        protected virtual async Task LoadGridData()
        {
            // Clears any selection so rows picked against the previous data set are not carried
            // over. Nothing happens before the grid exists.
            grid?.DeselectAllAsync();

            var token = ((CustomAuthStateProvider)authProvider).UserToken;
            // The absolute URI becomes the data source's base address. The grid's paging and
            // filtering requests are issued against it through the loader below.
            Uri requestUri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/jetstok/stok/list");
            HttpClient httpClient = Api.GetHttpClient(token);

            StokDataSource = new GridDevExtremeDataSource<JetStokListModel>(async (url, cancellationToken) =>
            {
                // The token is read again on every request, so each page fetch uses whatever token
                // the auth provider holds at that moment rather than the one current when the
                // source was created.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                HttpClient httpClient = Api.GetHttpClient(token);

                // The helper returns a pair. Item1 is handed back to the data source as the
                // response, and Item2 is a total row count, with -1 meaning no count was supplied.
                var res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, httpClient, null, grid?.GridRef);

                if (res.Item2 != -1 && grid != null && grid.GridRef != null)
                {
                    // Pushes the total into the grid so its pager reflects the server-side count.
                    // For example, Item2 = 250 makes ItemCount 250.
                    grid.GridRef.ItemCount = res.Item2;
                    StateHasChanged();
                }

                return res.Item1;
            }, requestUri);

            // Load failures are routed to GridHelper.GridException together with the
            // NavigationManager instead of propagating out of the grid.
            StokDataSource.ExceptionHandler = e =>
            {
                GridHelper.GridException(Navigation, e);
            };

            // Re-renders so the grid receives the newly created data source as its parameter.
            StateHasChanged();
        }

        /// <summary>
        /// Only data rows are styled, and only when urun_id is present. For example, urun_id 42
        /// with guncel 1 gives "success", and with guncel 0 gives "warning". A null urun_id, or a
        /// guncel that is neither 0 nor 1, leaves the row unstyled.
        /// </summary>
        void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
        {
            if (e.ElementType == GridElementType.DataRow)
            {
                int? guncel = (int?)e.Grid.GetRowValue(e.VisibleIndex, "guncel");
                int? urun_id = (int?)e.Grid.GetRowValue(e.VisibleIndex, "urun_id");

                if (urun_id.HasValue)
                {
                    if (guncel == 1)
                    {
                        GridHelper.ApplyCssClass(e, "success");
                    }
                    else if (guncel == 0)
                    {
                        GridHelper.ApplyCssClass(e, "warning");
                    }
                }
            }
        }

        protected virtual async Task Aktar()
        {
            // Any answer other than Yes skips the whole transfer but still falls through to the
            // reload at the end of the method.
            var result = await MessageBox?.ShowQuestion(Localizer["aktarmakistediginizeeminmisiniz"], "Soru");
            if (result == DialogResult.Yes)
            {
                List<JetStokListModel>? selectedList = grid?.GetSelectedDatas<JetStokListModel>();

                if (selectedList != null)
                {
                    // Selected stocks whose a_reftip is "A" or "T" trigger a second confirmation.
                    // Answering No there returns without sending and without reloading.
                    if (selectedList.Where(l => l.stok.a_reftip == "A" || l.stok.a_reftip == "T").Any())
                    {
                        var result1 = await MessageBox?.ShowQuestion(Localizer["sectiginizstoklarvaryantstoguolanurunlerbulunmaktadirvaryanturuncanerstokileberaberatirilacaktironayliyormusunuz"], "Soru");
                        if (result1 == DialogResult.No)
                        {
                            return;
                        }
                    }

                    // Only the stok.id of each selected row is sent. The response carries one
                    // R1ToJetStokResponseModel per processed item, inside ICERIK.
                    RequestResultModel<List<R1ToJetStokResponseModel>?> res = Api.Send<List<R1ToJetStokResponseModel>?>(EndPoints.ERPToJetStokCreate, selectedList.Select(l => l.stok.id).ToList());

                    // Success requires all three conditions: HTTP 200, DURUM equal to the message
                    // of NUMARATOR.OK, and a non-null ICERIK. Failing any of them goes to the
                    // error branch.
                    if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == NUMARATOR.OK.GetMessage() && res.Response?.ICERIK is not null)
                    {
                        // Per-item results can fail even when the request as a whole succeeded.
                        // Every item with durum false contributes its message, joined by blank
                        // lines. For example, failures "x" and "y" show as "x\n\ny".
                        if (res.Response?.ICERIK.Where(x => !x.durum).Count() > 0)
                        {
                            Toast?.ShowError(string.Join("\n\n", res.Response?.ICERIK.Where(x => !x.durum).ToList().Select(x => x.message)));
                        }
                        else
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);

                            await InvokeAsync(StateHasChanged);
                        }
                    }
                    else
                    {
                        // Prefers the server's MESAJ text and falls back to the localized generic
                        // error when MESAJ is null.
                        Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhataillekarşılastimlutfen dahasonratekrardeneyiniz"]);

                        await InvokeAsync(StateHasChanged);
                    }
                }
                else
                {
                    // Reached only when the selection list is null, such as before the grid
                    // reference exists. It returns without reloading.
                    Toast?.ShowError("Satır seçiniz");
                    return;
                }
            }

            // Rebuilds the data source after a transfer attempt or a declined first question, so
            // row colors reflect the latest "guncel" values.
            await LoadGridData();
        }

        /// <summary>
        /// Each read creates a new GridConfig, so every render passes a fresh instance. Multiple
        /// selection with a selection column is what lets Aktar collect several rows through
        /// GetSelectedDatas.
        /// </summary>
        protected GridConfig GridConfig
        {
            get
            {
                return new GridConfig
                {
                    Id = "grid-eticaret-jetstokstok",
                    Height = "calc(100vh - 100px)",
                    EnablePaging = true,
                    ShowSelectionColumn = true,
                    ShowRowContextMenu = true,
                    SelectionMode = GridSelectionMode.Multiple
                };
            }
        }


        /// <summary>
        /// Each column gets the next columnId, from 0 through 8, in the order added here, which
        /// fixes the column order. Dotted field names such as "stok.id" read from the nested stok
        /// object of each row. "guncel" is shown as its raw value, the same value the row coloring
        /// uses.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            GridColumnsBuilder builder = new();

            int columnId = 0;

            builder
                .AddReadOnlyColumn(Localizer["stokid"], "stok.id", columnId++)
                    .Width("100");

            builder
                .AddReadOnlyColumn(Localizer["stokadi"], "stok.adi", columnId++)
                    .Width("auto")
                    .MinWidth(150);

            builder
                .AddReadOnlyColumn(Localizer["stokkodu"], "stok.kod", columnId++)
                    .Width("auto")
                    .MinWidth(150);

            builder
                .AddReadOnlyColumn(Localizer["stokturu"], "stok.a_tur", columnId++)
                    .Width("auto")
                    .MinWidth(150);

            builder
                .AddReadOnlyColumn(Localizer["stokdurumu"], "guncel", columnId++)
                    .Width("auto")
                    .MinWidth(150);

            builder
                .AddReadOnlyColumn(Localizer["satisfiyati"], "stok.a_sfiyat", columnId++)
                    .Width("auto")
                    .MinWidth(150)
                    .AlignRight();

            builder
                .AddReadOnlyColumn(Localizer["alisfiyati"], "stok.a_afiyat", columnId++)
                    .Width("auto")
                    .MinWidth(150)
                    .AlignRight();

            builder
                .AddReadOnlyColumn(Localizer["satisfaktoranorani"], "stok.a_sakdvor", columnId++)
                    .Width("auto")
                    .MinWidth(150)
                    .AlignRight();

            builder
                .AddReadOnlyColumn(Localizer["aliskdvorani"], "stok.a_alkdvor", columnId++)
                    .Width("auto")
                    .MinWidth(150)
                    .AlignRight();

            GridColumns = builder.Build();
        }
    }
}
