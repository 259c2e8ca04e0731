/*
 * A Blazor component, with its markup built by hand, that lists the cheques of one bank account in
 * a grid, with a status filter combo box and a search button. BankaCekHareket sends the account id
 * and the selected status code to the API. On success it replaces the list the grid is bound to.
 * On failure it shows an error toast. It runs once after the first render and again on each button
 * click. Rendering and loading share the filter value, the data list and the component references
 * captured during render (grid, message box, toast).
 */
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models;
using DevExpress.Blazor;
using Client.Components.Resources;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net;
using Client.Services;
using Client.Utilities;
using Client.Components.Utilities;
using Client.Models.Results;
using static Client.Utilities.EndPoints;
using Client.Components.General;

namespace Client.Pages.FinansYonetimi.Banka.BankaHesap
{
    /// <summary>
    /// Has no .razor markup: the whole UI comes from BuildRenderTree, and the parameters, injected
    /// services and state are declared below it.
    /// </summary>
    public class BankaHesapKarti_Cekler: ComponentBase
    {
        /// <summary>
        /// Set by the reference capture in the grid body. It is still null when the first render
        /// passes it to GridViewTemplate. The template gets the real grid only on a later render,
        /// such as the one that StateHasChanged in OnAfterRenderAsync triggers.
        /// </summary>
        GridView grid5;
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }

        #region Render

        /// <summary>
        /// Sequence numbers are fixed literals that Blazor's diff uses to match frames between
        /// renders. Keep them constant and in source order when editing. Gaps in the numbering are
        /// harmless.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden h-100");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mx-0");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mt-4 mx-2");
            builder.OpenComponent<GridViewTemplate>(9);
            builder.AddComponentParameter(10, "grid", grid5);
            builder.AddAttribute(11, "GridHeader", (RenderFragment)(header =>
            {
                header.OpenElement(12, "div");
                header.AddAttribute(13, "class", "d-flex flex-row");
                header.OpenElement(14, "div");
                header.AddAttribute(15, "class", "d-flex flex-row justify-content-center");
                header.OpenComponent<Client.Components.ComboBoxInput<KeyValuePair<int, string>, int?>>(16);
                header.AddComponentParameter(17, "InfoTooltip", Localizer["tooltip_finans_banka_bankahesapkarti_cekler_durum"].Value);
                header.AddComponentParameter(18, "Label", Localizer["durum"].Value);
                header.AddComponentParameter(19, "ValueFieldName", "Key");
                header.AddComponentParameter(20, "TextFieldName", "Value");
                header.AddComponentParameter(21, "AllowUserInput", false);
                // The keys are the status codes sent to the API as "cektur". Key 0 matches the
                // initial filter value. The labels are hard-coded strings, not Localizer lookups.
                header.AddComponentParameter(22, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>
                {
                    { 0, "Tümü" },
                    { 2, "Kendi Çekimiz" },
                    { 10, "İade Edildi" },
                    { 12, "Ödendi" }
                });
                // Value, ValueChanged and ValueExpression together form a manual two-way binding.
                // Picking an item only stores it in Filter_SelectedCekTur. Nothing is fetched
                // until the search button is clicked.
                header.AddComponentParameter(23, "Value", Filter_SelectedCekTur);
                header.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Filter_SelectedCekTur = value));
                header.AddComponentParameter(25, "ValueExpression", (Expression<Func<int?>>)(() => Filter_SelectedCekTur));
                header.CloseComponent();
                header.CloseElement();
                header.OpenElement(27, "div");
                header.AddAttribute(28, "class", "d-flex flex-column justify-content-center");
                header.OpenComponent<DxButton>(29);
                header.AddComponentParameter(30, "Text", Localizer["bul"].Value);
                header.AddComponentParameter(31, "CssClass", "btn btn-primary hover-elevate-up mx-5 p-2 w-70px");
                header.AddComponentParameter(32, "IconCssClass", "fas fa-magnifying-glass");
                // Because the callback's receiver is this component, Blazor re-renders it after
                // BankaCekHareket finishes, so the newly assigned list reaches the grid without an
                // explicit StateHasChanged.
                header.AddComponentParameter(33, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, BankaCekHareket));
                header.CloseComponent();
                header.CloseElement();
                header.CloseElement();
            }));
            builder.AddAttribute(34, "GridBody", (RenderFragment)(body =>
            {
                body.OpenElement(35, "div");
                body.AddAttribute(36, "class", "col-12");
                body.OpenComponent<GridView>(37);
                // The grid is bound to whatever list instance the field holds at render time.
                // BankaCekHareket swaps in a new instance instead of mutating the old one.
                body.AddComponentParameter(38, "Data", (object)BankaCekDataSource);
                body.AddComponentParameter(39, "style", "height:50vh;");
                body.AddComponentParameter(40, "AllowSelectRowByClick", true);
                body.AddComponentParameter(41, "FocusedRowEnabled", true);
                // With the pager off, all returned rows are listed inside the 50vh-high grid
                // rather than split into pages.
                body.AddComponentParameter(42, "Pager", false);
                body.AddAttribute(43, "Columns", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<DxGridDataColumn>(44);
                    columns.AddComponentParameter(45, "Caption", Localizer["cariadi"].Value);
                    // Each FieldName is looked up by name on the row objects, so it must match a
                    // member of BankaHesapCekleriModel or the column stays empty.
                    columns.AddComponentParameter(46, "FieldName", "cari_adi");
                    columns.AddComponentParameter(47, "MinWidth", 100);
                    columns.CloseComponent();

                    columns.OpenComponent<DxGridDataColumn>(49);
                    columns.AddComponentParameter(50, "Caption", Localizer["vadetarihi"].Value);
                    columns.AddComponentParameter(51, "FieldName", "vade_tarihi");
                    columns.AddComponentParameter(52, "MinWidth", 100);
                    columns.AddComponentParameter(53, "Width", "auto");
                    columns.CloseComponent();

                    columns.OpenComponent<DxGridDataColumn>(55);
                    columns.AddComponentParameter(56, "Caption", Localizer["serino"].Value);
                    columns.AddComponentParameter(57, "FieldName", "seri_no");
                    columns.AddComponentParameter(58, "MinWidth", 100);
                    columns.AddComponentParameter(59, "Width", "auto");
                    columns.CloseComponent();

                    columns.OpenComponent<DxGridDataColumn>(61);
                    columns.AddComponentParameter(62, "Caption", Localizer["tutar"].Value);
                    columns.AddComponentParameter(63, "FieldName", "tutar");
                    columns.AddComponentParameter(64, "MinWidth", 100);
                    columns.AddComponentParameter(65, "Width", "auto");
                    // Amounts are right-aligned so their digits line up.
                    columns.AddComponentParameter(66, "TextAlignment", GridTextAlignment.Right);
                    columns.CloseComponent();

                    columns.OpenComponent<DxGridDataColumn>(68);
                    columns.AddComponentParameter(69, "Caption", Localizer["cekdurumu"].Value);
                    columns.AddComponentParameter(70, "FieldName", "cek_tur");
                    columns.AddComponentParameter(71, "MinWidth", 100);
                    columns.AddComponentParameter(72, "Width", "auto");
                    columns.CloseComponent();

                    columns.OpenComponent<DxGridDataColumn>(74);
                    columns.AddComponentParameter(75, "Caption", Localizer["portfoyno"].Value);
                    columns.AddComponentParameter(76, "FieldName", "portfoy_no");
                    columns.AddComponentParameter(77, "MinWidth", 100);
                    columns.AddComponentParameter(78, "Width", "auto");
                    columns.CloseComponent();
                }));
                // The cast assumes the captured component is the GridView opened just above. It
                // runs after each render, so grid5 lags one render behind.
                body.AddComponentReferenceCapture(79, value => grid5 = (GridView)value);
                body.CloseComponent();
                body.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The message box and toast sit outside the layout divs, as siblings of the outer
            // wrapper. Their references exist only after the first render, which is why the
            // loading code calls Toast with ?.
            builder.OpenComponent<MessageBox>(81);
            builder.AddComponentReferenceCapture(82, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(84);
            builder.AddComponentReferenceCapture(85, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Does nothing, not even a toast, when BankaHesap is null or its id is not positive. The
        /// account id and the filter, for example the initial 0, travel as string parameters. The
        /// grid data changes only on a fully successful reply. Any failure leaves the previous rows
        /// in place and shows the same generic error.
        /// </summary>
        protected virtual async Task BankaCekHareket()
        {
            if (BankaHesap!=null && BankaHesap.id > 0 )
            {
                // Api.Send's result is used directly with no await. The whole method therefore
                // runs before returning its Task, and the UI is not updated until the caller's
                // render.
                var res = Api.Send<List<BankaHesapCekleriModel>>(BankaHesapCekGet, ("id", BankaHesap.id.ToString()),("cektur",Filter_SelectedCekTur.ToString()));
                if (res.Status == HttpStatusCode.OK)
                {
                    // Success needs both an HTTP 200 and a DURUM equal to the message of
                    // NUMARATOR.OKEY. A null Response makes the comparison false and falls through
                    // to the error toast.
                    if (res.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OKEY))
                    {
                        // A null ICERIK becomes an empty list, so the grid is cleared instead of
                        // being handed null.
                        BankaCekDataSource = res.Response.ICERIK ?? new List<BankaHesapCekleriModel>();
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["birhatailkarsilastimlutfendahasonratekrardeneyiniz"]);
                    }
                }
                else
                {
                    Toast?.ShowError(Localizer["birhatailkarsilastimlutfendahasonratekrardeneyiniz"]);
                }
            }
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Defaults to an empty model so the component can render without a parent value. Rows load
        /// only once a parent passes a model with a positive id.
        /// </summary>
        [Parameter] public BankaHesapModel BankaHesap { get; set; } = new BankaHesapModel();
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] Client.Services.ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }

        #endregion
        #region Business
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Starts empty, so the grid renders with no rows until the first load completes.
        /// </summary>
        protected List<BankaHesapCekleriModel> BankaCekDataSource=new List<BankaHesapCekleriModel>();

        /// <summary>
        /// Nullable to suit the combo box's int? value type.
        /// </summary>
        protected int? Filter_SelectedCekTur { get; set; } = 0;

        #endregion

        #region AfterRender

        /// <summary>
        /// Loading waits for after the first render because only then are Toast and grid5 captured.
        /// OnAfterRenderAsync does not re-render by itself, so StateHasChanged is needed to show
        /// the loaded rows and to hand grid5 to the template.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await BankaCekHareket();
                StateHasChanged();
            }


            // Runs on every render, after the first-render load when there is one.
            await base.OnAfterRenderAsync(firstRender);
        }

        #endregion
    }
}
