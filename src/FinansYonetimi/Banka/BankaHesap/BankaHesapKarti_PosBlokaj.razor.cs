/*
 * Shows the POS entries of one bank account in a grid, building its markup by hand in
 * BuildRenderTree. A GridViewTemplate holds a search button in its header and, in its body, a
 * GridView bound to BankaPosDataSource with one column per GridColumns entry. BankaHesapPos
 * fetches the entries for BankaHesap.id through ApiService and swaps in the list, or shows an
 * error toast when the call fails. It runs once after the first render and again on each button
 * click, so the grid is drawn empty first and fills on the next render.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.FinansYonetimi.Banka.BankaHesap;
using Components = global::Client.Components;

public class BankaHesapKarti_PosBlokaj : ComponentBase
{
    /// <summary>
    /// Each entry becomes one DxGridDataColumn. Caption is a localizer key and FieldName is the
    /// BankaHesapPosModel property shown. A null Width, as for the first column, leaves Width
    /// unset, so only the MinWidth of 100 applies to it.
    /// </summary>
    private static readonly (string Caption, string FieldName, string? Width)[] GridColumns =
    [
        ("sube", "sa_adi", null),
        ("cariadi", "a_adi", "auto"),
        ("islemtarihi", "a_tarih", "auto"),
        ("islemno", "a_islemno", "auto"),
        ("vadetarihi", "a_vtarih", "auto"),
        ("belgeno", "a_belgeno", "auto"),
        ("tutar", "a_mebla", "auto"),
        ("aciklama", "a_ack", "auto"),
    ];

    /// <summary>
    /// Set by the reference capture in RenderGridBody; whatever value it holds at render time is
    /// what GridViewTemplate receives.
    /// </summary>
    private Components.General.GridView grid7 = null!;

    [Inject] private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; } = default!;
    [Inject] private PermissionManager permissionManager { get; set; } = default!;
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
    [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
    [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
    [Inject] private HttpClient HttpClient { get; set; } = default!;
    [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
    [Inject] private EnumService EnumService { get; set; } = default!;
    [Inject] private DateTimeService DateTimeService { get; set; } = default!;
    [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
    [Inject] private ParametreService parametreler { get; set; } = default!;
    [Inject] private NavigationManager Navigation { get; set; } = default!;
    [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
    [Inject] private ApiService Api { get; set; } = default!;
    [Inject] private LoadingManager LoadingManager { get; set; } = default!;
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;

    [Parameter] public BankaHesapModel BankaHesap { get; set; } = new();
    /// <summary>
    /// BankaHesapPos replaces this list rather than editing it, and the grid sees the new list on
    /// the next render.
    /// </summary>
    protected List<BankaHesapPosModel> BankaPosDataSource = [];
    /// <summary>
    /// Assigned by the reference capture at the end of BuildRenderTree; the null-conditional call
    /// in BankaHesapPos covers any call made before that capture.
    /// </summary>
    protected Components.General.ToastProvider Toast { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The literal sequence numbers let Blazor's diff match frames between renders, so each
        // call site keeps a fixed number. The header, body and column fragments each number their
        // own frames from 0.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
        builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "w-100 overflow-hidden");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "row mx-0");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "row mt-4 mx-2");
        builder.OpenComponent<Components.General.GridViewTemplate>(9);
        builder.AddComponentParameter(10, "grid", grid7);
        builder.AddComponentParameter(11, "GridHeader", (RenderFragment)RenderGridHeader);
        builder.AddComponentParameter(12, "GridBody", (RenderFragment)RenderGridBody);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // The toast host is added after all the layout divs close, so it is a sibling of the card
        // content, not inside the grid.
        builder.OpenComponent<Components.General.ToastProvider>(13);
        builder.AddComponentReferenceCapture(14, value => Toast = (Components.General.ToastProvider)value);
        builder.CloseComponent();
    }

    private void RenderGridHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex flex-row justify-content-center");
        builder.OpenComponent<DevExpress.Blazor.DxButton>(4);
        builder.AddComponentParameter(5, "CssClass", "btn btn-active-primary py-3 mx-1 m-2 ms-2");
        builder.AddComponentParameter(6, "style", "min-width: 80px; display:flex; align-items: center; justify-content:center;");
        // Created with this component as receiver, so the component re-renders after BankaHesapPos
        // finishes and the grid picks up the new list.
        builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, BankaHesapPos));
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment<RenderFragment>)(context => content =>
        {
            content.AddMarkupContent(0, "<span class=\"dxbl-image fa fa-search me-2 mb-1\" aria-hidden=\"true\"></span>");
            content.OpenElement(1, "span");
            content.AddAttribute(2, "class", "m-0");
            content.AddContent(3, Localizer["hareketleribul"].Value);
            content.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderGridBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-12");
        builder.OpenComponent<Components.General.GridView>(2);
        builder.AddComponentParameter(3, "Data", BankaPosDataSource);
        builder.AddComponentParameter(4, "style", "height:63vh;");
        builder.AddComponentParameter(5, "AllowSelectRowByClick", true);
        builder.AddComponentParameter(6, "FocusedRowEnabled", true);
        builder.AddComponentParameter(7, "Pager", false);
        builder.AddComponentParameter(8, "Columns", (RenderFragment)RenderGridColumns);
        builder.AddComponentReferenceCapture(9, value => grid7 = (Components.General.GridView)value);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderGridColumns(RenderTreeBuilder builder)
    {
        // Every iteration reuses sequence numbers 0 to 4; sequence 4 is emitted only for columns
        // that set a Width.
        foreach (var column in GridColumns)
        {
            builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", Localizer[column.Caption].Value);
            builder.AddComponentParameter(2, "FieldName", column.FieldName);
            builder.AddComponentParameter(3, "MinWidth", 100);
            if (column.Width is not null)
            {
                builder.AddComponentParameter(4, "Width", column.Width);
            }
            builder.CloseComponent();
        }
    }

    protected virtual async Task BankaHesapPos()
    {
        // With no account or an id of 0 or less, the method returns without a request and without
        // a toast.
        if (BankaHesap is not null && BankaHesap.id > 0)
        {
            // Sends the account id as the string parameter a_id to the POS endpoint and reads the
            // returned result at once.
            var result = Api.Send<List<BankaHesapPosModel>>(
                                                                  EndPoints.BankaHesapPosGet,
                                                                  ("a_id", BankaHesap.id.ToString()));

            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                // A 200 status is not enough on its own. DURUM must also equal the message text of
                // NUMARATOR.Numarator. A missing Response, any other DURUM, or a non-OK status all
                // fall through to the error toast.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Numarator))
                {
                    // A null ICERIK becomes an empty list, so the grid is cleared rather than
                    // keeping rows from an earlier search.
                    this.BankaPosDataSource = result.Response.ICERIK ?? [];
                    return;
                }
            }
            Toast?.ShowError(Localizer["birhatailkarsilastimlutfendahasonratekrardeneyiniz"]);
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
            // OnAfterRenderAsync does not re-render by itself, so StateHasChanged is needed for
            // the loaded rows to show. The firstRender check stops that extra render from starting
            // another load.
            if (firstRender)
            {
                await BankaHesapPos();
                StateHasChanged();
            }
            await base.OnAfterRenderAsync(firstRender);
    }
}
