/*
 * Renders the detail row shown under one document in a DevExpress grid: a column of label and
 * value lines taken from the bound DocumentList, with the response code coloured by a status
 * class. When the grid supplies a detail-row context, it also adds a button that opens the master
 * row's context menu. BuildRenderTree calls GetStatusCssClass once per render to pick that colour.
 * The button's handler, OpenRowMenu, uses the same context to reach the grid and the master row's
 * visible index.
 */
using Client.Components.General;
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
using System;
using System.Net.Http;

namespace Client.Pages.EDevlet.Components
{
    /// <summary>
    /// Holds no state of its own beyond its two parameters, so every render reads data and context
    /// afresh.
    /// </summary>
    public class Grid_DocumentListDetailRowTemplate : ComponentBase
    {
        /// <summary>
        /// Defaults to an empty DocumentList so a render before the parent sets the parameter still
        /// finds an object. Its unset fields then show as empty text, zero amounts or the minimum
        /// date, and a null responseCode gets the warning class.
        /// </summary>
        [Parameter]
        public QUAVINEXModels.Models.Api.DocumentList data { get; set; } = new QUAVINEXModels.Models.Api.DocumentList();

        /// <summary>
        /// Left null when the component is used outside a grid detail row, and BuildRenderTree then
        /// omits the menu button. OpenRowMenu is reachable only through that button, so it reads
        /// context without checking it.
        /// </summary>
        [Parameter]
        public GridDetailRowTemplateContext? context { get; set; } = null;

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        private HttpClient HttpClient { get; set; }

        [Inject]
        private TabLayoutManager TabPageManager { get; set; }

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
        private ShortcutManager ShortcutManager { get; set; }

        [Inject]
        private ApiService Api { get; set; }

        [Inject]
        private LoadingManager LoadingManager { get; set; }

        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Maps a response text to a text colour class by exact, case-sensitive string match, which
        /// is why each text is listed in both its mixed-case and its all-upper-case spelling. Any
        /// other value, including null or another mix of letter case, falls to text-warning. For
        /// example "KABUL" gives text-success, while "Kabul edildi" matches no case and gives
        /// text-warning.
        /// </summary>
        private static string GetStatusCssClass(string responseCode)
        {
            switch (responseCode)
            {
                case "Cevap Başarılı":
                case "CEVAP BAŞARILI":
                case "Otomatik Cevaplandı":
                case "OTOMATİK CEVAPLANDI":
                case "Kabul Edildi":
                case "KABUL EDİLDİ":
                case "Kabul":
                case "KABUL":
                    return "text-success";
                case "Reddedildi":
                case "REDDEDİLDİ":
                case "Red":
                case "RED":
                case "İptal Edildi":
                case "İPTAL EDİLDİ":
                case "İptal":
                case "İPTAL":
                case "Hata":
                case "HATA":
                    return "text-danger";
                default:
                    return "text-warning";
            }
        }

        /// <summary>
        /// Builds the markup by hand: an outer fs-3 div holding one div per field, each made of a
        /// label span (localized text plus a colon), a space, and a bold value span. The sequence
        /// numbers are fixed constants per call site, which Blazor's diffing uses to match nodes
        /// between renders, so one number must not be shared by two different calls.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            string statusClass = GetStatusCssClass(data.responseCode);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "fs-3");

            builder.OpenElement(2, "div");
            builder.OpenElement(3, "span");
            builder.AddContent(4, Localizer["faturanumarasi"].Value);
            builder.AddContent(5, ":");
            builder.CloseElement();
            builder.AddMarkupContent(6, " ");
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", "fw-bold");
            builder.AddContent(9, data.documentId);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.OpenElement(12, "span");
            builder.AddContent(13, Localizer["faturatipisenaryosu"].Value);
            builder.AddContent(14, ":");
            builder.CloseElement();
            builder.AddMarkupContent(15, " ");
            builder.OpenElement(16, "span");
            builder.AddAttribute(17, "class", "fw-bold");
            builder.AddContent(18, data.documentTypeCode);
            builder.AddContent(19, " / ");
            builder.AddContent(20, data.profileId);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(22, "div");
            builder.OpenElement(23, "span");
            builder.AddContent(24, Localizer["faturatarihi"].Value);
            builder.AddContent(25, ":");
            builder.CloseElement();
            builder.AddMarkupContent(26, " ");
            builder.OpenElement(27, "span");
            builder.AddAttribute(28, "class", "fw-bold");
            // A missing issue date falls back to DateTime.MinValue, so it shows as 01.01.0001
            // rather than as an empty value.
            builder.AddContent(29, (data.issueDate ?? DateTime.MinValue).ToString("dd.MM.yyyy"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(31, "div");
            builder.OpenElement(32, "span");
            builder.AddContent(33, Localizer["saticiadi"].Value);
            builder.AddContent(34, ":");
            builder.CloseElement();
            builder.AddMarkupContent(35, " ");
            builder.OpenElement(36, "span");
            builder.AddAttribute(37, "class", "fw-bold");
            builder.AddContent(38, data.sourceTitle);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(40, "div");
            builder.OpenElement(41, "span");
            builder.AddContent(42, Localizer["aliciadi"].Value);
            builder.AddContent(43, ":");
            builder.CloseElement();
            builder.AddMarkupContent(44, " ");
            builder.OpenElement(45, "span");
            builder.AddAttribute(46, "class", "fw-bold");
            builder.AddContent(47, data.destinationTitle);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(49, "div");
            builder.OpenElement(50, "span");
            builder.AddContent(51, Localizer["toplamvergi"].Value);
            builder.AddContent(52, ":");
            builder.CloseElement();
            builder.AddMarkupContent(53, " ");
            builder.OpenElement(54, "span");
            builder.AddAttribute(55, "class", "fw-bold");
            // The tax is derived as the payable amount minus the tax-exclusive amount. With
            // nullable amounts, a null on either side makes the difference null, and
            // GetValueOrDefault then turns it into 0. Example: payable 118 and tax-exclusive 100
            // give 18, shown with two decimals in the current culture, such as 18.00.
            builder.AddContent(56, (data.payableAmount - data.taxExclusiveAmount).GetValueOrDefault().ToString("N2"));
            builder.AddContent(57, " ");
            builder.AddContent(58, data.documentCurrencyCode);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(60, "div");
            builder.OpenElement(61, "span");
            builder.AddContent(62, Localizer["toplamtutar"].Value);
            builder.AddContent(63, ":");
            builder.CloseElement();
            builder.AddMarkupContent(64, " ");
            builder.OpenElement(65, "span");
            builder.AddAttribute(66, "class", "fw-bold");
            // A null payable amount shows as zero with two decimals, the same way as the tax line.
            builder.AddContent(67, data.payableAmount.GetValueOrDefault().ToString("N2"));
            builder.AddContent(68, " ");
            builder.AddContent(69, data.documentCurrencyCode);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(71, "div");
            builder.OpenElement(72, "span");
            builder.AddContent(73, Localizer["cevapdurumu"].Value);
            builder.AddContent(74, ":");
            builder.CloseElement();
            builder.AddMarkupContent(75, " ");
            builder.OpenElement(76, "span");
            // The status class is appended to fw-bold, so the response code is bold and also
            // coloured by GetStatusCssClass.
            builder.AddAttribute(77, "class", "fw-bold " + statusClass);
            builder.AddContent(78, data.responseCode);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(80, "div");
            builder.OpenElement(81, "span");
            builder.AddContent(82, Localizer["durumaciklamasi"].Value);
            builder.AddContent(83, ":");
            builder.CloseElement();
            builder.AddMarkupContent(84, " ");
            builder.OpenElement(85, "span");
            builder.AddAttribute(86, "class", "fw-bold");
            builder.AddContent(87, data.stateExplanation);
            builder.CloseElement();
            builder.CloseElement();

            // The menu button needs context, which names the grid and the master row this detail
            // belongs to.
            if (context != null)
            {
                builder.OpenElement(88, "div");
                builder.AddAttribute(89, "class", "p-2");
                builder.OpenComponent<DxButton>(90);
                builder.AddComponentParameter(91, "IconCssClass", "fa fa-ellipsis-h");
                // The callback is created with this component as receiver, so Blazor re-renders
                // this component after OpenRowMenu finishes.
                builder.AddComponentParameter(92, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OpenRowMenu));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Makes the master row of this detail the only selected row, then opens the grid's context
        /// menu for that row, passing the mouse event of the click.
        /// </summary>
        private async System.Threading.Tasks.Task OpenRowMenu(MouseEventArgs e)
        {
            var grid = (GridView)context.Grid;
            // Deselection is awaited before the row is selected, so rows selected earlier don't
            // stay selected alongside the master row.
            await grid?.DeselectAllAsync();
            grid?.SelectRow(context.MasterRowVisibleIndex, true);
            grid?.OpenContextMenu(context.MasterRowVisibleIndex, e, null);
        }
    }
}
