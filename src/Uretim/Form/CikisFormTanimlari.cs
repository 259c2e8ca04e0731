/*
 * Shows production exit-form definitions in an inline-editable DevExpress grid, and writes every
 * insert, update and delete through the API. BuildRenderTree wraps the grid from BuildGrid in a
 * loading panel, and BuildColumns supplies the grid's columns. Rows are loaded once, on the first
 * render, into DataSource. After that, DataSource changes only when an API call succeeds.
 * Grid_EditModelSaving and the save button handler share the saveCancelled flag, so the grid moves
 * on to a fresh new row only after a save has succeeded. Permissions decide, on each render, which
 * of the add, edit and delete buttons appear.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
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
using Client.Components.General;
using System.Linq.Expressions;

namespace Client.Pages.Uretim.Form
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout can host it, using the Title, Id and footer
    /// members declared at the end of the class.
    /// </summary>
    public class CikisFormTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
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

        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Starts as true so the panel covers the grid until the first load in OnAfterRenderAsync
        /// finishes.
        /// </summary>
        private bool LoadingPanel { get; set; } = true;

        /// <summary>
        /// MessageBox and Toast are captured from the render tree. They stay null until the first
        /// render completes, which is why every call on them uses ?..
        /// </summary>
        private MessageBox MessageBox { get; set; }
        private ToastProvider Toast { get; set; }

        private GridView grid { get; set; }

        /// <summary>
        /// The grid receives this exact list instance. Add, Remove and index assignment change it
        /// in place; only the initial load replaces it.
        /// </summary>
        private List<CikisFormTanimlariModel> DataSource { get; set; } = new();

        /// <summary>
        /// Holds the last form list that loaded successfully, so a failed request does not clear
        /// the combo box choices.
        /// </summary>
        private List<FormTanimlariModel> formList;

        /// <summary>
        /// Set by Grid_EditModelSaving when the API rejects a save, and read by the save button
        /// right after SaveChangesAsync returns.
        /// </summary>
        private bool saveCancelled;

        /// <summary>
        /// Every read of this property sends a request to the form list endpoint. It is read while
        /// rendering the type editor and twice while saving.
        /// </summary>
        protected virtual List<FormTanimlariModel> FormList
        {
            get
            {
                var response = Api.Send<List<FormTanimlariModel>>(EndPoints.UretimFormTanimlariGetList);
                // A call counts as successful only when the HTTP status is OK and DURUM equals the
                // success message. Every API call in this class uses the same test.
                if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Islem_Basarili))
                    formList = response.Response?.ICERIK ?? [];
                // Falls back to the cached list, or to an empty list if nothing was ever cached,
                // so callers never receive null.
                return formList ??= [];
            }
        }

        /// <summary>
        /// The keys are what model.moduller stores; the values are the texts shown in the tag box
        /// and in the display cell.
        /// </summary>
        protected Dictionary<int, string> ModulList { get; set; } = new()
        {
            { 1, "Genel Bilgiler" },
            { 2, "Sevk" },
            { 3, "Kargo Bilgileri" }
        };

        /// <summary>
        /// Builds a card, then a tab pane, then a bordered div, then the loading panel, which holds
        /// the grid. MessageBox and Toast are added as siblings after the card.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "tab-pane fade show active");
            builder.AddAttribute(4, "id", "uretim_statu");
            builder.AddAttribute(5, "role", "tabpanel");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(8, "style", "border-start-start-radius: 0px;");

            builder.OpenComponent<LoadingPanelComponent>(9);
            builder.AddComponentParameter(10, "IsContentBlocked", true);
            builder.AddComponentParameter(11, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(12, "IndicatorAreaVisible", false);
            builder.AddComponentParameter(13, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(14, "ZIndex", (int?)10);
            builder.AddComponentParameter(15, "Visible", LoadingPanel);
            // Keeps LoadingPanel in step when the panel component itself changes its visibility.
            builder.AddComponentParameter(16, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => LoadingPanel = value));
            // The grid is rendered as the panel's child content, so BuildGrid runs whenever the
            // panel renders that content.
            builder.AddAttribute(17, "ChildContent", (RenderFragment)BuildGrid);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These sequence numbers continue after the numbers used in the nested fragments. They
            // only need to stay fixed within each builder method for render diffing.
            builder.OpenComponent<MessageBox>(119);
            builder.AddComponentReferenceCapture(120, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(122);
            builder.AddComponentReferenceCapture(123, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        private void BuildGrid(RenderTreeBuilder builder)
        {
            // The grid is bound to DataSource. Changes made to the list in place appear on the
            // next render.
            builder.OpenComponent<GridView>(18);
            builder.AddComponentParameter(19, "Data", DataSource);
            builder.AddComponentParameter(20, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(21, "ShowFilterRow", true);
            builder.AddComponentParameter(22, "style", "height: calc(100vh - 100px);");
            builder.AddComponentParameter(23, "TextWrapEnabled", false);
            builder.AddComponentParameter(24, "ValidationEnabled", false);
            // CustomizeEditModel sets defaults on new rows before editing starts. EditModelSaving
            // performs the API write when the user saves.
            builder.AddComponentParameter(25, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, Grid_CustimizeEditModel));
            builder.AddComponentParameter(26, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
            // Edit-row mode edits cells inline, so each column's CellEditTemplate supplies its
            // editor.
            builder.AddComponentParameter(27, "EditMode", GridEditMode.EditRow);
            builder.AddAttribute(28, "Columns", (RenderFragment)BuildColumns);
            // The captured grid reference is what the add, edit, save, cancel and delete buttons
            // call into.
            builder.AddComponentReferenceCapture(117, value => grid = (GridView)value);
            builder.CloseComponent();
        }

        private void BuildColumns(RenderTreeBuilder builder)
        {
            // Command column. Its header holds the add button, display cells hold edit and delete,
            // and edit cells hold save and cancel.
            builder.OpenComponent<DxGridCommandColumn>(29);
            builder.AddComponentParameter(30, "Width", "80px");
            builder.AddAttribute(31, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header =>
            {
                // Permissions are checked each time the header renders, so a missing permission
                // simply hides the add icon.
                if (permissionManager.HasPermission("Uretim.CikisKontrolFormTanimlari.Ekle"))
                {
                    header.OpenElement(32, "a");
                    header.AddAttribute(33, "style", "text-decoration: none;");
                    header.AddAttribute(34, "class", "cursor-pointer");
                    // Opens a blank inline row. This raises CustomizeEditModel with IsNew set.
                    header.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => grid?.StartEditNewRowAsync()));
                    header.AddMarkupContent(36, "<i class=\"text-primary fas fa-plus user-select-none fs-1\"></i>");
                    header.CloseElement();
                }
            }));
            builder.AddAttribute(37, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
            {
                if (permissionManager.HasPermission("Uretim.CikisKontrolFormTanimlari.Duzenle"))
                {
                    cell.OpenElement(38, "a");
                    cell.AddAttribute(39, "style", "text-decoration: none;");
                    cell.AddAttribute(40, "class", "cursor-pointer");
                    // VisibleIndex is the row's position in the current filtered and sorted view,
                    // not its position in DataSource.
                    cell.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => grid?.StartEditRowAsync(context.VisibleIndex)));
                    cell.AddMarkupContent(42, "<i class=\"text-primary fas fa-pen user-select-none fs-1\"></i>");
                    cell.CloseElement();
                }
                if (permissionManager.HasPermission("Uretim.CikisKontrolFormTanimlari.Sil"))
                {
                    cell.OpenElement(43, "a");
                    cell.AddAttribute(44, "style", "text-decoration: none;");
                    cell.AddAttribute(45, "class", "cursor-pointer");
                    // DeleteItem converts the visible index back to the data item through
                    // grid.GetDataItem.
                    cell.AddAttribute(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context.VisibleIndex)));
                    cell.AddMarkupContent(47, "<i class=\"text-primary fas fa-trash-alt user-select-none fs-1\"></i>");
                    cell.CloseElement();
                }
            }));
            builder.AddAttribute(48, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cell =>
            {
                cell.OpenElement(49, "a");
                // The save icon saves the current row and then opens a new row straight away,
                // allowing rows to be entered one after another. It stops early if
                // Grid_EditModelSaving flagged a failure; otherwise it waits 10 ms and then opens
                // the next row.
                cell.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // The flag is reset first. Without this, a failure left over from an earlier
                    // save would stop the next row from opening after a successful save.
                    saveCancelled = false;
                    await grid?.SaveChangesAsync();
                    if (saveCancelled)
                        return;
                    await Task.Delay(10);
                    await grid?.StartEditNewRowAsync();
                }));
                cell.AddAttribute(51, "style", "text-decoration: none;");
                cell.AddAttribute(52, "class", "cursor-pointer");
                cell.AddMarkupContent(53, "<i class=\"text-primary fas fa-save user-select-none fs-1\"></i>");
                cell.CloseElement();
                cell.OpenElement(55, "a");
                // Leaves edit mode without calling Grid_EditModelSaving, so nothing is sent to the
                // API.
                cell.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => grid?.CancelEditAsync()));
                cell.AddAttribute(57, "style", "text-decoration: none;");
                cell.AddAttribute(58, "class", "cursor-pointer");
                cell.AddMarkupContent(59, "<i class=\"text-primary fas fa-times user-select-none fs-1\"></i>");
                cell.CloseElement();
            }));
            builder.CloseComponent();

            // The id column is hidden both in view and in the editor. The server assigns the id
            // when a row is inserted.
            builder.OpenComponent<DxGridDataColumn>(61);
            builder.AddComponentParameter(62, "Caption", (string)Localizer["id"]);
            builder.AddComponentParameter(63, "FieldName", "id");
            builder.AddComponentParameter(64, "DataRowEditorVisible", false);
            builder.AddComponentParameter(65, "Visible", false);
            builder.AddComponentParameter(66, "Width", "auto");
            builder.AddComponentParameter(67, "MinWidth", 100);
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(69);
            builder.AddComponentParameter(70, "Caption", (string)Localizer["aciklama"]);
            builder.AddComponentParameter(71, "FieldName", "aciklama");
            builder.AddComponentParameter(72, "Width", "auto");
            builder.AddComponentParameter(73, "MinWidth", 100);
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(75);
            builder.AddComponentParameter(76, "Caption", (string)Localizer["tur"]);
            builder.AddComponentParameter(77, "FieldName", "tur");
            builder.AddComponentParameter(78, "Width", "auto");
            builder.AddComponentParameter(79, "MinWidth", 100);
            // Display cells show tur_adi, the form name, instead of the numeric tur.
            // Grid_EditModelSaving fills tur_adi from FormList.
            builder.AddAttribute(80, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(81, "span");
                cell.AddAttribute(82, "class", "d-block fs-6 h-100 ps-1 w-100");
                cell.AddAttribute(83, "tabindex", "-1");
                cell.OpenElement(84, "span");
                cell.AddAttribute(85, "class", "align-items-center d-flex h-100 w-100 justify-content-center");
                cell.AddContent(86, ((CikisFormTanimlariModel)context.DataItem).tur_adi);
                cell.CloseElement();
                cell.CloseElement();
            }));
            builder.AddAttribute(87, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => cell =>
            {
                var model = (CikisFormTanimlariModel)context.EditModel;
                // Combo box listing the forms from FormList, showing adi and storing id. The
                // chosen value is written straight into the edit model's tur.
                cell.OpenComponent<ComboBoxInput<FormTanimlariModel, int?>>(88);
                cell.AddComponentParameter(89, "ShowLabel", false);
                cell.AddComponentParameter(90, "ShowClearButton", true);
                cell.AddComponentParameter(91, "Data", FormList);
                cell.AddComponentParameter(92, "TextFieldName", "adi");
                cell.AddComponentParameter(93, "ValueFieldName", "id");
                cell.AddComponentParameter(94, "Value", model.tur);
                cell.AddComponentParameter(95, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => model.tur = value));
                // ValueExpression tells the input which model field it is bound to.
                cell.AddComponentParameter(96, "ValueExpression", (Expression<Func<int?>>)(() => model.tur));
                cell.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(98);
            builder.AddComponentParameter(99, "Caption", (string)Localizer["moduller"]);
            // This column uses Name instead of FieldName, so it is not bound to a model field. Its
            // content comes only from the two templates below.
            builder.AddComponentParameter(100, "Name", "moduller");
            builder.AddComponentParameter(101, "Width", "auto");
            builder.AddComponentParameter(102, "MinWidth", 100);
            builder.AddAttribute(103, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
            {
                var model = (CikisFormTanimlariModel)context.DataItem;
                cell.OpenElement(104, "span");
                cell.AddAttribute(105, "class", "d-block fs-6 h-100 ps-1 w-100 justify-content-center align-items-center");
                cell.AddAttribute(106, "tabindex", "-1");
                cell.OpenElement(107, "span");
                cell.AddAttribute(108, "class", "align-items-center d-flex h-100 w-100 justify-content-center");
                // Each stored key is mapped to its ModulList text. An unknown key returns the
                // default pair, whose Value is null, and string.Join prints that as empty. For
                // example, [1, 3] gives "Genel Bilgiler, Kargo Bilgileri", while [2, 9] gives
                // "Sevk, ".
                cell.AddContent(109, string.Join(", ", model.moduller.Select(l => ModulList.FirstOrDefault(l2 => l2.Key == l).Value)));
                cell.CloseElement();
                cell.CloseElement();
            }));
            builder.AddAttribute(110, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => cell =>
            {
                var model = (CikisFormTanimlariModel)context.EditModel;
                // Tag box offering the ModulList pairs, showing Value and storing Key.
                cell.OpenComponent<DxTagBox<KeyValuePair<int, string>, int>>(111);
                cell.AddComponentParameter(112, "Data", (IEnumerable<KeyValuePair<int, string>>)ModulList);
                cell.AddComponentParameter(113, "Values", (IEnumerable<int>)model.moduller);
                // Every change replaces moduller with a new list built from the selected keys.
                cell.AddComponentParameter(114, "ValuesChanged", EventCallback.Factory.Create<IEnumerable<int>>(this, (IEnumerable<int> values) => model.moduller = values.ToList()));
                cell.AddComponentParameter(115, "TextFieldName", "Value");
                cell.AddComponentParameter(116, "ValueFieldName", "Key");
                cell.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // Replaces the default Title with the localized one.
            Title = Localizer["uretimcikisformtanimlari"];
        }

        /// <summary>
        /// Loading happens after the first render, not during initialization, so that Toast has
        /// already been captured and can report a failure.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Requests a render with the panel visible before the list request is sent.
                LoadingPanel = true;
                StateHasChanged();

                var response = Api.Send<List<CikisFormTanimlariModel>>(EndPoints.UretimCikisFormTanimlariGetList);

                if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Islem_Basarili))
                    DataSource = response.Response.ICERIK ?? [];
                else
                    Toast?.ShowError(Localizer["verilergetirilemedidahasonratekrardeneyiniz"]);

                LoadingPanel = false;
                StateHasChanged();
            }

            return base.OnAfterRenderAsync(firstRender);
        }

        private async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            // e.EditModel holds the values being edited. It is sent to the API and, if the call
            // succeeds, becomes the stored row itself.
            CikisFormTanimlariModel editableData = (CikisFormTanimlariModel)e.EditModel;

            if (e.IsNew)
            {
                // An insert returns the new record's id in ICERIK.
                var response = Api.Send<int>(EndPoints.UretimCikisFormTanimlariInsert, editableData);

                if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Islem_Basarili))
                {
                    // The id from the server and the resolved form name are written onto the edit
                    // model before it is added, so the new row displays correctly without
                    // reloading.
                    editableData.id = response.Response.ICERIK;
                    // Reading FormList sends another request. If tur matches no form, the name
                    // becomes an empty string.
                    editableData.tur_adi = FormList.FirstOrDefault(l => l.id == editableData.tur)?.adi??"";
                    DataSource.Add(editableData);
                }
                else
                {
                    // Cancelling tells the grid the save did not happen, and saveCancelled stops
                    // the save button from opening a new row.
                    e.Cancel = true;
                    saveCancelled = true;
                    // The server's MESAJ is shown when there is one; otherwise a localized message
                    // is used.
                    Toast?.ShowError(response.Response?.MESAJ ?? Localizer["kayitisleminizyapilamadilutfentekrardeneyin"]);
                }
            }
            else
            {
                // For updates, only the status and DURUM are checked; the bool in ICERIK is not
                // read.
                var response = Api.Send<bool>(EndPoints.UretimCikisFormTanimlariUpdate, editableData);
                // tur_adi is refreshed before the result is checked, so the edit model receives
                // the new name even when the update fails.
                editableData.tur_adi = FormList.FirstOrDefault(l => l.id == editableData.tur)?.adi ?? "";
                if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Islem_Basarili))
                    DataSource[DataSource.IndexOf(e.DataItem as CikisFormTanimlariModel)] = editableData;
                else
                {
                    e.Cancel = true;
                    saveCancelled = true;
                    Toast?.ShowError(response.Response?.MESAJ ?? Localizer["guncellemeislemiyapilamadilutfentekrardeneyin"]);
                }
            }
        }

        protected virtual async Task DeleteItem(int index)
        {
            // Only an explicit No stops the delete; any other dialog result continues.
            var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"],"Soru");
            if (result == DialogResult.No)
                return;

            // The visible index is resolved through the grid, so sorting and filtering do not
            // point the delete at the wrong row.
            var deletedItem = grid?.GetDataItem(index) as CikisFormTanimlariModel;
            if (deletedItem != null)
            {
                // The id is sent as a single name and value pair.
                var response = Api.Send<bool>(EndPoints.UretimCikisFormTanimlariDelete, new[] { ("id", deletedItem.id.ToString()) });
                // Unlike update, delete also requires ICERIK to be true before the row is removed
                // locally.
                if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Islem_Basarili) && (response.Response?.ICERIK ?? false))
                    DataSource.Remove(deletedItem);
                else
                    Toast?.ShowError(response.Response?.MESAJ ?? Localizer["statusilinirkenhataolustu"]);
            }
        }

        protected virtual void Grid_CustimizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            // Only new rows are changed. Existing rows keep their stored tur.
            if (e.IsNew)
            {
                CikisFormTanimlariModel model = (CikisFormTanimlariModel)e.EditModel;
                // New rows start with tur set to 0 before the user picks a form.
                model.tur = 0;
            }
        }

        /// <summary>
        /// The members from here on fulfil ITabLayoutPage. Title starts with a fixed text that
        /// OnInitializedAsync then replaces.
        /// </summary>
        public ITabLayoutPage Parent { get; set; }
        public string Title { get; set; } = "Üretim Çıkış Form Tanımları";
        public string Id { get; set; } = "uretim_cikisform_tanimlari";
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true for this page.
        /// </summary>
        public bool SinglePage => true;
        public TabPageFooterType FooterType { get; set; }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Exposes the private footer fragment field through the interface property.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        public bool FromPopup { get; set; }

        public void Dispose()
        {

        }
    }
}
