/*
 * Renders a customer card's document-tracking tab as a hand-built render tree: a toolbar with add
 * and delete tooltip buttons above a virtual-scrolling grid of the customer's documents. During
 * initialization, if a customer model was passed in, it requests that customer's document list and
 * replaces the grid data only when both the HTTP status and the response's status text report
 * success. After the first render it tells the parent card page to close its loader, so the Page
 * parameter must be set before the component renders.
 */
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net;
using System.Net.Http.Json;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public class Cari_DokumanTakibi : ComponentBase
    {
        /// <summary>
        /// Both toolbar buttons share this class string so they render at the same size and style.
        /// </summary>
        private const string ButtonCssClass = "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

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
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        private GridView gridDokuman;

        [Parameter] public QUAVINEXModels.Models.Api.CariModel Cari { get; set; }
        [Parameter] public CrmMusteriKart Page { get; set; }
        /// <summary>
        /// Starts as an empty list, so the grid always gets non-null Data even when Cari is null or
        /// the request fails.
        /// </summary>
        protected List<QUAVINEXModels.Models.Api.CariDokumanModel> CariDokumanDataSource = new List<QUAVINEXModels.Models.Api.CariDokumanModel>();

        /// <summary>
        /// Sequence numbers are fixed literals, so Blazor's diff can match frames between renders;
        /// the nested wrapper divs opened at 0, 3, 5, 7, 9 and 11 stay open until the end of the
        /// method.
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

            // toolbar
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "m-auto d-flex mb-2");
            builder.OpenComponent<QuavinexTooltipButton>(15);
            builder.AddComponentParameter(16, "TooltipText", (string)Localizer["ekle"]);
            builder.AddComponentParameter(17, "CssClass", ButtonCssClass);
            builder.AddComponentParameter(18, "IconCssClass", "fas fa-plus");
            builder.CloseComponent();
            builder.AddMarkupContent(19, "\r\n");
            builder.OpenComponent<QuavinexTooltipButton>(20);
            builder.AddComponentParameter(21, "TooltipText", (string)Localizer["sil"]);
            builder.AddComponentParameter(22, "CssClass", ButtonCssClass);
            builder.AddComponentParameter(23, "IconCssClass", "fas fa-trash-alt");
            // Only the delete button gets Enabled set to false, so it renders disabled while the
            // add button uses the component's default.
            builder.AddComponentParameter(24, "Enabled", false);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(25, "\r\n");

            // document grid
            builder.OpenComponent<GridView>(26);
            builder.AddComponentParameter(27, "Data", (object)CariDokumanDataSource);
            builder.AddComponentParameter(28, "style", "height: 30vh;");
            builder.AddComponentParameter(29, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(30, "FocusedRowEnabled", true);
            builder.AddComponentParameter(31, "ShowFilterRow", true);
            builder.AddComponentParameter(32, "ShowRowContextMenu", true);
            builder.AddComponentParameter(33, "TextWrapEnabled", false);
            builder.AddComponentParameter(34, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(35, "Pager", false);
            // Each AddColumn call may use up to five sequence slots, from its start to start plus
            // four. For example, 42 uses 42 to 46 and the next column starts at 48. The last
            // column, at 72, ends at 76, which is why the reference capture uses 77.
            builder.AddAttribute(36, "Columns", (RenderFragment)(columns =>
            {
                AddColumn(columns, 37, "tarih", "a_tarih", false);
                AddColumn(columns, 42, "grupadi", "gaadi", true);
                AddColumn(columns, 48, "dokumanadi", "a_adi", true);
                AddColumn(columns, 54, "dokumanno", "a_no", true);
                AddColumn(columns, 60, "aciklama", "a_ack", true);
                AddColumn(columns, 66, "asildosya", "a_s_dosya", true);
                AddColumn(columns, 72, "arsivkopyasi", "a_i_dosya", true);
            }));
            // The grid reference is assigned only once the grid has been rendered.
            builder.AddComponentReferenceCapture(77, value => gridDokuman = (GridView)value);
            builder.CloseComponent();

            // These six closes match the wrapper divs opened at 11, 9, 7, 5, 3 and 0, in that
            // order; the toolbar div was already closed after the buttons.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The caption is looked up in the localizer by key, and every column gets a minimum width
        /// of 120. The optional Width parameter takes the last slot, sequence plus four.
        /// </summary>
        private void AddColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName, bool autoWidth)
        {
            builder.OpenComponent<DxGridDataColumn>(sequence);
            builder.AddComponentParameter(sequence + 1, "Caption", (string)Localizer[captionKey]);
            builder.AddComponentParameter(sequence + 2, "FieldName", fieldName);
            builder.AddComponentParameter(sequence + 3, "MinWidth", 120);
            // The date column passes false, so it keeps only the minimum width, while the text
            // columns size automatically.
            if (autoWidth)
            {
                builder.AddComponentParameter(sequence + 4, "Width", "auto");
            }
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            if (Cari is not null)
            {
                // The result is not awaited; its Status and Response are read directly. The
                // customer id is sent as a string under the a_id key.
                var responsecari = Api.Send<List<QUAVINEXModels.Models.Api.CariDokumanModel>>(EndPoints.CariDokumanGet, ("a_id", Cari.id.ToString()));
                // Both checks must pass. A null Response fails the comparison, so the list stays
                // empty rather than throwing.
                if (responsecari.Status == HttpStatusCode.OK && responsecari.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    // A successful response with no content still produces an empty list, never a
                    // null data source.
                    CariDokumanDataSource = responsecari.Response.ICERIK ?? new List<QUAVINEXModels.Models.Api.CariDokumanModel>();
                }
            }
        }

        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            // Limited to the first render so the parent's loader is closed only once, after the
            // tab is first drawn.
            if (firstRender)
            {
                Page.CloseLoader();
            }
            return base.OnAfterRenderAsync(firstRender);
        }
    }
}
