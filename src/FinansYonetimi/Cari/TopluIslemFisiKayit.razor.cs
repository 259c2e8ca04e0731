/*
 * Builds a bulk transaction slip entry page in code with RenderTreeBuilder: a row of five labelled
 * select boxes, an editable grid over the TopluIslemFisiDetDataSource list, and three text inputs
 * beneath it. A footer fragment with save, delete and close buttons is created in
 * OnInitializedAsync and exposed through ITabLayoutPage so the hosting tab layout can draw it. The
 * Grid field is filled by a reference capture during render and is read later by the row handlers.
 * Adding a row runs through Grid_KeyUp, which saves any open edit, drops rows whose stok_id is 0
 * and opens a new row. Deleting runs through DeleteBelgeDet, which maps the grid's visible index
 * back to a list item.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Pages.FinansYonetimi.Cari;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Reflection;

namespace Client.Pages.FinansYonetimi.Cari
{
    using Components = global::Client.Components;
    /// <summary>
    /// Overrides BuildRenderTree directly instead of using Razor markup, and implements
    /// ITabLayoutPage so the tab layout can read its Title, Id, footer and page flags.
    /// </summary>
    public class TopluIslemFisiKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Inject Tanımları

        /// <summary>
        /// Resolves every caption, label and tooltip text in this page, including the Title that
        /// replaces the literal default during initialization.
        /// </summary>
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        /// <summary>
        /// Read only by the footer's close button, which asks it for the current tab layout.
        /// </summary>
        [Inject] private Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        #endregion

        /// <summary>
        /// Literal default shown until OnInitializedAsync overwrites it with the localized
        /// "topluislemfisi" text.
        /// </summary>
        public string Title { get; set; } = "Toplu İşlem Fişi";
        /// <summary>
        /// Fixed identifier that this page reports through ITabLayoutPage.
        /// </summary>
        public string Id { get; set; } = "finansyonetimi_cari_topluislemfisipage";
        public Client.Components.Models.TabPageFooterType FooterType { get; set; } = Client.Components.Models.TabPageFooterType.Default;
        /// <summary>
        /// The same list instance is handed to the grid as Data and is mutated in place by
        /// DeleteBelgeDet and Grid_KeyUp. Replacing it with a new list would break that sharing
        /// until the next render.
        /// </summary>
        protected List<ReceteDetModel> TopluIslemFisiDetDataSource = new List<ReceteDetModel>();
        /// <summary>
        /// Passed as Value to the borc, alacak and bakiye inputs. No ValueChanged callback is wired
        /// for them in this file.
        /// </summary>
        private string TextValue = "";
        private DateTime DateTimeValue = DateTime.Now;
        /// <summary>
        /// Null until the grid has rendered once and AddComponentReferenceCapture assigns it.
        /// Handlers that read it must cope with that early null.
        /// </summary>
        protected Client.Components.General.GridView Grid;

        /// <summary>
        /// Backing store for FooterFragment. It stays null until OnInitializedAsync assigns the
        /// footer builder.
        /// </summary>
        private Microsoft.AspNetCore.Components.RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public ITabLayoutPage Parent { get; set; }
        public System.Guid GUID { get; set; }
        /// <summary>
        /// Constant true, reported to the tab layout through ITabLayoutPage.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Plain pass-through to _footerFragment. An outside setter can replace the footer that
        /// OnInitializedAsync built, and a later initialization would overwrite that value again.
        /// </summary>
        public Microsoft.AspNetCore.Components.RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get
            {
                return _footerFragment;
            }
            set
            {
                _footerFragment = value;
            }
        }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Empty body. Nothing in this file subscribes to events or holds resources that need
        /// releasing.
        /// </summary>
        public void Dispose()
        {

        }

        #region Sayfa Görünümü

        /// <summary>
        /// The hard-coded sequence numbers let the renderer's diff match each call site across
        /// renders, so they must stay literal constants that increase in source order within each
        /// builder. Element opens and closes must also stay balanced, or the tree will not build.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-4 mx-2");

            // Each header select box gets only InfoTooltip and Label here. No data source or value
            // binding is passed from this file. This input and the kodu, aciklama and yetkikodu
            // inputs are typed with StokMamulResultModel.
            builder.OpenComponent<Client.Components.InputGroups.QUAVINEXSelectBoxInput<StokMamulResultModel>>(4);
            builder.AddComponentParameter(5, "InfoTooltip", (string)Localizer["tooltip_finans_cari_topluislemfisikayit_kodu"]);
            builder.AddComponentParameter(6, "Label", (string)Localizer["kodu"]);
            builder.CloseComponent();
            builder.AddMarkupContent(7, "\r\n        ");

            builder.OpenComponent<Client.Components.InputGroups.QUAVINEXSelectBoxInput<StokMamulResultModel>>(8);
            builder.AddComponentParameter(9, "InfoTooltip", (string)Localizer["tooltip_finans_cari_topluislemfisikayit_aciklama"]);
            builder.AddComponentParameter(10, "Label", (string)Localizer["aciklama"]);
            builder.CloseComponent();
            builder.AddMarkupContent(11, "\r\n        ");

            builder.OpenComponent<Client.Components.InputGroups.QUAVINEXSelectBoxInput<StokMamulResultModel>>(12);
            builder.AddComponentParameter(13, "InfoTooltip", (string)Localizer["tooltip_finans_cari_topluislemfisikayit_tarih"]);
            builder.AddComponentParameter(14, "Label", (string)Localizer["tarih"]);
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\r\n        ");

            // The only header select box typed with SubeModel instead of StokMamulResultModel.
            builder.OpenComponent<Client.Components.InputGroups.QUAVINEXSelectBoxInput<SubeModel>>(16);
            builder.AddComponentParameter(17, "InfoTooltip", (string)Localizer["tooltip_finans_cari_topluislemfisikayit_islemsubesi"]);
            builder.AddComponentParameter(18, "Label", (string)Localizer["islemsubesi"]);
            builder.CloseComponent();
            builder.AddMarkupContent(19, "\r\n        ");

            builder.OpenComponent<Client.Components.InputGroups.QUAVINEXSelectBoxInput<StokMamulResultModel>>(20);
            builder.AddComponentParameter(21, "InfoTooltip", (string)Localizer["tooltip_finans_cari_topluislemfisikayit_yetkikodu"]);
            builder.AddComponentParameter(22, "Label", (string)Localizer["yetkikodu"]);
            builder.CloseComponent();

            builder.CloseElement();
            // Closes the header row, then emits a horizontal rule as raw markup between the header
            // inputs and the grid area.
            builder.AddMarkupContent(23, "\r\n\r\n    <hr>\r\n\r\n    ");

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(26, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "w-100 overflow-hidden");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "row mx-0");
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "col-12");

            // The page's custom GridView wrapper. Its parameters are passed by name, so a
            // misspelled name only surfaces at runtime.
            builder.OpenComponent<Client.Components.General.GridView>(33);
            builder.AddComponentParameter(34, "style", "height: 50vh;");
            builder.AddComponentParameter(35, "EditOnKeyPress", true);
            builder.AddComponentParameter(36, "EnterKeyDirection", GridEnterKeyDirection.Row);
            // Passes the list by reference, so rows added or removed by the handlers below are the
            // rows the grid shows after its next render.
            builder.AddComponentParameter(37, "Data", (object)TopluIslemFisiDetDataSource);
            builder.AddComponentParameter(38, "CustomCellColumns", true);
            builder.AddComponentParameter(39, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(40, "Pager", false);
            // Created with this as the receiver, so the page re-renders after Grid_EditModelSaving
            // finishes.
            builder.AddComponentParameter(41, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
            // New rows opened by Grid_KeyUp through StartEditNewRowAsync appear at the bottom, and
            // editing uses the inline row editor.
            builder.AddComponentParameter(42, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            builder.AddComponentParameter(43, "EditMode", GridEditMode.EditRow);
            // One command column comes first, followed by data columns. Every data column here has
            // FieldName "id". Whether a column shows is set only by its Visible flag.
            builder.AddAttribute(44, "Columns", (RenderFragment)(columnsBuilder =>
            {
                // The 65px command column holds the add icon in its header and a delete icon in
                // each row, in both display and edit mode.
                columnsBuilder.OpenComponent<DxGridCommandColumn>(45);
                columnsBuilder.AddComponentParameter(46, "Width", "65px");
                columnsBuilder.AddAttribute(47, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => headerBuilder =>
                {
                    headerBuilder.OpenElement(48, "a");
                    headerBuilder.AddAttribute(49, "style", "text-decoration: none;");
                    headerBuilder.AddAttribute(50, "class", "cursor-pointer");
                    // Clicking the plus icon calls Grid_KeyUp with a made-up Insert key, so a
                    // click behaves like pressing Insert in the grid. Grid is read when the click
                    // happens, not when the fragment is built, so a click after the first render
                    // sees the captured reference.
                    headerBuilder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        Grid_KeyUp<ReceteDetModel>(new KeyboardEventArgs { Key = "Insert" }, TopluIslemFisiDetDataSource, Grid, "stok_id")));
                    headerBuilder.AddMarkupContent(52, "<i class=\"text-primary fas fa-plus user-select-none fs-2\"></i>");
                    headerBuilder.CloseElement();
                }));
                columnsBuilder.AddAttribute(53, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cellBuilder =>
                {
                    cellBuilder.OpenElement(54, "a");
                    cellBuilder.AddAttribute(55, "style", "text-decoration: none;");
                    cellBuilder.AddAttribute(56, "class", "cursor-pointer");
                    // Passes the row's visible index, not its list index. DeleteBelgeDet asks the
                    // grid which item sits at that position, because the grid's order can differ
                    // from the list's.
                    cellBuilder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteBelgeDet(context.VisibleIndex)));
                    cellBuilder.AddMarkupContent(58, "<i class=\"text-primary fas fa-trash-alt user-select-none fs-2\"></i>");
                    cellBuilder.CloseElement();
                }));
                columnsBuilder.AddAttribute(59, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => editBuilder =>
                {
                    editBuilder.OpenElement(60, "a");
                    // While editing, a null DataItem means the row being edited is a new, unsaved
                    // one, so the icon cancels the edit instead of deleting. For an existing row
                    // it removes the row just as the display-mode icon does.
                    editBuilder.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        if (context.DataItem == null)
                            await Grid.CancelEditAsync();
                        else
                            DeleteBelgeDet(context.VisibleIndex);
                    }));
                    editBuilder.AddAttribute(62, "style", "text-decoration: none;");
                    editBuilder.AddAttribute(63, "class", "cursor-pointer");
                    editBuilder.AddMarkupContent(64, "<i class=\"text-primary fas fa-trash-alt user-select-none fs-2\"></i>");
                    editBuilder.CloseElement();
                }));
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(65, "\r\n                            ");

                // These first three data columns use raw "@a_..." captions and are hidden. The
                // localized, visible columns start at moduladi.
                columnsBuilder.OpenComponent<DxGridDataColumn>(66);
                columnsBuilder.AddComponentParameter(67, "Caption", "@a_id");
                columnsBuilder.AddComponentParameter(68, "FieldName", "id");
                columnsBuilder.AddComponentParameter(69, "Width", "50");
                columnsBuilder.AddComponentParameter(70, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(71, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(72);
                columnsBuilder.AddComponentParameter(73, "Caption", "@a_key");
                columnsBuilder.AddComponentParameter(74, "FieldName", "id");
                columnsBuilder.AddComponentParameter(75, "Width", "50");
                columnsBuilder.AddComponentParameter(76, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(77, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(78);
                columnsBuilder.AddComponentParameter(79, "Caption", "@a_masid");
                columnsBuilder.AddComponentParameter(80, "FieldName", "id");
                columnsBuilder.AddComponentParameter(81, "Width", "50");
                columnsBuilder.AddComponentParameter(82, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(83, "\r\n                            ");

                // From here through masrafyeradi the columns are visible, sized automatically with
                // a 90px minimum width.
                columnsBuilder.OpenComponent<DxGridDataColumn>(84);
                columnsBuilder.AddComponentParameter(85, "Caption", (string)Localizer["moduladi"]);
                columnsBuilder.AddComponentParameter(86, "FieldName", "id");
                columnsBuilder.AddComponentParameter(87, "Width", "auto");
                columnsBuilder.AddComponentParameter(88, "MinWidth", 90);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(89, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(90);
                columnsBuilder.AddComponentParameter(91, "Caption", (string)Localizer["kodu"]);
                columnsBuilder.AddComponentParameter(92, "FieldName", "id");
                columnsBuilder.AddComponentParameter(93, "Width", "auto");
                columnsBuilder.AddComponentParameter(94, "MinWidth", 90);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(95, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(96);
                columnsBuilder.AddComponentParameter(97, "Caption", (string)Localizer["adi"]);
                columnsBuilder.AddComponentParameter(98, "FieldName", "id");
                columnsBuilder.AddComponentParameter(99, "Width", "auto");
                columnsBuilder.AddComponentParameter(100, "MinWidth", 90);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(101, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(102);
                columnsBuilder.AddComponentParameter(103, "Caption", (string)Localizer["vadetarihi"]);
                columnsBuilder.AddComponentParameter(104, "FieldName", "id");
                columnsBuilder.AddComponentParameter(105, "Width", "auto");
                columnsBuilder.AddComponentParameter(106, "MinWidth", 90);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(107, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(108);
                columnsBuilder.AddComponentParameter(109, "Caption", (string)Localizer["aciklama"]);
                columnsBuilder.AddComponentParameter(110, "FieldName", "id");
                columnsBuilder.AddComponentParameter(111, "Width", "auto");
                columnsBuilder.AddComponentParameter(112, "MinWidth", 90);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(113, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(114);
                // Amount column aligned right. Only this column and the hidden dovizkuru column
                // set TextAlignment.
                columnsBuilder.AddComponentParameter(115, "Caption", (string)Localizer["borctutari"]);
                columnsBuilder.AddComponentParameter(116, "FieldName", "id");
                columnsBuilder.AddComponentParameter(117, "Width", "auto");
                columnsBuilder.AddComponentParameter(118, "MinWidth", 90);
                columnsBuilder.AddComponentParameter(119, "TextAlignment", GridTextAlignment.Right);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(120, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(121);
                columnsBuilder.AddComponentParameter(122, "Caption", (string)Localizer["alacaktutari"]);
                columnsBuilder.AddComponentParameter(123, "FieldName", "id");
                columnsBuilder.AddComponentParameter(124, "Width", "auto");
                columnsBuilder.AddComponentParameter(125, "MinWidth", 90);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(126, "\r\n                            ");

                // Uses the literal caption "S" instead of a localized resource.
                columnsBuilder.OpenComponent<DxGridDataColumn>(127);
                columnsBuilder.AddComponentParameter(128, "Caption", "S");
                columnsBuilder.AddComponentParameter(129, "FieldName", "id");
                columnsBuilder.AddComponentParameter(130, "Width", "auto");
                columnsBuilder.AddComponentParameter(131, "MinWidth", 90);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(132, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(133);
                columnsBuilder.AddComponentParameter(134, "Caption", (string)Localizer["masrafkodu"]);
                columnsBuilder.AddComponentParameter(135, "FieldName", "id");
                columnsBuilder.AddComponentParameter(136, "Width", "auto");
                columnsBuilder.AddComponentParameter(137, "MinWidth", 90);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(138, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(139);
                columnsBuilder.AddComponentParameter(140, "Caption", (string)Localizer["masrafadi"]);
                columnsBuilder.AddComponentParameter(141, "FieldName", "id");
                columnsBuilder.AddComponentParameter(142, "Width", "auto");
                columnsBuilder.AddComponentParameter(143, "MinWidth", 90);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(144, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(145);
                columnsBuilder.AddComponentParameter(146, "Caption", (string)Localizer["masrfyerkodu"]);
                columnsBuilder.AddComponentParameter(147, "FieldName", "id");
                columnsBuilder.AddComponentParameter(148, "Width", "auto");
                columnsBuilder.AddComponentParameter(149, "MinWidth", 90);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(150, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(151);
                columnsBuilder.AddComponentParameter(152, "Caption", (string)Localizer["masrafyeradi"]);
                columnsBuilder.AddComponentParameter(153, "FieldName", "id");
                columnsBuilder.AddComponentParameter(154, "Width", "auto");
                columnsBuilder.AddComponentParameter(155, "MinWidth", 90);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(156, "\r\n                            ");

                // From masrafyerid down to reftur, every column is hidden.
                columnsBuilder.OpenComponent<DxGridDataColumn>(157);
                columnsBuilder.AddComponentParameter(158, "Caption", (string)Localizer["masrafyerid"]);
                columnsBuilder.AddComponentParameter(159, "FieldName", "id");
                columnsBuilder.AddComponentParameter(160, "Width", "auto");
                columnsBuilder.AddComponentParameter(161, "MinWidth", 90);
                columnsBuilder.AddComponentParameter(162, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(163, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(164);
                columnsBuilder.AddComponentParameter(165, "Caption", (string)Localizer["masrafid"]);
                columnsBuilder.AddComponentParameter(166, "FieldName", "id");
                columnsBuilder.AddComponentParameter(167, "Width", "auto");
                columnsBuilder.AddComponentParameter(168, "MinWidth", 90);
                columnsBuilder.AddComponentParameter(169, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(170, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(171);
                columnsBuilder.AddComponentParameter(172, "Caption", (string)Localizer["dovizkuru"]);
                columnsBuilder.AddComponentParameter(173, "FieldName", "id");
                columnsBuilder.AddComponentParameter(174, "Width", "auto");
                columnsBuilder.AddComponentParameter(175, "MinWidth", 90);
                columnsBuilder.AddComponentParameter(176, "Visible", false);
                columnsBuilder.AddComponentParameter(177, "TextAlignment", GridTextAlignment.Right);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(178, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(179);
                columnsBuilder.AddComponentParameter(180, "Caption", (string)Localizer["doviztutar"]);
                columnsBuilder.AddComponentParameter(181, "FieldName", "id");
                columnsBuilder.AddComponentParameter(182, "Width", "auto");
                columnsBuilder.AddComponentParameter(183, "MinWidth", 90);
                columnsBuilder.AddComponentParameter(184, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(185, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(186);
                columnsBuilder.AddComponentParameter(187, "Caption", (string)Localizer["fisid"]);
                columnsBuilder.AddComponentParameter(188, "FieldName", "id");
                columnsBuilder.AddComponentParameter(189, "Width", "auto");
                columnsBuilder.AddComponentParameter(190, "MinWidth", 90);
                columnsBuilder.AddComponentParameter(191, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(192, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(193);
                columnsBuilder.AddComponentParameter(194, "Caption", (string)Localizer["fisturu"]);
                columnsBuilder.AddComponentParameter(195, "FieldName", "id");
                columnsBuilder.AddComponentParameter(196, "Width", "auto");
                columnsBuilder.AddComponentParameter(197, "MinWidth", 90);
                columnsBuilder.AddComponentParameter(198, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(199, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(200);
                columnsBuilder.AddComponentParameter(201, "Caption", (string)Localizer["muhid"]);
                columnsBuilder.AddComponentParameter(202, "FieldName", "id");
                columnsBuilder.AddComponentParameter(203, "Width", "auto");
                columnsBuilder.AddComponentParameter(204, "MinWidth", 90);
                columnsBuilder.AddComponentParameter(205, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(206, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(207);
                columnsBuilder.AddComponentParameter(208, "Caption", (string)Localizer["muhkodu"]);
                columnsBuilder.AddComponentParameter(209, "FieldName", "id");
                columnsBuilder.AddComponentParameter(210, "Width", "auto");
                columnsBuilder.AddComponentParameter(211, "MinWidth", 90);
                columnsBuilder.AddComponentParameter(212, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(213, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(214);
                columnsBuilder.AddComponentParameter(215, "Caption", (string)Localizer["refid"]);
                columnsBuilder.AddComponentParameter(216, "FieldName", "id");
                columnsBuilder.AddComponentParameter(217, "Width", "auto");
                columnsBuilder.AddComponentParameter(218, "MinWidth", 90);
                columnsBuilder.AddComponentParameter(219, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(220, "\r\n                            ");

                columnsBuilder.OpenComponent<DxGridDataColumn>(221);
                columnsBuilder.AddComponentParameter(222, "Caption", (string)Localizer["reftur"]);
                columnsBuilder.AddComponentParameter(223, "FieldName", "id");
                columnsBuilder.AddComponentParameter(224, "Width", "auto");
                columnsBuilder.AddComponentParameter(225, "MinWidth", 90);
                columnsBuilder.AddComponentParameter(226, "Visible", false);
                columnsBuilder.CloseComponent();
            }));
            // One edit template for every data column: whichever cell is edited shows a DxTextBox
            // bound to the edit model's stok_adi.
            builder.AddAttribute(227, "DataColumnCellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => editBuilder =>
            {
                // The "as" cast yields null if the grid's edit model is not a ReceteDetModel, and
                // the next line would then throw NullReferenceException. The grid must therefore
                // be editing ReceteDetModel rows.
                var model = context.EditModel as ReceteDetModel;
                editBuilder.OpenComponent<DxTextBox>(228);
                editBuilder.AddComponentParameter(229, "Value", model.stok_adi);
                // Writes each change straight into the edit model. Whether it reaches the list
                // depends on how the grid commits edits, since Grid_EditModelSaving does not copy
                // it.
                editBuilder.AddComponentParameter(230, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
                {
                    model.stok_adi = value;
                }));
                editBuilder.CloseComponent();
            }));
            // Assigns Grid after the component instance exists. Every handler that uses Grid
            // relies on this capture having run at least once.
            builder.AddComponentReferenceCapture(231, value => Grid = (Client.Components.General.GridView)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.AddMarkupContent(232, "\r\n                ");

            // Closes the grid column, then opens the right-aligned bottom area that holds the
            // three labelled text inputs.
            builder.OpenElement(233, "div");
            builder.AddAttribute(234, "class", "col-12 d-flex flex-end");

            builder.OpenElement(235, "div");
            builder.AddAttribute(236, "class", "d-flex flex-column flex-end flex-grow-1 text-nowrap");
            builder.OpenElement(237, "div");
            builder.AddAttribute(238, "class", "col-4");
            // The borc, alacak and bakiye inputs all take TextValue as their Value, so they
            // display the same string.
            builder.OpenComponent<Client.Components.InputGroups.QUAVINEXTextInput>(239);
            builder.AddComponentParameter(240, "Label", (string)Localizer["borc"]);
            builder.AddComponentParameter(241, "Value", TextValue);
            builder.AddComponentParameter(242, "DivCssClass", "align-items-center d-flex p-2 w-100");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(243, "\r\n                    ");

            builder.OpenElement(244, "div");
            builder.AddAttribute(245, "class", "col-3 d-flex flex-column h-100 justify-content-between");
            builder.OpenComponent<Client.Components.InputGroups.QUAVINEXTextInput>(246);
            builder.AddComponentParameter(247, "Label", (string)Localizer["alacak"]);
            builder.AddComponentParameter(248, "Value", TextValue);
            builder.AddComponentParameter(249, "DivCssClass", "align-items-center d-flex p-2 w-100");
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(250, "\r\n                    ");

            builder.OpenElement(251, "div");
            builder.AddAttribute(252, "class", "col-3 d-flex flex-column h-100 justify-content-between");
            builder.OpenComponent<Client.Components.InputGroups.QUAVINEXTextInput>(253);
            builder.AddComponentParameter(254, "Label", (string)Localizer["bakiye"]);
            builder.AddComponentParameter(255, "Value", TextValue);
            builder.AddComponentParameter(256, "DivCssClass", "align-items-center d-flex p-2 w-100");
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion

        /// <summary>
        /// Runs before the first render, so Title and the footer fragment are set by the time the
        /// tab layout first reads them. Nothing in the body is awaited.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // The LocalizedString from the indexer converts to string here, replacing the literal
            // default title.
            Title = Localizer["topluislemfisi"];

            // The footer is built lazily from a context the layout supplies, though this builder
            // ignores the context. Its sequence numbers continue from 257 but belong to a separate
            // builder from BuildRenderTree.
            _footerFragment = (TabPageLayoutFooterCreatingContext context) => builder =>
            {
                builder.OpenElement(257, "div");
                builder.AddAttribute(258, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(259);
                builder.AddComponentParameter(260, "TooltipText", (string)Localizer["kaydet"]);
                builder.AddComponentParameter(261, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(262, "IconCssClass", "fas fa-save fs-4");
                // Wired to ClickedSaveButton with this as the receiver, so the page re-renders
                // after the save handler completes.
                builder.AddComponentParameter(263, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, ClickedSaveButton));
                builder.CloseComponent();
                builder.AddMarkupContent(264, "\r\n                ");

                // This tooltip button sets text, styling and icon but is given no Click parameter
                // in this file.
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(265);
                builder.AddComponentParameter(266, "TooltipText", (string)Localizer["sil"]);
                builder.AddComponentParameter(267, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(268, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.CloseComponent();
                builder.AddMarkupContent(269, "\r\n                ");

                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(270);
                builder.AddComponentParameter(271, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(272, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(273, "IconCssClass", "fas fa-times fs-4");
                // Closes this page through whatever tab layout TabPageManager returns. If none is
                // returned, the click does nothing. The page itself is passed so the layout knows
                // which tab to close.
                builder.AddComponentParameter(274, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var tabPage = TabPageManager.GetTabLayout();
                    if (tabPage is not null)
                        await tabPage.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
        }

        /// <summary>
        /// Only defers to the base implementation. firstRender is not used for any page-specific
        /// work.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
        }

        #region Veri Yükleme ve Kaydetme

        /// <summary>
        /// Empty virtual hook. It is not called anywhere in this file.
        /// </summary>
        protected virtual async Task LoadGridData()
        {

        }

        #endregion

        #region Grid Metodları

        /// <summary>
        /// Only yields for 1 ms. It reads nothing from e and does not touch
        /// TopluIslemFisiDetDataSource. Being virtual, a derived page can replace it.
        /// </summary>
        protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            await Task.Delay(1);
        }

        /// <summary>
        /// Maps a grid visible index to its item, then removes that item from the shared list. For
        /// example, with rows A, B and C shown in that order, index 1 removes B. If Grid is still
        /// null, Remove receives null and removes only a null entry, if the list holds one.
        /// </summary>
        protected virtual void DeleteBelgeDet(int index)
        {
            // List.Remove returns false when the item is absent, so a stale index removes nothing
            // instead of throwing.
            TopluIslemFisiDetDataSource.Remove((ReceteDetModel)Grid?.GetDataItem(index));
        }

        #endregion

        #region Form İşlemleri

        /// <summary>
        /// Awaits an already completed Task.Delay(0), so it returns without doing any work. It is
        /// virtual, so a derived page can supply the save logic.
        /// </summary>
        protected virtual async Task ClickedSaveButton()
        {
            await Task.Delay(0);
        }

        /// <summary>
        /// Opens a fresh row on Shift+Enter or Insert. It first commits any open edit, then strips
        /// rows whose id property is 0, then starts a new row at the bottom. For example, if the
        /// list holds rows with stok_id 5 and 0 and Insert is pressed, the pending edit is saved,
        /// the 0 row is removed, and a new editing row appears below the 5 row. Other keys only
        /// cause the 1 ms delay.
        /// </summary>
        protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, Client.Components.General.GridView grid, string idPropertyName)
        {
            // Yields once before anything else, so the key check and grid calls always run after
            // an awaited continuation.
            await Task.Delay(1);

            // Enter counts only when ShiftKey is true. Insert counts with or without modifiers,
            // which is what the synthetic click from the header icon relies on.
            if ((e.Key == "Enter" && e.ShiftKey == true) || e.Key == "Insert")
            {
                // If the grid reference has not been captured yet, the whole key action is
                // skipped.
                if (grid != null)
                {
                    // Every grid change below happens between BeginUpdate and EndUpdate. If an
                    // awaited call in between throws, EndUpdate is not reached.
                    grid.BeginUpdate();

                    // Commits the row being edited, whether new or existing, before cleanup.
                    // Otherwise its state would be lost when a new row edit starts.
                    if (grid.IsEditingNewRow() || grid.IsEditing())
                    {
                        await grid.SaveChangesAsync();
                    }

                    // Looks up idPropertyName as a public instance property of TList. If it is not
                    // found, the zero-id cleanup is skipped but a new row is still started.
                    PropertyInfo idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Public | BindingFlags.Instance);
                    if (idProperty != null)
                    {
                        // The (int) cast unboxes the property value, so the property must be an
                        // int, or an InvalidCastException is thrown. ToArray takes a snapshot
                        // first, because removing from the list while the Where query is still
                        // enumerating it would throw InvalidOperationException.
                        foreach (var item in dataSource.Where(p1 => (int)idProperty.GetValue(p1) == 0).ToArray())
                        {
                            dataSource.Remove(item);
                        }
                    }

                    // Starts editing a new row with no preset data item. With
                    // EditNewRowPosition.Bottom set on the grid, it opens at the end.
                    await grid.StartEditNewRowAsync(null);
                    // Pairs with the earlier BeginUpdate. It runs only after StartEditNewRowAsync
                    // completes without throwing.
                    grid.EndUpdate();
                }
            }
        }

        #endregion
    }
}
