/*
 * Shows a customer's related records in an editable YGrid of CariGorusmelerModel rows. On
 * initialization it builds the four column definitions and then obtains the rows: a list the
 * parent passes through DataSource is used as is, otherwise it loads the list for Cari.id from the
 * CariGorusmelerGet endpoint. It falls back to an empty list when it has neither. Assigning
 * DataSource raises DataSourceChanged, so a parent using two-way binding sees the loaded list.
 * After the first render it tells the owning CrmMusteriKart page to close its loader.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General.Y_Grid;
using Client.Components.Resources;
using Client.Models.Results;
using Client.Services;
using Client.Components.Grid;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System.Net;
using Client.Pages.CRM.Musteri.CrmMusteriKart;
using Microsoft.AspNetCore.Hosting;
using ClosedXML.Excel;
using Client.Utilities;
using DevExpress.Data;
using QUAVINEXModels.Enums;

namespace  Client.Pages.CRM.Musteri.CrmMusteriKart;

public class Cari_Gorusmeler : ComponentBase
{
    protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
    /// <summary>
    /// Backing field for DataSource; the setter compares against it by reference.
    /// </summary>
    private List<CariGorusmelerModel> _dataSource;

    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
    [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }


    [Parameter] public CariModel Cari { get; set; }
    [Parameter] public CrmMusteriKart Page { get; set; }

    [Parameter]
    public List<CariGorusmelerModel> DataSource
    {
        get => _dataSource;
        // Only a different list instance triggers DataSourceChanged; reassigning the same list or
        // changing its items in place sends no notification to the parent.
        set
        {
            if (_dataSource != value)
            {
                _dataSource = value;
                DataSourceChanged.InvokeAsync(value);
            }
        }
    }

    [Parameter] public EventCallback<List<CariGorusmelerModel>> DataSourceChanged { get; set; }

    private YGrid<CariGorusmelerModel> grid;

    /// <summary>
    /// Six elements are opened around the grid and all six are closed after it, so the wrapping div
    /// nesting matches the open calls.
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

        builder.OpenComponent<YGrid<CariGorusmelerModel>>(13);
        // GridConfig is a computed property, so each render hands the grid a newly created config
        // object.
        builder.AddComponentParameter(14, "Config", GridConfig);
        builder.AddComponentParameter(15, "Columns", GridColumns);
        builder.AddComponentParameter(16, "DataSource", DataSource);
        builder.AddComponentParameter(17, "IsReadOnly", false);
        builder.AddComponentParameter(18, "EditModelSaving",
            EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, OnGridEditModelSaving));
        builder.AddComponentParameter(19, "CustomizeEditModel",
            EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, OnGridCustomizeEditModel));
        // Keeps the rendered grid instance in the grid field once the render tree is applied.
        builder.AddComponentReferenceCapture(20, value => grid = (YGrid<CariGorusmelerModel>)value);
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
        // Columns are built before any loading so the first render already has its column set.
        InitializeColumnConfigs();


        // Loads only when a customer is given and the parent supplied no list; a parent-provided
        // list is never refetched here.
        if (Cari != null && DataSource == null)
        {
            // Send is used without await and returns the result directly; the customer id goes
            // along as the "id" pair.
            var tr = Api.Send<List<CariGorusmelerModel>>(EndPoints.CariGorusmelerGet,
                ("id", Cari.id.ToString()));

            if (tr.Status == HttpStatusCode.OK)
            {
                // Rows are accepted only when the HTTP status is OK and DURUM equals the message
                // for NUMARATOR.TAMAM; a null ICERIK becomes an empty list, and any other outcome
                // leaves DataSource null.
                if (tr.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.TAMAM))
                {
                    DataSource = tr.Response.ICERIK ?? new List<CariGorusmelerModel>();
                }
            }
        }

        // Covers a missing Cari and a failed or rejected request, e.g. Cari null gives an empty
        // grid; this assignment also raises DataSourceChanged.
        if (DataSource == null)
        {
            DataSource = new List<CariGorusmelerModel>();
        }
    }

    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Needs the Page parameter to be set, and runs once, after the first render only.
            Page.CloseLoader();
        }
        return base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Single-row selection with a popup edit form, virtual scrolling in place of paging, and
    /// sorting turned off in a 20vh-high grid.
    /// </summary>
    private GridConfig GridConfig => new()
    {
        Id = "grid-cari-gorusmeler",
        Height = "20vh",
        EnablePaging = false,
        EnableSorting = false,
        EnableVirtualScrolling = true,
        ShowCommandColumn = true,
        ShowSelectionColumn = true,
        InsertKey = true,
        SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Row,
        EditMode = Client.Components.General.Y_Grid.GridEditMode.PopupEditForm
    };
    protected void InitializeColumnConfigs()
    {
        var builder = new GridColumnsBuilder();
        // The post-increment gives the four columns indexes 0, 1, 2 and 3 in the order they are
        // added.
        var colIndex = 0;
        builder.AddTextColumn(Localizer["kullaniciadi"], "adi", colIndex++);
        builder.AddDateColumn(Localizer["tarih"], "tarih", colIndex++).MinWidth(60).Width("auto");
        builder.AddTextColumn(Localizer["not"], "not", colIndex++).MinWidth(60).Width("auto");
        builder.AddDateColumn(Localizer["hatirlatmatarihi"], "hatirlatma_tarihi", colIndex++).MinWidth(60).Width("auto");
        GridColumns = builder.Build();
    }

    /// <summary>
    /// Virtual hooks wired to the grid's CustomizeEditModel and EditModelSaving events; here they
    /// do nothing, so a derived component must override them to prepare or persist edits.
    /// </summary>
    protected virtual void OnGridCustomizeEditModel(GridCustomizeEditModelEventArgs e) { }
    protected virtual async Task OnGridEditModelSaving(GridEditModelSavingEventArgs args)
    {
        await Task.Delay(0);
    }


}
