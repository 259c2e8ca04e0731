/*
 * Builds a Blazor report page for a project account statement that the tab layout hosts, rendered
 * entirely in code through BuildRenderTree rather than markup. OnCreatingPage loads the project
 * and branch lists and presets a full-year date range. The filter controls then write the user's
 * choices into the shared request model and the selection fields. The footer's print button calls
 * ClickedPrintButton, which sends the model to one of two report endpoints depending on rapor_tur
 * and either opens the result in a report tab or downloads it as an Excel file. The Excel columns
 * come from one of two editable header lists, picked by reportId and edited in a popup grid.
 */
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;

using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;

using Client.Components;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Comps;
using Client.Pages.FinansYonetimi.Cari;
using Client.Pages.SatisDagitim.Fatura.Raporlar;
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

namespace Client.Pages.ProjeYonetimi
{
    /// <summary> Proje Hesap Ekstresi Sayfasının backend işlemleri </summary>
    public class ProjeHesapEkstresi : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Injects

        /// <summary>
        /// Supplied by Blazor's dependency injection before OnInitializedAsync runs, so all
        /// injected services can be used from the first lifecycle method on.
        /// </summary>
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

        #endregion

        #region Properties

        /// <summary>
        /// Assigned once in OnInitializedAsync and exposed through FooterFragment; FooterType is
        /// Custom so this fragment supplies the page's footer buttons.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// Captured by reference in BuildRenderTree, so it is null until the first render
        /// completes; every use goes through ?. for that reason.
        /// </summary>
        private ToastProvider Toast { get; set; }

        /// <summary>
        /// Starts true and is cleared only after OnCreatingPage has finished loading the project
        /// and branch lists.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;

        public List<QUAVINEXModels.Models.Api.Filtre> Filters { get; set; } = new List<QUAVINEXModels.Models.Api.Filtre>();

        /// <summary>
        /// Holds 1 or 2, the keys offered by the report-type combo box; it picks both the endpoint
        /// in ClickedPrintButton and, through reportId, the Excel header list.
        /// </summary>
        private int rapor_tur { get; set; } = 1; // Proje Hesap Ekstresi

        /// <summary>
        /// Single request object shared by the filter callbacks, which write dates and cari codes
        /// into it, and by ClickedPrintButton, which fills the branch and project id lists just
        /// before sending it.
        /// </summary>
        private ProjeHesapEkstresiRequest model { get; set; } = new ProjeHesapEkstresiRequest();

        private CariModel SelectedCari { get; set; } = new CariModel();

        private List<SubeModel> SubeList { get; set; } = new List<SubeModel>();

        /// <summary>
        /// Selected branches; initially the same list instance as SubeList, so all branches start
        /// selected, and replaced wholesale when the dropdown reports a new selection.
        /// </summary>
        private List<SubeModel> SeciliSube { get; set; } = new List<SubeModel>();

        private List<ProjeModel> ProjeList { get; set; } = new List<ProjeModel>();

        /// <summary>
        /// Selected projects; like SeciliSube it starts as the full list, and an empty selection
        /// blocks printing.
        /// </summary>
        private List<ProjeModel> SeciliProje { get; set; } = new List<ProjeModel>();

        private string seciliProje = "";

        /// <summary>
        /// Captured from the RaporComponent render; ClickedPrintButton reads its rapor and
        /// ciktitipi members, so printing relies on the component having rendered.
        /// </summary>
        private RaporComponent raporComponent { get; set; }

        private RaporSelectComponent raporSelectComponent { get; set; }

        /// <summary>
        /// Maps rapor_tur 1 to 19 and any other value to 20; it is passed to RaporComponent as
        /// ReportId and decides which Excel header list ExcelHeaderColumns returns.
        /// </summary>
        public int reportId => rapor_tur == 1 ? 19 : 20;

        #endregion

        #region Page Properties

        public ITabLayoutPage Parent { get; set; }

        public Guid GUID { get; set; }

        public bool SinglePage => true;

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public Dictionary<string, object> PageParameters { get; set; }

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        public bool FromPopup { get; set; }

        public string Title { get; set; } = "Proje Hesap Ekstresi";

        public string Id { get; set; } = "proje_rapor";

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        /// <summary>
        /// Callbacks waiting for a popup selection; the same list is handed to both cari select
        /// boxes as PageFunctions and is drained by OnPopupItemSelected.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        #endregion

        #region Method

        protected override async Task OnInitializedAsync()
        {
            // Replaces the default title with the localized text, so the hard-coded initializer
            // only shows if localization lookup is skipped.
            Title = Localizer["projehesapekstresi"];

            // The footer is a render fragment built by hand; its sequence numbers are literals so
            // Blazor's diff can match frames between renders of the footer.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(150, "div");
                builder.AddAttribute(151, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(152);
                builder.AddComponentParameter(153, "Text", Localizer["yazdir"].Value);
                builder.AddComponentParameter(154, "TooltipText", Localizer["yazdir"].Value);
                builder.AddComponentParameter(155, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
                builder.AddComponentParameter(156, "IconCssClass", "fas fa-print");
                // The print button starts the whole report flow; validation of the project
                // selection happens inside ClickedPrintButton.
                builder.AddComponentParameter(157, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedPrintButton()));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(159);
                builder.AddComponentParameter(160, "Text", Localizer["kolonlariduzenle"].Value);
                builder.AddComponentParameter(161, "TooltipText", Localizer["excelkolonlariniduzenle"].Value);
                builder.AddComponentParameter(162, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-150px");
                builder.AddComponentParameter(163, "IconCssClass", "fas fa-gear");
                // Opens the column-settings popup captured in BuildRenderTree, which edits
                // whichever header list ExcelHeaderColumns currently returns.
                builder.AddComponentParameter(164, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HeaderColumnSettingPopup.Show()));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(166);
                builder.AddComponentParameter(167, "Text", Localizer["kapat"].Value);
                builder.AddComponentParameter(168, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(169, "CssClass", "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
                builder.AddComponentParameter(170, "IconCssClass", "fas fa-times");
                // Closes this page through the current tab layout; when GetTabLayout returns null
                // the click does nothing.
                builder.AddComponentParameter(171, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();

                    if (layout != null)
                    {
                        await layout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
        }

        /// <summary> Tab oluşturulduğunda çalışır </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // Presets the date range to the whole current calendar year, from January 1 to
            // December 31.
            model.baslangic_tarih = new DateTime(DateTime.Now.Year, 1, 1);
            model.bitis_tarih = new DateTime(DateTime.Now.Year, 12, 31);

            // Api.Send returns its result directly without an await, so this call completes before
            // the branch list is requested.
            var projeResult = Api.Send<List<ProjeModel>>(EndPoints.ProjeGetList);

            if (projeResult.Status == HttpStatusCode.OK)
            {
                // Success is recognised by DURUM equalling the message of NUMARATOR.NUMARATOR, the
                // same test ClickedPrintButton applies to report results; on any other status or
                // message the project list stays empty.
                if (projeResult.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.NUMARATOR))
                {
                    // List assignments run through InvokeAsync so they happen on the renderer's
                    // context before StateHasChanged re-renders the filters.
                    await InvokeAsync(() =>
                    {
                        // A null content falls back to an empty list; SeciliProje then shares the
                        // same instance, meaning every project is selected by default.
                        ProjeList = projeResult.Response?.ICERIK ?? new List<ProjeModel>();
                        SeciliProje = ProjeList;
                        StateHasChanged();
                    });
                }
            }

            await InvokeAsync(() =>
            {
                // The branch list is loaded whether or not the project request succeeded, and all
                // branches start selected in the same way as projects.
                SubeList = ApiManager.GetSubeList(Api);
                SeciliSube = SubeList;
                StateHasChanged();
            });

            // Hides the loading panel only after both lists are in place, then re-renders once
            // more to reflect it.
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }

        protected virtual async Task ClickedPrintButton()
        {
            // Printing needs at least one project, so a null or empty selection only shows a
            // localized error and returns before the overlay is shown; an empty branch selection
            // is not checked and goes out as an empty list.
            if (SeciliProje == null || SeciliProje.Count == 0)
            {
                Toast?.ShowError(Localizer["projeseciniz"]);
                return;
            }

            // From here on each return path that finishes normally calls LoadingManager.Hide,
            // either in the error branch or once content has arrived.
            await LoadingManager.Show();

            // Branch and project ids are copied into the model at print time, so the request
            // always reflects the latest dropdown selection rather than the state at load.
            model.islem_subesi = SeciliSube.Select(l => l.id).ToList();
            model.proje = SeciliProje.Select(l => l.id).ToList();

            // The RaporComponent's current rapor value is forwarded to the report tab as
            // SelectResult when output goes to the report screen.
            var selectResult = raporComponent.rapor;

            // rapor_tur 1 requests the statement without stock detail; any other value requests
            // the stock-detailed variant below, which mirrors this branch with a different result
            // type, endpoint and file name.
            if (rapor_tur == 1)
            {
                var result = Api.Send<List<ProjeHesapEkstresiStokDetaysizRapor>>(EndPoints.ProjeHesapEkstresiRaporu, model);

                // One combined guard covers a non-OK status, a DURUM other than the success
                // message, or missing content; any of these hides the overlay and reports the
                // error.
                if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.NUMARATOR) || result.Response?.ICERIK == null)
                {
                    await LoadingManager.Hide();
                    // The toast shows the localized DURUM text when the server sent one, otherwise
                    // the HTTP status name, for example NotFound, looked up as a localization key.
                    Toast?.ShowError(Localizer[result.Response?.DURUM ?? result.Status.ToString()]);
                    return;
                }

                // Reached only after the guard passed, so the status, DURUM and content tests
                // below all hold and execution continues into the output choice.
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.NUMARATOR))
                    {
                        if (result.Response.ICERIK != null)
                        {
                            // When content has arrived, the overlay is hidden before either
                            // output path runs.
                            await LoadingManager.Hide();

                            // The row type is passed to RaporAc alongside the data so the report
                            // page knows which model the data source contains.
                            var type = typeof(ProjeHesapEkstresiStokDetaysizRapor);

                            // ciktitipi 1 and 2 match the keys of the ExportTypes dictionary given
                            // to RaporComponent; for any other value neither branch runs and the
                            // method returns with the overlay already hidden.
                            if (raporComponent.ciktitipi == 1) // Rapor Ekranına Gönder
                            {
                                // When no tab layout is available the report tab is not opened and
                                // nothing else is shown to the user.
                                var page = TabPageManager.GetTabLayout();

                                if (page != null)
                                {
                                    var dataSource = result.Response.ICERIK;

                                    // Parameters go to the new tab as name and value tuples; the
                                    // names must match RaporAc's parameter names.
                                    await page.OpenPage<Client.Pages.Rapor.RaporAc>(("DataSource", dataSource), ("SelectResult", selectResult), ("Type", type));
                                }
                            }
                            else if (raporComponent.ciktitipi == 2) // Excel
                            {
                                // Each top-level result item carries a rapor list; SelectMany
                                // flattens them into one row list, so two items with 3 and 4 rows
                                // give a 7-row sheet, using the header list for reportId 19.
                                var excelBytes = ExcelExportService.ExportToExcel(result.Response.ICERIK.SelectMany(l => l.rapor).ToList() ?? new List<ProjeHesapEkstresiStokDetaysizRaporList>(), ExcelHeaderColumns);

                                var base64string = Convert.ToBase64String(excelBytes);

                                // The file name ends in the current date as day-month-year
                                // separated by dashes, followed by the xlsx extension.
                                string fileName = "Proje_Hesap_Ekstresi-" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";

                                // The bytes are sent as a base64 string to the JavaScript function
                                // downloadFileFromBytes, which must be defined on the hosting
                                // page.
                                await JsRuntime.InvokeVoidAsync("downloadFileFromBytes", fileName, base64string);
                            }
                        }
                    }
                }
            }
            else
            {
                // Stock-detailed variant; rapor_tur is not 1 here, so reportId is 20 and
                // ExcelHeaderColumns returns the longer list with stock columns.
                var result = Api.Send<List<ProjeHesapEkstresiStokDetayliRapor>>(EndPoints.ProjeHesapEkstresiStokDetayliRaporu, model);

                if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.NUMARATOR) || result.Response?.ICERIK == null)
                {
                    await LoadingManager.Hide();
                    Toast?.ShowError(Localizer[result.Response?.DURUM ?? result.Status.ToString()]);
                    return;
                }

                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.NUMARATOR))
                    {
                        if (result.Response.ICERIK != null)
                        {
                            // As in the first branch, the overlay is hidden before either output
                            // path runs.
                            await LoadingManager.Hide();

                            var type = typeof(ProjeHesapEkstresiStokDetayliRapor);

                            if (raporComponent.ciktitipi == 1) // Rapor Ekranına Gönder
                            {
                                var page = TabPageManager.GetTabLayout();

                                if (page != null)
                                {
                                    var dataSource = result.Response.ICERIK;

                                    await page.OpenPage<Client.Pages.Rapor.RaporAc>(("DataSource", dataSource), ("SelectResult", selectResult), ("Type", type));
                                }
                            }
                            else if (raporComponent.ciktitipi == 2) // Excel
                            {
                                // Flattens each item's rapor rows the same way as the first
                                // branch, writing them with the stock-detailed header list.
                                var excelBytes = ExcelExportService.ExportToExcel(result.Response.ICERIK.SelectMany(l => l.rapor).ToList() ?? new List<ProjeHesapEkstresiStokDetayliRaporList>(), ExcelHeaderColumns);

                                var base64string = Convert.ToBase64String(excelBytes);

                                // A distinct file-name prefix keeps the stock-detailed download
                                // apart from the plain statement.
                                string fileName = "Proje_Hesap_Ekstresi_Stok_Detayli-" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";

                                await JsRuntime.InvokeVoidAsync("downloadFileFromBytes", fileName, base64string);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops any pending selection callbacks without invoking them.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Invokes every pending callback in the order added, awaiting each before the next, then
        /// clears the list so each callback fires for only one selection.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var function in PageSelectBox_PopupSelectFunctions)
            {
                await function.Invoke(data);
            }

            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Has an empty body, so disposing the page runs no cleanup here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Layout

        /// <summary>
        /// The whole page is built here: the report shell with filters as child content, then a
        /// toast host, a report-select component and the column-settings popup, each captured by
        /// reference for later use.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<RaporComponent>(0);
            builder.AddComponentParameter(1, "Model", model);
            builder.AddComponentParameter(2, "PageName", Id);
            builder.AddComponentParameter(3, "ReportId", reportId);
            // Offers two output types whose keys 1 and 2 are the ciktitipi values
            // ClickedPrintButton branches on.
            builder.AddComponentParameter(4, "ExportTypes", new Dictionary<int, string> { { 1, "PDF" }, { 2, "Excel" } });
            // The child content is laid out as two flex columns: project, cari and date filters in
            // the first, branch and report type in the second.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(filterBuilder =>
            {
                filterBuilder.OpenElement(6, "div");
                filterBuilder.AddAttribute(7, "class", "d-flex flex-column gap-3 w-100");

                // Proje
                filterBuilder.OpenComponent<CustomFilterComponent<int>>(8);
                filterBuilder.AddComponentParameter(9, "Caption", Localizer["proje"].Value);
                filterBuilder.AddComponentParameter(10, "UseHeaderText", true);
                filterBuilder.AddComponentParameter(11, "HeaderText", seciliProje);
                filterBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenComponent<QuavinexDropdownBox<ProjeModel>>(13);
                    contentBuilder.AddComponentParameter(14, "TextFieldName", "aciklama");
                    contentBuilder.AddComponentParameter(15, "ListBoxData", (IEnumerable<ProjeModel>)ProjeList);
                    contentBuilder.AddComponentParameter(16, "SelectedValues", SeciliProje);
                    // Lists above 50 entries switch to virtual rendering so only visible rows are
                    // created; 50 or fewer render in full.
                    contentBuilder.AddComponentParameter(17, "ListboxRenderMode", ProjeList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                    contentBuilder.AddComponentParameter(18, "SelectionMode", ListBoxSelectionMode.Multiple);
                    // The dropdown reports its selection as object; it is cast to List<ProjeModel>
                    // and replaces SeciliProje, then the header text refreshes.
                    contentBuilder.AddComponentParameter(19, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, (object e) =>
                    {
                        SeciliProje = (List<ProjeModel>)e;
                        StateHasChanged();
                    }));
                    contentBuilder.AddComponentParameter(20, "CloseOnSelected", false);
                    contentBuilder.AddComponentParameter(21, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    contentBuilder.CloseComponent();
                }));
                filterBuilder.CloseComponent();

                // Cari
                filterBuilder.OpenComponent<CustomFilterComponent<int>>(23);
                filterBuilder.AddComponentParameter(24, "Caption", Localizer["cari"].Value);
                filterBuilder.AddComponentParameter(25, "UseHeaderText", true);
                filterBuilder.AddComponentParameter(26, "HeaderText", SelectedCari?.adi);
                filterBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenComponent<QuavinexPageSelectBox<CariModel, CariAra>>(28);
                    contentBuilder.AddComponentParameter(29, "InfoTooltip", Localizer["tooltip_projeyonetimi_projehesapekstresi_cari"].Value);
                    contentBuilder.AddComponentParameter(30, "Label", Localizer["cari"].Value);
                    // First select box sets the starting cari code of the range in the model.
                    contentBuilder.AddComponentParameter(31, "Selected", EventCallback.Factory.Create<CariModel>(this, (CariModel cari) =>
                    {
                        model.cari_baslangic_kod = cari.kod;
                        StateHasChanged();
                    }));
                    contentBuilder.AddComponentParameter(32, "DivCssClass", "align-items-center col-12 d-flex p-2");
                    contentBuilder.AddComponentParameter(33, "CurrentPage", (ITabLayoutPage)this);
                    // Both cari boxes receive the page and the same callback list, so a popup
                    // selection is routed back through OnPopupItemSelected.
                    contentBuilder.AddComponentParameter(34, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    contentBuilder.CloseComponent();

                    contentBuilder.OpenComponent<QuavinexPageSelectBox<CariModel, CariAra>>(36);
                    contentBuilder.AddComponentParameter(37, "InfoTooltip", Localizer["tooltip_projeyonetimi_projehesapekstresi_cari"].Value);
                    contentBuilder.AddComponentParameter(38, "Label", Localizer["cari"].Value);
                    // Second select box sets the ending cari code, so the two boxes together bound
                    // the cari range sent in the request.
                    contentBuilder.AddComponentParameter(39, "Selected", EventCallback.Factory.Create<CariModel>(this, (CariModel cari) =>
                    {
                        model.cari_bitis_kod = cari.kod;
                        StateHasChanged();
                    }));
                    contentBuilder.AddComponentParameter(40, "DivCssClass", "align-items-center col-12 d-flex p-2");
                    contentBuilder.AddComponentParameter(41, "CurrentPage", (ITabLayoutPage)this);
                    contentBuilder.AddComponentParameter(42, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    contentBuilder.CloseComponent();
                }));
                filterBuilder.CloseComponent();

                // Tarih
                filterBuilder.OpenComponent<CustomFilterComponent<int>>(44);
                filterBuilder.AddComponentParameter(45, "Caption", Localizer["tarih"].Value);
                filterBuilder.AddComponentParameter(46, "UseHeaderText", true);
                // The header summarises the range as two day.month.year dates joined by a dash.
                filterBuilder.AddComponentParameter(47, "HeaderText", model.baslangic_tarih.ToString("dd.MM.yyyy") + " - " + model.bitis_tarih.ToString("dd.MM.yyyy"));
                filterBuilder.AddAttribute(48, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenComponent<QUAVINEXInput<DateTime>>(49);
                    contentBuilder.AddComponentParameter(50, "Type", InputGroupType.Date);
                    contentBuilder.AddComponentParameter(51, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    contentBuilder.AddComponentParameter(52, "Label", Localizer["baslangictarihi"].Value);
                    contentBuilder.AddComponentParameter(53, "InfoTooltip", Localizer["tooltip_projeyonetimi_projehesapekstresi_baslangictarihi"].Value);
                    contentBuilder.AddComponentParameter(54, "Value", model.baslangic_tarih);
                    contentBuilder.AddComponentParameter(55, "CssClass", "form-control p-2 d-flex");
                    // No explicit StateHasChanged is needed: an EventCallback created with this as
                    // receiver makes ComponentBase re-render after the handler, which updates the
                    // date header.
                    contentBuilder.AddComponentParameter(56, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime e) =>
                    {
                        model.baslangic_tarih = e;
                    }));
                    contentBuilder.CloseComponent();

                    contentBuilder.OpenComponent<QUAVINEXInput<DateTime>>(58);
                    contentBuilder.AddComponentParameter(59, "Type", InputGroupType.Date);
                    contentBuilder.AddComponentParameter(60, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    contentBuilder.AddComponentParameter(61, "Label", Localizer["bitistarihi"].Value);
                    contentBuilder.AddComponentParameter(62, "InfoTooltip", Localizer["tooltip_projeyonetimi_projehesapekstresi_bitistarihi"].Value);
                    contentBuilder.AddComponentParameter(63, "Value", model.bitis_tarih);
                    contentBuilder.AddComponentParameter(64, "CssClass", "form-control p-2 d-flex");
                    contentBuilder.AddComponentParameter(65, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime e) =>
                    {
                        model.bitis_tarih = e;
                    }));
                    contentBuilder.CloseComponent();
                }));
                filterBuilder.CloseComponent();

                filterBuilder.CloseElement();

                // Second column of filters, separate from the first so the layout can place them
                // side by side.
                filterBuilder.OpenElement(67, "div");
                filterBuilder.AddAttribute(68, "class", "d-flex flex-column gap-3 w-100");

                // Şube
                filterBuilder.OpenComponent<CustomFilterComponent<int>>(69);
                filterBuilder.AddComponentParameter(70, "Caption", Localizer["sube"].Value);
                filterBuilder.AddComponentParameter(71, "UseHeaderText", true);
                // Header lists the selected branch names joined by commas; an empty selection
                // gives an empty header.
                filterBuilder.AddComponentParameter(72, "HeaderText", string.Join(", ", SeciliSube.Select(l => l.adi)));
                filterBuilder.AddAttribute(73, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenComponent<QuavinexDropdownBox<SubeModel>>(74);
                    contentBuilder.AddComponentParameter(75, "TextFieldName", "adi");
                    contentBuilder.AddComponentParameter(76, "ListBoxData", (IEnumerable<SubeModel>)SubeList);
                    contentBuilder.AddComponentParameter(77, "SelectedValues", SeciliSube);
                    contentBuilder.AddComponentParameter(78, "ListboxRenderMode", SubeList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                    contentBuilder.AddComponentParameter(79, "SelectionMode", ListBoxSelectionMode.Multiple);
                    contentBuilder.AddComponentParameter(80, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, (object e) =>
                    {
                        SeciliSube = (List<SubeModel>)e;
                        StateHasChanged();
                    }));
                    contentBuilder.AddComponentParameter(81, "CloseOnSelected", false);
                    contentBuilder.AddComponentParameter(82, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    contentBuilder.CloseComponent();
                }));
                filterBuilder.CloseComponent();

                // Rapor türü
                filterBuilder.OpenComponent<CustomFilterComponent<int?>>(84);
                filterBuilder.AddComponentParameter(85, "Caption", Localizer["rapor"].Value);
                filterBuilder.AddComponentParameter(86, "UseHeaderText", true);
                filterBuilder.AddComponentParameter(87, "HeaderText", rapor_tur == 1 ? Localizer["projehesapekstresi"].Value : Localizer["projehesapekstresistokdetayli"].Value);
                filterBuilder.AddAttribute(88, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenComponent<ComboBoxInput<KeyValuePair<int?, string>, int>>(89);
                    contentBuilder.AddComponentParameter(90, "AllowSearch", false);
                    contentBuilder.AddComponentParameter(91, "DivCssClass", "col-12");
                    contentBuilder.AddComponentParameter(92, "LabelCssClass", "d-none");
                    contentBuilder.AddComponentParameter(93, "TextFieldName", "Value");
                    contentBuilder.AddComponentParameter(94, "ValueFieldName", "Key");
                    // The two report types keyed 1 and 2; the key chosen becomes rapor_tur.
                    contentBuilder.AddComponentParameter(95, "Data", (IEnumerable<KeyValuePair<int?, string>>)new Dictionary<int?, string>
                    {
                        { 1, Localizer["projehesapekstresi"] },
                        { 2, Localizer["projehesapekstresistokdetayli"] }
                    });
                    contentBuilder.AddComponentParameter(96, "CssClass", "w-100");
                    contentBuilder.AddComponentParameter(97, "Value", rapor_tur);
                    // Changing rapor_tur re-renders through the EventCallback receiver, which
                    // updates ReportId on RaporComponent and switches the Excel header list.
                    contentBuilder.AddComponentParameter(98, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) =>
                    {
                        rapor_tur = value;
                    }));
                    // The value expression lets the combo box identify the bound field for
                    // validation and naming.
                    contentBuilder.AddComponentParameter(99, "ValueExpression", (Expression<Func<int>>)(() => rapor_tur));
                    contentBuilder.CloseComponent();
                }));
                filterBuilder.CloseComponent();

                filterBuilder.CloseElement();
            }));
            // Reference capture fills raporComponent after render; ClickedPrintButton depends on
            // it.
            builder.AddComponentReferenceCapture(100, value => raporComponent = (RaporComponent)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(102);
            builder.AddComponentReferenceCapture(103, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<RaporSelectComponent>(105);
            builder.AddComponentReferenceCapture(106, value => raporSelectComponent = (RaporSelectComponent)value);
            builder.CloseComponent();

            // Column-settings popup opened from the footer's second button.
            builder.OpenComponent<Popup>(108);
            builder.AddComponentParameter(109, "Width", "50vw");
            builder.AddComponentParameter(110, "Height", "40vh");
            builder.AddAttribute(111, "Body", (RenderFragment<IPopupElementInfo>)(popupContext => popupBuilder =>
            {
                popupBuilder.OpenElement(112, "div");
                popupBuilder.AddAttribute(113, "class", "col-12 overflow-auto");

                popupBuilder.OpenComponent<GridView>(114);
                // Data is read from ExcelHeaderColumns at render time, so the grid shows the list
                // for the current reportId; edits change the list items in place and are kept
                // separately per list for the page's lifetime.
                popupBuilder.AddComponentParameter(115, "Data", ExcelHeaderColumns);
                popupBuilder.AddComponentParameter(116, "style", "height: 40vh;");
                popupBuilder.AddComponentParameter(117, "ValidationEnabled", false);
                popupBuilder.AddComponentParameter(118, "VirtualScrollingEnabled", true);
                popupBuilder.AddComponentParameter(119, "Pager", false);
                popupBuilder.AddAttribute(120, "Columns", (RenderFragment)(columnBuilder =>
                {
                    columnBuilder.OpenComponent<DxGridDataColumn>(121);
                    columnBuilder.AddComponentParameter(122, "Caption", Localizer["kolonadi"].Value);
                    columnBuilder.AddComponentParameter(123, "FieldName", "column_name");
                    columnBuilder.AddComponentParameter(124, "Width", "auto");
                    columnBuilder.AddComponentParameter(125, "MinWidth", 50);
                    columnBuilder.CloseComponent();

                    columnBuilder.OpenComponent<DxGridDataColumn>(127);
                    columnBuilder.AddComponentParameter(128, "Caption", Localizer["gorunenadi"].Value);
                    columnBuilder.AddComponentParameter(129, "FieldName", "display_name");
                    columnBuilder.AddComponentParameter(130, "Width", "auto");
                    columnBuilder.AddComponentParameter(131, "MinWidth", 50);
                    // Edits write straight into the item's display_name, which the Excel export
                    // uses as the column caption.
                    columnBuilder.AddAttribute(132, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
                    {
                        cellBuilder.OpenComponent<DxTextBox>(133);
                        cellBuilder.AddComponentParameter(134, "Text", (string)context.Value);
                        cellBuilder.AddComponentParameter(135, "TextExpression", (Expression<Func<string>>)(() => (string)context.Value));
                        cellBuilder.AddComponentParameter(136, "TextChanged", EventCallback.Factory.Create<string>(this, (string value) =>
                        {
                            ((ExcelHeaderColumns)context.DataItem).display_name = value;
                        }));
                        cellBuilder.CloseComponent();
                    }));
                    columnBuilder.CloseComponent();

                    columnBuilder.OpenComponent<DxGridDataColumn>(138);
                    columnBuilder.AddComponentParameter(139, "Caption", Localizer["aktifpasif"].Value);
                    columnBuilder.AddComponentParameter(140, "FieldName", "visible");
                    columnBuilder.AddComponentParameter(141, "Width", "auto");
                    columnBuilder.AddComponentParameter(142, "MinWidth", 50);
                    // Toggling the checkbox writes straight into the item's visible flag used by
                    // the Excel export.
                    columnBuilder.AddAttribute(143, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
                    {
                        cellBuilder.OpenComponent<DxCheckBox<bool>>(144);
                        cellBuilder.AddComponentParameter(145, "Checked", (bool)context.Value);
                        cellBuilder.AddComponentParameter(146, "CheckedExpression", (Expression<Func<bool>>)(() => (bool)context.Value));
                        cellBuilder.AddComponentParameter(147, "CheckedChanged", EventCallback.Factory.Create<bool>(this, (bool value) =>
                        {
                            ((ExcelHeaderColumns)context.DataItem).visible = value;
                        }));
                        cellBuilder.CloseComponent();
                    }));
                    columnBuilder.CloseComponent();
                }));
                popupBuilder.AddComponentReferenceCapture(148, value => grid = (GridView)value);
                popupBuilder.CloseComponent();

                popupBuilder.CloseElement();
            }));
            builder.AddComponentReferenceCapture(149, value => HeaderColumnSettingPopup = (Popup)value);
            builder.CloseComponent();
        }

        #endregion

        #region ExcelExport

        #region HeaderColumnSetting

        private Popup HeaderColumnSettingPopup { get; set; }

        private GridView grid { get; set; }

        /// <summary>
        /// Routes reads and writes to the list for the current report: reportId 19 uses the first
        /// list, any other value the second.
        /// </summary>
        private List<ExcelHeaderColumns> ExcelHeaderColumns
        {
            get
            {
                if (reportId == 19) return ExcelHeaderColumns1;
                else return ExcelHeaderColumns2;
            }
            set
            {
                if (reportId == 19) ExcelHeaderColumns1 = value;
                else ExcelHeaderColumns2 = value;
            }
        }

        /// <summary>
        /// Column set for the statement without stock detail: 16 columns, ending with proje_id.
        /// </summary>
        private List<ExcelHeaderColumns> ExcelHeaderColumns1 = new List<ExcelHeaderColumns>
        {
            new ExcelHeaderColumns{ column_name = "tur", display_name = "Tür" },
            new ExcelHeaderColumns{ column_name = "giris_cikis", display_name = "Giriş - Çıkış" },
            new ExcelHeaderColumns{ column_name = "tarih", display_name = "Tarih" },
            new ExcelHeaderColumns{ column_name = "belge_no", display_name = "Belge No" },
            new ExcelHeaderColumns{ column_name = "islem_no", display_name = "İşlem No" },
            new ExcelHeaderColumns{ column_name = "aciklama", display_name = "Açıklama" },
            new ExcelHeaderColumns{ column_name = "cari_adi", display_name = "Cari Adı" },
            new ExcelHeaderColumns{ column_name = "cari_kod", display_name = "Cari Kod" },
            new ExcelHeaderColumns{ column_name = "gelir", display_name = "Gelir" },
            new ExcelHeaderColumns{ column_name = "gider", display_name = "Gider" },
            new ExcelHeaderColumns{ column_name = "tutar_toplam", display_name = "Tutar Toplam" },
            new ExcelHeaderColumns{ column_name = "doviz", display_name = "Döviz" },
            new ExcelHeaderColumns{ column_name = "sube", display_name = "Şube" },
            new ExcelHeaderColumns{ column_name = "depo", display_name = "Depo" },
            new ExcelHeaderColumns{ column_name = "proje", display_name = "Proje" },
            new ExcelHeaderColumns{ column_name = "proje_id", display_name = "Proje ID" }
        };

        /// <summary>
        /// Column set for the stock-detailed statement: the same first 15 columns, then 7 stock
        /// columns from stok_kod to grup, then proje_id, 23 in all.
        /// </summary>
        private List<ExcelHeaderColumns> ExcelHeaderColumns2 = new List<ExcelHeaderColumns>
        {
            new ExcelHeaderColumns{ column_name = "tur", display_name = "Tür" },
            new ExcelHeaderColumns{ column_name = "giris_cikis", display_name = "Giriş - Çıkış" },
            new ExcelHeaderColumns{ column_name = "tarih", display_name = "Tarih" },
            new ExcelHeaderColumns{ column_name = "belge_no", display_name = "Belge No" },
            new ExcelHeaderColumns{ column_name = "islem_no", display_name = "İşlem No" },
            new ExcelHeaderColumns{ column_name = "aciklama", display_name = "Açıklama" },
            new ExcelHeaderColumns{ column_name = "cari_adi", display_name = "Cari Adı" },
            new ExcelHeaderColumns{ column_name = "cari_kod", display_name = "Cari Kod" },
            new ExcelHeaderColumns{ column_name = "gelir", display_name = "Gelir" },
            new ExcelHeaderColumns{ column_name = "gider", display_name = "Gider" },
            new ExcelHeaderColumns{ column_name = "tutar_toplam", display_name = "Tutar Toplam" },
            new ExcelHeaderColumns{ column_name = "doviz", display_name = "Döviz" },
            new ExcelHeaderColumns{ column_name = "sube", display_name = "Şube" },
            new ExcelHeaderColumns{ column_name = "depo", display_name = "Depo" },
            new ExcelHeaderColumns{ column_name = "proje", display_name = "Proje" },
            new ExcelHeaderColumns{ column_name = "stok_kod", display_name = "Stok Kodu" },
            new ExcelHeaderColumns{ column_name = "stok_adi", display_name = "Stok Adı" },
            new ExcelHeaderColumns{ column_name = "miktar", display_name = "Miktar" },
            new ExcelHeaderColumns{ column_name = "birim_fiyat", display_name = "Birim Fiyat" },
            new ExcelHeaderColumns{ column_name = "kdv_tutari", display_name = "KDV Tutarı" },
            new ExcelHeaderColumns{ column_name = "tutar", display_name = "Tutar" },
            new ExcelHeaderColumns{ column_name = "grup", display_name = "Grup" },
            new ExcelHeaderColumns{ column_name = "proje_id", display_name = "Proje ID" }
        };
        #endregion

        #endregion
    }
}
