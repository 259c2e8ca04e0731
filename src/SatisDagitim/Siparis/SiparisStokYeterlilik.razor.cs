/*
 * Shows, in a popup, a grid of stock quantities for a list of stock ids. Initialization loads the
 * warehouse list, and each warehouse becomes one grid column. Init posts the stock ids to the API.
 * Only when the call returns OK and the response status matches the expected code does it store
 * the rows and open the popup. The render tree is built by hand: the popup body holds a header and
 * a virtual-scrolling grid whose columns all go through one helper.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using Starterkit.Components;
using Client.Components.General;
using Microsoft.AspNetCore.Authorization;
using System.Net;
using System.Net.Http;
using Starterkit._keenthemes.libs;
using Starterkit.Metronic.Pages;
using Client.Utilities;
using Client.Models.Results;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Client.Components.Utilities;
using Client.Components.Resources;
using Client.Services;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components;
using System.Text.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Pages.SatisDagitim.Siparis;

public class SiparisStokYeterlilik : ComponentBase
{ 

    protected List<object>? DataSource { get; set; }
    protected List<AmbarModel> DataSourceAmbarColumnList = new();
    protected Popup pop { get; set; }

    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] private IKTTheme KTTheme { get; set; }

    protected override async Task OnInitializedAsync()
    {

        // The warehouse list is read once here, and BuildGridColumns renders its columns from this
        // list.
        DataSourceAmbarColumnList = ApiManager.GetAmbarList(Api).ToList();


    }
        
    /// <summary>
    /// Runs synchronously, because Api.Send returns its result directly. On a non-OK status or a
    /// mismatched DURUM, DataSource keeps its earlier value and the popup stays closed. A null
    /// stokList is sent as it is.
    /// </summary>
    public void Init(List<int>? stokList)
    {

        RequestResultModel<List<object>?> temizlikGirisApiResult = Api.Send<List<object>>(EndPoints.SiparisStokYeterlilik, new 
        {
            stok_list = stokList
                
        });
        if (temizlikGirisApiResult.Status == System.Net.HttpStatusCode.OK)
        {
            if (temizlikGirisApiResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR._1))
            {
                // A null ICERIK becomes an empty list, so the grid shows no rows instead of
                // receiving null.
                DataSource = (temizlikGirisApiResult.Response.ICERIK ?? new List<object>());
                // pop is filled by the reference capture in BuildRenderTree. Before the first
                // render it is null, and the null-conditional call then shows nothing.
                pop?.Show();
            }
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Popup>(0);
        builder.AddComponentParameter(1, "MinWidth", "70vw");
        builder.AddComponentParameter(2, "MinHeight", "60vh");
        // The body fragment ignores the popup context and delegates to BuildPopupBody.
        builder.AddAttribute(3, "Body", (RenderFragment<IPopupElementInfo>)(context => BuildPopupBody));
        // Stores the rendered Popup instance so Init can call Show on it later.
        builder.AddComponentReferenceCapture(80, value => pop = (Popup)value);
        builder.CloseComponent();
    }

    private void BuildPopupBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "card mb-2");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "border-light flex-row h-100 mx-0 p-3");
        builder.AddAttribute(8, "style", "border-start-start-radius: 0px;");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "w-100 overflow-hidden");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "row mx-0");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "col-12");
        builder.OpenElement(15, "span");
        builder.AddAttribute(16, "class", "bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100");
        builder.AddContent(17, Localizer["stokbazlisipariskayitlari"].Value);
        builder.CloseElement();
        builder.CloseElement();

        // Second row of the card: the data grid, set to half the viewport height.
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "col-12");
        builder.OpenComponent<GridView>(21);
        // The grid binds to whatever DataSource holds at render time, as last set by Init.
        builder.AddComponentParameter(22, "Data", DataSource);
        builder.AddComponentParameter(23, "TextWrapEnabled", false);
        builder.AddComponentParameter(24, "Pager", false);
        builder.AddComponentParameter(25, "style", "height: 50vh");
        // Virtual scrolling replaces paging, since Pager is turned off above.
        builder.AddComponentParameter(26, "VirtualScrollingEnabled", true);
        builder.AddAttribute(27, "Columns", (RenderFragment)BuildGridColumns);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildGridColumns(RenderTreeBuilder builder)
    {
        // The stock id column is added but hidden, so the grid holds the field without showing it.
        AddGridColumn(builder, 28, Localizer["stokid"], "stok_id", 90, false);
        AddGridColumn(builder, 35, Localizer["stokkodu"], "stok_kod", 90);
        AddGridColumn(builder, 41, Localizer["stokadi"], "stok_adi", 90);
        // Each warehouse column uses the warehouse id as text for its field name. For example, id
        // 3 reads field "3", so each row object must carry keys named by warehouse id. Every loop
        // pass reuses sequence 46, which keeps the sequence numbers stable across renders.
        foreach (AmbarModel ambar in DataSourceAmbarColumnList)
        {
            AddGridColumn(builder, 46, ambar.adi, ambar.id.ToString(), 150);
        }
        // Totals columns follow the warehouse columns, so they always sit to the right of every
        // warehouse.
        AddGridColumn(builder, 51, Localizer["envanter"], "a_topmik", 90);
        AddGridColumn(builder, 57, Localizer["alınansiparis"], "a_alsip", 90);
        AddGridColumn(builder, 63, Localizer["netsatılabilir"], "a_netsat", 90);
        AddGridColumn(builder, 69, Localizer["verilensiparis"], "a_versip", 90);
        AddGridColumn(builder, 75, Localizer["verilmesigereken"], "a_verger", 90);
    }

    /// <summary>
    /// Uses the sequence numbers from sequence to sequence+4, plus sequence+5 when the column is
    /// hidden. The next call must therefore start beyond that range. Width is always "auto", with
    /// minWidth as the lower bound.
    /// </summary>
    private static void AddGridColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName, int minWidth, bool visible = true)
    {
        builder.OpenComponent<DxGridDataColumn>(sequence);
        builder.AddComponentParameter(sequence + 1, "Caption", caption);
        builder.AddComponentParameter(sequence + 2, "FieldName", fieldName);
        builder.AddComponentParameter(sequence + 3, "Width", "auto");
        builder.AddComponentParameter(sequence + 4, "MinWidth", minWidth);
        // Visible is set only for hidden columns. Visible ones keep the grid's default.
        if (!visible)
        {
            builder.AddComponentParameter(sequence + 5, "Visible", false);
        }
        builder.CloseComponent();
    }

}
