/*
 * Lists IdeaSoft orders in a read-only, paged, multi-select grid and sends the selected orders to
 * an export endpoint. After the first render, SiparisGet builds a DevExtreme data source whose
 * loader calls the ideasoft pagerlist endpoint with the current user token. If loading fails, a
 * toast is shown and the hosting tab is closed. During initialization a footer with three buttons
 * is installed on MainPage: BelgeOlustur posts the selected rows and reports the outcome, the
 * repeat button reloads through SiparisGet, and the last button closes the tab. The grid and toast
 * references are captured during rendering and stay null until the first render completes.
 */
using QUAVINEXModels.Enums;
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
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;
using Filtre = QUAVINEXModels.Models.Api.Filtre;
using GridSelectionMode = Client.Components.General.Y_Grid.GridSelectionMode;

namespace Client.Pages.ETicaret.Siparisler
{
    public class IdeaSoft : ComponentBase
    {
        #region Parameters

        /// <summary>
        /// The tab page that hosts this view; OnInitializedAsync writes the footer buttons into it
        /// and both close paths pass it to ClosePage.
        /// </summary>
        [Parameter]
        public ITabLayoutPage MainPage { get; set; } = null!;

        #endregion
        #region Inject

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
        [Inject] private PermissionManager permissionManager { get; set; } = null!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = null!;


        #endregion

        #region Services

        [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] private HttpClient HttpClient { get; set; } = null!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] private EnumService EnumService { get; set; } = null!;
        [Inject] private DateTimeService DateTimeService { get; set; } = null!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] private ParametreService parametreler { get; set; } = null!;
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] private ApiService Api { get; set; } = null!;
        [Inject] private LoadingManager LoadingManager { get; set; } = null!;
        /// <summary>
        /// Not injected: the reference capture in BuildRenderTree sets it, so it is null before the
        /// first render and every use goes through Toast?.
        /// </summary>
        private ToastProvider Toast { get; set; } = null!;

        #endregion

        #region Components
        /// <summary>
        /// Set by the reference capture on the rendered YGrid and null before that, which is why
        /// the methods reach it through grid?.
        /// </summary>
        private YGrid<IdeasoftOrderModel>? grid { get; set; }
        #endregion
        #region Properties

        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        /// <summary>
        /// Starts out null and is replaced on each SiparisGet call, so the first render hands the
        /// grid no data source.
        /// </summary>
        protected GridDevExtremeDataSource<IdeasoftOrderModel> DataSource { get; set; } = null!;
        [Inject] private IKTTheme KTTheme { get; set; } = null!;

        #endregion

        #region Methods

        protected virtual async Task SiparisGet()
        {
            await grid?.DeselectAllAsync();
            await Task.Delay(1);
            var token = ((CustomAuthStateProvider)authProvider).UserToken;
            var apiUrl = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/ideasoft/pagerlist");
            var apiClient = Api.GetHttpClient(token);

            // The loader runs for every grid request and reads the token again each time, so a
            // later page or sort request uses the token that is current then rather than one
            // captured when SiparisGet ran.
            DataSource = new GridDevExtremeDataSource<IdeasoftOrderModel>(async (url, ct) =>
            {
                var tokenInner = ((CustomAuthStateProvider)authProvider).UserToken;
                var apiClientInner = Api.GetHttpClient(tokenInner);
                // No extra filters are passed; Item1 of the returned tuple holds the rows and
                // Item2 a count.
                var result = await GridHelper.ExecuteDataSourceHttpRequest(url, ct, apiClientInner, new List<Filtre>(), grid?.GridRef);
                // When Item2 is anything other than -1 and the grid exists, the count is copied to
                // ItemCount and a re-render is requested so the paging reflects it.
                if (result.Item2 != -1 && grid?.GridRef != null)
                {
                    grid.GridRef.ItemCount = result.Item2;
                    StateHasChanged();
                }
                return result.Item1;
            }, apiUrl);

            // Marking the exception handled stops it from propagating further. The toast and the
            // tab close run through InvokeAsync so that they execute on the component's
            // dispatcher, whichever thread the handler is called on.
            DataSource.ExceptionHandler = (e) =>
            {
                e.Handled = true;
                InvokeAsync(async () =>
                {
                    Toast?.ShowError("Entegrasyon bilgilerinizi kontrol ediniz.");
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                        await tabLayout.ClosePage(MainPage, true);
                });
            };
        }
        protected virtual void BelgeOlustur()
        {
            // The checked rows are sent as a list; if the grid has not been captured yet, the
            // payload is null.
            var selectedModels = grid?.SelectedDataItems.Cast<IdeasoftOrderModel>().ToList();
            RequestResultModel<string> result = Api.Send<string>(EndPoints.IdeasoftSiparisAktar, selectedModels);

            if (result.Status == HttpStatusCode.OK)
            {
                // Success needs HTTP 200, DURUM equal to the message for KAYIT_BASARILI, and a
                // non-null ICERIK. An empty ICERIK counts as full success, while any other ICERIK
                // text appears as an error toast even though the request itself succeeded.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KAYIT_BASARILI) && result.Response.ICERIK != null)
                {
                    if (string.IsNullOrEmpty(result.Response.ICERIK))
                    {
                        Toast?.ShowSuccess(Localizer["islembasariiletamalandi"]);
                    }
                    else
                        Toast?.ShowError(result.Response.ICERIK);
                }
                else
                {
                    // When the body carries no MESAJ, the localized generic retry message is shown
                    // instead.
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"]);
                }
            }
            else
            {
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"]);
            }
            // Rebuilds the data source after every outcome, success or failure, so the grid can
            // show the export state of the rows.
            SiparisGet();
        }
        /// <summary>
        /// Gives the data cells of rows whose erpAktarildi value is true the "success" CSS class; a
        /// null value counts as false, so those rows stay unstyled.
        /// </summary>
        private void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
        {
            if (e.ElementType == GridElementType.DataCell)
            {
                var erpAktarildi = (bool?)e.Grid.GetRowValue(e.VisibleIndex, "erpAktarildi") ?? false;
                if (erpAktarildi)
                {
                    GridHelper.ApplyCssClass(e, "success");
                }
            }
        }
        #endregion
        #region Rendering
        /// <summary>
        /// On the first render grid?.GridRef is still null, because the grid reference is captured
        /// only while this tree is built.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");
            b.OpenComponent<GridViewTemplate>(2);
            b.AddComponentParameter(3, "grid", grid?.GridRef);
            // The grid is passed to GridViewTemplate as its GridBody fragment, so the template
            // wraps the grid.
            b.AddAttribute(4, "GridBody", (RenderFragment)(body =>
            {
                body.OpenComponent<YGrid<IdeasoftOrderModel>>(5);
                body.AddComponentParameter(6, "Config", GridConfig);
                body.AddComponentParameter(7, "Columns", GridColumns);
                body.AddComponentParameter(8, "IsReadOnly", true);
                body.AddComponentParameter(9, "CustomizeElement", new Action<GridCustomizeElementEventArgs>(Grid_CustomizeElement));
                body.AddComponentParameter(10, "DevExtremeDataSource", DataSource);
                // This capture is what fills grid, and through it the GridRef that the data source
                // and selection logic depend on.
                body.AddComponentReferenceCapture(11, value => grid = (YGrid<IdeasoftOrderModel>)value);
                body.CloseComponent();
            }));
            b.CloseComponent();
            b.CloseElement();

            b.AddMarkupContent(12, "\r\n\r\n");
            // The ToastProvider is rendered after the grid; the captured instance is the one
            // behind Toast.
            b.OpenComponent<ToastProvider>(13);
            b.AddComponentReferenceCapture(14, value => Toast = (ToastProvider)value);
            b.CloseComponent();
        }
        #endregion
        #region Lifecycle
        protected override async Task OnInitializedAsync()
        {
            InitializeColumnConfigs();
            // The footer fragment ignores its context argument and renders the same three buttons
            // every time.
            MainPage.FooterFragment = (context) => b =>
            {
                b.OpenElement(0, "div");
                b.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                b.OpenComponent<QuavinexTooltipButton>(2);
                b.AddComponentParameter(3, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                b.AddComponentParameter(4, "IconCssClass", "fa-solid fa-file-invoice fs-4");
                b.AddComponentParameter(5, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, BelgeOlustur));
                b.CloseComponent();

                b.AddMarkupContent(6, "\r\n\r\n                ");
                b.OpenComponent<QuavinexTooltipButton>(7);
                b.AddComponentParameter(8, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                b.AddComponentParameter(9, "IconCssClass", "fas fa-repeat fs-4");
                // The refresh button calls SiparisGet again, which clears the selection and
                // replaces DataSource with a new instance.
                b.AddComponentParameter(10, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SiparisGet));
                b.CloseComponent();

                b.AddMarkupContent(11, "\r\n\r\n                ");
                b.OpenComponent<QuavinexTooltipButton>(12);
                b.AddComponentParameter(13, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                b.AddComponentParameter(14, "IconCssClass", "fas fa-times fs-4");
                // Closes the hosting tab, the same action the data source error handler takes.
                b.AddComponentParameter(15, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                        await tabLayout.ClosePage(MainPage, true);
                }));
                b.CloseComponent();
                b.CloseElement();
            };

            // The refresh is requested only after FooterFragment is assigned, so the refreshed
            // page already carries the new footer.
            var refreshTabLayout = TabPageManager.GetTabLayout();
            if (refreshTabLayout != null)
                await refreshTabLayout.RefreshPage(MainPage);
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Loading waits for the first render because SiparisGet and Reload both need the grid
            // reference, which exists only after rendering.
            if (firstRender)
            {
                await SiparisGet();
                grid?.Reload();
            }
        }
        #endregion

        #region Grid Configuration
        /// <summary>
        /// Builds a new GridConfig on every read, so each render passes a fresh object holding the
        /// same fixed settings.
        /// </summary>
        protected GridConfig GridConfig
        {
            get => new GridConfig
            {
                Id = "grid-eitcaret-ideasoftsiparis",
                Height = "calc(100vh - 100px)",
                EnablePaging = true,
                ShowSelectionColumn = true,
                ShowRowContextMenu = true,
                SelectionMode = GridSelectionMode.Multiple
            };
        }

        /// <summary>
        /// Runs once during initialization; GridColumns keeps the built list for every later
        /// render.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var columnsBuilder = new GridColumnsBuilder();
            // sira++ numbers the eight columns 0 through 7 in the order they are added, so id gets
            // 0 and finalAmount gets 7.
            int sira = 0;

            columnsBuilder.AddReadOnlyColumn(Localizer["id"], nameof(IdeasoftOrderModel.id), sira++).Width("auto").MinWidth(100);
            columnsBuilder.AddReadOnlyColumn(Localizer["refno"], nameof(IdeasoftOrderModel.transactionId), sira++).Width("auto").MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["adi"], nameof(IdeasoftOrderModel.customerFirstname), sira++).Width("auto").MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["soyadi"], nameof(IdeasoftOrderModel.customerSurname), sira++).Width("auto").MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["durum"], nameof(IdeasoftOrderModel.status), sira++).Width("auto").MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["odemeturu"], nameof(IdeasoftOrderModel.paymentTypeName), sira++).Width("auto").MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["tarih"], nameof(IdeasoftOrderModel.createdAt), sira++).Width("auto").MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["toplam"], nameof(IdeasoftOrderModel.finalAmount), sira++).Width("auto").MinWidth(90);

            GridColumns = columnsBuilder.Build();
        }
        #endregion
    }
}
