/*
 * Renders the expanded detail block for one grid row whose item arrives as an untyped object.
 * BuildRenderTree first reads fields through dynamic binding, choosing one set of member names
 * when the item is an EIrsaliyeGonderResultModel and another set otherwise. It stores them in
 * locals, then emits localized label and bold value pairs. An optional tax line appears when a tax
 * value exists, and an ellipsis button is added only when a grid detail context is supplied. That
 * button reselects the master row and opens the grid's context menu at the click.
 */
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Serilog.Core;
using Starterkit._keenthemes.libs;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using static System.Runtime.InteropServices.JavaScript.JSType;

#pragma warning disable CS8602
namespace Client.Pages.EDevlet.Components
{
    public class Grid_SendResultModelDetailRowTemplate : Microsoft.AspNetCore.Components.ComponentBase
    {
        /// <summary>
        /// The row item. It is read only through dynamic, so any type works as long as it exposes
        /// the members the chosen branch reads. Every type must also expose a_kid, Senaryo and
        /// Para_Birimi, which are read unconditionally; a missing member fails binding at runtime.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter]
        public object data { get; set; }

        /// <summary>
        /// Supplied by the grid when this template is a detail row. It may be null, in which case
        /// the action button is not rendered.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter]
        public DevExpress.Blazor.GridDetailRowTemplateContext context { get; set; }

        /// <summary>
        /// Resolves every visible label by key, such as "belgenumarasi" or "toplamtutar". The colon
        /// is appended separately after each label.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private System.Net.Http.HttpClient HttpClient { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Services.EnumService EnumService { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Services.DateTimeService DateTimeService { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Services.ParametreService parametreler { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Services.ApiService Api { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Services.LoadingManager LoadingManager { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
	// CSS class added to every value span. It stays empty unless the row carries an a_kid, which
	// colours all values with text-success.
	string whiteText = "";
	// A null a_kid passes the first test, since null is not "0", but fails IsNullOrEmpty. So only
	// a non-empty value other than "0" turns the text green.
	if (((dynamic)data).a_kid != "0" && !string.IsNullOrEmpty(((dynamic)data).a_kid))
	{
		whiteText = "text-success";
	}
	string belgeNumarasi = "";
	if(data is QUAVINEXModels.Models.Api.EIrsaliyeGonderResultModel) {
		belgeNumarasi = (string)((dynamic)data).a_bno;
	}
	else
	{
		belgeNumarasi = (string)((dynamic)data).Belge_Numarasi;
	}
	// Stays null for EIrsaliyeGonderResultModel items. A null value drops both the "Tipi / " label
	// prefix and the value prefix further down.
	string? tipi = null;
	if(data is QUAVINEXModels.Models.Api.EIrsaliyeGonderResultModel) {
		tipi = null;
	}
	else
	{
		tipi = (string)((dynamic)data).Tip;
	}
	DateTime? faturaTarihi = null;
	if(data is QUAVINEXModels.Models.Api.EIrsaliyeGonderResultModel) {
		faturaTarihi = (DateTime?)((dynamic)data).Sevk_Tarih;
	}
	else
	{
		faturaTarihi = (DateTime?)((dynamic)data).Duzenleme_Tarihi;
	}
	string aliciAdi = "";
	if(data is QUAVINEXModels.Models.Api.EIrsaliyeGonderResultModel) {
		aliciAdi = (string)((dynamic)data).a_fcari;
	}
	else
	{
		aliciAdi = (string)((dynamic)data).Alici_Adi;
	}
	// Null for EIrsaliyeGonderResultModel items and for other items whose Vergi_Tutari is null.
	// Either case hides the whole tax line.
	decimal? toplamVergi = null;
	if(data is QUAVINEXModels.Models.Api.EIrsaliyeGonderResultModel) {
		toplamVergi = null;
	}
	else
	{
		toplamVergi = (decimal?)((dynamic)data).Vergi_Tutari;
	}
	decimal toplamTutar = 0;
	if(data is QUAVINEXModels.Models.Api.EIrsaliyeGonderResultModel) {
		// Convert.ToDecimal is resolved at runtime against the actual type of a_tuttop. This
		// accepts any convertible value rather than requiring a decimal.
		toplamTutar = System.Convert.ToDecimal(((dynamic)data).a_tuttop);
	}
	else
	{
		// Explicit conversion of the dynamic value to decimal. A null Odenecek_Tutari therefore
		// throws at render time instead of showing zero.
		toplamTutar = (decimal)((dynamic)data).Odenecek_Tutari;
	}

            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "fs-3");
            __builder.OpenElement(2, "div");
            __builder.OpenElement(3, "span");
            __builder.AddContent(4, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["belgenumarasi"]);
            __builder.AddContent(5, ":");
            __builder.CloseElement();
            __builder.AddMarkupContent(6, "\r\n        ");
            __builder.OpenElement(7, "span");
            __builder.AddAttribute(8, "class", "fw-bold " + whiteText);
            __builder.AddContent(9, belgeNumarasi);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "\r\n    ");
            __builder.OpenElement(11, "div");
            __builder.OpenElement(12, "span");
            __builder.AddContent(13, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["fatura"]);
            __builder.AddContent(14, " ");
            // This label prefix and the value prefix at sequence 21 are both driven by tipi, so
            // label and value stay aligned. For example, tipi "A" with Senaryo "B" shows "A / B"
            // under the two-part label. Without a tipi, only the Senaryo value is shown.
            __builder.AddContent(15, tipi != null ? "Tipi / " : "");
            __builder.AddContent(16, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["senaryosu"]);
            __builder.AddContent(17, ":");
            __builder.CloseElement();
            __builder.AddMarkupContent(18, "\r\n        ");
            __builder.OpenElement(19, "span");
            __builder.AddAttribute(20, "class", "fw-bold " + whiteText);
            __builder.AddContent(21, tipi != null ? tipi + " / " : "");
            __builder.AddContent(22, ((dynamic)data).Senaryo);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(23, "\r\n    ");
            __builder.OpenElement(24, "div");
            __builder.OpenElement(25, "span");
            __builder.AddContent(26, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["faturatarihi"]);
            __builder.AddContent(27, ":");
            __builder.CloseElement();
            __builder.AddMarkupContent(28, "\r\n        ");
            __builder.OpenElement(29, "span");
            __builder.AddAttribute(30, "class", "fw-bold " + whiteText);
            // A missing date falls back to DateTime.MinValue and is shown as "01.01.0001" rather
            // than left blank. The dots in the format are literal, so only digits vary.
            __builder.AddContent(31, (faturaTarihi ?? DateTime.MinValue).ToString("dd.MM.yyyy"));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(32, "\r\n    ");
            __builder.OpenElement(33, "div");
            __builder.OpenElement(34, "span");
            __builder.AddContent(35, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["aliciadi"]);
            __builder.AddContent(36, ":");
            __builder.CloseElement();
            __builder.AddMarkupContent(37, "\r\n        ");
            __builder.OpenElement(38, "span");
            __builder.AddAttribute(39, "class", "fw-bold " + whiteText);
            __builder.AddContent(40, aliciAdi);
            __builder.CloseElement();
            __builder.CloseElement();
            // The tax block keeps its own fixed sequence numbers, 41 to 50. Blazor's diff can
            // therefore match the following elements whether or not this block is present.
            if (toplamVergi != null)
            {
                __builder.OpenElement(41, "div");
                __builder.OpenElement(42, "span");
                __builder.AddContent(43, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["toplamvergi"]);
                __builder.AddContent(44, ":");
                __builder.CloseElement();
                __builder.AddMarkupContent(45, "\r\n            ");
                __builder.OpenElement(46, "span");
                __builder.AddAttribute(47, "class", "fw-bold " + whiteText);
                // N2 uses the current culture's separators and two decimals. For example, 1234.5
                // becomes "1,234.50" under en-US.
                __builder.AddContent(48, toplamVergi.Value.ToString("N2"));
                __builder.AddContent(49, " ");
                __builder.AddContent(50, ((dynamic)data).Para_Birimi);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.OpenElement(51, "div");
            __builder.OpenElement(52, "span");
            __builder.AddContent(53, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["toplamtutar"]);
            __builder.AddContent(54, ":");
            __builder.CloseElement();
            __builder.AddMarkupContent(55, "\r\n        ");
            __builder.OpenElement(56, "span");
            __builder.AddAttribute(57, "class", "fw-bold " + whiteText);
            // The total is always shown, even as 0.00. It is followed by the same Para_Birimi
            // currency member that the tax line uses.
            __builder.AddContent(58, toplamTutar.ToString("N2"));
            __builder.AddContent(59, " ");
            __builder.AddContent(60, ((dynamic)data).Para_Birimi);
            __builder.CloseElement();
            __builder.CloseElement();
     // The button needs context to find the grid and the master row index. It is omitted when the
     // template is rendered without a detail context.
     if(context is null ==false){
            __builder.OpenElement(61, "div");
            __builder.AddAttribute(62, "class", "p-2");
            __builder.OpenComponent<DevExpress.Blazor.DxButton>(63);
            __builder.AddComponentParameter(64, "IconCssClass", "fa fa-ellipsis-h");
            __builder.AddComponentParameter(65, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) => {
                    // Hard cast of context.Grid to GridView. A grid of another type throws here
                    // before any of the calls below run.
                    var grid = (GridView)context.Grid;
                
// The steps run in order: clear the selection, select only this master row by its visible index,
// then open the context menu at the mouse event. Menu actions that act on the selection then
// target just this row.
await grid?.DeselectAllAsync();
                    grid?.SelectRow(context.MasterRowVisibleIndex);
                    grid?.OpenContextMenu(context.MasterRowVisibleIndex, e);
                })));
            __builder.CloseComponent();
            __builder.CloseElement();
    }
            __builder.CloseElement();
        }
    }
}
#pragma warning restore 1591
