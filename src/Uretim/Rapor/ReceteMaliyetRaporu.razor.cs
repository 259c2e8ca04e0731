/*
 * Collects recipe cost report filters (stocks, unit, stock type, level) and turns the API's answer
 * into either a report tab or an Excel download. OnInitializedAsync fills the stock type choices,
 * the default level and the tab footer. BuildRenderTree then draws RaporComponent with the filter
 * controls, a toast host, a report selector and a popup for editing Excel headers, capturing a
 * reference to each. After the first render the unit list is fetched and the output type defaults
 * to 1. The footer's print button calls ClickedPrintButton, which posts model and branches on
 * raporComponent.ciktitipi.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Pages.Rapor;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.Uretim.Rapor
{
    /// <summary>
    /// Tab page that also keeps a list of popup selection callbacks. The list is handed to the
    /// stock select box as PageFunctions, and OnPopupItemSelected runs whatever it holds.
    /// </summary>
    public class ReceteMaliyetRaporu : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Starts true. It is set false once the first-render unit load ends, and again when a
        /// successful print opens a report tab.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        public List<Filtre> Filters { get; set; } = new List<Filtre>();
        /// <summary>
        /// Passed unchanged to RaporComponent as its ReportId parameter.
        /// </summary>
        public int reportId { get; set; } = 77;
        /// <summary>
        /// Request sent by ClickedPrintButton. Filter callbacks write stok, stok_tur and seviye
        /// into it as the user edits. mamul_birimi is filled only at print time, from
        /// seciliBirimList.
        /// </summary>
        private ReceteMaliyetRaporuRequestModel model { get; set; } = new ReceteMaliyetRaporuRequestModel();
        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null until the first render.
        /// Its ciktitipi chooses between a report tab (1) and Excel (2), and its rapor is passed on
        /// to the opened tab.
        /// </summary>
        SatisDagitim.Fatura.Raporlar.RaporComponent raporComponent { get; set; }
        public string stokText { get; set; }

        /// <summary>
        /// Maps each stock type key to a localized name. It is assigned in OnInitializedAsync and
        /// read by selectedstoktur and the stock type dropdown, so it must be filled before the
        /// first render.
        /// </summary>
        private Dictionary<int, string> Filtre_StokTurList;

        /// <summary>
        /// Units offered in the unit dropdown. It stays empty unless the first-render load
        /// succeeds.
        /// </summary>
        protected List<StokBirimModel> birimList = new List<StokBirimModel>();
        /// <summary>
        /// Units the user picked. On print their adi values become model.mamul_birimi, with null
        /// names sent as empty strings.
        /// </summary>
        protected List<StokBirimModel> seciliBirimList { get; set; } = new List<StokBirimModel>();
        /// <summary>
        /// Bridges model.stok_tur, a list of keys, to the dropdown's object-typed selection.
        /// Reading returns the dictionary entries whose keys are in model.stok_tur; for example,
        /// keys [2, 4] give the mamul and hammadde entries. Writing accepts only a List of
        /// KeyValuePair and stores its keys; any other value is ignored and leaves model.stok_tur
        /// unchanged.
        /// </summary>
        public object selectedstoktur { get => Filtre_StokTurList.Where(l => model.stok_tur.Contains(l.Key)); set { if (value is List<KeyValuePair<int, string>> items) { model.stok_tur = items.Select(l => l.Key).ToList(); } } }

        /// <summary>
        /// Pairs each report field name with the header text used in the Excel export. The header
        /// popup's grid binds to this same list and edits display_name and visible in place. Those
        /// edits therefore last for this page instance and reach the next export.
        /// </summary>
        private List<ExcelHeaderColumns> ExcelHeaderColumns = new List<ExcelHeaderColumns>()
        {
            new ExcelHeaderColumns(){ column_name = "stok_id", display_name = "Stok Id"},
            new ExcelHeaderColumns(){ column_name = "stok_kod", display_name = "Stok Kod"},
            new ExcelHeaderColumns(){ column_name = "stok_adi", display_name = "Stok Adı"},
            new ExcelHeaderColumns(){ column_name = "miktar", display_name = "Miktar"},
            new ExcelHeaderColumns(){ column_name = "birim", display_name = "Birim"},
            new ExcelHeaderColumns(){ column_name = "tutar", display_name = "Tutar"},
        };
        [Inject]
        private Microsoft.Extensions.Localization.IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        /// <summary>
        /// Set by a reference capture in BuildRenderTree. ClickedPrintButton calls it through ?.,
        /// so an error shown before it exists is silently dropped instead of throwing.
        /// </summary>
        Client.Components.General.ToastProvider Toast { get; set; }
        RaporAc RaporAc { get; set; }
        Client.Comps.RaporSelectComponent raporSelectComponent { get; set; }
        /// <summary>
        /// On the first render only, loads the unit list, then hides the loading panel and
        /// re-renders so the unit dropdown shows the loaded items. For the same render, Blazor
        /// calls OnAfterRender before this method.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Api.Send returns its result synchronously, so the call runs on a pool thread
                // through Task.Run and is awaited. WhenAll around a single task just waits for
                // that one task.
                await Task.WhenAll(
                    Task.Run(() =>
                    {
                        var response = Api.Send<List<StokBirimModel>>(EndPoints.StokBirimGetList);
                        if (response.Status == HttpStatusCode.OK)
                        {
                            // The list is kept only when the HTTP status is OK, DURUM equals the
                            // success message and ICERIK is non-null. Any other outcome leaves
                            // birimList empty and tells the user nothing.
                            if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Başarılı)
                                && response.Response.ICERIK != null)
                            {
                                birimList = response.Response.ICERIK;
                            }
                        }
                    })
                    );

                // InvokeAsync routes StateHasChanged through the renderer's dispatcher, because
                // birimList was assigned on a pool thread.
                LoadingPanelVisible = false;
                await InvokeAsync(StateHasChanged);
            }
            base.OnAfterRender(firstRender);
        }

        public string Title { get; set; } = "Reçete Maliyet Raporu";
        Components.General.Popup HeaderColumnSettingPopup { get; set; }
        Components.General.GridView grid { get; set; }
        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private System.Net.Http.HttpClient HttpClient { get; set; }
        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private Client.Services.EnumService EnumService { get; set; }
        [Inject]
        private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject]
        private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject]
        private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private Client.Services.ParametreService parametreler { get; set; }
        [Inject]
        private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }
        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private Client.Services.ApiService Api { get; set; }

        [Inject]
        private Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }


        /// <summary>
        /// On the first render raporComponent has just been captured. The output type is therefore
        /// set to 1, the PDF entry of ExportTypes, and a re-render lets the child show that choice.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                if (raporComponent != null)
                {
                    raporComponent.ciktitipi = 1;
                }

                StateHasChanged();
            }

            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Print button handler; it needs raporComponent to have been captured by a render. It
        /// shows the loading overlay, posts model, and on success either opens a report tab or
        /// downloads Excel. Both the success branch and the failure branch hide the overlay before
        /// finishing.
        /// </summary>
        protected virtual async Task ClickedPrintButton()
        {
            await LoadingManager.Show();

            // The unit selection is copied into the request here, not in the dropdown callback. A
            // null list gives an empty list, and two selected units named "X" and null give ["X",
            // ""].
            model.mamul_birimi = seciliBirimList?.Select(l => l.adi ?? "")?.ToList() ?? new List<string>();
            // The selected report definition, read before the call and handed to the opened tab as
            // SelectResult.
            var rapor = raporComponent.rapor;
            // Synchronous call that posts model. On success ICERIK holds one ReceteMaliyetRaporu,
            // whose rapor rows feed the Excel export.
            var result = Api.Send<QUAVINEXModels.Models.Rapor.ReceteMaliyetRaporu>(EndPoints.ReceteMaliyetRaporuGet, model);
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Başarılı)
                    && result.Response.ICERIK != null)
                {
                    // The overlay is hidden before branching, so it is closed for both output
                    // types and for an unmatched ciktitipi.
                    await LoadingManager.Hide();
                    // ciktitipi values match the ExportTypes keys given to RaporComponent: 1 for
                    // PDF, 2 for Excel. Any other value falls through to the return and produces
                    // no output.
                    if (raporComponent.ciktitipi == 1)
                    {
                        var tabLayout = TabPageManager.GetTabLayout();
                        // When no tab layout is available, nothing opens and no message is shown.
                        if (tabLayout != null)
                        {
                            LoadingPanelVisible = false;
                            // RaporAc receives the single result wrapped in a one-item list as
                            // DataSource, along with the selected report and the result's model
                            // type.
                            await tabLayout.OpenPage<RaporAc>(new (string, object)[]
                            {
                                ("DataSource",  new List<QUAVINEXModels.Models.Rapor.ReceteMaliyetRaporu>(){result.Response.ICERIK} ),
                                ("SelectResult",  rapor),
                                ("Type", typeof(QUAVINEXModels.Models.Rapor.ReceteMaliyetRaporu)),
                            });
                        }
                    }
                    else if (raporComponent.ciktitipi == 2)
                    {
                        // Passes ExcelHeaderColumns as currently edited in the header popup, so
                        // renamed headers from that grid go into this file.
                        var excelByte = ExcelExportService.ExportToExcel(result.Response.ICERIK.rapor, ExcelHeaderColumns);
                        var base64 = Convert.ToBase64String(excelByte);
                        // The file name carries the current local date in day-month-year form,
                        // giving Uretim_Recete_Maliyet_Raporu-DD-MM-YYYY.xlsx.
                        var excelName = $"Uretim_Recete_Maliyet_Raporu-{DateTime.Now.ToString("dd-MM-yyyy")}.xlsx";
                        await JsRuntime.InvokeVoidAsync("downloadFileFromBytes", excelName, base64);
                    }

                    // Returning here keeps a successful result from reaching the error toast
                    // below.
                    return;
                }
            }
            await LoadingManager.Hide();
            // Reached on a non-OK status, a non-success DURUM or a null ICERIK. The API's MESAJ is
            // shown when present, otherwise a localized generic error.
            Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
        }

        /// <summary>
        /// Builds the markup by hand with RenderTreeBuilder. Sequence numbers are fixed per call
        /// site and restart inside each nested fragment. The diff matches frames across renders by
        /// these numbers, so they must stay constant when the markup is edited.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<SatisDagitim.Fatura.Raporlar.RaporComponent>(0);
            __builder.AddComponentParameter(1, "Model", model);
            __builder.AddComponentParameter(2, "PageName", Id);
            __builder.AddComponentParameter(3, "ReportId", reportId);
            __builder.AddComponentParameter(4, "ExportTypes", new Dictionary<int, string>() { { 1, "PDF" }, { 2, "Excel" } });
            // Filter panel content: four CustomFilterComponent blocks (stock, unit, stock type,
            // level) stacked in a column. Each block has a header text summarizing its current
            // value.
            __builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(filterBuilder =>
            {
                filterBuilder.OpenElement(0, "div");
                filterBuilder.AddAttribute(1, "class", "d-flex flex-column gap-3 w-100");

                filterBuilder.OpenComponent<CustomFilterComponent<int>>(2);
                filterBuilder.AddComponentParameter(3, "Caption", Localizer["stok"].Value);
                filterBuilder.AddComponentParameter(4, "UseHeaderText", true);
                filterBuilder.AddComponentParameter(5, "HeaderText", stokText);
                filterBuilder.AddComponentParameter(6, "ChildContent", (RenderFragment)(stokBuilder =>
                {
                    stokBuilder.OpenComponent<QuavinexPageSelectBox<StokModel, Client.Pages.Stok.StokAra>>(0);
                    stokBuilder.AddComponentParameter(1, "IsMultipleSelect", true);
                    // A single selection replaces model.stok with one id; a null model gives [0].
                    stokBuilder.AddComponentParameter(2, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<StokModel>>(this, args =>
                    {
                        model.stok = new List<int>() { args.Model?.id ?? 0 };
                    }));
                    // A multi-selection replaces model.stok with all chosen ids and sets the
                    // header to their codes joined by commas. For example, codes A1 and B2 give
                    // "A1, B2".
                    stokBuilder.AddComponentParameter(3, "MultipleSelected", new Action<List<StokModel>>(stoklar =>
                    {
                        stokText = string.Join(", ", stoklar.Select(l => l.kod));
                        model.stok = stoklar.Select(l => l.id).ToList();
                    }));
                    // Gives the select box this page and the callback list that
                    // OnPopupItemSelected runs.
                    stokBuilder.AddComponentParameter(4, "CurrentPage", (ITabLayoutPage)this);
                    stokBuilder.AddComponentParameter(5, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    stokBuilder.AddComponentParameter(6, "Text", stokText);
                    stokBuilder.AddComponentParameter(7, "TextChanged", EventCallback.Factory.Create<string>(this, text =>
                    {
                        stokText = text;
                    }));
                    stokBuilder.AddComponentParameter(8, "TextExpression", (Expression<Func<string>>)(() => stokText));
                    stokBuilder.CloseComponent();
                }));
                filterBuilder.CloseComponent();

                filterBuilder.OpenComponent<CustomFilterComponent<string>>(7);
                filterBuilder.AddComponentParameter(8, "Caption", Localizer["birim"].Value);
                filterBuilder.AddComponentParameter(9, "UseHeaderText", true);
                // The header lists the selected unit names joined by commas; an empty selection
                // gives an empty header.
                filterBuilder.AddComponentParameter(10, "HeaderText", string.Join(", ", seciliBirimList.Select(l => l.adi)));
                filterBuilder.AddComponentParameter(11, "ChildContent", (RenderFragment)(birimBuilder =>
                {
                    birimBuilder.OpenComponent<QuavinexDropdownBox<StokBirimModel>>(0);
                    birimBuilder.AddComponentParameter(1, "TextFieldName", "adi");
                    birimBuilder.AddComponentParameter(2, "ListBoxData", (IEnumerable<StokBirimModel>)birimList);
                    birimBuilder.AddComponentParameter(3, "SelectedValues", (object)seciliBirimList);
                    birimBuilder.AddComponentParameter(4, "ListboxRenderMode", seciliBirimList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                    birimBuilder.AddComponentParameter(5, "SelectionMode", ListBoxSelectionMode.Single);
                    // The dropdown reports its selection as an object. It is cast to a List of
                    // StokBirimModel and the page re-renders so the header updates.
                    // model.mamul_birimi is not touched until print.
                    birimBuilder.AddComponentParameter(6, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, selected =>
                    {
                        seciliBirimList = (List<StokBirimModel>)selected;
                        StateHasChanged();
                    }));
                    birimBuilder.AddComponentParameter(7, "CloseOnSelected", false);
                    birimBuilder.AddComponentParameter(8, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    birimBuilder.CloseComponent();
                }));
                filterBuilder.CloseComponent();

                filterBuilder.OpenComponent<CustomFilterComponent<int>>(12);
                filterBuilder.AddComponentParameter(13, "Caption", Localizer["stokturu"].Value);
                filterBuilder.AddComponentParameter(14, "UseHeaderText", true);
                // Shows the names of stock types whose keys are in model.stok_tur, in
                // Filtre_StokTurList order. For example, stok_tur [4, 1] shows malzeme then
                // hammadde, the names for keys 1 and 4.
                filterBuilder.AddComponentParameter(15, "HeaderText", string.Join(", ", Filtre_StokTurList
                    .Where(l => selectedstoktur is IEnumerable<KeyValuePair<int, string>> secili && secili.Any(m => m.Key == l.Key))
                    .Select(l => l.Value)));
                filterBuilder.AddComponentParameter(16, "ChildContent", (RenderFragment)(turBuilder =>
                {
                    turBuilder.OpenComponent<QuavinexDropdownBox<KeyValuePair<int, string>>>(0);
                    turBuilder.AddComponentParameter(1, "ValueFieldName", "Key");
                    turBuilder.AddComponentParameter(2, "TextFieldName", "Value");
                    turBuilder.AddComponentParameter(3, "ListBoxData", (IEnumerable<KeyValuePair<int, string>>)Filtre_StokTurList);
                    // Passes the entry sequence computed from model.stok_tur, which is rebuilt on
                    // every render.
                    turBuilder.AddComponentParameter(4, "SelectedValues", selectedstoktur);
                    turBuilder.AddComponentParameter(5, "ListboxRenderMode", Filtre_StokTurList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                    turBuilder.AddComponentParameter(6, "SelectionMode", ListBoxSelectionMode.Single);
                    // Only a List of KeyValuePair updates the filter. Other shapes are ignored,
                    // though the page still re-renders.
                    turBuilder.AddComponentParameter(7, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, selected =>
                    {
                        if (selected is List<KeyValuePair<int, string>> turler)
                        {
                            // Goes through the selectedstoktur setter, which reduces the entries
                            // to their keys in model.stok_tur.
                            selectedstoktur = turler.ToList();
                        }
                        StateHasChanged();
                    }));
                    turBuilder.AddComponentParameter(8, "CloseOnSelected", false);
                    turBuilder.AddComponentParameter(9, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    turBuilder.AddComponentParameter(10, "ShowDropdownButton", true);
                    turBuilder.CloseComponent();
                }));
                filterBuilder.CloseComponent();

                filterBuilder.OpenComponent<CustomFilterComponent<string>>(17);
                filterBuilder.AddComponentParameter(18, "Caption", Localizer["seviye"].Value);
                filterBuilder.AddComponentParameter(19, "UseHeaderText", true);
                // Shows the current level, which is 4 by default from OnInitializedAsync.
                filterBuilder.AddComponentParameter(20, "HeaderText", model.seviye.ToString());
                filterBuilder.AddComponentParameter(21, "ChildContent", (RenderFragment)(seviyeBuilder =>
                {
                    seviyeBuilder.OpenComponent<QUAVINEXInput<int>>(0);
                    seviyeBuilder.AddComponentParameter(1, "Type", InputGroupType.Number);
                    seviyeBuilder.AddComponentParameter(2, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    seviyeBuilder.AddComponentParameter(3, "Label", Localizer["seviye"].Value);
                    seviyeBuilder.AddComponentParameter(4, "Value", model.seviye);
                    seviyeBuilder.AddComponentParameter(5, "CssClass", "form-control p-2 d-flex");
                    // Writes the level straight into model with no range check.
                    seviyeBuilder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<int>(this, seviye =>
                    {
                        model.seviye = seviye;
                    }));
                    seviyeBuilder.CloseComponent();
                }));
                filterBuilder.CloseComponent();

                filterBuilder.CloseElement();
            }));
            // Captures the rendered child so ClickedPrintButton and OnAfterRender can read its
            // ciktitipi and rapor. The field stays null until this render has happened.
            __builder.AddComponentReferenceCapture(6, component => raporComponent = (SatisDagitim.Fatura.Raporlar.RaporComponent)component);
            __builder.CloseComponent();

            __builder.OpenComponent<ToastProvider>(7);
            __builder.AddComponentReferenceCapture(8, component => Toast = (ToastProvider)component);
            __builder.CloseComponent();

            __builder.OpenComponent<Client.Comps.RaporSelectComponent>(9);
            __builder.AddComponentReferenceCapture(10, component => raporSelectComponent = (Client.Comps.RaporSelectComponent)component);
            __builder.CloseComponent();

            // Header-column popup, opened by the footer's column settings button. Its grid edits
            // ExcelHeaderColumns rows directly.
            __builder.OpenComponent<Popup>(11);
            __builder.AddComponentParameter(12, "Width", "50vw");
            __builder.AddComponentParameter(13, "Height", "40vh");
            __builder.AddComponentParameter(14, "Body", (RenderFragment<IPopupElementInfo>)(popupContext => bodyBuilder =>
            {
                bodyBuilder.OpenElement(0, "div");
                bodyBuilder.AddAttribute(1, "class", "col-12 overflow-auto");
                bodyBuilder.OpenComponent<GridView>(2);
                bodyBuilder.AddComponentParameter(3, "Data", ExcelHeaderColumns);
                bodyBuilder.AddComponentParameter(4, "style", "height: 40vh;");
                bodyBuilder.AddComponentParameter(5, "ValidationEnabled", false);
                bodyBuilder.AddComponentParameter(6, "VirtualScrollingEnabled", true);
                bodyBuilder.AddComponentParameter(7, "Pager", false);
                bodyBuilder.AddComponentParameter(8, "Columns", (RenderFragment)(columnBuilder =>
                {
                    columnBuilder.OpenComponent<DxGridDataColumn>(0);
                    columnBuilder.AddComponentParameter(1, "Caption", Localizer["kolonadi"].Value);
                    columnBuilder.AddComponentParameter(2, "FieldName", "column_name");
                    columnBuilder.AddComponentParameter(3, "Width", "auto");
                    columnBuilder.AddComponentParameter(4, "MinWidth", 50);
                    columnBuilder.CloseComponent();

                    columnBuilder.OpenComponent<DxGridDataColumn>(5);
                    columnBuilder.AddComponentParameter(6, "Caption", Localizer["gorunenadi"].Value);
                    columnBuilder.AddComponentParameter(7, "FieldName", "display_name");
                    columnBuilder.AddComponentParameter(8, "Width", "auto");
                    columnBuilder.AddComponentParameter(9, "MinWidth", 50);
                    // The display name column renders a text box per row. Typing writes the new
                    // value into that row's ExcelHeaderColumns item, the same object the next
                    // Excel export receives.
                    columnBuilder.AddComponentParameter(10, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(cellContext => cellBuilder =>
                    {
                        cellBuilder.OpenComponent<DxTextBox>(0);
                        cellBuilder.AddComponentParameter(1, "Text", (string)cellContext.Value);
                        cellBuilder.AddComponentParameter(2, "TextExpression", (Expression<Func<string>>)(() => (string)cellContext.Value));
                        cellBuilder.AddComponentParameter(3, "TextChanged", EventCallback.Factory.Create<string>(this, displayName =>
                        {
                            ((Client.Utilities.ExcelHeaderColumns)cellContext.DataItem).display_name = displayName;
                        }));
                        cellBuilder.CloseComponent();
                    }));
                    columnBuilder.CloseComponent();

                    columnBuilder.OpenComponent<DxGridDataColumn>(11);
                    columnBuilder.AddComponentParameter(12, "Caption", Localizer["aktifpasif"].Value);
                    columnBuilder.AddComponentParameter(13, "FieldName", "visible");
                    columnBuilder.AddComponentParameter(14, "Width", "auto");
                    columnBuilder.AddComponentParameter(15, "MinWidth", 50);
                    // The visible column renders a checkbox per row. Changing it sets that row's
                    // visible flag in place on the shared ExcelHeaderColumns item.
                    columnBuilder.AddComponentParameter(16, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(checkContext => checkBuilder =>
                    {
                        checkBuilder.OpenComponent<DxCheckBox<bool>>(0);
                        checkBuilder.AddComponentParameter(1, "Checked", (bool)checkContext.Value);
                        checkBuilder.AddComponentParameter(2, "CheckedExpression", (Expression<Func<bool>>)(() => (bool)checkContext.Value));
                        checkBuilder.AddComponentParameter(3, "CheckedChanged", EventCallback.Factory.Create<bool>(this, visible =>
                        {
                            ((Client.Utilities.ExcelHeaderColumns)checkContext.DataItem).visible = visible;
                        }));
                        checkBuilder.CloseComponent();
                    }));
                    columnBuilder.CloseComponent();
                }));
                bodyBuilder.AddComponentReferenceCapture(9, component => grid = (GridView)component);
                bodyBuilder.CloseComponent();
                bodyBuilder.CloseElement();
            }));
            // Captured so the footer's column settings button can call Show on it.
            __builder.AddComponentReferenceCapture(15, component => HeaderColumnSettingPopup = (Popup)component);
            __builder.CloseComponent();
        }


        #region TabPageLayout

        /// <summary>
        /// Footer markup handed to the tab layout through FooterFragment. It is built in
        /// OnInitializedAsync and is null before that.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public string Id { get; set; } = "rapor_recetemaliyetraporu";


        #region Layout
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => false;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.KapatKaydetYazdir;


        public bool FromPopup { get; set; } = false;

        /// <summary>
        /// Drops any pending popup selection callbacks without running them.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Callbacks waiting for a popup selection; shared with the stock select box as
        /// PageFunctions.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();
        /// <summary>
        /// Runs each registered callback in order with the chosen item, awaiting each one before
        /// the next. It then clears the list, so each registration fires at most once. If a
        /// callback throws, the rest are skipped and the list is not cleared.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var item in PageSelectBox_PopupSelectFunctions)
                await item.Invoke(data);

            PageSelectBox_PopupSelectFunctions.Clear();
        }
        #endregion

        /// <summary>
        /// Contains no awaits, so it completes before the first render. The title, footer, stock
        /// type list and default level are all in place when BuildRenderTree first reads them.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // The localized title replaces the fixed default set on the property.
            Title = Localizer["recetemaliyetraporu"];

            // The footer holds three buttons: print (ClickedPrintButton), column settings (shows
            // the header popup) and close.
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "Text", Localizer["yazdir"].Value);
                __builder.AddComponentParameter(4, "TooltipText", Localizer["yazdir"].Value);
                __builder.AddComponentParameter(5, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
                __builder.AddComponentParameter(6, "IconCssClass", "fas fa-print");
                __builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedPrintButton()));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(8);
                __builder.AddComponentParameter(9, "Text", Localizer["kolonlariduzenle"].Value);
                __builder.AddComponentParameter(10, "TooltipText", Localizer["excelkolonlariniduzenle"].Value);
                __builder.AddComponentParameter(11, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-150px");
                __builder.AddComponentParameter(12, "IconCssClass", "fas fa-gear");
                // HeaderColumnSettingPopup is set by a reference capture in BuildRenderTree, so
                // this button relies on the page having rendered.
                __builder.AddComponentParameter(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HeaderColumnSettingPopup.Show()));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(14);
                __builder.AddComponentParameter(15, "Text", Localizer["kapat"].Value);
                __builder.AddComponentParameter(16, "TooltipText", Localizer["kapat"].Value);
                __builder.AddComponentParameter(17, "CssClass", "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
                __builder.AddComponentParameter(18, "IconCssClass", "fas fa-times");
                // Closes this page in the current tab layout, passing true as the second argument.
                // Nothing happens when no layout is found.
                __builder.AddComponentParameter(19, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.ClosePage(this, true);
                    }
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };
            // Keys are the values stored in model.stok_tur. Names are localized once here, so they
            // keep the culture active at initialization.
            Filtre_StokTurList = new()
{
    { 1, Localizer["malzeme"] },
    { 2, Localizer["mamul"] },
    { 3, Localizer["yarimamul"] },
    { 4, Localizer["hammadde"] },
    { 5, Localizer["hizmet"] },
    { 7, Localizer["masraf"] }
};
            // Default level, shown in the level filter and sent unless the user changes it.
            model.seviye = 4;
        }
        #endregion
        /// <summary>
        /// Releases nothing; the method only satisfies IDisposable.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
