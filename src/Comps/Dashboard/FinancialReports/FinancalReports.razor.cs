/*
 * Renders a financial reports dashboard from one hard-coded HTML string and then asks JavaScript
 * to draw the income chart and gauge into it. BuildMarkup builds that string once, for all
 * instances, from the Row, NavTab, DetailPane and ExpensePane helpers. BuildRenderTree emits it as
 * a single markup frame, so Blazor does not track the elements inside it. After the first render,
 * OnAfterRenderAsync waits one second and then calls AddReportsChartData. That method sends
 * incomeData, dateRange and IncomeGaugeData to the page's buildIncomeChart and buildIncomeGauge
 * functions.
 */
using Client.Components;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using QUAVINEXModels;
using Serilog;
using Client;
using System.Net.Http.Json;
using System.Text.Json;
using Client.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using QUAVINEXModels.AdminPanel;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.Comps.Dashboard.FinancialReports
{
    public class FinancalReports : ComponentBase
    {
        /// <summary>
        /// Runtime that AddReportsChartData uses to invoke the chart functions.
        /// </summary>
        [Inject] private IJSRuntime JS { get; set; }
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

        /// <summary>
        /// Passed unchanged to buildIncomeGauge; being a string, it is serialized as a JSON string
        /// rather than a JSON number.
        /// </summary>
        private string IncomeGaugeData = "45";
        /// <summary>
        /// Seven values paired by position with the seven labels in dateRange; both lists go to
        /// buildIncomeChart as JSON arrays, so they should keep the same length.
        /// </summary>
        private List<Decimal> incomeData = new()
        {
            5000, 7000, 8000, 6500, 9000, 8500, 10000
        };
        /// <summary>
        /// Labels are not unique: "Paz" is both the first and the last entry.
        /// </summary>
        private List<string> dateRange = new()
        {
            "Paz", "Sal", "Çar", "Per", "Cum", "Cmt", "Paz"
        };

        /// <summary>
        /// Initialized once when the type is first used, so every instance renders the identical
        /// string and building it costs nothing per render.
        /// </summary>
        private static readonly string Markup = BuildMarkup();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The whole component is one markup frame at sequence 0; because the string never
            // changes, later renders find no difference and leave the DOM that the chart scripts
            // drew into alone.
            builder.AddMarkupContent(0, Markup);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // firstRender is true only once per instance; the flag adds a second guard so the
            // chart setup cannot start twice.
            if (firstRender && !_renderChart)
            {
                // Set before the awaits, so the block is already marked as started while the delay
                // is pending.
                _renderChart = true;
                // A fixed one-second pause after the first render; the markup is already in the
                // DOM, so this only postpones the interop calls.
                await Task.Delay(1000);
                await AddReportsChartData();
            }
        }
        private bool _renderChart = false;
        /// <summary>
        /// Public, so a parent can call it again to redraw. The calls run in sequence, and if
        /// buildIncomeChart throws, buildIncomeGauge is skipped and the exception surfaces from
        /// OnAfterRenderAsync.
        /// </summary>
        public async Task AddReportsChartData()
        {
            await JS.InvokeVoidAsync("buildIncomeChart", incomeData, dateRange);
            await JS.InvokeVoidAsync("buildIncomeGauge", IncomeGaugeData);
        }

        /// <summary>
        /// Assembles the page as a pill tab list plus matching panes; tab switching relies entirely
        /// on the Bootstrap data-bs attributes, with no C# involvement.
        /// </summary>
        private static string BuildMarkup()
        {
            string incomeBlock =
                Row("primary", "Ürün Satışları", "3,245,720", "43.7%", "success", "+12%") +
                Row("info", "Hizmet Gelirleri", "2,187,542", "29.4%", "success", "+24%") +
                Row("warning", "Abonelikler", "1,058,963", "14.3%", "success", "+52%") +
                Row("success", "Ortaklık Gelirleri", "623,467", "8.4%", "danger", "-5%") +
                Row("secondary", "Diğer Gelirler", "315,171", "4.2%", "success", "+8%");
            // The five income rows are repeated three times, giving 15 rows, and the same block
            // fills the income, profit, debt and cashflow tables.
            string incomeRows = string.Concat(Enumerable.Repeat(incomeBlock, 3));

            // Used only by the expense pane, once, so that table has five rows.
            string expenseRows =
                Row("danger", "Personel Giderleri", "2,478,990", "47.0%", "danger", "+18%") +
                Row("warning", "Operasyonel Giderler", "1,054,464", "20.0%", "danger", "+15%") +
                Row("info", "Pazarlama", "843,571", "16.0%", "danger", "+32%") +
                Row("primary", "Altyapı ve Teknoloji", "580,955", "11.0%", "success", "-8%") +
                Row("secondary", "Diğer Giderler", "316,339", "6.0%", "success", "-2%");

            // Each target must equal a pane id used below (income, expenses, profit, debt,
            // cashflow). Only the first button is "active", matching the only pane rendered with
            // "show active".
            string tabs =
                NavTab("nav-link active", "income-tab", "income", "fa-money-bill-wave", "Gelir Gider") +
                NavTab("nav-link", "expenses-tab", "expenses", "fa-receipt", "Fatura") +
                NavTab("nav-link", "profit-tab", "profit", "fa-chart-line", "Kâr") +
                NavTab("nav-link", "debt-tab", "debt", "fa-credit-card", "Borç") +
                NavTab("nav-link", "cashflow-tab", "cashflow", "fa-exchange-alt", "Nakit Akışı");

            // Only the income pane's gauge and chart containers get named ids
            // (DashboardIncomeGauge, DashboardIncomeChart). The other panes pass the bare word id,
            // so their containers carry an id attribute with no name.
            string panes =
                DetailPane("tab-pane col-12 w-100 fade show active", "income", "Gelir Yüzdesi", "id=\"DashboardIncomeGauge\"", "Gelir Detayları", "id=\"DashboardIncomeChart\"", incomeRows) +
                ExpensePane(expenseRows) +
                DetailPane("tab-pane col-12 w-100 fade ", "profit", "Gelir Yüzdesi", "id", "Kar Dağılımı", "id", incomeRows) +
                DetailPane("tab-pane col-12 w-100 fade ", "debt", "Borç Yüzdesi", "id", "Borç Detayları", "id", incomeRows) +
                DetailPane("tab-pane col-12 w-100 fade ", "cashflow", "Nakit Akışı", "id", "Nakit Akışı Detayları", "id", incomeRows);

            // Raw interpolated string with a single $, so single braces interpolate; the
            // indentation before the closing quotes is stripped from every line. The b-pnk7brljnz
            // attribute appears on every element, so any selector keyed on it matches all
            // generated markup.
            return $"""
                <div class="mt-5" b-pnk7brljnz><div class="container-fluid" b-pnk7brljnz><div class="row mb-2 justify-content-center" b-pnk7brljnz><div class="col-12 mt-4 section-header" b-pnk7brljnz><h2 class="mb-0" b-pnk7brljnz>Finansal Raporlar</h2></div></div>
                <div class="d-flex justify-content-center align-items-center m-3" b-pnk7brljnz><ul class="nav nav-pills  justify-content-center " id="pills-tab" role="tablist" b-pnk7brljnz>{tabs}</ul></div>
                <div class="tab-content" id="pills-tabContent" b-pnk7brljnz>{panes}</div></div></div>
                """;
        }

        /// <summary>
        /// Arguments are inserted verbatim without HTML encoding. The target gets a leading '#' to
        /// form the selector, e.g. "income" becomes data-bs-target="#income". The trailing blank
        /// line separates consecutive items.
        /// </summary>
        private static string NavTab(string buttonClass, string id, string target, string icon, string text) => $"""
            <li class="nav-item" role="presentation" b-pnk7brljnz><button class="{buttonClass}" id="{id}" data-bs-toggle="pill" data-bs-target="#{target}" type="button" role="tab" b-pnk7brljnz><i class="fas {icon} me-2" b-pnk7brljnz></i>{text}
            </button></li>

            """;

        /// <summary>
        /// Builds one four-cell table row from preformatted strings, with no numeric formatting.
        /// For example, bulletColor "primary" gives the bullet class bg-primary, and badgeColor
        /// "danger" gives a red badge around the change text.
        /// </summary>
        private static string Row(string bulletColor, string label, string amount, string percent, string badgeColor, string change) => $"""
            <tr b-pnk7brljnz><td b-pnk7brljnz><div class="d-flex align-items-center" b-pnk7brljnz><span class="bullet-point bg-{bulletColor} me-2" b-pnk7brljnz></span>
            <span b-pnk7brljnz>{label}</span></div></td>
            <td b-pnk7brljnz>{amount}</td>
            <td b-pnk7brljnz>{percent}</td>
            <td b-pnk7brljnz><span class="badge bg-{badgeColor}" b-pnk7brljnz>{change}</span></td></tr>

            """;

        /// <summary>
        /// Every inner id is derived from paneId: for "debt" these are debtDetailsTabs,
        /// debt-table-tab, debt-tableContent, debt-chart-tab and debt-chartContent, so paneIds must
        /// be distinct or the inner tabs collide. The table tab starts active and the chart
        /// container stays hidden until its tab is clicked. The summary amount and badge text are
        /// fixed and identical in every pane. gaugeIdAttribute and chartIdAttribute are pasted in
        /// as raw attribute text.
        /// </summary>
        private static string DetailPane(string paneClass, string paneId, string summaryTitle, string gaugeIdAttribute, string detailsTitle, string chartIdAttribute, string rows) => $"""
            <div class="{paneClass}" id="{paneId}" role="tabpanel" b-pnk7brljnz><div class="row g-4" b-pnk7brljnz><div class="col-md-3 d-flex" b-pnk7brljnz><div class="card text-center p-4 shadow-lg w-100" b-pnk7brljnz><span class="text-muted fw-bold" b-pnk7brljnz>{summaryTitle}</span>
            <div class="chart-placeholder my-4 d-flex justify-content-center" b-pnk7brljnz><div class="position-relative" b-pnk7brljnz><div style="height:250px;" {gaugeIdAttribute} b-pnk7brljnz></div></div></div>
            <h3 class="text-success fw-bold" b-pnk7brljnz>$7,430,863</h3>
            <span class="badge bg-success text-light fw-bold text-center py-2 px-3 mt-2" b-pnk7brljnz>Geçen Yıla Göre +%42,9</span></div></div>
            <div class="col-md-9" b-pnk7brljnz><div class="card shadow-lg h-100" b-pnk7brljnz><div class="card-header" b-pnk7brljnz><div class="d-flex justify-content-between align-items-center w-100" b-pnk7brljnz><h4 class="mb-0" b-pnk7brljnz>{detailsTitle}</h4>
            <div class="nav-pills-container-content mb-0" b-pnk7brljnz><ul class="nav nav-pills " id="{paneId}DetailsTabs" role="tablist" b-pnk7brljnz><li class="nav-item " role="presentation" b-pnk7brljnz><a class="nav-link active" id="{paneId}-table-tab" data-bs-toggle="tab" href="#{paneId}-tableContent" role="tab" aria-controls="{paneId}-tableContent" aria-selected="true" b-pnk7brljnz><i class="fas fa-table me-1" b-pnk7brljnz></i> Tablo
            </a></li>
            <li class="nav-item " role="presentation" b-pnk7brljnz><a class="nav-link " id="{paneId}-chart-tab" data-bs-toggle="tab" href="#{paneId}-chartContent" role="tab" aria-controls="{paneId}-chartContent" aria-selected="false" b-pnk7brljnz><i class="fas fa-chart-line me-1" b-pnk7brljnz></i> Grafik
            </a></li></ul></div></div></div>
            <div class="card-body" b-pnk7brljnz><div class="tab-content" b-pnk7brljnz><div class="tab-pane fade show " id="{paneId}-chartContent" role="tabpanel" aria-labelledby="{paneId}-chart-tab" b-pnk7brljnz><div class="chart-container d-flex justify-content-center align-items-center" b-pnk7brljnz><div {chartIdAttribute} b-pnk7brljnz></div></div></div>
            <div class="tab-pane fade show active" id="{paneId}-tableContent" role="tabpanel" aria-labelledby="{paneId}-table-tab" b-pnk7brljnz><div class="table-responsive scrollable-table-wrapper" b-pnk7brljnz><table class="table table-hover table-striped " b-pnk7brljnz><thead class="table-light" b-pnk7brljnz><tr b-pnk7brljnz><th b-pnk7brljnz>Gelir Kaynağı</th>
            <th b-pnk7brljnz>Miktar (TL)</th>
            <th b-pnk7brljnz>Yüzde</th>
            <th b-pnk7brljnz>Değişim</th></tr></thead>
            <tbody b-pnk7brljnz>{rows}</tbody></table></div></div></div></div></div></div></div></div>

            """;

        /// <summary>
        /// The progress ring is an SVG circle of radius 80, whose circumference is 2·π·80 ≈ 502.65,
        /// hence a dasharray of 502. A dashoffset of 383 leaves 502 − 383 = 119 visible, and 119 /
        /// 502 ≈ 23.7%, the figure printed in its centre. rotate(-90) starts the arc at the top.
        /// The accordion ids headingTwo and collapseTwo are fixed, so this pane can appear only
        /// once per page.
        /// </summary>
        private static string ExpensePane(string rows) => $"""
            <div class="tab-pane col-12 w-100 fade" id="expenses" role="tabpanel" b-pnk7brljnz><div class="row" b-pnk7brljnz><div class="col-md-4 mb-4 d-flex" b-pnk7brljnz><div class="card text-center p-4 shadow-lg w-100" b-pnk7brljnz><span class="text-muted fw-bold" b-pnk7brljnz>Fatura Yüzdesi</span>
            <div class="chart-placeholder my-4" b-pnk7brljnz><div class="position-relative" style="width: 180px; height: 180px;" b-pnk7brljnz><div class="position-absolute top-50 start-50 translate-middle text-center" b-pnk7brljnz><h2 class="mb-0 fw-bold" b-pnk7brljnz>23.7%</h2>
            <p class="text-muted mb-0" b-pnk7brljnz>Artış</p></div>
            <svg viewBox="0 0 200 200" width="180" height="180" b-pnk7brljnz><circle cx="100" cy="100" r="80" fill="none" stroke="#e9ecef" stroke-width="15" b-pnk7brljnz></circle>
            <circle cx="100" cy="100" r="80" fill="none" stroke="#dc3545" stroke-width="15" stroke-dasharray="502" stroke-dashoffset="383" transform="rotate(-90 100 100)" b-pnk7brljnz></circle></svg></div></div>
            <h3 class="text-danger fw-bold" b-pnk7brljnz>$5,272,321</h3>
            <span class="badge bg-danger text-light fw-bold text-center py-2 px-3 mt-2" b-pnk7brljnz>Geçen Yıla Göre +%23,7</span></div></div>
            <div class="col-md-8 mb-4" b-pnk7brljnz><div class="card shadow-lg h-100" b-pnk7brljnz><div class="card-header" b-pnk7brljnz><h4 class="mb-0" b-pnk7brljnz>Faturalar</h4></div>
            <div class="card-body" b-pnk7brljnz><div id="Gider_Chart" class="chart-container d-flex justify-content-center align-items-center flex-grow-1" b-pnk7brljnz><div style="width: 100%; height: 300px; background: linear-gradient(to right, rgba(220, 53, 69, 0.1), rgba(220, 53, 69, 0.05));" b-pnk7brljnz><div width="100%" height="100%" b-pnk7brljnz></div></div></div></div></div></div></div>
            <div class="accordion card shadow-lg mb-4 overflow-hidden" b-pnk7brljnz><div class="accordion-item border-0" b-pnk7brljnz><h2 class="accordion-header" id="headingTwo" b-pnk7brljnz><button class="accordion-button fw-bold" type="button" data-bs-toggle="collapse" data-bs-target="#collapseTwo" aria-expanded="true" aria-controls="collapseTwo" b-pnk7brljnz><i class="fas fa-chart-pie me-2 text-danger" b-pnk7brljnz></i>
            Fatura Dağılımı
            </button></h2>
            <div id="collapseTwo" class="accordion-collapse collapse show" aria-labelledby="headingTwo" data-bs-parent="#accordionExample" b-pnk7brljnz><div class="accordion-body p-0" b-pnk7brljnz><div class="table-responsive" b-pnk7brljnz><table class="table table-hover table-striped mb-0" b-pnk7brljnz><thead class="table-light" b-pnk7brljnz><tr b-pnk7brljnz><th b-pnk7brljnz>Gider Kalemi</th>
            <th b-pnk7brljnz>Miktar (TL)</th>
            <th b-pnk7brljnz>Yüzde</th>
            <th b-pnk7brljnz>Değişim</th></tr></thead>
            <tbody b-pnk7brljnz>{rows}</tbody></table></div></div></div></div></div></div>

            """;
    }
}
