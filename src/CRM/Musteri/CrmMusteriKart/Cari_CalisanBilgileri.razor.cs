/*
 * Lists the people working for a customer in an editable grid and shares that list with the parent
 * through a two-way bound parameter. Initialization builds the columns first. If the parent
 * supplied no list, it then requests the customer's employees from the API, and the list falls
 * back to empty when the call is not OK or not successful. The grid sits inside nested layout
 * divs, and new rows get the next row number. The parent's loader is closed after the first
 * render.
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
    public class Cari_CalisanBilgileri : ComponentBase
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
        /// Backing field for DataSource; this list instance is handed to the grid.
        /// </summary>
        private List<CariCalisanModel>? _dataSource;
        [Parameter]
        public List<CariCalisanModel>? DataSource
        {
            get => _dataSource;
            set
            {
                // Reference comparison: assigning the same list again does not raise
                // DataSourceChanged, and editing its rows does not either.
                if (_dataSource != value)
                {
                    _dataSource = value;
                    // Lets the parent's bound value follow the new list, including the list set
                    // during initialization.
                    DataSourceChanged.InvokeAsync(value);
                }
            }
        }

        [Parameter]
        public EventCallback<List<CariCalisanModel>> DataSourceChanged { get; set; }

        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree; null before the first render.
        /// </summary>
        protected YGrid<CariCalisanModel> grid;

        /// <summary>
        /// One YGrid inside six nested divs that close in reverse order; the fixed sequence numbers
        /// 0 to 20 let Blazor diff the tree across renders.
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

            builder.OpenComponent<YGrid<CariCalisanModel>>(13);
            // The GridConfig property returns a new object on every read, so every render passes a
            // fresh config.
            builder.AddComponentParameter(14, "Config", GridConfig);
            builder.AddComponentParameter(15, "Columns", GridColumns);
            builder.AddComponentParameter(16, "DataSource", DataSource);
            builder.AddComponentParameter(17, "IsReadOnly", false);
            builder.AddComponentParameter(18, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, OnGridEditModelSaving));
            builder.AddComponentParameter(19, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, OnGridCustomizeEditModel));
            builder.AddComponentReferenceCapture(20, value => grid = (YGrid<CariCalisanModel>)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            InitializeColumnConfigs();

            if (Cari is not null)
            {
                // Only fetches when the parent passed no list, so a list supplied by the parent is
                // kept as given.
                if (DataSource is null)
                {
                    // Requests the employees with the customer's id sent as text in the "id"
                    // argument.
                    var Result = Api.Send<List<CariCalisanModel>>(Client.Utilities.EndPoints.CariCalısanGet, ("id", Cari.id.ToString()));

                    if (Result.Status == HttpStatusCode.OK)
                    {
                        // The content is used only when DURUM matches the success message from
                        // EnumsHelper; any other result leaves the list null until the fallback
                        // below.
                        if (Result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEMBASARILISONUC))
                        {
                            DataSource = Result.Response?.ICERIK ?? new();
                        }

                    }
                }
            }

            // Guarantees a non-null list, which OnGridCustomizeEditModel relies on when it reads
            // Count.
            DataSource ??= new();
            await base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Only on the first render, so the parent's loader closes once this grid is on
                // screen.
                Page.CloseLoader();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Multiple selection, form editing, insert by key and virtual scrolling without paging or
        /// sorting, at 20% of the viewport height.
        /// </summary>
        GridConfig GridConfig
        {
            get
            {
                return new GridConfig()
                {
                    Id = "grid-cari-calisanbilgileri",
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
            // Gives sequential column positions 0 to 5 in the order the columns are added.
            int colIndex = 0;

            // The row number sira is hidden and not editable; new rows get their value from
            // OnGridCustomizeEditModel.
            _columnBuilder
                 .AddIntColumn(Localizer["sira"], nameof(CariCalisanModel.sira), colIndex++)
                     .Hidden()
                     .DisplayOnly();

            _columnBuilder
                 .AddTextColumn(Localizer["adi"], nameof(CariCalisanModel.adi), colIndex++)
                     .MinWidth(60)
                     .Width("auto");

            _columnBuilder
                .AddTextColumn(Localizer["gorev"], nameof(CariCalisanModel.gorev), colIndex++)
                    .MinWidth(60)
                    .Width("auto");

            // Both phone columns share the "telefon" label and are told apart by appending 1 and
            // 2.
            _columnBuilder
                .AddTextColumn(Localizer["telefon"] + "1", nameof(CariCalisanModel.telefon1), colIndex++)
                     .MinWidth(60)
                     .Width("auto");

            _columnBuilder
                .AddTextColumn(Localizer["telefon"] + "2", nameof(CariCalisanModel.telefon2), colIndex++)
                     .MinWidth(60)
                     .Width("auto");

            _columnBuilder
                .AddTextColumn(Localizer["email"], nameof(CariCalisanModel.email), colIndex++)
                     .MinWidth(60)
                     .Width("auto");
            GridColumns = _columnBuilder.Build();
        }

        /// <summary>
        /// Only new rows are numbered. A sira of 0 becomes the current maximum plus one, or 1 for
        /// an empty list, and a preset non-zero value is kept. Rows numbered 2 and 4 make the new
        /// row 5.
        /// </summary>
        protected virtual void OnGridCustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {

            if (e.IsNew)
            {
                var depolar = e.EditModel as CariCalisanModel;

                var index = depolar.sira;

                if (depolar.sira == 0)
                {
                    if (DataSource.Count > 0)
                    {
                        index = DataSource.Select(p1 => p1.sira).Max();
                    }

                    index++;
                }

                depolar.sira = index;
            }
        }

        /// <summary>
        /// Completes without altering the edited row or the list.
        /// </summary>
        protected virtual async Task OnGridEditModelSaving(GridEditModelSavingEventArgs args)
        {
            await Task.Delay(0);
        }
    }
}
