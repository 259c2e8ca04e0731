/*
 * Blazor page component, built in C# with RenderTreeBuilder, for editing how master rows keyed by
 * stok_id are split into packages and what each package contains. On first render it loads master
 * rows and detail (package) rows from the API for the page's id and the chosen section, and holds
 * them in lists bound to three DevExpress grids: master, packages and package content. The create
 * button rebuilds the package list from each master row's target count, and CalcMaster then writes
 * per-stok_id totals back onto the master rows. Selecting a package makes the content grid show
 * and edit that package's icerik list by reference. The footer save button sends master and detail
 * together to an insert or update endpoint and closes the tab on success.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Comps;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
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
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.Uretim.Form
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout can host it, pass it PageParameters, render its
    /// FooterFragment and route popup selections back through OnPopupItemSelected; Dispose releases
    /// nothing.
    /// </summary>
    public class PaketlemeForm : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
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
        [Inject] private Services.ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Captured during rendering, so they stay null until the grids have rendered; the handlers
        /// reach grid_icerik and grid_detay through null-conditional calls.
        /// </summary>
        GridView? grid_master { get; set; }
        GridView? grid_detay { get; set; }
        GridView? grid_icerik { get; set; }

        /// <summary>
        /// The grids receive these lists by reference as their Data parameter, so assigning a new
        /// list only reaches a grid after a rerender passes the new reference.
        /// </summary>
        List<UretimPaketlemeMasterModel> masterDataSource { get; set; } = new List<UretimPaketlemeMasterModel>();
        List<UretimPaketlemeDetayModel> detayDataSource { get; set; } = new List<UretimPaketlemeDetayModel>();
        /// <summary>
        /// Usually the very list stored in the selected package's icerik, so adds and removes made
        /// through the content grid change that package too.
        /// </summary>
        List<UretimPaketlemeDetayIcerikModel> detayIcerikDataSource { get; set; } = new List<UretimPaketlemeDetayIcerikModel>();
        /// <summary>
        /// Default packaging type copied into every package ClickCreateDet generates; an id of 0
        /// counts as none chosen.
        /// </summary>
        UretimPaketlemeTanimlariModel var_paketleme_turu { get; set; } = new UretimPaketlemeTanimlariModel();

        /// <summary>
        /// For an existing row, the edit model replaces the original at the position IndexOf finds;
        /// if the original is no longer in the list nothing is written, and new rows are not added
        /// here.
        /// </summary>
        protected virtual void MasterGrid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            var model = (UretimPaketlemeMasterModel)e.EditModel;
            if (!e.IsNew)
            {
                var index = masterDataSource.IndexOf(e.DataItem as UretimPaketlemeMasterModel);
                if (index >= 0)
                {
                    masterDataSource[index] = model;
                }
            }
        }
        /// <summary>
        /// Same in-place replacement for packages, then CalcMaster recomputes every master total,
        /// so a changed parca_miktari or malzeme_miktari shows in toplam_parca_miktari as soon as
        /// the cell is saved. CalcMaster runs for new rows as well, though those are not added
        /// here.
        /// </summary>
        protected virtual void DetGrid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            var model = (UretimPaketlemeDetayModel)e.EditModel;
            if (!e.IsNew)
            {
                var index = detayDataSource.IndexOf(e.DataItem as UretimPaketlemeDetayModel);
                if (index >= 0)
                {
                    detayDataSource[index] = model;
                }
            }
            CalcMaster();
        }
        /// <summary>
        /// A new content row takes the sira of the package currently selected in the package grid,
        /// or 0 when none is selected. After each add or edit, the selected package's icerik is
        /// set to the same list the content grid shows.
        /// </summary>
        protected virtual void DetIcerikGrid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            var model = (UretimPaketlemeDetayIcerikModel)e.EditModel;
            // Null when the package grid has not rendered yet or has no selection; the row is then
            // saved with sira 0 and attached to no package.
            var paket = grid_detay?.SelectedDataItem as UretimPaketlemeDetayModel;
            if (e.IsNew)
            {
                model.sira = paket?.sira ?? 0;
                detayIcerikDataSource.Add(model);
                if (paket != null)
                {
                    // Assigning the list itself ties package and grid together: later removes
                    // through the trash icon also change this package's icerik.
                    paket.icerik = detayIcerikDataSource;
                }
            }
            else
            {
                // Edits look the original up with IndexOf; if it is not found, neither the list
                // nor the package is updated.
                var index = detayIcerikDataSource.IndexOf(e.DataItem as UretimPaketlemeDetayIcerikModel);
                if (index >= 0)
                {
                    detayIcerikDataSource[index] = model;
                    if (paket != null)
                    {
                        paket.icerik = detayIcerikDataSource;
                    }
                }
            }
        }

        /// <summary>
        /// For each master row, sums over packages with the same stok_id: parca_miktari when
        /// paketleme_turu is 2, otherwise malzeme_miktari, which also covers null and any other
        /// value. Example: packages with parca_miktari 4, null and 6 under a type-2 row give 10,
        /// because Sum skips nulls; no matching packages give 0.
        /// </summary>
        protected virtual void CalcMaster()
        {
            masterDataSource.ForEach(mas =>
            {
                if (mas.paketleme_turu == 2)
                {
                    mas.toplam_parca_miktari = detayDataSource.Where(l => l.stok_id == mas.stok_id).Sum(l => l.parca_miktari);
                }
                else
                {
                    mas.toplam_parca_miktari = detayDataSource.Where(l => l.stok_id == mas.stok_id).Sum(l => l.malzeme_miktari);
                }
            });
        }
        /// <summary>
        /// Points the content grid at the clicked package's icerik; a package without one gets a
        /// fresh empty list that is attached to the package only when its first content row is
        /// saved. Values that are not packages leave the content grid unchanged, and any exception
        /// is caught and discarded.
        /// </summary>
        protected virtual void DetGrid_SelectedDataItemChanged(object data)
        {
            try
            {
                if (data is UretimPaketlemeDetayModel detay)
                {
                    detayIcerikDataSource = detay?.icerik ?? new List<UretimPaketlemeDetayIcerikModel>();
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Sequence numbers are fixed literals per call site so Blazor can diff renders; each
        /// column lambda has its own builder and restarts at 0. Layout: a top row with the section
        /// selector, the type selector and the create button, then the three grids stacked in one
        /// column, then the MessageBox and ToastProvider whose references the handlers use.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-4 mx-2");

            // Section selector with keys 1 and 2; its value is sent as tur when loading, and a
            // change goes through PaketlemeBolumChanged, which can discard the current lists.
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(4);
            builder.AddComponentParameter(5, "InfoTooltip", (string)Localizer["tooltip_finans_uretim_paketlemeform_paketmelemebolumu"]);
            builder.AddComponentParameter(6, "AllowSearch", false);
            builder.AddComponentParameter(7, "Label", (string)Localizer["paketlemebolumu"]);
            builder.AddComponentParameter(8, "TextFieldName", "Value");
            builder.AddComponentParameter(9, "ValueFieldName", "Key");
            builder.AddComponentParameter(10, "Data", new Dictionary<int, string> { { 1, "Mamül" }, { 2, "Sarf" } });
            builder.AddComponentParameter(11, "Value", var_paketleme_bolumu);
            // EventCallback.Factory with this as receiver makes Blazor rerender this component
            // after the handler finishes.
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<int?>(this, PaketlemeBolumChanged));
            builder.AddComponentParameter(13, "CssClass", "w-100 p-2");
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<UretimPaketlemeTanimlariModel>>(14);
            builder.AddComponentParameter(15, "InfoTooltip", (string)Localizer["tooltip_finans_uretim_paketlemeform_varsayilanpaketlemeturu"]);
            builder.AddComponentParameter(16, "Label", (string)Localizer["varsayilanpaketlemeturu"]);
            builder.AddComponentParameter(17, "Value", (int?)var_paketleme_turu.id);
            // Only the id is written here; the name, unit and barcode that ClickCreateDet copies
            // come from the object last passed to Selected, which replaces var_paketleme_turu as a
            // whole and rerenders.
            builder.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? val) =>
            {
                var_paketleme_turu.id = val.GetValueOrDefault();
            }));
            builder.AddComponentParameter(19, "Selected", EventCallback.Factory.Create<UretimPaketlemeTanimlariModel>(this, (UretimPaketlemeTanimlariModel val) =>
            {
                var_paketleme_turu = val;
                StateHasChanged();
            }));
            builder.CloseComponent();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-3 align-items-center d-flex p-2");
            builder.OpenComponent<QuavinexTooltipButton>(22);
            builder.AddComponentParameter(23, "Text", (string)Localizer["paketlemeyiolustur"]);
            // Rebuilds the package list from the master rows; see ClickCreateDet.
            builder.AddComponentParameter(24, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickCreateDet));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(27, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "w-100 overflow-hidden");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "row mx-0");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "col-12");

            // Master grid
            builder.OpenComponent<GridView>(34);
            builder.AddComponentParameter(35, "Data", masterDataSource);
            builder.AddComponentParameter(36, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(37, "ShowFilterRow", true);
            builder.AddComponentParameter(38, "style", "height: 30vh;");
            builder.AddComponentParameter(39, "TextWrapEnabled", false);
            builder.AddComponentParameter(40, "ValidationEnabled", false);
            builder.AddComponentParameter(41, "Pager", false);
            builder.AddComponentParameter(42, "ShowAllRows", true);
            builder.AddComponentParameter(43, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, MasterGrid_EditModelSaving));
            // EditCell mode: cells are edited in place and each one is saved through
            // MasterGrid_EditModelSaving.
            builder.AddComponentParameter(44, "EditMode", GridEditMode.EditCell);
            builder.AddComponentParameter(45, "Columns", (RenderFragment)(cols =>
            {
                // Identity columns are read-only; id, stok_id and stok_kod are hidden yet remain
                // fields of each row.
                AddDataColumn(cols, 0, "sira", "sira", editorVisible: false);
                AddDataColumn(cols, 1, "id", "id", editorVisible: false, visible: false);
                AddDataColumn(cols, 2, "stokid", "stok_id", editorVisible: false, visible: false);
                AddDataColumn(cols, 3, "stokkodu", "stok_kod", editorVisible: false, visible: false);
                AddDataColumn(cols, 4, "stokadi", "stok_adi", editorVisible: false);
                AddDataColumn(cols, 5, "miktar", "miktar", editorVisible: false);
                AddDataColumn(cols, 6, "birim", "birim", editorVisible: false);
                // The only plain editable master column; it is the target package count N that
                // ClickCreateDet works toward for that stok_id.
                AddDataColumn(cols, 7, "duzenlenecekpaketmiktari", "duzenlenecek_paket_miktari");

                cols.OpenComponent<DxGridDataColumn>(8);
                cols.AddComponentParameter(9, "Caption", (string)Localizer["paketlemeturu"]);
                cols.AddComponentParameter(10, "FieldName", "paketleme_turu");
                cols.AddComponentParameter(11, "Width", "auto");
                cols.AddComponentParameter(12, "MinWidth", 100);
                cols.AddComponentParameter(13, "TextAlignment", GridTextAlignment.Left);
                // Type 1 shows the malzemeleripaketle text; every other value, null included,
                // shows the parcabazlipaketleme text.
                cols.AddComponentParameter(14, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
                {
                    var item = (UretimPaketlemeMasterModel)context.DataItem;
                    AddCellText(cell, item.paketleme_turu == 1 ? (string)Localizer["malzemeleripaketle"] : (string)Localizer["parcabazlipaketleme"]);
                }));
                cols.AddComponentParameter(15, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => cell =>
                {
                    var edit = (UretimPaketlemeMasterModel)context.EditModel;
                    cell.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(0);
                    cell.AddComponentParameter(1, "InGrid", true);
                    cell.AddComponentParameter(2, "TextFieldName", "Value");
                    cell.AddComponentParameter(3, "ValueFieldName", "Key");
                    cell.AddComponentParameter(4, "Data", new Dictionary<int, string> { { 1, (string)Localizer["malzemeleripaketle"] }, { 2, (string)Localizer["parcabazlipaketleme"] } });
                    cell.AddComponentParameter(5, "Value", edit.paketleme_turu);
                    cell.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? val) =>
                    {
                        // PaketTurChanged updates the listed master row with this stok_id and its
                        // packages right away, before the cell edit itself is saved.
                        edit.paketleme_turu = val;
                        PaketTurChanged(edit.stok_id, val);
                    }));
                    cell.CloseComponent();
                }));
                cols.CloseComponent();

                cols.OpenComponent<DxGridDataColumn>(16);
                cols.AddComponentParameter(17, "Caption", (string)Localizer["parcamiktari"]);
                cols.AddComponentParameter(18, "FieldName", "parca_miktari");
                cols.AddComponentParameter(19, "Width", "auto");
                cols.AddComponentParameter(20, "MinWidth", 100);
                cols.AddComponentParameter(21, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
                {
                    var item = (UretimPaketlemeMasterModel)context.DataItem;
                    // parca_miktari is shown and editable only on type-2 rows; other rows show an
                    // empty cell and get no editor.
                    AddCellText(cell, item.paketleme_turu == 2 ? item.parca_miktari : null);
                }));
                cols.AddComponentParameter(22, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => cell =>
                {
                    var edit = (UretimPaketlemeMasterModel)context.EditModel;
                    if (edit.paketleme_turu == 2)
                    {
                        // Rows of any other type leave the cell empty in edit mode, so their
                        // parca_miktari cannot be changed here.
                        AddGridNumberInput(cell, edit.parca_miktari, value => edit.parca_miktari = value, () => edit.parca_miktari);
                    }
                }));
                cols.CloseComponent();

                // Filled by CalcMaster, not by the user.
                AddDataColumn(cols, 23, "toplampaketparcamiktari", "toplam_parca_miktari", editorVisible: false);
                AddDataColumn(cols, 24, "stokaciklama", "stok_aciklamasi", editorVisible: false, visible: false);
            }));
            builder.AddComponentReferenceCapture(46, value => grid_master = (GridView)value);
            builder.CloseComponent();

            // Package grid
            builder.OpenComponent<GridView>(47);
            builder.AddComponentParameter(48, "Data", detayDataSource);
            builder.AddComponentParameter(49, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(50, "ShowFilterRow", true);
            builder.AddComponentParameter(51, "style", "height: 30vh;");
            builder.AddComponentParameter(52, "TextWrapEnabled", false);
            builder.AddComponentParameter(53, "ValidationEnabled", false);
            builder.AddComponentParameter(54, "Pager", false);
            builder.AddComponentParameter(55, "ShowAllRows", true);
            builder.AddComponentParameter(56, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, DetGrid_EditModelSaving));
            // Selecting a package swaps the content grid's list; see
            // DetGrid_SelectedDataItemChanged.
            builder.AddComponentParameter(57, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, DetGrid_SelectedDataItemChanged));
            builder.AddComponentParameter(58, "EditMode", GridEditMode.EditCell);
            builder.AddComponentParameter(59, "Columns", (RenderFragment)(cols =>
            {
                AddDataColumn(cols, 0, "sira", "sira", editorVisible: false);
                AddDataColumn(cols, 1, "id", "id", editorVisible: false, visible: false);
                AddDataColumn(cols, 2, "masterid", "master_id", editorVisible: false, visible: false);
                AddDataColumn(cols, 3, "stokid", "stok_id", editorVisible: false, visible: false);
                AddDataColumn(cols, 4, "stokkodu", "stok_kod", editorVisible: false, visible: false);
                AddDataColumn(cols, 5, "stokadi", "stok_adi", editorVisible: false);

                cols.OpenComponent<DxGridDataColumn>(6);
                cols.AddComponentParameter(7, "Caption", (string)Localizer["paket"]);
                cols.AddComponentParameter(8, "FieldName", "paket");
                cols.AddComponentParameter(9, "Width", "auto");
                cols.AddComponentParameter(10, "MinWidth", 100);
                cols.AddComponentParameter(11, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
                {
                    // Displays paket_adi, while the bound field paket holds the packaging id.
                    AddCellText(cell, ((UretimPaketlemeDetayModel)context.DataItem).paket_adi);
                }));
                cols.AddComponentParameter(12, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => cell =>
                {
                    // Picking a packaging definition copies its name, unit and barcode into the
                    // edited package, while ValueChanged stores only its id in paket.
                    // PageFunctions hands this page's callback list to the select box;
                    // OnPopupItemSelected runs it when a popup page returns a choice.
                    var model = context.EditModel as UretimPaketlemeDetayModel;
                    cell.OpenComponent<QuavinexPageSelectBox<UretimPaketlemeTanimlariModel, MamulSelectBoxPage<UretimPaketlemeTanimlariModel>>>(0);
                    cell.AddComponentParameter(1, "InGrid", true);
                    cell.AddComponentParameter(2, "ReadOnly", false);
                    cell.AddComponentParameter(3, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                    cell.AddComponentParameter(4, "CurrentPage", (ITabLayoutPage)this);
                    cell.AddComponentParameter(5, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    cell.AddComponentParameter(6, "Selected", EventCallback.Factory.Create<UretimPaketlemeTanimlariModel>(this, (UretimPaketlemeTanimlariModel val) =>
                    {
                        model.paket_adi = val.adi;
                        model.birim = val.birim;
                        model.barkod = val.barkod;
                    }));
                    cell.AddComponentParameter(7, "Value", model.paket);
                    cell.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) =>
                    {
                        model.paket = value;
                    }));
                    cell.CloseComponent();
                }));
                cols.CloseComponent();

                // Unit and barcode can be typed directly and are also overwritten whenever a
                // packaging definition is picked in the paket column.
                AddDataColumn(cols, 13, "paketbirimi", "birim");
                AddDataColumn(cols, 14, "paketbarkodu", "barkod");

                cols.OpenComponent<DxGridDataColumn>(15);
                cols.AddComponentParameter(16, "Caption", (string)Localizer["parcamiktari"]);
                cols.AddComponentParameter(17, "FieldName", "parca_miktari");
                cols.AddComponentParameter(18, "Width", "auto");
                cols.AddComponentParameter(19, "MinWidth", 100);
                cols.AddComponentParameter(20, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => cell =>
                {
                    var edit = (UretimPaketlemeDetayModel)context.EditModel;
                    // The active amount column depends on the first master row with the same
                    // stok_id: parca_miktari for type 2 here, malzeme_miktari for type 1 below.
                    // With no such master row, or a null type, neither column is shown or
                    // editable.
                    var master = masterDataSource.FirstOrDefault(l => edit.stok_id == l.stok_id);
                    if (master?.paketleme_turu == 2)
                    {
                        AddGridNumberInput(cell, edit.parca_miktari, value => edit.parca_miktari = value, () => edit.parca_miktari);
                    }
                }));
                cols.AddComponentParameter(21, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
                {
                    var item = (UretimPaketlemeDetayModel)context.DataItem;
                    var master = masterDataSource.FirstOrDefault(l => item.stok_id == l.stok_id);
                    if (master?.paketleme_turu == 2)
                    {
                        AddCellText(cell, item.parca_miktari);
                    }
                }));
                cols.CloseComponent();

                cols.OpenComponent<DxGridDataColumn>(22);
                cols.AddComponentParameter(23, "Caption", (string)Localizer["malzememiktari"]);
                cols.AddComponentParameter(24, "FieldName", "malzeme_miktari");
                cols.AddComponentParameter(25, "Width", "auto");
                cols.AddComponentParameter(26, "MinWidth", 100);
                cols.AddComponentParameter(27, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => cell =>
                {
                    var edit = (UretimPaketlemeDetayModel)context.EditModel;
                    var master = masterDataSource.FirstOrDefault(l => edit.stok_id == l.stok_id);
                    if (master?.paketleme_turu == 1)
                    {
                        AddGridNumberInput(cell, edit.malzeme_miktari, value => edit.malzeme_miktari = value, () => edit.malzeme_miktari);
                    }
                }));
                cols.AddComponentParameter(28, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
                {
                    var item = (UretimPaketlemeDetayModel)context.DataItem;
                    var master = masterDataSource.FirstOrDefault(l => item.stok_id == l.stok_id);
                    if (master?.paketleme_turu == 1)
                    {
                        AddCellText(cell, item.malzeme_miktari);
                    }
                }));
                cols.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(60, value => grid_detay = (GridView)value);
            builder.CloseComponent();

            // Package content grid
            builder.OpenComponent<GridView>(61);
            builder.AddComponentParameter(62, "Data", detayIcerikDataSource);
            builder.AddComponentParameter(63, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(64, "ShowFilterRow", true);
            builder.AddComponentParameter(65, "style", "height: 30vh;");
            builder.AddComponentParameter(66, "TextWrapEnabled", false);
            builder.AddComponentParameter(67, "ValidationEnabled", false);
            builder.AddComponentParameter(68, "Pager", false);
            builder.AddComponentParameter(69, "ShowAllRows", true);
            builder.AddComponentParameter(70, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, DetIcerikGrid_EditModelSaving));
            // EditRow mode, unlike the other two grids: the whole content row is edited and
            // committed through the save icon in the command column.
            builder.AddComponentParameter(71, "EditMode", GridEditMode.EditRow);
            builder.AddComponentParameter(72, "Columns", (RenderFragment)(cols =>
            {
                cols.OpenComponent<DxGridCommandColumn>(0);
                cols.AddComponentParameter(1, "Width", "60px");
                cols.AddComponentParameter(2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => cell =>
                {
                    cell.OpenElement(0, "a");
                    cell.AddAttribute(1, "style", "text-decoration: none;");
                    cell.AddAttribute(2, "class", "cursor-pointer");
                    // The plus icon opens a new row; on save DetIcerikGrid_EditModelSaving adds it
                    // to the list.
                    cell.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        await grid_icerik?.StartEditNewRowAsync();
                    }));
                    cell.AddMarkupContent(4, "<i class=\"text-primary fas fa-plus user-select-none fs-2\"></i>");
                    cell.CloseElement();
                }));
                cols.AddComponentParameter(3, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
                {
                    cell.OpenElement(0, "a");
                    cell.AddAttribute(1, "style", "text-decoration: none;");
                    cell.AddAttribute(2, "class", "cursor-pointer");
                    // Edits the row at its visible index, which follows the current filter.
                    cell.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => grid_icerik?.StartEditRowAsync(context.VisibleIndex)));
                    cell.AddMarkupContent(4, "<i class=\"text-primary fas fa-pen user-select-none fs-1\"></i>");
                    cell.CloseElement();

                    cell.OpenElement(5, "a");
                    cell.AddAttribute(6, "style", "text-decoration: none;");
                    cell.AddAttribute(7, "class", "cursor-pointer");
                    cell.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        // Removes the row directly from the bound list, which, when shared, is
                        // also the selected package's icerik; no totals are recalculated.
                        detayIcerikDataSource.Remove((UretimPaketlemeDetayIcerikModel)grid_icerik?.GetDataItem(context.VisibleIndex));
                    }));
                    cell.AddMarkupContent(9, "<i class=\"text-primary fas fa-trash-alt user-select-none fs-1\"></i>");
                    cell.CloseElement();
                }));
                cols.AddComponentParameter(4, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cell =>
                {
                    cell.OpenElement(0, "a");
                    cell.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        // Commits the row, pauses briefly, then opens another new row so several
                        // content lines can be entered one after another.
                        await grid_icerik?.SaveChangesAsync();
                        await Task.Delay(10);
                        await grid_icerik?.StartEditNewRowAsync();
                    }));
                    cell.AddAttribute(2, "style", "text-decoration: none;");
                    cell.AddAttribute(3, "class", "cursor-pointer");
                    cell.AddMarkupContent(4, "<i class=\"text-primary fas fa-save user-select-none fs-1\"></i>");
                    cell.CloseElement();

                    cell.OpenElement(5, "a");
                    // Cancel drops the pending edit without writing to the list.
                    cell.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => grid_icerik?.CancelEditAsync()));
                    cell.AddAttribute(7, "style", "text-decoration: none;");
                    cell.AddAttribute(8, "class", "cursor-pointer");
                    cell.AddMarkupContent(9, "<i class=\"text-primary fas fa-times user-select-none fs-1\"></i>");
                    cell.CloseElement();
                }));
                cols.CloseComponent();

                // Only aciklama and miktar are entered by the user; sira is set on save from the
                // selected package.
                AddDataColumn(cols, 5, "id", "id", editorVisible: false, visible: false);
                AddDataColumn(cols, 6, "aciklama", "aciklama");
                AddDataColumn(cols, 7, "miktar", "miktar");
            }));
            builder.AddComponentReferenceCapture(73, value => grid_icerik = (GridView)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // MessageBox and Toast are used by PaketlemeBolumChanged, ClickCreateDet and
            // ClickedSaveButton, and stay null until this render has completed.
            builder.OpenComponent<MessageBox>(74);
            builder.AddComponentReferenceCapture(75, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(76);
            builder.AddComponentReferenceCapture(77, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// OpenRegion gives each column its own sequence space, so the fixed inner numbers 0 to 6
        /// repeat across calls without clashing with the caller's numbering. Parameters 3 and 4 are
        /// added only when their flag is false, leaving the grid defaults otherwise.
        /// </summary>
        private void AddDataColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName, bool editorVisible = true, bool visible = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", (string)Localizer[captionKey]);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            if (!editorVisible)
            {
                builder.AddComponentParameter(3, "DataRowEditorVisible", false);
            }
            if (!visible)
            {
                builder.AddComponentParameter(4, "Visible", false);
            }
            builder.AddComponentParameter(5, "Width", "auto");
            builder.AddComponentParameter(6, "MinWidth", 100);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shared display-cell markup with two nested spans around the value; a null value renders
        /// an empty cell.
        /// </summary>
        private static void AddCellText(RenderTreeBuilder builder, object? content)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
            builder.AddAttribute(2, "tabindex", "-1");
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100");
            builder.AddContent(5, content);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Number editor for nullable ints inside a grid cell; setValue writes straight to the edit
        /// model, and valueExpression names the field the input is bound to.
        /// </summary>
        private void AddGridNumberInput(RenderTreeBuilder builder, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<int?>>(0);
            builder.AddComponentParameter(1, "InGrid", true);
            builder.AddComponentParameter(2, "Value", value);
            builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddComponentParameter(4, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Section sent as tur on load; it starts at 1, the first key of the section selector.
        /// </summary>
        int? var_paketleme_bolumu { get; set; } = 1;

        private MessageBox? MessageBox { get; set; }
        private ToastProvider? Toast { get; set; }
        /// <summary>
        /// Loading runs only when firstRender is true, which includes the explicit call from
        /// PaketlemeBolumChanged. A missing or non-numeric id parameter leaves _id at 0, and that 0
        /// is still sent.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Parametreler kontrol ediliyor
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out long _id); // satır id'si

                // The call is synchronous; the result holds the HTTP status and a response
                // envelope with DURUM, MESAJ and ICERIK.
                var result = Api.Send<UretimPaketlemeModel>(EndPoints.UretimPaketlemeGet, ("id", _id.ToString()), ("tur", var_paketleme_bolumu.ToString()));

                if (result.Status == HttpStatusCode.OK)
                {
                    // Lists are replaced only when the status is OK, DURUM equals the success
                    // message and ICERIK is present; any other outcome keeps the current lists and
                    // shows no message.
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SORGU_BASARILI) && result.Response.ICERIK != null)
                    {
                        // The load happens after a render, so StateHasChanged is needed to pass
                        // the new lists to the grids.
                        masterDataSource = result.Response.ICERIK.master;
                        detayDataSource = result.Response.ICERIK.detay;
                        StateHasChanged();
                    }
                }
            }
            // The base call runs on every render, after the load on the first one.
            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Rebuilds detayDataSource from the master rows so each stok_id matches its
        /// duzenlenecek_paket_miktari N, keeping existing packages in list order and adding new
        /// ones from the chosen type. Packages whose stok_id has no master row are dropped, and a
        /// stok_id listed on two master rows gets its packages twice. Example: N = 5 with packages
        /// of sira 1, 2 and 4 keeps those three and adds two with sira 5 and 6; N = 2 keeps only
        /// the first two.
        /// </summary>
        protected virtual void ClickCreateDet()
        {
            // Stops with an error toast before any list changes when no type with a non-zero id is
            // chosen.
            if (var_paketleme_turu == null || var_paketleme_turu.id == 0)
            {
                Toast?.ShowError(Localizer["paketlemeturuseciliolmalidir"]);
                return;
            }

            List<UretimPaketlemeDetayModel> tempDet = new List<UretimPaketlemeDetayModel>();
            masterDataSource.ForEach(mas =>
            {
                if (detayDataSource.Any(l => l.stok_id == mas.stok_id))
                {
                    // A null N makes both comparisons false, so that row falls through to the
                    // keep-all branch.
                    if (detayDataSource.Where(l => l.stok_id == mas.stok_id).Count() > mas.duzenlenecek_paket_miktari && mas.duzenlenecek_paket_miktari != null)
                    {
                        // Take keeps the first N in list order, not the lowest sira values.
                        tempDet.AddRange(detayDataSource.Where(l => l.stok_id == mas.stok_id).Take((int)mas.duzenlenecek_paket_miktari));
                    }
                    else if (detayDataSource.Where(l => l.stok_id == mas.stok_id).Count() < mas.duzenlenecek_paket_miktari)
                    {
                        tempDet.AddRange(detayDataSource.Where(l => l.stok_id == mas.stok_id)); // paketleme

                        int? duzenlenecek = mas.duzenlenecek_paket_miktari - detayDataSource.Where(l => l.stok_id == mas.stok_id).Count() ?? null; // ne kadar oluşturulacak
                        // Continuing from the highest sira keeps numbers unique even across gaps;
                        // Max cannot fail here because the Any check guarantees at least one
                        // match.
                        int sira = detayDataSource.Where(l => l.stok_id == mas.stok_id).Max(l => l.sira) + 1; // kaçıncı paketten devam edilecek

                        for (int i = 0; i < duzenlenecek; i++)
                        {
                            // Each new package copies the default type's barcode, unit, id and
                            // name. The master's miktar goes into malzeme_miktari for type 1 or
                            // into parca_miktari for type 2, with the other field set to 0, and a
                            // null or other type sets both to 0. The kontrol fields start at 0.
                            tempDet.Add(new UretimPaketlemeDetayModel
                            {
                                barkod = var_paketleme_turu.barkod,
                                birim = var_paketleme_turu.birim,
                                kontrol = 0,
                                kontrol_miktari = 0,
                                malzeme_miktari = mas.paketleme_turu == 1 ? (masterDataSource.FirstOrDefault(l => l.stok_id == mas.stok_id)?.miktar) : 0,
                                master_id = mas.id,
                                paket = var_paketleme_turu.id,
                                paket_adi = var_paketleme_turu.adi,
                                parca_miktari = mas.paketleme_turu == 2 ? (masterDataSource.FirstOrDefault(l => l.stok_id == mas.stok_id)?.miktar) : 0,
                                sira = sira++,
                                stok_aciklamasi = mas.stok_aciklamasi,
                                stok_adi = mas.stok_adi,
                                stok_id = mas.stok_id,
                                stok_kod = mas.stok_kod
                            });
                        }
                    }
                    else
                    {
                        // Equal counts, or a null N, keep that stok_id's packages as they are.
                        tempDet.AddRange(detayDataSource.Where(l => l.stok_id == mas.stok_id)); // paketleme
                    }
                }
                else
                {
                    // Without existing packages numbering starts at 1; a null N creates none,
                    // because i < null is false.
                    int? duzenlenecek = mas.duzenlenecek_paket_miktari; // ne kadar oluşturulacak
                    int sira = 1; // kaçıncı paketten devam edilecek

                    for (int i = 0; i < duzenlenecek; i++)
                    {
                        tempDet.Add(new UretimPaketlemeDetayModel
                        {
                            barkod = var_paketleme_turu.barkod,
                            birim = var_paketleme_turu.birim,
                            kontrol = 0,
                            kontrol_miktari = 0,
                            malzeme_miktari = mas.paketleme_turu == 1 ? (masterDataSource.FirstOrDefault(l => l.stok_id == mas.stok_id)?.miktar) : 0,
                            master_id = mas.id,
                            paket = var_paketleme_turu.id,
                            paket_adi = var_paketleme_turu.adi,
                            parca_miktari = mas.paketleme_turu == 2 ? (masterDataSource.FirstOrDefault(l => l.stok_id == mas.stok_id)?.miktar) : 0,
                            sira = sira++,
                            stok_aciklamasi = mas.stok_aciklamasi,
                            stok_adi = mas.stok_adi,
                            stok_id = mas.stok_id,
                            stok_kod = mas.stok_kod
                        });
                    }
                }

            });

            // The new list replaces the old one, and CalcMaster recomputes totals from it. Kept
            // package objects retain their icerik, while new ones start without content.
            detayDataSource = tempDet;
            CalcMaster();
        }

        /// <summary>
        /// Moves each matching package's amount to the side that fits the new type: 2 puts the
        /// master's miktar into parca_miktari and zeroes malzeme_miktari, and any other value does
        /// the reverse. An unknown stok_id changes nothing. Totals are not recomputed here; they
        /// update on the next package save or package creation.
        /// </summary>
        protected virtual void PaketTurChanged(int? sid, int? val)
        {
            var master = masterDataSource.FirstOrDefault(l => l.stok_id == sid);

            if (master != null)
            {
                master.paketleme_turu = val;

                // ToList takes the matching packages before the loop updates them.
                detayDataSource.Where(l => l.stok_id == master.stok_id).ToList().ForEach(d =>
                {
                    if (val == 2)
                    {
                        d.malzeme_miktari = 0;
                        d.parca_miktari = master.miktar;
                    }
                    else
                    {
                        d.malzeme_miktari = master.miktar;
                        d.parca_miktari = 0;
                    }
                });
            }
        }
        /// <summary>
        /// The new section is stored before the question, so it stays even when the user answers
        /// No; only Yes clears both lists and reloads through OnAfterRenderAsync(true), which sends
        /// the same id with the new tur.
        /// </summary>
        protected virtual async Task PaketlemeBolumChanged(int? bolum)
        {
            var_paketleme_bolumu = bolum;
            if(await MessageBox?.ShowQuestion(Localizer["yaptiginizdegisikliklerkaydedilmeyecektironayliyormusunuz"], "Soru") == DialogResult.Yes)
            {
                masterDataSource = new List<UretimPaketlemeMasterModel>();
                detayDataSource = new List<UretimPaketlemeDetayModel>();
                StateHasChanged();
                await OnAfterRenderAsync(true);
            }
        }
        /// <summary>
        /// Master and detail lists go together in one UretimPaketlemeModel, so a single call
        /// persists the whole page state.
        /// </summary>
        protected virtual async Task ClickedSaveButton()
        {
            // Tüm datayı tek model olarak döndürme işlemi yapılıyor
            var model = new UretimPaketlemeModel()
            {
                detay = detayDataSource,
                master = masterDataSource
            };

            // Model yeni kayıt mı?
            if (masterDataSource.Any(l => l.id != 0))
            {
                // Reached when any master row has a non-zero id; an empty master list, or one with
                // only zero ids, takes the insert path instead.
                var result = Api.Send<bool>(EndPoints.UretimPaketlemeUpdate, model);

                // Success needs HTTP OK and the success DURUM, after which ICERIK tells whether
                // the server applied the change. Only a true ICERIK closes the tab; on failure the
                // server's MESAJ, when present, is shown in place of the generic text.
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SORGU_BASARILI))
                {
                    if (result.Response.ICERIK)
                    {
                        Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
                        var TabLayout = TabPageManager.GetTabLayout();
                        if (TabLayout is not null)
                        {
                            await TabLayout.ClosePage(this, true);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailkarsilastimlutfendahasonratekrardeneyiniz"]);
                }

            }
            else
            {
                // Insert path with the same success, error and close handling as update; only the
                // error resource keys differ.
                var result = Api.Send<bool>(EndPoints.UretimPaketlemeInsert, model);

                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SORGU_BASARILI))
                {
                    if (result.Response.ICERIK)
                    {
                        Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
                        var TabLayout = TabPageManager.GetTabLayout();
                        if (TabLayout is not null)
                        {
                            await TabLayout.ClosePage(this, true);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfendahasonratekrardeneyiniz"]);
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailkarsilastimlutfendahasonratekrarideneyiniz"]);
                }
            }
        }
        #region Tab Layout Codes
        /// <summary>
        /// Members required by the tab layout; SinglePage is read-only and always true.
        /// </summary>
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage { get; } = true;
        public string Title { get; set; } = "Üretim Paketleme Yönetimi";
        public string Id { get; set; } = "uretim_isemri_paketlemeyonetm";
        public bool FromPopup { get; set; } = false;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Predefined;
        public Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// The localized title replaces the default before the first render. The footer is built
        /// once here, not in BuildRenderTree; its save button runs ClickedSaveButton, and its close
        /// button closes the tab without saving.
        /// </summary>
        protected override void OnInitialized()
        {
            Title = Localizer["uretimpaketlemeyonetimi"].ToString();
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex mt-2 py-2 align-items-center");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", (string)Localizer["kaydet"]);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedSaveButton));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddComponentParameter(8, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var TabLayout = TabPageManager.GetTabLayout();
                    if (TabLayout is not null)
                    {
                        await TabLayout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
            base.OnInitialized();
        }

        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;

        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        /// <summary>
        /// Filled by the tab layout; OnAfterRenderAsync reads only the "id" key.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// The list handed to the package select box as PageFunctions; OnPopupItemSelected consumes
        /// it.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

        /// <summary>
        /// Empties the callback list without running any of the callbacks.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Runs each registered callback in order with the chosen item, awaiting each one, then
        /// clears the list so a later selection cannot reach them again.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var action in PageSelectBox_PopupSelectFunctions)
            {
                await action(data);
            }

            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public void Dispose()
        {

        }
        #endregion
    }
}
