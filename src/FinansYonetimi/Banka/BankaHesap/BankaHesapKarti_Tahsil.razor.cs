/*
 * Loads the collection and guarantee records of one bank account and shows them in a grid whose
 * markup is built by hand with RenderTreeBuilder. After the first render, BankaHesapTahsil fetches
 * the rows for the bound BankaHesap's id and replaces BankaTahsilDataSource. StateHasChanged then
 * redraws the grid. The search button in the grid header runs the same load again. Failures are
 * reported through the ToastProvider, whose reference is captured while rendering.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Resources;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Banka.BankaHesap
{
    using Components = global::Client.Components;
    public class BankaHesapKarti_Tahsil : ComponentBase
    {
        /// <summary>
        /// Resolves every column caption, the button label and the error text from resource keys.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private Components.Utilities.PermissionManager permissionManager { get; set; }

        [Parameter]
        public BankaHesapModel BankaHesap { get; set; } = new BankaHesapModel();
        [Inject] private Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private Services.EnumService EnumService { get; set; }
        [Inject] private Services.DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Services.ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject] private Services.ApiService Api { get; set; }
        [Inject] private Services.LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;

        /// <summary>
        /// Set by the reference capture in RenderGridBody. Blazor fills references only after a
        /// render, so this is null during the first render.
        /// </summary>
        private GridView grid6;
        protected ToastProvider Toast { get; set; }

        /// <summary>
        /// Starts empty, so the grid renders with no rows before the first load. A load replaces
        /// the list rather than adding to it.
        /// </summary>
        protected List<BankaTahsilTeminatModel> BankaTahsilDataSource = new List<BankaTahsilTeminatModel>();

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
            builder.OpenComponent<GridViewTemplate>(9);
            // Passes grid6 as it stands at render time, so GridViewTemplate receives null on the
            // first render and the captured grid on later renders.
            builder.AddComponentParameter(10, "grid", grid6);
            builder.AddAttribute(11, "GridHeader", (RenderFragment)RenderGridHeader);
            builder.AddAttribute(12, "GridBody", (RenderFragment)RenderGridBody);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenComponent<ToastProvider>(13);
            // Toast stays null until the first render completes, which is why the loader calls it
            // with the null-conditional operator.
            builder.AddComponentReferenceCapture(14, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        private void RenderGridHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex flex-row justify-content-center");
            builder.OpenComponent<DxButton>(4);
            builder.AddComponentParameter(5, "CssClass", "btn btn-active-primary py-3 mx-1 m-2 ms-2");
            builder.AddComponentParameter(6, "style", "min-width: 80px; display:flex; align-items: center; justify-content:center;");
            // Creating the callback with this as receiver makes Blazor re-render the component
            // once the handler finishes, so the reloaded list shows without an explicit
            // StateHasChanged.
            builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, BankaHesapTahsil));
            // The template ignores its context argument and always renders the same icon-and-label
            // content.
            builder.AddAttribute(8, "ChildContent", (RenderFragment<RenderFragment>)(context => RenderSearchButtonContent));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderSearchButtonContent(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<span class=\"dxbl-image fa fa-search me-2 mb-1\" aria-hidden=\"true\"></span>");
            builder.OpenElement(1, "span");
            builder.AddAttribute(2, "class", "m-0");
            // The label comes from the "hareketleribul" resource key, so it follows the current UI
            // culture.
            builder.AddContent(3, (string)Localizer["hareketleribul"]);
            builder.CloseElement();
        }

        private void RenderGridBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12");
            builder.OpenComponent<GridView>(2);
            // The grid is bound to whichever list instance is current at render time. A reload
            // assigns a new list, so a re-render is needed before new rows appear.
            builder.AddComponentParameter(3, "Data", (object)BankaTahsilDataSource);
            builder.AddComponentParameter(4, "style", "height:63vh;");
            builder.AddComponentParameter(5, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(6, "FocusedRowEnabled", true);
            builder.AddComponentParameter(7, "Pager", false);
            builder.AddAttribute(8, "Columns", (RenderFragment)RenderGridColumns);
            builder.AddComponentReferenceCapture(9, value => grid6 = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void RenderGridColumns(RenderTreeBuilder builder)
        {
            // Only the first column gets a null width, so it carries MinWidth alone. The other
            // seven also get Width "auto".
            AddColumn(builder, "ceksenet", "a_belgeno", null);
            AddColumn(builder, "cariadi", "a_adi", "auto");
            AddColumn(builder, "vadetarihi", "a_vtarih", "auto");
            AddColumn(builder, "islemno", "a_islemno", "auto");
            AddColumn(builder, "tutar", "a_mebla", "auto");
            AddColumn(builder, "cekdurumu", "", "auto");
            AddColumn(builder, "bordroaciklamasi", "a_ack", "auto");
            AddColumn(builder, "portfoynumarasi", "a_portno", "auto");
        }

        /// <summary>
        /// Adds one data column bound to fieldName, with a localized caption and a fixed minimum
        /// width of 100. Width is set only when the caller passes a non-null value. For example,
        /// ("cariadi", "a_adi", "auto") yields MinWidth 100 and Width "auto".
        /// </summary>
        private void AddColumn(RenderTreeBuilder builder, string captionKey, string fieldName, string width)
        {
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", (string)Localizer[captionKey]);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "MinWidth", 100);
            if (width != null)
            {
                builder.AddComponentParameter(4, "Width", width);
            }
            builder.CloseComponent();
        }

        protected virtual async Task BankaHesapTahsil()
        {
            // A null account or an id of zero or less skips the request entirely. The list keeps
            // its current contents and no toast is shown.
            if (BankaHesap != null && BankaHesap.id > 0)
            {
                // The account id is sent as the string value of the "a_id" parameter to the
                // bank-collection endpoint.
                var response = Api.Send<List<BankaTahsilTeminatModel>>(Client.Utilities.EndPoints.BankaHesapTahsilGet, ("a_id", BankaHesap.id.ToString()));

                if (response.Status == System.Net.HttpStatusCode.OK)
                {
                    // Success needs both HTTP 200 and a DURUM equal to the message for
                    // NUMARATOR.TAMAM. A null Response makes the comparison false, so it falls to
                    // the error branch.
                    if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.TAMAM))
                    {
                        // A null ICERIK becomes an empty list, so the grid clears instead of
                        // binding to null.
                        BankaTahsilDataSource = response.Response.ICERIK ?? new List<BankaTahsilTeminatModel>();
                    }
                    else
                    {
                        // An application-level failure shows the same generic retry message as an
                        // HTTP failure and leaves the previous rows in place.
                        Toast?.ShowError(Localizer["birhatailkarsilastimlutfendahasonratekrardeneyiniz"]);
                    }
                }
                else
                {
                    // Any non-200 status ends here. The previously loaded rows remain visible.
                    Toast?.ShowError(Localizer["birhatailkarsilastimlutfendahasonratekrardeneyiniz"]);
                }
            }
        }

        /// <summary>
        /// Loading waits until after the first render so that the Toast reference exists when an
        /// error has to be shown.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs only on the first render. Later loads come solely from the search button.
                await BankaHesapTahsil();
                // OnAfterRenderAsync does not re-render by itself, so without this call the
                // fetched rows would stay hidden until the next render.
                StateHasChanged();
            }

            await base.OnAfterRenderAsync(firstRender);
        }
    }
}
