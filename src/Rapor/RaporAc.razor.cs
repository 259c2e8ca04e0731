/*
 * Shows a DevExpress report inside a tab page, or exports it to a PDF opened in a new browser
 * window. After the first render, OnAfterRenderAsync reads the data source and report choice from
 * PageParameters. It asks the API whether the chosen report is available, loads it through the
 * injected report provider, and then either binds it to the viewer or writes a temporary PDF and
 * closes the tab. DownloadReport runs the same lookup on demand and pushes the report straight
 * into the captured viewer. The viewer reference comes from the render tree, so every step that
 * uses Viewer must run after the first render.
 */
using Client.Comps;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using DevExpress.Blazor.Reporting.Models;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Services;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.ComponentModel.Design.Serialization;
using System.Net.Http.Json;
using QUAVINEXModels.Enums;
using Client.Components.Resources;
using QUAVINEXModels.Models.Api;
using System.Net;
using QUAVINEXModels.Utilities;
using DevExpress.XtraPrinting;

namespace Client.Pages.Rapor;

public class RaporAc : ComponentBase, ITabLayoutPage, IDisposable
{
    /// <summary>
    /// When true, the viewer takes its Report from the report field on each render; when false, the
    /// report has to reach the viewer by direct assignment, as DownloadReport does.
    /// </summary>
    [Parameter]
    public bool showViewer { get; set; } = true;
    // Page parameter names (nameof) of the callers; the values come through PageParameters.
    public object DataSource { get; set; }
    public RaporSelectComponent.ReportSelectPopupResult SelectResult { get; set; }
    public Type Type { get; set; }
    public bool OpenInNewTab { get; set; }

    [Inject] private IJSRuntime JSRuntime { get; set; }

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
    /// Turns a string key into an XtraReport: the report id for saved designs, or "REPORT-DEFAULT-"
    /// plus the id for default designs.
    /// </summary>
    [Inject] public IReportProvider reportProvider { get; set; }

    private DxReportViewer Viewer { get; set; }
    /// <summary>
    /// Stays null until one of the load paths succeeds; passed to the viewer as its Report
    /// parameter when showViewer is true.
    /// </summary>
    private XtraReport report { get; set; } = null;
    private String displayName = "";

    /// <summary>
    /// Both branches build one DxReportViewer and differ only in whether Report is passed. Their
    /// sequence numbers (0–6 and 7–12) do not overlap, so the renderer treats a change of
    /// showViewer as a different component rather than patching the old one.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (showViewer)
        {
            builder.OpenComponent<DxReportViewer>(0);
            builder.AddComponentParameter(1, "RootCssClasses", "vh-100");
            builder.AddComponentParameter(2, "Zoom", 1d);
            builder.AddComponentParameter(3, "Report", (IReport)report);
            builder.AddComponentParameter(4, "OnCustomizeToolbar", EventCallback.Factory.Create<ToolbarModel>(this, OnCustomizeToolbar));
            builder.AddComponentParameter(5, "TabPanelWidth", 0d);
            // Capturing the reference here is what makes Viewer non-null in OnAfterRender and
            // DownloadReport.
            builder.AddComponentReferenceCapture(6, value => Viewer = (DxReportViewer)value);
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<DxReportViewer>(7);
        builder.AddComponentParameter(8, "RootCssClasses", "vh-100");
        builder.AddComponentParameter(9, "Zoom", 1d);
        builder.AddComponentParameter(10, "OnCustomizeToolbar", EventCallback.Factory.Create<ToolbarModel>(this, OnCustomizeToolbar));
        builder.AddComponentParameter(11, "TabPanelWidth", 0d);
        builder.AddComponentReferenceCapture(12, value => Viewer = (DxReportViewer)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs after the reference capture on the first render, so Viewer is set. It hides the search,
    /// document map and export options tabs once; later renders keep those settings.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            Viewer.TabPanelModel[TabContentKind.Search].Visible = false;
            Viewer.TabPanelModel[TabContentKind.DocumentMap].Visible = false;
            Viewer.TabPanelModel[TabContentKind.ExportOptions].Visible = false;
        }
        base.OnAfterRender(firstRender);
    }

    /// <summary>
    /// All parameter handling happens on the first render only. Later renders do not re-read
    /// PageParameters.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await InvokeAsync(StateHasChanged);

            if (this.PageParameters != null)
            {
                // Nothing loads unless the caller supplied a "DataSource" entry, even when its
                // value is null.
                if (this.PageParameters.Any(l => l.Key == "DataSource"))
                {
                    object ds = this.PageParameters.FirstOrDefault(p => p.Key == "DataSource").Value;

                    RaporSelectComponent.ReportSelectPopupResult selectResult = this.PageParameters.FirstOrDefault(p => p.Key == "SelectResult").Value as RaporSelectComponent.ReportSelectPopupResult;
                    Type type = this.PageParameters.FirstOrDefault(p => p.Key == "Type").Value as Type;
                    // A missing or non-bool "OpenInNewTab" value counts as true, so the PDF export
                    // path is the default and the in-page viewer is used only when false is passed
                    // explicitly.
                    bool downloadAsPDF = this.PageParameters.FirstOrDefault(p => p.Key == "OpenInNewTab").Value as bool? ?? true;

                    // A report_id of 0 means no report was chosen, and the page stays empty.
                    if (selectResult != null && selectResult.report_id != 0)
                    {
                        // Saved designs are checked at RaporGetInfo and loaded by their plain id.
                        // For example, id 42 loads key "42", while the default branch below loads
                        // "REPORT-DEFAULT-42".
                        if (!selectResult.default_report)
                        {
                            var request = this.Api.Send<RaporModel>(EndPoints.RaporGetInfo, ("id", selectResult.report_id.ToString()));

                            if (request.Status == HttpStatusCode.OK)
                            {
                                // A report loads only when the status is OK and DURUM matches the
                                // message for NUMARATOR.Ekleme; every other outcome leaves the
                                // page unchanged.
                                if (request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Ekleme))
                                {
                                    XtraReport _report = this.reportProvider.GetReport(selectResult.report_id.ToString(), null);

                                    // The export writes wwwroot/reportspdf/<guid>.pdf, which the
                                    // browser then opens at /reportspdf/<guid>.pdf. The new GUID
                                    // keeps concurrent exports from overwriting each other.
                                    if (downloadAsPDF)
                                    {
                                        await LoadingManager.Show();

                                        _report.DataSource = ds;
                                        var _guid = Guid.NewGuid();
                                        var reportsDir = Path.Combine(ProjectPathManager.WWWROOT_PATH, "reportspdf");

                                        // Creating the folder on demand lets the first export
                                        // succeed on a fresh deployment.
                                        if (!Directory.Exists(reportsDir))
                                        {
                                            Directory.CreateDirectory(reportsDir);
                                        }

                                        string fullPath = Path.Combine(reportsDir, $"{_guid}.pdf");

                                        await _report.ExportToPdfAsync(fullPath);
                                        // Calls the browser's window.open with "_blank". The file
                                        // must be fully written first, which is why the export is
                                        // awaited before this call.
                                        await JSRuntime.InvokeVoidAsync("open", $"/reportspdf/{_guid.ToString()}.pdf", "_blank");

                                        TabPageLayout? tabLayout = TabPageManager.GetTabLayout();

                                        // The loading overlay is hidden and this tab is closed
                                        // only when a tab layout is found.
                                        if (tabLayout != null)
                                        {
                                            await LoadingManager.Hide();
                                            await tabLayout.ClosePage(this, true);
                                        }

                                        // Runs in the background without being awaited, so the tab
                                        // can close at once. The five-second delay gives the
                                        // browser time to fetch the file before it is removed, and
                                        // a failed delete is written to the console instead of
                                        // being thrown.
                                        Task.Run(async () =>
                                        {
                                            await Task.Delay(5000);

                                            try
                                            {
                                                if(File.Exists(fullPath))
                                                {
                                                    File.Delete(fullPath);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine("Error deleting file: " + ex.Message);
                                            }
                                        });
                                    }
                                    else
                                    {
                                        // Display path: storing the report in the field and
                                        // calling StateHasChanged re-renders the viewer with the
                                        // new Report parameter. The display name comes from the
                                        // report's API record.
                                        this.report = _report;
                                        this.report.DataSource = ds;
                                        this.displayName = request.Response.ICERIK.adi;

                                        StateHasChanged();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Default designs are checked at RaporDefaultGet and loaded under the
                            // "REPORT-DEFAULT-" key. Otherwise the flow matches the saved-design
                            // branch above.
                            var request = this.Api.Send<RaporModel>(EndPoints.RaporDefaultGet, ("id", selectResult.report_id.ToString()));

                            if (request.Status == HttpStatusCode.OK)
                            {
                                if (request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Ekleme))
                                {
                                    XtraReport _report = this.reportProvider.GetReport("REPORT-DEFAULT-" + selectResult.report_id.ToString(), null);

                                    if (downloadAsPDF)
                                    {
                                        await LoadingManager.Show();

                                        _report.DataSource = ds;
                                        var _guid = Guid.NewGuid();
                                        var reportsDir = Path.Combine(ProjectPathManager.WWWROOT_PATH, "reportspdf");

                                        if (!Directory.Exists(reportsDir))
                                        {
                                            Directory.CreateDirectory(reportsDir);
                                        }

                                        string fullPath = Path.Combine(reportsDir, $"{_guid}.pdf");                                        

                                        await _report.ExportToPdfAsync(fullPath);                                        
                                        await JSRuntime.InvokeVoidAsync("open", $"/reportspdf/{_guid.ToString()}.pdf", "_blank");

                                        TabPageLayout? tabLayout = TabPageManager.GetTabLayout();

                                        if (tabLayout != null)
                                        {
                                            await LoadingManager.Hide();
                                            await tabLayout.ClosePage(this, true);
                                        }

                                        Task.Run(async () =>
                                        {
                                            await Task.Delay(5000);

                                            try
                                            {
                                                if (File.Exists(fullPath))
                                                {
                                                    File.Delete(fullPath);
                                                }

                                                
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine("Error deleting file: " + ex.Message);
                                            }
                                        });
                                    }
                                    else
                                    {
                                        this.report = _report;
                                        this.report.DataSource = ds;
                                        // Default designs have no API name to show, so a fixed
                                        // label is used here. DownloadReport takes the same label
                                        // from the localizer instead.
                                        this.displayName = "Düzenlenmiş Varsayılan Tasarım";

                                        StateHasChanged();
                                    }
                                }
                            }
                        }
                    }


                }
            }
        }

        await base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Loads a report the same way as the first-render logic but always for in-page display, then
    /// builds the document. It needs Viewer to be captured, so call it only after the first render.
    /// </summary>
    public async Task DownloadReport(object ds, RaporSelectComponent.ReportSelectPopupResult selectResult, Type type)
    {
        if (selectResult != null && selectResult.report_id != 0)
        {
            if (!selectResult.default_report)
            {
                var request = this.Api.Send<RaporModel>(EndPoints.RaporGetInfo, ("id", selectResult.report_id.ToString()));

                if (request.Status == HttpStatusCode.OK)
                {
                    if (request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Ekleme))
                    {
                        XtraReport _report = this.reportProvider.GetReport(selectResult.report_id.ToString(), null);

                        this.report = _report;
                        this.report.DataSource = ds;

                        this.displayName = request.Response.ICERIK.adi;

                        StateHasChanged();
                    }
                }
            }
            else
            {
                var request = this.Api.Send<RaporModel>(EndPoints.RaporDefaultGet, ("id", selectResult.report_id.ToString()));

                if (request.Status == HttpStatusCode.OK)
                {
                    if (request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Ekleme))
                    {
                        XtraReport _report = this.reportProvider.GetReport("REPORT-DEFAULT-" + selectResult.report_id.ToString(), null);

                        this.report = _report;
                        this.report.DataSource = ds;
                        // Looks up the label by resource key, so it follows the current culture.
                        this.displayName = Localizer["duzenlenmisvarsayilantasarim"];

                        StateHasChanged();
                    }
                }
            }


            // The check is on the field, not on this call's result, so a report loaded by an
            // earlier call still gets rebuilt when this lookup fails.
            if (this.report == null)
            {
                return;
            }

            // The report's Name and DisplayName are overwritten with fixed values before the
            // document is created.
            this.report.Name = "214213";
            this.report.DisplayName = "122134123";

            // The document is created before it is handed to the viewer, so the viewer receives a
            // report that has already been generated.
            await this.report?.CreateDocumentAsync();

            // Assigning Viewer.Report directly bypasses the render-tree parameter, which is how a
            // report reaches the viewer when showViewer is false.
            this.Viewer.Report = this.report;

            await Viewer?.StartBuildAsync();
            await Task.Delay(10);
        }
    }

    /// <summary>
    /// Filters toolbar items by Id, removing the highlight-editing-fields and
    /// cancel-document-creation buttons. Any other item passes through unchanged.
    /// </summary>
    private void OnCustomizeToolbar(ToolbarModel toolbarModel)
    {
        toolbarModel.AllItems = toolbarModel.AllItems.Where(l => l.Id != "HighlightEditingFields").ToList();
        toolbarModel.AllItems = toolbarModel.AllItems.Where(l => l.Id != "CancelDocumentCreation").ToList();
    }


    #region TabLayoutPage Overrides
    public ITabLayoutPage Parent { get; set; }

    /// <summary>
    /// Default tab caption and key used by the tab layout for this page.
    /// </summary>
    public string Title { get; set; } = "Rapor Görüntüleyici";

    public string Id { get; set; } = "report_viewer";

    public Guid GUID { get; set; }

    /// <summary>
    /// Returning false marks this page as not single-instance in the tab layout.
    /// </summary>
    public bool SinglePage { get { return false; } }

    public TabPageFooterType FooterType { get; set; }

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    /// <summary>
    /// Set by the tab layout before the first render. OnAfterRenderAsync reads the "DataSource",
    /// "SelectResult", "Type" and "OpenInNewTab" keys from it.
    /// </summary>
    public Dictionary<string, object> PageParameters { get; set; }

    /// <summary>
    /// Backing field for FooterFragment; stays null unless the tab layout assigns a footer.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;

    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    public bool FromPopup { get; set; } = false;

    public void Dispose()
    {

    }
    #endregion
}
