/*
 * Renders the risk section for the Cari passed in by the parent. It shows a group of numeric
 * inputs bound two-way to fields of that Cari, and two read-only YGrid tables holding Cek and
 * Senet rows. On initialization it builds the column definitions first, then, if Cari has an id,
 * calls the CariCekSenetGet endpoint. It copies the returned lists into the grid data sources only
 * when the status is OK and DURUM matches the expected message. After the first render it asks the
 * parent Page to close its loader. Edits are written straight into the shared Cari object, so no
 * change callback is raised to the parent.
 */
using System.Linq.Expressions;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using NavigationManager = Microsoft.AspNetCore.Components.NavigationManager;


namespace Client.Pages.CRM.Musteri.CrmMusteriKart;

public class Cari_RiskYonetimi : ComponentBase
{
    /// <summary>
    /// The Blazor container sets each injected property before OnInitializedAsync runs; the null!
    /// initializers only silence nullable warnings.
    /// </summary>
    [Microsoft.AspNetCore.Components.Inject] IStringLocalizer<Resource> Localizer { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] PermissionManager permissionManager { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] MessageBoxManager messageBoxManager { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] AuthenticationStateProvider authProvider { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] HttpClient HttpClient { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] TabLayoutManager TabPageManager { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] EnumService EnumService { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] DateTimeService DateTimeService { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] IJSRuntime JsRuntime { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] AuthStateMonitorService AuthMonitor { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] ParametreService parametreler { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] NavigationManager Navigation { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] ShortcutManager ShortcutManager { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] ApiService Api { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] LoadingManager LoadingManager { get; set; } = null!;
    [Microsoft.AspNetCore.Components.Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Inputs write into this object in place, so the holder of the same reference sees every edit;
    /// BuildRenderTree reads its fields without a null check, so rendering requires a non-null
    /// Cari.
    /// </summary>
    [Parameter] public CariModel Cari { get; set; } = null!;
    /// <summary>
    /// Used only after the first render to close the parent's loader, so it must be set by then.
    /// </summary>
    [Parameter] public CrmMusteriKart Page { get; set; } = null!;

    /// <summary>
    /// Filled by reference capture during rendering, so both grid references stay null until the
    /// first render has run.
    /// </summary>
    protected YGrid<Cek> gridCek { get; set; }
    protected YGrid<Senet> gridSenet { get; set; }
    /// <summary>
    /// Both lists start empty, so the grids render with no rows when there is no id or the request
    /// does not succeed; OnInitializedAsync replaces them rather than adding to them.
    /// </summary>
    protected List<Cek> CekDataSource = new();
    protected List<Senet> SenetDataSource = new();


    protected List<GridColumnConfig> CekGridColumns { get; set; } = new List<GridColumnConfig>();
    protected List<GridColumnConfig> SenetGridColumns { get; set; } = new List<GridColumnConfig>();

    /// <summary>
    /// Everything here runs synchronously: the API result is used directly without awaiting, so the
    /// data lists are already set when the first render reads them.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        // Column definitions
        InitializeColumnConfigs();

        #region Cek ve Senet bilgilerini Api'den getirelim

        // With a null Cari, the request is skipped and the grids keep their empty lists.
        if (Cari is not null)
            {
            // A Cari whose id has no value gets no request, because there is nothing to send as
            // a_id.
            if (Cari.id.HasValue)
            {
                // The id goes out as the string form of its number under the parameter name a_id.
                RequestResultModel<CekSenetModel> CekSenetResult = Api.Send<CekSenetModel>(EndPoints.CariCekSenetGet, ("a_id", Cari.id.ToString()));
                // Any status other than OK leaves both lists empty, and nothing is shown to the
                // user.
                if (CekSenetResult.Status == System.Net.HttpStatusCode.OK)
                {
                    // Rows are taken only when DURUM equals the message for NUMARATOR.FIS and
                    // ICERIK is present; any other DURUM leaves the grids empty.
                    if (CekSenetResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.FIS) && CekSenetResult.Response.ICERIK is not null)
                    {
                        // ToList gives each grid a new list of its own, and a null CekList or
                        // SenetList becomes an empty list, so the grids never receive null.
                        CekDataSource = CekSenetResult.Response.ICERIK.CekList?.ToList() ?? new List<Cek>();
                        SenetDataSource = CekSenetResult.Response.ICERIK.SenetList?.ToList() ?? new List<Senet>();
                    }
                }
            }
        }

        #endregion

        // Since nothing here is awaited, this simply hands back the base class's completed task.
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Being expression-bodied, this builds a fresh GridConfig on every read, meaning on every
    /// render; the Senet config below differs from it only in Id.
    /// </summary>
    private GridConfig CekGridConfig => new()
    {
        Id = "grid-cari-cekyonetimi",
        Height = "30vh",
        EnablePaging = false,
        EnableSorting = false,
        EnableVirtualScrolling = true,
        ShowSelectionColumn = true,
    };
    private GridConfig SenetGridConfig => new()
    {
        Id = "grid-cari-senetyonetimi",
        Height = "30vh",
        EnablePaging = false,
        EnableSorting = false,
        EnableVirtualScrolling = true,
        ShowSelectionColumn = true,
    };

    /// <summary>
    /// CloseLoader runs only on the first render; later re-renders leave the parent's loader alone.
    /// </summary>
    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            Page.CloseLoader();
        }
        return base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Both grids get the same five columns in the same order. Post-increment passes the current
    /// value and then raises it, so vadetarihi gets 0, portfoyno 1, serino 2, tutar 3 and durum 4.
    /// The durum column is defined but hidden.
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        var cekBuilder = new GridColumnsBuilder();
        int cekOrder = 0;

        cekBuilder.AddReadOnlyColumn(Localizer["vadetarihi"], "a_vadetar", cekOrder++)
            .MinWidth(60).Width("auto");

        cekBuilder.AddReadOnlyColumn(Localizer["portfoyno"], "a_portno", cekOrder++)
            .MinWidth(60).Width("auto");

        cekBuilder.AddReadOnlyColumn(Localizer["serino"], "a_serino", cekOrder++)
            .MinWidth(60).Width("auto");

        cekBuilder.AddReadOnlyColumn(Localizer["tutar"], "a_tutar", cekOrder++)
            .MinWidth(60).Width("auto");

        cekBuilder.AddReadOnlyColumn(Localizer["durum"], "a_durum", cekOrder++)
            .MinWidth(60).Width("auto").Hidden();
        CekGridColumns = cekBuilder.Build();


        // A separate builder and counter make the Senet column order start again at 0 and keep it
        // independent of the Cek columns.
        var senetBuilder = new GridColumnsBuilder();
        int senetOrder = 0;

        senetBuilder.AddReadOnlyColumn(Localizer["vadetarihi"], "a_vadetar", senetOrder++)
            .MinWidth(60).Width("auto");

        senetBuilder.AddReadOnlyColumn(Localizer["portfoyno"], "a_portno", senetOrder++)
            .MinWidth(60).Width("auto");

        senetBuilder.AddReadOnlyColumn(Localizer["serino"], "a_serino", senetOrder++)
            .MinWidth(60).Width("auto");

        senetBuilder.AddReadOnlyColumn(Localizer["tutar"], "a_tutar", senetOrder++)
            .MinWidth(60).Width("auto");

        senetBuilder.AddReadOnlyColumn(Localizer["durum"], "a_durum", senetOrder++)
            .MinWidth(60).Width("auto").Hidden();
        SenetGridColumns = senetBuilder.Build();

    }

    /// <summary>
    /// Written by hand in the form the Razor renderer expects. Each sequence argument is a fixed
    /// literal that the diffing step uses to match frames between renders. These numbers must not
    /// be computed at runtime, and new frames need numbers not used elsewhere. Every Open call must
    /// be balanced by a matching Close.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        #region header1
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
        __builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "w-100 overflow-hidden");
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "row mx-0");
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "row mt-4 mx-2");

        __builder.OpenElement(9, "div");
        __builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
        __builder.OpenElement(11, "div");
        __builder.AddAttribute(12, "class", "row w-100");
        // The first collapsible section opens expanded and holds the risk-limit inputs.
        __builder.OpenComponent<QuavinexTreeContent>(13);
        __builder.AddComponentParameter(14, "Title", (string)Localizer["risklimitleri"]);
        __builder.AddComponentParameter(15, "TreeViewOpened", true);
        __builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<QUAVINEXInput<double?>>(17);
            __builder2.AddComponentParameter(18, "TooltipText", (string)Localizer["tooltip_finans_cari_riskyonetimi_toplamkredirisklimiti"]);
            __builder2.AddComponentParameter(19, "InputGroupType", InputGroupType.Numeric);
            __builder2.AddComponentParameter(20, "LabelText", (string)Localizer["toplamkredirisklimiti"]);
            __builder2.AddComponentParameter(21, "LabelColSize", (int?)20);
            __builder2.AddComponentParameter(22, "class", "quavinex-default-input-text col-2");
            __builder2.AddComponentParameter(23, "InputGroupClass", "align-items-center d-flex mb-2");
            // The Value, ValueChanged and ValueExpression trio is the standard two-way binding.
            // ValueChanged writes the typed value back into Cari, and ValueExpression lets the
            // input tell which field it edits.
            __builder2.AddComponentParameter(24, "Value", Cari.toprisklim);
            __builder2.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<double?>(this, __value => Cari.toprisklim = __value));
            __builder2.AddComponentParameter(26, "ValueExpression", (Expression<Func<double?>>)(() => Cari.toprisklim));
            __builder2.CloseComponent();

            // crisk is an int? field edited through the RollDownNumeric input type, unlike the
            // double? fields that use Numeric.
            __builder2.OpenComponent<QUAVINEXInput<int?>>(28);
            __builder2.AddComponentParameter(29, "TooltipText", (string)Localizer["tooltip_finans_cari_riskyonetimi_cekriski"]);
            __builder2.AddComponentParameter(30, "InputGroupType", InputGroupType.RollDownNumeric);
            __builder2.AddComponentParameter(31, "LabelText", (string)Localizer["cekriski"]);
            __builder2.AddComponentParameter(32, "IsReadOnly", false);
            __builder2.AddComponentParameter(33, "class", "quavinex-default-input-text col-2");
            __builder2.AddComponentParameter(34, "InputGroupClass", "align-items-center d-flex mb-2");
            __builder2.AddComponentParameter(35, "Value", Cari.crisk);
            __builder2.AddComponentParameter(36, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => Cari.crisk = __value));
            __builder2.AddComponentParameter(37, "ValueExpression", (Expression<Func<int?>>)(() => Cari.crisk));
            __builder2.CloseComponent();

            __builder2.OpenComponent<QUAVINEXInput<int?>>(39);
            __builder2.AddComponentParameter(40, "TooltipText", (string)Localizer["tooltip_finans_cari_riskyonetimi_senetriski"]);
            __builder2.AddComponentParameter(41, "InputGroupType", InputGroupType.RollDownNumeric);
            __builder2.AddComponentParameter(42, "LabelText", (string)Localizer["senetriski"]);
            __builder2.AddComponentParameter(43, "IsReadOnly", false);
            __builder2.AddComponentParameter(44, "class", "quavinex-default-input-text col-2");
            __builder2.AddComponentParameter(45, "InputGroupClass", "align-items-center d-flex mb-2");
            __builder2.AddComponentParameter(46, "Value", Cari.srisk);
            __builder2.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => Cari.srisk = __value));
            __builder2.AddComponentParameter(48, "ValueExpression", (Expression<Func<int?>>)(() => Cari.srisk));
            __builder2.CloseComponent();

            __builder2.OpenComponent<QUAVINEXInput<double?>>(50);
            __builder2.AddComponentParameter(51, "TooltipText", (string)Localizer["tooltip_finans_cari_riskyonetimi_acikbakiye"]);
            __builder2.AddComponentParameter(52, "InputGroupType", InputGroupType.Numeric);
            __builder2.AddComponentParameter(53, "LabelText", (string)Localizer["acikbakiye"]);
            __builder2.AddComponentParameter(54, "IsReadOnly", false);
            __builder2.AddComponentParameter(55, "class", "quavinex-default-input-text col-2");
            __builder2.AddComponentParameter(56, "InputGroupClass", "align-items-center d-flex mb-2");
            __builder2.AddComponentParameter(57, "Value", Cari.abakiye);
            __builder2.AddComponentParameter(58, "ValueChanged", EventCallback.Factory.Create<double?>(this, __value => Cari.abakiye = __value));
            __builder2.AddComponentParameter(59, "ValueExpression", (Expression<Func<double?>>)(() => Cari.abakiye));
            __builder2.CloseComponent();

            // This input shows the same Cari.toprisklim as the first input, but read-only, so it
            // mirrors whatever is typed there.
            __builder2.OpenComponent<QUAVINEXInput<double?>>(61);
            __builder2.AddComponentParameter(62, "TooltipText", (string)Localizer["tooltip_finans_cari_riskyonetimi_toplamrisk"]);
            __builder2.AddComponentParameter(63, "InputGroupType", InputGroupType.Numeric);
            __builder2.AddComponentParameter(64, "LabelText", (string)Localizer["toplamrisk"]);
            __builder2.AddComponentParameter(65, "IsReadOnly", true);
            __builder2.AddComponentParameter(66, "class", "quavinex-default-input-text col-2");
            __builder2.AddComponentParameter(67, "InputGroupClass", "align-items-center d-flex mb-2");
            __builder2.AddComponentParameter(68, "Value", Cari.toprisklim);
            __builder2.AddComponentParameter(69, "ValueChanged", EventCallback.Factory.Create<double?>(this, __value => Cari.toprisklim = __value));
            __builder2.AddComponentParameter(70, "ValueExpression", (Expression<Func<double?>>)(() => Cari.toprisklim));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
        // An empty row placed beside the inputs inside the same flex container.
        __builder.AddMarkupContent(71, "<div class=\"row w-100\"></div>");
        __builder.CloseElement();

        __builder.OpenElement(73, "div");
        __builder.AddAttribute(74, "class", "d-flex flex-column flex-md-row gap-10");
        __builder.OpenElement(75, "div");
        __builder.AddAttribute(76, "class", "row w-100");
        __builder.OpenComponent<QuavinexTreeContent>(77);
        __builder.AddComponentParameter(78, "Title", (string)Localizer["cekriski"]);
        __builder.AddComponentParameter(79, "TreeViewOpened", true);
        __builder.AddComponentParameter(80, "ChildContent", (RenderFragment)(__builder2 =>
        {
            // The grid reads CekDataSource at render time, so new rows appear only if the field is
            // reassigned and the component renders again.
            __builder2.OpenComponent<YGrid<Cek>>(81);
            __builder2.AddComponentParameter(82, "Config", CekGridConfig);
            __builder2.AddComponentParameter(83, "Columns", CekGridColumns);
            __builder2.AddComponentParameter(84, "DataSource", CekDataSource);
            __builder2.AddComponentParameter(85, "IsReadOnly", true);
            // Stores the rendered grid instance in gridCek each time the frame is built.
            __builder2.AddComponentReferenceCapture(86, __value => gridCek = (YGrid<Cek>)__value);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();

        __builder.OpenElement(88, "div");
        __builder.AddAttribute(89, "class", "row w-100");
        __builder.OpenComponent<QuavinexTreeContent>(90);
        __builder.AddComponentParameter(91, "Title", (string)Localizer["senetriski"]);
        __builder.AddComponentParameter(92, "TreeViewOpened", true);
        __builder.AddComponentParameter(93, "ChildContent", (RenderFragment)(__builder2 =>
        {
            // Same setup as the Cek grid, but over SenetDataSource, with the Senet config and
            // columns.
            __builder2.OpenComponent<YGrid<Senet>>(94);
            __builder2.AddComponentParameter(95, "Config", SenetGridConfig);
            __builder2.AddComponentParameter(96, "Columns", SenetGridColumns);
            __builder2.AddComponentParameter(97, "DataSource", SenetDataSource);
            __builder2.AddComponentParameter(98, "IsReadOnly", true);
            __builder2.AddComponentReferenceCapture(99, __value => gridSenet = (YGrid<Senet>)__value);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
        // Closes the flex container that holds both grids; the four closes that follow unwind the
        // outer wrappers in reverse order of opening.
        __builder.CloseElement();

        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        #endregion
    }
}
