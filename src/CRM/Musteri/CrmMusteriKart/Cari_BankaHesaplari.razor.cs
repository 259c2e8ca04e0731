/*
 * Shows a customer's bank accounts in an editable grid and shares the list with the parent through
 * a two-way bound parameter. Initialization builds the column layout first. If the parent passed
 * no list and the customer has an id, the accounts are then requested from the API, and a failed
 * or unsuccessful call leaves an empty list. The render tree wraps one YGrid in nested layout divs
 * and sends its new-row event to a handler that numbers rows. After the first render the parent
 * page is told to close its loader.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Resources;
using Client.Services;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;
using GridEditMode = Client.Components.General.Y_Grid.GridEditMode;
using GridSelectionMode = Client.Components.General.Y_Grid.GridSelectionMode;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public class Cari_BankaHesaplari : ComponentBase
    {
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }

        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        private HttpClient HttpClient { get; set; }

        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }

        [Inject]
        private EnumService EnumService { get; set; }

        [Inject]
        private DateTimeService DateTimeService { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        private ParametreService parametreler { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }

        [Inject]
        private ApiService Api { get; set; }

        [Inject]
        private LoadingManager LoadingManager { get; set; }

        [Inject]
        private IKTTheme KTTheme { get; set; }

        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        [Parameter]
        public CariModel? Cari { get; set; }

        [Parameter]
        public CrmMusteriKart? Page { get; set; }

        /// <summary>
        /// Backing field for BankaHesapDataSource; this list instance is what the grid receives as
        /// its DataSource.
        /// </summary>
        private List<BankaHesaplarıModel>? _bankaHesapDataSource;
        [Parameter]
        public List<BankaHesaplarıModel>? BankaHesapDataSource
        {
            get => _bankaHesapDataSource;
            set
            {
                // Lists compare by reference here, so the callback fires only when a different
                // list object is assigned, not when rows inside the same list change.
                if (_bankaHesapDataSource != value)
                {
                    _bankaHesapDataSource = value;
                    // Notifies the parent of the new list so its bound value follows; this also
                    // fires when OnInitializedAsync replaces a null list with the fetched or empty
                    // one.
                    BankaHesapDataSourceChanged.InvokeAsync(value);
                }
            }
        }

        [Parameter]
        public EventCallback<List<BankaHesaplarıModel>> BankaHesapDataSourceChanged { get; set; }

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it stays null until the grid has
        /// been rendered once.
        /// </summary>
        protected YGrid<BankaHesaplarıModel> gridBanka;


        private bool Grid_HeaderDeleteButton { get; set; } = false;

        /// <summary>
        /// Builds the markup by hand: six nested divs around one YGrid, closed in reverse order.
        /// The fixed sequence numbers 0 to 20 let the renderer match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mx-0");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mt-4 mx-2");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row w-100");

            builder.OpenComponent<YGrid<BankaHesaplarıModel>>(13);
            // FaturaGridConfig creates a new GridConfig on every read, so each render passes a
            // fresh config object.
            builder.AddComponentParameter(14, "Config", FaturaGridConfig);
            builder.AddComponentParameter(15, "Columns", GridColumns);
            builder.AddComponentParameter(16, "DataSource", BankaHesapDataSource);
            builder.AddComponentParameter(17, "IsReadOnly", false);
            // Both callbacks use this component as receiver, so Blazor re-renders this component
            // after each one runs.
            builder.AddComponentParameter(18, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, OnGridEditModelSaving));
            builder.AddComponentParameter(19, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, OnGridCustomizeEditModel));
            builder.AddComponentReferenceCapture(20, value => gridBanka = (YGrid<BankaHesaplarıModel>)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The columns are built before any data work, so they exist for the first render.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            InitializeColumnConfigs();

            if (Cari is not null)
            {
                // The fetch runs only when the customer has an id and the parent supplied no list,
                // so a list passed in by the parent is never replaced.
                if (Cari.id.HasValue && BankaHesapDataSource is null)
                {
                    var Result = Api.Send<List<BankaHesaplarıModel>>(Client.Utilities.EndPoints.CariBankalarGet, ("id", Cari.id.ToString()));

                    if (Result.Status == HttpStatusCode.OK)
                    {
                        // The list is taken only when DURUM equals the success message from
                        // EnumsHelper; otherwise it stays null and is replaced by an empty list
                        // below.
                        if (Result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEMBASARILISONUC))
                        {
                            // A successful response with a null ICERIK still yields an empty list.
                            BankaHesapDataSource = Result.Response?.ICERIK ?? new();
                        }

                    }
                }
            }

            // Ensures a non-null list for the grid and for OnGridCustomizeEditModel, which reads
            // Count without a null check.
            BankaHesapDataSource ??= new();
            await base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs once, after the first render, so the parent's loader closes only after this
                // grid has been drawn.
                Page.CloseLoader();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Settings for multiple selection, form editing, insert by key and virtual scrolling in
        /// place of paging. Sorting is off and the height is 20% of the viewport.
        /// </summary>
        GridConfig FaturaGridConfig
        {
            get
            {
                return new GridConfig()
                {
                    Id = "grid-cari-bankahesaplari",
                    Height = "20vh",
                    EnablePaging = false,
                    EnableSorting = false,
                    EnableVirtualScrolling = true,
                    ShowCommandColumn = true,
                    ShowSelectionColumn = true,
                    InsertKey = true,
                    SelectionMode = GridSelectionMode.Multiple,
                    EditMode = GridEditMode.Form,
                };
            }
        }

        protected void InitializeColumnConfigs()
        {
            var _columnBuilder = new GridColumnsBuilder();
            // Incremented after each column is added, which gives positions 0 to 7 in the order
            // written.
            int colIndex = 0;

            // The row number sira stays in the model but is hidden and not editable;
            // OnGridCustomizeEditModel assigns it.
            _columnBuilder
                 .AddIntColumn(Localizer["sira"], nameof(BankaHesaplarıModel.sira), colIndex++)
                     .Hidden()
                     .DisplayOnly();

            _columnBuilder
                 .AddTextColumn(Localizer["bankaadi"], nameof(BankaHesaplarıModel.banka_adi), colIndex++)
                     .MinWidth(60)
                     .Width("auto");

            _columnBuilder
                .AddTextColumn(Localizer["subeadi"], nameof(BankaHesaplarıModel.sube_adi), colIndex++)
                    .MinWidth(60)
                    .Width("auto");

            _columnBuilder
                .AddTextColumn(Localizer["subekodu"], nameof(BankaHesaplarıModel.sube_kod), colIndex++)
                     .MinWidth(60)
                     .Width("auto");

            _columnBuilder
                .AddTextColumn(Localizer["hesapadi"], nameof(BankaHesaplarıModel.hesap_adi), colIndex++)
                     .MinWidth(60)
                     .Width("auto");

            _columnBuilder
                .AddTextColumn(Localizer["hesapno"], nameof(BankaHesaplarıModel.hesap_numarasi), colIndex++)
                     .MinWidth(60)
                     .Width("auto");

            _columnBuilder
                .AddTextColumn(Localizer["iban"], nameof(BankaHesaplarıModel.iban), colIndex++)
                     .MinWidth(60)
                     .Width("auto");
            _columnBuilder
                 .AddTextColumn(Localizer["aciklama"], nameof(BankaHesaplarıModel.aciklama), colIndex++)
                     .MinWidth(60)
                     .Width("auto");


            GridColumns = _columnBuilder.Build();
        }

        /// <summary>
        /// For new rows only: a sira of 0 becomes the highest existing sira plus one, or 1 when the
        /// list is empty, and a non-zero sira is kept. For example, existing rows numbered 1, 2 and
        /// 5 give the new row 6.
        /// </summary>
        protected virtual void OnGridCustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {

            if (e.IsNew)
            {
                var depolar = e.EditModel as BankaHesaplarıModel;

                var index = depolar.sira;

                if (depolar.sira == 0)
                {
                    if (BankaHesapDataSource.Count > 0)
                    {
                        index = BankaHesapDataSource.Select(p1 => p1.sira).Max();
                    }

                    index++;
                }

                depolar.sira = index;
            }
        }

        /// <summary>
        /// Completes without changing the edit model or the list.
        /// </summary>
        protected virtual async Task OnGridEditModelSaving(GridEditModelSavingEventArgs args)
        {
            await Task.Delay(0);
        }
    }
}
