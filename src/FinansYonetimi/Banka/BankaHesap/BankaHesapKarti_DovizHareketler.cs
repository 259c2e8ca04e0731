/*
 * Displays the foreign-currency movements of one bank account as a Blazor component: a currency
 * picker, a search button, a grid of movements and read-only debit, credit and balance totals.
 * After the first render the currency list is loaded lazily from the API and its first entry is
 * preselected. Movements for the account id and that currency are then fetched. The totals and the
 * balance side letter are computed from the rows, and the component re-renders. The search button
 * repeats the same fetch for the currently picked currency. The render tree is built by hand, and
 * the grid reference captured in the body is read back by the cell template to decide text
 * alignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.FinansYonetimi.Banka.BankaHesap
{
    /// <summary>
    /// Plain ComponentBase with no markup file, so all output comes from the BuildRenderTree
    /// override below.
    /// </summary>
    public class BankaHesapKarti_DovizHareketler : ComponentBase
    {
        #region Injections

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

        #endregion Injections

        #region Parameters

        /// <summary>
        /// Only the id is read here. Movements are fetched only when the id is positive.
        /// </summary>
        [Parameter]
        public BankaHesapModel BankaHesap { get; set; } = new BankaHesapModel();

        #endregion Parameters

        #region Components
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }

        /// <summary>
        /// Filled by the reference capture in RenderGridBody, so it is null until the grid body has
        /// rendered once. Readers therefore use null-conditional access.
        /// </summary>
        protected GridView grid4;

        #endregion Components

        #region Dropdown Data Sources

        /// <summary>
        /// The balance is kept as an absolute value. Its sign is moved into
        /// DovizliBankaHareketBakiyeTur by BankaDovizHareketButton.
        /// </summary>
        protected double DovizliBankaHareketBorc { get; set; } = 0;
        protected double DovizliBankaHareketAlacak { get; set; } = 0;
        protected double DovizliBankaHareketBakiye { get; set; } = 0;

        /// <summary>
        /// Backing cache for the currency list. It is filled on first access through the property
        /// below.
        /// </summary>
        List<DovizResultModel> _DovizliHareketFilter_DovizDropdownValues;

        /// <summary>
        /// The ??= means the API is hit only on the first read. Because GetDovizResultModel always
        /// returns a non-null list, an empty result after a failed request is cached too, and the
        /// endpoint is not called again for this component instance.
        /// </summary>
        protected virtual List<DovizResultModel> DovizliHareketFilter_DovizDropdownValues =>
            _DovizliHareketFilter_DovizDropdownValues ??= GetDovizResultModel();
        List<DovizResultModel> GetDovizResultModel()
        {
            // Api.Send is called without await, so the result is read directly from its return
            // value.
            var responseTrue = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);

            if (responseTrue.Status == HttpStatusCode.OK)
            {
                // Success requires both an HTTP 200 and a DURUM text equal to the message of
                // NUMARATOR.OK. Otherwise the cache field stays as it was.
                if (responseTrue.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                {
                    _DovizliHareketFilter_DovizDropdownValues = responseTrue.Response?.ICERIK ?? new List<DovizResultModel>();
                }
            }

            // Entries with id 0 are dropped, because 0 is used elsewhere as the no-currency value.
            // If no list was received, this yields an empty list.
            _DovizliHareketFilter_DovizDropdownValues = _DovizliHareketFilter_DovizDropdownValues?.Where(l => l.id != 0).ToList() ?? new List<DovizResultModel>();

            return _DovizliHareketFilter_DovizDropdownValues ?? new List<DovizResultModel>();

        }
        /// <summary>
        /// Currency id sent as dovizId. It stays 0 when the currency list is empty.
        /// </summary>
        protected virtual int DovizliHareketFilter_DovizDropdownSelectedValue { get; set; }
        #endregion Dropdown Data Sources

        #region Methods

        /// <summary>
        /// Empty when the balance is zero, "B" when debits exceed credits, and "A" when credits
        /// exceed debits.
        /// </summary>
        protected string DovizliBankaHareketBakiyeTur { get; set; } = "";

        protected List<DovizHareketModel> BankaDovizDataSource = new List<DovizHareketModel>();
        /// <summary>
        /// Shared by the first-render load and the search button. It replaces the grid data and
        /// recomputes all three totals from the returned rows.
        /// </summary>
        protected virtual async Task BankaDovizHareketButton()
        {
            // For a missing or unsaved account nothing is fetched and no error is shown.
            if (BankaHesap != null && BankaHesap.id > 0)
            {

                var responseTrue = Api.Send<List<DovizHareketModel>>(EndPoints.GetBankaDovizHareket, ("id", BankaHesap.id.ToString()), ("dovizId", DovizliHareketFilter_DovizDropdownSelectedValue.ToString()));
                if (responseTrue.Status == HttpStatusCode.OK)
                {
                    if (responseTrue.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                    {
                        BankaDovizDataSource = responseTrue.Response.ICERIK ?? new List<DovizHareketModel>();
                        BankaDovizDataSource = responseTrue.Response.ICERIK ?? new List<DovizHareketModel>();
                        // Example: rows with borc 100 and 50 and alacak 200 give borc 150 and
                        // alacak 200, so the balance is -50. The branch below turns that into 50
                        // with side "A".
                        DovizliBankaHareketBorc = BankaDovizDataSource.Sum(l => l.borc);
                        DovizliBankaHareketAlacak = BankaDovizDataSource.Sum(l => l.alacak);
                        DovizliBankaHareketBakiye = DovizliBankaHareketBorc - DovizliBankaHareketAlacak;
                        if (DovizliBankaHareketBakiye == 0)
                        {
                            DovizliBankaHareketBakiyeTur = "";
                        }
                        else if (DovizliBankaHareketBakiye > 0)
                        {
                            DovizliBankaHareketBakiyeTur = "B";
                        }
                        else if (DovizliBankaHareketBakiye < 0)
                        {
                            DovizliBankaHareketBakiye *= -1;
                            DovizliBankaHareketBakiyeTur = "A";
                        }
                        // Needed when called from OnAfterRenderAsync, which does not trigger a
                        // render by itself. Without it the fetched rows and totals would stay
                        // invisible until something else re-rendered.
                        StateHasChanged();
                        // Returning here skips the error toast, which is reached only when the
                        // status or DURUM check fails.
                        return;
                    }
                }
                // Toast is captured during rendering and is reached through ?., so the message is
                // silently skipped if the provider is not available yet.
                Toast?.ShowError(Localizer["birhatailkarsilastimlutfendahasonratekrardeneyiniz"]);
            }
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Reading the property here is what triggers the currency list request. The first
                // remaining id becomes the filter, or 0 when the list is empty.
                DovizliHareketFilter_DovizDropdownSelectedValue = DovizliHareketFilter_DovizDropdownValues.Any() ? DovizliHareketFilter_DovizDropdownValues.FirstOrDefault().id : 0;
                await BankaDovizHareketButton();
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        #endregion Methods

        #region Render

        /// <summary>
        /// Sequence numbers are fixed literals so the renderer can diff stable positions. Helpers
        /// wrap their output in regions so their own numbering can restart at 0.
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
            // Passes whatever grid instance was captured on the previous render. On the very first
            // render this is still null.
            builder.AddComponentParameter(10, "grid", grid4);
            builder.AddAttribute(11, "GridHeader", (RenderFragment)RenderGridHeader);
            builder.AddAttribute(12, "GridBody", (RenderFragment)RenderGridBody);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-md-9 mt-2");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "align-items-center d-flex mb-2 mt-2");
            // Each total gets its own region with sequences 17 to 19, so the three calls do not
            // clash inside the helper's numbering.
            RenderTotalInput(builder, 17, "borc", DovizliBankaHareketBorc);
            RenderTotalInput(builder, 18, "alacak", DovizliBankaHareketAlacak);
            RenderTotalInput(builder, 19, "bakiye", DovizliBankaHareketBakiye);
            // Shows the balance side letter next to the absolute balance value.
            builder.OpenComponent<QUAVINEXTextInput>(20);
            builder.AddComponentParameter(21, "Label", "");
            builder.AddComponentParameter(22, "LabelCssClass", "d-none");
            builder.AddComponentParameter(23, "Value", DovizliBankaHareketBakiyeTur);
            builder.AddComponentParameter(24, "ReadOnly", true);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Captured references let the methods above reach the message box and the toast
            // provider.
            builder.OpenComponent<MessageBox>(25);
            builder.AddComponentReferenceCapture(26, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(27);
            builder.AddComponentReferenceCapture(28, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one read-only numeric input with thousand separators. The label text comes from
        /// the localizer using labelKey.
        /// </summary>
        private void RenderTotalInput(RenderTreeBuilder builder, int sequence, string labelKey, double value)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXMaskedInput<double>>(0);
            builder.AddComponentParameter(1, "Label", (string)Localizer[labelKey]);
            builder.AddComponentParameter(2, "Value", value);
            builder.AddComponentParameter(3, "ReadOnly", true);
            builder.AddComponentParameter(4, "Mask", NumericMask.RealNumberWithThousandSeparator);
            builder.AddComponentParameter(5, "MaskMode", MaskMode.Numeric);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void RenderGridHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-row");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex flex-row justify-content-center");
            // Changing the selection only updates DovizliHareketFilter_DovizDropdownSelectedValue.
            // No fetch happens until the search button is clicked.
            builder.OpenComponent<ComboBoxInput<DovizResultModel, int>>(4);
            builder.AddComponentParameter(5, "InfoTooltip", (string)Localizer["tooltip_finans_banka_bankahesapkarti_dovizhareketler_parabirimi"]);
            builder.AddComponentParameter(6, "Label", (string)Localizer["parabirimi"]);
            builder.AddComponentParameter(7, "Data", (IEnumerable<DovizResultModel>)DovizliHareketFilter_DovizDropdownValues);
            builder.AddComponentParameter(8, "TextFieldName", "adi");
            builder.AddComponentParameter(9, "ValueFieldName", "id");
            builder.AddComponentParameter(10, "Value", DovizliHareketFilter_DovizDropdownSelectedValue);
            builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<int>(this, value => DovizliHareketFilter_DovizDropdownSelectedValue = value));
            builder.AddComponentParameter(12, "ValueExpression", (Expression<Func<int>>)(() => DovizliHareketFilter_DovizDropdownSelectedValue));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "d-flex flex-column justify-content-center");
            builder.OpenComponent<DxButton>(15);
            builder.AddComponentParameter(16, "Text", (string)Localizer["bul"]);
            builder.AddComponentParameter(17, "CssClass", "btn btn-primary hover-elevate-up mx-5 p-2 w-70px");
            builder.AddComponentParameter(18, "IconCssClass", "fas fa-magnifying-glass");
            // Through EventCallback the component re-renders after the handler finishes, in
            // addition to its own StateHasChanged call.
            builder.AddComponentParameter(19, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, BankaDovizHareketButton));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        private void RenderGridBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridView>(0);
            builder.AddComponentParameter(1, "Data", (object)BankaDovizDataSource);
            builder.AddComponentParameter(2, "style", "height:50vh;");
            builder.AddComponentParameter(3, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(4, "FocusedRowEnabled", true);
            builder.AddComponentParameter(5, "Pager", false);
            builder.AddAttribute(6, "Columns", (RenderFragment)RenderGridColumns);
            builder.AddAttribute(7, "DataColumnCellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)RenderCellDisplay);
            // Stores the grid instance used by RenderCellDisplay and passed to GridViewTemplate on
            // later renders.
            builder.AddComponentReferenceCapture(8, value => grid4 = (GridView)value);
            builder.CloseComponent();
        }

        private void RenderGridColumns(RenderTreeBuilder builder)
        {
            // Passing width null omits the Width parameter entirely. Every other column gets the
            // default "auto".
            AddColumn(builder, 0, "islemyeri", "islem_yeri", width: null);
            AddColumn(builder, 1, "islemturu", "islem_tur_adi");
            AddColumn(builder, 2, "tarih", "tarih");
            AddColumn(builder, 3, "belgeno", "belge_no", visible: false);
            // Right alignment on the amount columns is what RenderCellDisplay turns into
            // right-justified cell content.
            AddColumn(builder, 4, "tutar", "tutar", alignment: GridTextAlignment.Right);
            AddColumn(builder, 5, "aciklama", "aciklama", minWidth: 200);
            AddColumn(builder, 6, "dovizborc", "borc", alignment: GridTextAlignment.Right);
            AddColumn(builder, 7, "dovizalacak", "alacak", alignment: GridTextAlignment.Right);
            // The caption key is used exactly as written.
            AddColumn(builder, 8, "dovizakiye", "bakiye", alignment: GridTextAlignment.Right);
            AddColumn(builder, 9, "tur", "tur");
            AddColumn(builder, 10, "id", "id", visible: false);
            AddColumn(builder, 11, "bankakodu", "kasa_kodu", visible: false);
            AddColumn(builder, 12, "bankaadi", "kasa_adi", visible: false);
            AddColumn(builder, 13, "yertur", "yer_tur", visible: false);
            AddColumn(builder, 14, "yerid", "yer_id", visible: false);
            AddColumn(builder, 15, "refid", "ref_id", visible: false);
            AddColumn(builder, 16, "doviz", "birim");
        }

        /// <summary>
        /// The optional parameters are emitted only when they differ from the component's defaults.
        /// Their sequence numbers 4 to 6 stay fixed whether or not each one is emitted, which keeps
        /// diffing stable.
        /// </summary>
        private void AddColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName, int minWidth = 100, string width = "auto", bool visible = true, GridTextAlignment? alignment = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", (string)Localizer[captionKey]);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "MinWidth", minWidth);
            if (width != null)
            {
                builder.AddComponentParameter(4, "Width", width);
            }
            if (!visible)
            {
                builder.AddComponentParameter(5, "Visible", false);
            }
            if (alignment.HasValue)
            {
                builder.AddComponentParameter(6, "TextAlignment", alignment.Value);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private RenderFragment RenderCellDisplay(GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            // The DevExpress render helper reports the column's alignment class. Only
            // "dxbl-align-right" maps to justify-content-end on the inner flex span. If grid4 is
            // still null, the comparison is false and the cell stays left-aligned.
            string alignmentClass = grid4?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
            builder.AddAttribute(2, "tabindex", "-1");
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100 " + alignmentClass);
            // DisplayText is the grid's already formatted text for the cell, so no extra
            // formatting is applied here.
            builder.AddContent(5, context.DisplayText);
            builder.CloseElement();
            builder.CloseElement();
        };

        #endregion Render

    }
}
