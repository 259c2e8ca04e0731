/*
 * Builds a Blazor tab page that collects a date range and a set of branches, sends them to the
 * production detail report endpoint, and downloads the returned rows as an Excel file. On first
 * render the page sets the range to the current calendar year, loads the branch list and selects
 * every branch. The footer, built in OnInitializedAsync, holds three buttons. Print calls
 * ClickedPrintButton, which fills the model's branch ids and calls the API. Edit columns opens a
 * popup grid that changes ExcelHeaderColumns in place, and the next export uses those changes.
 * Close removes the tab through the tab layout manager.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Fatura;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;
using Client.Components.Resources;
using Client.Components.General;
using Client.Components.FilterComponent;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Enums = QUAVINEXModels.Enums;
using Client.Helper;
using Client.Pages.Rapor;
using Client.Pages.SatisDagitim.Fatura.Raporlar;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.XtraReports.Templates;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using Starterkit._keenthemes.libs;
using Client.Comps;
using QUAVINEXModels.Models.Universal;

namespace Client.Pages.Uretim.Rapor
{
    public partial class UretimDetayRaporu : ComponentBase
    {
        #region Managers

        /// <summary>
        /// Localizer string localizer
        /// </summary>
        [Inject] IStringLocalizer<Resource> Localizer { get; set; } = null!;

        [Inject] private PermissionManager permissionManager { get; set; } = null!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = null!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] private System.Net.Http.HttpClient HttpClient { get; set; } = null!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] private EnumService EnumService { get; set; } = null!;
        [Inject] private DateTimeService DateTimeService { get; set; } = null!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] private ParametreService parametreler { get; set; } = null!;
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = null!;
        /// <summary>
        /// Used synchronously in ClickedPrintButton and passed to ApiManager.GetSubeList when
        /// branches load.
        /// </summary>
        [Inject] private ApiService Api { get; set; } = null!;
        /// <summary>
        /// Shown before the report request and hidden on every exit path of ClickedPrintButton.
        /// </summary>
        [Inject] private LoadingManager LoadingManager { get; set; } = null!;
        [Inject] private IKTTheme KTTheme { get; set; } = null!;

        #endregion

        #region Sayfa Bilgileri

        /// <summary>
        /// Sent unchanged to RaporComponent as its ReportId parameter.
        /// </summary>
        public int reportId { get; set; } = 6;
        /// <summary>
        /// Starts true and is set to false only after the first-render branch load finishes in
        /// OnAfterRenderAsync.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        public List<Filtre> Filters { get; set; } = new();

        /// <summary>
        /// Raporda kullanılan model.
        /// </summary>
        private UretimDetayRaporuRequestModel model { get; set; } = new UretimDetayRaporuRequestModel();

        #endregion

        #region Veri Depoları

        /// <summary>
        /// Sube Select Box için oluşturulan birim listesi
        /// </summary>
        private List<SubeModel> SubeList { get; set; } = new();
        /// <summary>
        /// Holds the branches the user selected. It drives the filter header text and becomes
        /// model.islem_subesi at print time. After the first render it is the same list instance as
        /// SubeList, until the dropdown replaces it.
        /// </summary>
        private List<SubeModel> SeciliSube { get; set; } = new();

        /// <summary>
        /// Header definitions passed with the result rows to ExcelExportService.ExportToExcel. The
        /// popup grid writes display_name and visible straight onto these objects, so edits last
        /// for the life of the page and apply to every later export.
        /// </summary>
        private List<ExcelHeaderColumns> ExcelHeaderColumns { get; set; } = new()
        {
            new ExcelHeaderColumns(){column_name = "baslangic_tarih", display_name = "Başlangıç Tarih"},
            new ExcelHeaderColumns(){column_name = "bitis_tarih", display_name = "Biriş Tarih"},
            new ExcelHeaderColumns(){column_name = "uretim_no", display_name = "Üretim No"},
            new ExcelHeaderColumns(){column_name = "mamul_kod", display_name = "Mamül Kod"},
            new ExcelHeaderColumns(){column_name = "mamul_aciklamasi", display_name = "Mamül Açıklaması"},
            new ExcelHeaderColumns(){column_name = "mamul_miktar", display_name = "Mamül Miktar"},
            new ExcelHeaderColumns(){column_name = "mamul_birim", display_name = "Mamül Birim"},
            new ExcelHeaderColumns(){column_name = "mamul_birim_maliyet", display_name = "Mamül Birim Maliyet"},
            new ExcelHeaderColumns(){column_name = "mamul_maliyet_toplam", display_name = "Mamül Maliyet Toplamı"},
            new ExcelHeaderColumns(){column_name = "mamul_giris_depo", display_name = "Mamül Giriş Depo"},
            new ExcelHeaderColumns(){column_name = "mamul_giris_depo_kod", display_name = "Mamül Giriş Depo Kod"},
            new ExcelHeaderColumns(){column_name = "sarf_kodu", display_name = "Sarf Kod"},
            new ExcelHeaderColumns(){column_name = "sarf_aciklamasi", display_name = "Sarf Açıklaması"},
            new ExcelHeaderColumns(){column_name = "sarf_miktar", display_name = "Sarf Miktar"},
            new ExcelHeaderColumns(){column_name = "sarf_birim", display_name = "Sarf Birim"},
            new ExcelHeaderColumns(){column_name = "sarf_birim_maliyet", display_name = "Sarf Birim Maliyet"},
            new ExcelHeaderColumns(){column_name = "sarf_maliyet_toplam", display_name = "Sarf Maliyet Toplam"},
            new ExcelHeaderColumns(){column_name = "sarf_cikis_depo", display_name = "Sarf Çıkış Depo"},
            new ExcelHeaderColumns(){column_name = "sarf_cikis_depo_kod", display_name = "Sarf Çıkış Depo Kod"},
        };

        #endregion

        #region Components
        /// <summary>
        /// These references are set by AddComponentReferenceCapture during rendering, so they stay
        /// null until the first render completes.
        /// </summary>
        private RaporComponent? raporComponent { get; set; }
        private ToastProvider? Toast { get; set; }
        private RaporAc? RaporAc { get; set; }
        private RaporSelectComponent? raporSelectComponent { get; set; }
        private Popup? HeaderColumnSettingPopup { get; set; }
        private GridView? grid { get; set; }
        #endregion

        /// <summary>
        /// Builds the render tree by hand. The sequence numbers are fixed literals that Blazor's
        /// diff uses to match frames between renders. Each call site needs its own stable number,
        /// and existing ones should not be renumbered.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<RaporComponent>(0);
            // Passes the same model instance the date inputs write to, so RaporComponent sees the
            // current range without a re-bind.
            __builder.AddComponentParameter(1, "Model", model);
            // Id comes from the ITabLayoutPage half of this class, so the page name and the tab id
            // stay the same value.
            __builder.AddComponentParameter(2, "PageName", Id);
            __builder.AddComponentParameter(3, "ReportId", reportId);
            // Offers only one export choice, key 2 labelled Excel, which matches the Excel-only
            // branch in ClickedPrintButton.
            __builder.AddComponentParameter(4, "ExportTypes", new Dictionary<int, string>() { { 2, "Excel" } });
            __builder.AddAttribute(5, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenElement(6, "div");
                __builder2.AddAttribute(7, "class", "d-flex flex-column gap-3 w-100");

                __builder2.OpenComponent<CustomFilterComponent<int>>(8);
                __builder2.AddComponentParameter(9, "Caption", (string)Localizer["tarih"]);
                __builder2.AddComponentParameter(10, "UseHeaderText", true);
                // Shows the collapsed filter as start and end dates in dd.MM.yyyy format joined by
                // " - ". Because it reads the model on each render, it reflects the first-render
                // defaults once StateHasChanged runs.
                __builder2.AddComponentParameter(11, "HeaderText", model.baslangic_tarih.ToString("dd.MM.yyyy") + " - " + model.bitis_tarih.ToString("dd.MM.yyyy"));
                __builder2.AddAttribute(12, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<QUAVINEXInput<DateTime>>(13);
                    __builder3.AddComponentParameter(14, "Type", InputGroupType.Date);
                    __builder3.AddComponentParameter(15, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    __builder3.AddComponentParameter(16, "Label", (string)Localizer["baslangictarihi"]);
                    __builder3.AddComponentParameter(17, "Value", model.baslangic_tarih);
                    __builder3.AddComponentParameter(18, "CssClass", "form-control p-2 d-flex");
                    // Stores the picked date directly in the model. Nothing here enforces that the
                    // start date comes before the end date.
                    __builder3.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime e) => { model.baslangic_tarih = e; }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(20, "\r\n\r\n                ");

                    __builder3.OpenComponent<QUAVINEXInput<DateTime>>(21);
                    __builder3.AddComponentParameter(22, "Type", InputGroupType.Date);
                    __builder3.AddComponentParameter(23, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    __builder3.AddComponentParameter(24, "Label", (string)Localizer["bitistarihi"]);
                    __builder3.AddComponentParameter(25, "Value", model.bitis_tarih);
                    __builder3.AddComponentParameter(26, "CssClass", "form-control p-2 d-flex");
                    __builder3.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime e) => { model.bitis_tarih = e; }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(28, "\r\n        ");

                __builder2.OpenComponent<CustomFilterComponent<int>>(29);
                __builder2.AddComponentParameter(30, "Caption", (string)Localizer["sube"]);
                __builder2.AddComponentParameter(31, "UseHeaderText", true);
                // Joins the selected branch names with ", ". With no branch selected the header is
                // an empty string.
                __builder2.AddComponentParameter(32, "HeaderText", string.Join(", ", SeciliSube.Select(l => l.adi)));
                __builder2.AddAttribute(33, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<QuavinexDropdownBox<SubeModel>>(34);
                    __builder3.AddComponentParameter(35, "TextFieldName", "adi");
                    __builder3.AddComponentParameter(36, "ListBoxData", SubeList);
                    __builder3.AddComponentParameter(37, "SelectedValues", SeciliSube);
                    // Switches to virtual list rendering above 50 branches. For example, 51
                    // branches render virtually and 50 render in full.
                    __builder3.AddComponentParameter(38, "ListboxRenderMode", SubeList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                    __builder3.AddComponentParameter(39, "SelectionMode", ListBoxSelectionMode.Multiple);
                    __builder3.AddComponentParameter(40, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, (object e) =>
                    {
                        // Replaces the selection with the list the dropdown reports, cast to
                        // List<SubeModel>. StateHasChanged then refreshes the header text built
                        // from SeciliSube.
                        SeciliSube = (List<SubeModel>)e;
                        StateHasChanged();
                    }));
                    // Keeps the dropdown open after each pick so several branches can be chosen in
                    // one opening, matching the Multiple selection mode.
                    __builder3.AddComponentParameter(41, "CloseOnSelected", false);
                    __builder3.AddComponentParameter(42, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            // Captures the report component so OnAfterRender can set its output type and
            // ClickedPrintButton can read it.
            __builder.AddComponentReferenceCapture(43, value => raporComponent = (RaporComponent)value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(44, "\r\n\r\n\r\n");

            __builder.OpenComponent<ToastProvider>(45);
            __builder.AddComponentReferenceCapture(46, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(47, "\r\n");

            __builder.OpenComponent<RaporSelectComponent>(48);
            __builder.AddComponentReferenceCapture(49, value => raporSelectComponent = (RaporSelectComponent)value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(50, "\r\n\r\n");

            __builder.OpenComponent<Popup>(51);
            __builder.AddComponentParameter(52, "Width", "50vw");
            __builder.AddComponentParameter(53, "Height", "40vh");
            // Renders the column-settings grid bound directly to ExcelHeaderColumns, with paging
            // off and virtual scrolling on. The grid holds one row per header definition.
            __builder.AddAttribute(54, "Body", (RenderFragment<IPopupElementInfo>)(popupContext => __builder2 =>
            {
                __builder2.OpenElement(55, "div");
                __builder2.AddAttribute(56, "class", "col-12 overflow-auto");
                __builder2.OpenComponent<GridView>(57);
                __builder2.AddComponentParameter(58, "Data", ExcelHeaderColumns);
                __builder2.AddComponentParameter(59, "style", "height: 40vh;");
                __builder2.AddComponentParameter(60, "ValidationEnabled", false);
                __builder2.AddComponentParameter(61, "VirtualScrollingEnabled", true);
                __builder2.AddComponentParameter(62, "Pager", false);
                __builder2.AddAttribute(63, "Columns", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<DxGridDataColumn>(64);
                    __builder3.AddComponentParameter(65, "Caption", (string)Localizer["kolonadi"]);
                    __builder3.AddComponentParameter(66, "FieldName", "column_name");
                    __builder3.AddComponentParameter(67, "Width", "auto");
                    __builder3.AddComponentParameter(68, "MinWidth", 50);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(69, "\r\n                    ");

                    __builder3.OpenComponent<DxGridDataColumn>(70);
                    __builder3.AddComponentParameter(71, "Caption", (string)Localizer["gorunenadi"]);
                    __builder3.AddComponentParameter(72, "FieldName", "display_name");
                    __builder3.AddComponentParameter(73, "Width", "auto");
                    __builder3.AddComponentParameter(74, "MinWidth", 50);
                    __builder3.AddAttribute(75, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => __builder4 =>
                    {
                        __builder4.OpenComponent<DxTextBox>(76);
                        // Shows the current display_name. TextChanged writes the new text onto the
                        // row's ExcelHeaderColumns object rather than onto a copy.
                        __builder4.AddComponentParameter(77, "Text", (string)context.Value);
                        __builder4.AddComponentParameter(78, "TextExpression", (Expression<Func<string>>)(() => (string)context.Value));
                        __builder4.AddComponentParameter(79, "TextChanged", EventCallback.Factory.Create<string>(this, (string value) =>
                        {
                            ((Client.Utilities.ExcelHeaderColumns)context.DataItem).display_name = value;
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(80, "\r\n                    ");

                    __builder3.OpenComponent<DxGridDataColumn>(81);
                    __builder3.AddComponentParameter(82, "Caption", (string)Localizer["aktifpasif"]);
                    __builder3.AddComponentParameter(83, "FieldName", "visible");
                    __builder3.AddComponentParameter(84, "Width", "auto");
                    __builder3.AddComponentParameter(85, "MinWidth", 50);
                    __builder3.AddAttribute(86, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => __builder4 =>
                    {
                        __builder4.OpenComponent<DxCheckBox<bool>>(87);
                        // Casts the visible field to bool. The checkbox's change handler then sets
                        // visible on the same row object used by the export.
                        __builder4.AddComponentParameter(88, "Checked", (bool)context.Value);
                        __builder4.AddComponentParameter(89, "CheckedExpression", (Expression<Func<bool>>)(() => (bool)context.Value));
                        __builder4.AddComponentParameter(90, "CheckedChanged", EventCallback.Factory.Create<bool>(this, (bool value) =>
                        {
                            ((Client.Utilities.ExcelHeaderColumns)context.DataItem).visible = value;
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.AddComponentReferenceCapture(91, value => grid = (GridView)value);
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            __builder.AddComponentReferenceCapture(92, value => HeaderColumnSettingPopup = (Popup)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Runs after OnAfterRender on the first render. It sets the default range and loads
        /// branches before clearing the loading flag and re-rendering. Because this happens after
        /// the first paint, the first frame shows the model's initial dates and an empty branch
        /// list.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Sets both bounds at midnight from the local clock: the first day and the last
                // day of the current year.
                model.baslangic_tarih = new DateTime(DateTime.Now.Year, 1, 1);
                model.bitis_tarih = new DateTime(DateTime.Now.Year, 12, 31);
                await Task.WhenAll(
                Task.Run(async () =>
                {
                    // ApiManager.GetSubeList is a synchronous call here. InvokeAsync runs it and
                    // the two assignments on the renderer's dispatcher, so the fields change in
                    // the component's own context.
                    await InvokeAsync(() =>
                    {
                        SubeList = ApiManager.GetSubeList(Api);
                        // Assigns the same instance, so every loaded branch starts selected and
                        // the dropdown receives SubeList itself as its selected values.
                        SeciliSube = SubeList;
                    });
                })
                );

                LoadingPanelVisible = false;

                // Re-renders so the year range, the branch header and the dropdown data appear.
                await InvokeAsync(StateHasChanged);
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Blazor calls this before OnAfterRenderAsync on each render. On the first render it sets
        /// the report component's output type to Excel, then calls StateHasChanged to render again
        /// with that type.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                if (raporComponent != null)
                {
                    // Sets ciktitipi to the Excel value. ClickedPrintButton only produces a file
                    // when ciktitipi still equals this value.
                    raporComponent.ciktitipi = (int)PrintPageType.Excel;
                }

                StateHasChanged();
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Success requires three things: an HTTP OK status, a DURUM equal to the completed-record
        /// message, and non-null ICERIK. Any other outcome falls through to the error toast. On
        /// success with a non-Excel output type, the method returns without producing anything.
        /// </summary>
        protected virtual async Task ClickedPrintButton()
        {
            await LoadingManager.Show();

            // Copies the ids of the selected branches into the request. An empty selection sends
            // an empty list.
            model.islem_subesi = SeciliSube.Select(l => l.id).ToList();

            var rapor = raporComponent!.rapor;

            // Api.Send is called synchronously, so the UI thread waits for the response while the
            // loader is shown.
            var result = Api.Send<List<UretimDetayRaporuModel>>(EndPoints.UretimDetayRaporuGet, model); 
            if(result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.KAYIT_TAMAMLANDI) && result.Response.ICERIK != null)
                {
                    await LoadingManager.Hide();
                    if (raporComponent.ciktitipi == (int)PrintPageType.Excel)
                    {
                        // Converts the rows to xlsx bytes using the current header definitions,
                        // including any popup edits. The bytes are then Base64-encoded because the
                        // JS interop call takes them as a string.
                        Byte[] fileContent = ExcelExportService.ExportToExcel(result.Response.ICERIK ?? new(), ExcelHeaderColumns);
                        string data = Convert.ToBase64String(fileContent);
                        // Builds a file name from a fixed prefix, today's date as dd-MM-yyyy, and
                        // the .xlsx extension.
                        string filename = "Uretim_Detay_Raporu-" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";
                        // Hands the name and Base64 data to the JS function downloadFileFromBytes,
                        // which performs the browser download.
                        await JsRuntime.InvokeVoidAsync("downloadFileFromBytes", filename, data);
                    }
                    return;
                }
            }
            await LoadingManager.Hide();
            // Shows the server's MESAJ when there is one. Otherwise it shows the localized generic
            // error, which covers non-OK status, a different DURUM and null content.
            Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
        }
    }

    #region Interface

    public partial class UretimDetayRaporu : ITabLayoutPage, IDisposable
    {
        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Returns false, so the tab layout is not told to keep this page as a single instance.
        /// </summary>
        public bool SinglePage => false;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object?> PageParameters { get; set; } = null!;
        public string Title { get; set; } = "Üretim Detay Raporu";
        public string Id { get; set; } = "rapor_uretimdetayraporu";
        /// <summary>
        /// Custom tells the tab layout to use FooterFragment, which OnInitializedAsync assigns.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment = null;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; } = false;
        /// <summary>
        /// Holds callbacks that OnPopupItemSelected runs when a popup selection arrives.
        /// </summary>
        public List<Func<dynamic, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

        /// <summary>
        /// Empties the callback list without invoking anything.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
            await Task.CompletedTask;
        }

        /// <summary>
        /// Awaits each callback in registration order with the selected data, then clears the list.
        /// Each registered callback therefore runs once per selection. If a callback throws, the
        /// loop stops and the list is left uncleared.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var item in PageSelectBox_PopupSelectFunctions)
            {
                await item.Invoke(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Runs before the first render, so the localized title and the footer fragment exist by
        /// the time the tab layout draws the page.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["uretimdetayraporu"];
            // The fragment ignores the footer context and renders the same three buttons each
            // time.
            _footerFragment = context =>
            {
                return new RenderFragment(__builder =>
                {
                    __builder.OpenElement(100, "div");
                    __builder.AddAttribute(101, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                    __builder.OpenComponent<QuavinexTooltipButton>(110);
                    __builder.AddComponentParameter(111, "Text", (string)Localizer["yazdir"]);
                    __builder.AddComponentParameter(112, "TooltipText", (string)Localizer["yazdir"]);
                    __builder.AddComponentParameter(113, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
                    __builder.AddComponentParameter(114, "IconCssClass", "fas fa-print");
                    // Starts the report request and export described in ClickedPrintButton.
                    __builder.AddComponentParameter(115, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClickedPrintButton));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(122, "\r\n                ");

                    __builder.OpenComponent<QuavinexTooltipButton>(123);
                    __builder.AddComponentParameter(124, "Text", (string)Localizer["kolonlariduzenle"]);
                    __builder.AddComponentParameter(125, "TooltipText", (string)Localizer["excelkolonlariniduzenle"]);
                    __builder.AddComponentParameter(126, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-150px");
                    __builder.AddComponentParameter(127, "IconCssClass", "fas fa-gear");
                    // Opens the column-settings popup through the reference captured in
                    // BuildRenderTree. That reference is only set once the page has rendered.
                    __builder.AddComponentParameter(128, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => HeaderColumnSettingPopup!.Show()));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(135, "\r\n                ");

                    __builder.OpenComponent<QuavinexTooltipButton>(136);
                    __builder.AddComponentParameter(137, "Text", (string)Localizer["kapat"]);
                    __builder.AddComponentParameter(138, "TooltipText", (string)Localizer["kapat"]);
                    __builder.AddComponentParameter(139, "CssClass", "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
                    __builder.AddComponentParameter(140, "IconCssClass", "fas fa-times");
                    __builder.AddComponentParameter(141, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                    {
                        // Closes this page through the current tab layout. If no layout is
                        // returned, the click does nothing.
                        var tabPage = TabPageManager.GetTabLayout();
                        if (tabPage != null)
                        {
                            await tabPage.ClosePage(this, true);
                        }
                    }));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                });
            };
        }

        /// <summary>
        /// Satisfies IDisposable; there is nothing to release here.
        /// </summary>
        public void Dispose()
        {
        }
    }

    #endregion
}
