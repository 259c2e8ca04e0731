/*
 * Shows the CariGorusmelerModel records of one cari inside a YGrid nested in layout divs, and lets
 * the parent page supply or receive that list. On initialization it checks an edit permission,
 * which decides whether the grid is editable. It then builds the grid settings and columns. If the
 * parent passed a Cari but no list, it loads the records from the API by the cari id, and it falls
 * back to an empty list so the grid never gets null. DataSource is a two-way bound parameter:
 * assigning a different list raises DataSourceChanged. After the first render it closes the parent
 * page's loader.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Collections.Generic;
using System.Net;
using Client.Components.Utilities;
using GridCustomizeEditModelEventArgs = DevExpress.Blazor.GridCustomizeEditModelEventArgs;
using GridEditModelSavingEventArgs = DevExpress.Blazor.GridEditModelSavingEventArgs;
using System.Net.Http;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public class Cari_Gorusmeler : ComponentBase
    {
        /// <summary>
        /// Sayfa düzeni: görüşmeler grid'i
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each OpenElement, AddAttribute and component call uses a fixed, increasing sequence
            // number, which Blazor uses to match frames between renders, so these numbers must
            // stay constant per call site.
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

            // IsReadOnly receives !BelgeKilit, so BelgeKilit being true means the grid is editable
            // and false means read-only.
            builder.OpenComponent<YGrid<CariGorusmelerModel>>(13);
            builder.AddComponentParameter(14, "Config", GridConfig);
            builder.AddComponentParameter(15, "Columns", GridColumns);
            builder.AddComponentParameter(16, "DataSource", DataSource);
            builder.AddComponentParameter(17, "IsReadOnly", !BelgeKilit);
            // Both grid events are wired to the virtual handlers below, so a derived component
            // that overrides them changes the grid's save and edit-model behaviour without
            // touching the render tree.
            builder.AddComponentParameter(18, "EditModelSaving",
                EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, OnGridEditModelSaving));
            builder.AddComponentParameter(19, "CustomizeEditModel",
                EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, OnGridCustomizeEditModel));
            // The grid field is filled only when this reference capture runs during rendering, so
            // it is still null during OnInitializedAsync.
            builder.AddComponentReferenceCapture(20, reference => grid = (YGrid<CariGorusmelerModel>)reference);
            builder.CloseComponent();

            // These six CloseElement calls pair with the six OpenElement calls above, innermost
            // first; a missing or extra close would break the render tree.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Cari model
        /// </summary>
        [Parameter]
        public CariModel? Cari { get; set; }

        /// <summary>
        /// Cari formu page
        /// </summary>
        [Parameter]
        public Cari? Page { get; set; }

        /// <summary>
        /// Grid datasource property<br/>
        /// İki-yönlü binding için kullanılır
        /// </summary>
        private List<CariGorusmelerModel>? _dataSource;
        /// <summary>
        /// The backing field is compared by reference, so the rest of this component reads and
        /// writes the list through this property.
        /// </summary>
        [Parameter]
        public List<CariGorusmelerModel>? DataSource
        {
            get => _dataSource;
            set
            {
                // Only a different list instance raises the callback; adding items to the same
                // list or assigning the same reference does not notify the parent.
                if (_dataSource != value)
                {
                    _dataSource = value;
                    // This also fires when OnInitializedAsync assigns the loaded or empty list,
                    // which pushes that list back to a parent that bound DataSource.
                    DataSourceChanged.InvokeAsync(value);
                }
            }
        }

        /// <summary>
        /// Datasource değiştiğinde tetiklenen callback
        /// </summary>
        [Parameter]
        public EventCallback<List<CariGorusmelerModel>?> DataSourceChanged { get; set; }



        /// <summary>
        /// Buton kıliti
        /// </summary>
        bool BelgeKilit { get; set; } = true;
        /// <summary>
        /// PermissionManager inject
        /// </summary>
        [Inject] private PermissionManager permissionManager { get; set; }
        /// <summary>
        /// Supplies the localized captions for the grid columns built in InitializeColumnConfigs.
        /// </summary>
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        /// <summary>
        /// ModernSelectBoxGridDataSources (ISelectBox datasource) inject
        /// </summary>
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        /// <summary>
        /// YMessageBox manager inject
        /// </summary>
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        /// <summary>
        /// Authentication provider inject
        /// </summary>
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        /// <summary>
        /// HttpClient inject
        /// </summary>
        [Inject] private HttpClient HttpClient { get; set; }
        /// <summary>
        /// Tab manager inject
        /// </summary>
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        /// <summary>
        /// Enum service inject
        /// </summary>
        [Inject] private EnumService EnumService { get; set; }
        /// <summary>
        /// DateTime service inject
        /// </summary>
        [Inject] private DateTimeService DateTimeService { get; set; }
        /// <summary>
        /// JS Runtime Inject
        /// </summary>
        [Inject] private IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Auth monitoring service injection
        /// </summary>
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        /// <summary>
        /// Parametreler service inject
        /// </summary>
        [Inject] private ParametreService parametreler { get; set; }
        /// <summary>
        /// Navigation manager injection
        /// </summary>
        [Inject] private NavigationManager Navigation { get; set; }
        /// <summary>
        /// Shortcut Manager injection
        /// </summary>
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Görüşmeler grid referansı
        /// </summary>
        private YGrid<CariGorusmelerModel> grid;

        /// <summary>
        /// Api Service
        /// </summary>
        [Inject] private ApiService Api { get; set; }
        /// <summary>
        /// Loading manager inject
        /// </summary>
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Grid config
        /// </summary>
        private GridConfig GridConfig { get; set; }
        /// <summary>
        /// Grid column configs<br/>
        /// <see cref="InitializeColumnConfigs"/> içinde initialize edilir
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();

        /// <summary>
        /// Grid column configs initialize method
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            GridColumnsBuilder columnsBuilder = new GridColumnsBuilder();
            // The post-increment gives the four columns sort orders 0, 1, 2 and 3 in the order
            // they are added.
            int sortOrder = 0;
            // nameof keeps each column's field bound to the model property name, so renaming a
            // property updates the column binding with it.
            columnsBuilder.AddTextColumn(Localizer["kullaniciadi"], nameof(CariGorusmelerModel.adi), sortOrder++);
            columnsBuilder.AddDateColumn(Localizer["tarih"], nameof(CariGorusmelerModel.tarih), sortOrder++).MinWidth(60).Width("auto");
            columnsBuilder.AddTextColumn(Localizer["not"], nameof(CariGorusmelerModel.not), sortOrder++).MinWidth(60).Width("auto");
            columnsBuilder.AddDateColumn(Localizer["hatirlatmatarihi"], nameof(CariGorusmelerModel.hatirlatma_tarihi), sortOrder++).MinWidth(60).Width("auto");

            GridColumns = columnsBuilder.Build();
        }

        /// <summary>
        /// DataSource başta null geliyor. Eğer parametre burdan gönderilmezse veriler otomatik çekiliyor.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Without the "Finans.Cari.Kart.Duzenle" permission, BelgeKilit becomes false, which
            // later makes the grid read-only and sets EditMode to None.
            if (!permissionManager.HasPermission("Finans.Cari.Kart.Duzenle"))
            {
                BelgeKilit = false;
            }

            // The config is built after the permission check because EditMode reads BelgeKilit:
            // PopupEditForm when editing is allowed, None otherwise.
            GridConfig = new GridConfig()
            {
                Id = "grid-cari-gorusmeler",
                Height = "20vh",
                EnablePaging = false,
                EnableSorting = false,
                EnableVirtualScrolling = true,
                ShowCommandColumn = true,
                ShowSelectionColumn = true,
                InsertKey = true,
                SelectionMode = GridSelectionMode.Multiple,
                EditMode = BelgeKilit ? GridEditMode.PopupEditForm : GridEditMode.None
            };
            InitializeColumnConfigs();

            // The fetch runs only when the parent gave a Cari and did not bind its own list; a
            // list supplied by the parent is used as it is.
            if (this.Cari is not null && DataSource is null)
            {
                // The cari id is sent as the "id" parameter, and the call is made without await.
                var result = Api.Send<List<CariGorusmelerModel>>(EndPoints.CariGorusmelerGet, ("id",this.Cari.id.ToString()));
                // Data is taken only when the HTTP status is 200 and the response's DURUM equals
                // the ISLEM_BASARILI message; in any other case DataSource stays null until the
                // fallback below.
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_BASARILI))
                    {
                        // A successful response whose ICERIK is null still yields an empty list,
                        // not null.
                        DataSource = result.Response.ICERIK ?? new List<CariGorusmelerModel>();
                    }
                }
            }

            //Datasource null gelirse hata fırlatıyor
            DataSource ??= new List<CariGorusmelerModel>();
        }

        /// <summary>
        /// Sayfa yüklendiğinde tetiklenen metot. Loader'ı burda kapatıyorum
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            // Checking firstRender closes the loader once, on the first render only; this step
            // relies on the Page parameter having been set by the parent.
            if (firstRender)
            {
                Page.CloseLoader();
            }
            return base.OnAfterRenderAsync(firstRender);
        }

        //virtual keywordü önemli. 

        /// <summary>
        /// Grid customize edit model yapıldığında tetiklenen metot
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnGridCustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {

        }

        /// <summary>
        /// Grid save edit model yapıldığında tetiklenen metot
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected virtual async Task OnGridEditModelSaving(GridEditModelSavingEventArgs args)
        {
            // Awaiting Task.Delay(0) gives an already completed task, so the base handler does no
            // work of its own.
            await Task.Delay(0);
        }

    }
}
