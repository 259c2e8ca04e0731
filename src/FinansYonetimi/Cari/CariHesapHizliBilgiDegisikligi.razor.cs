/*
 * Shows a tabbed set of account-change inputs above an editable grid of accounts, and writes grid
 * edits back through the API. The view is built by hand in BuildRenderTree from helpers that each
 * open a render region, so their sequence numbers restart at zero. Accounts are fetched into
 * CariDataSource on initialization. A cell edit works on the grid's edit model, which
 * Grid_SaveModel swaps into the list and records in ChangedElements for Grid_CustomizeElement to
 * paint red. The footer's save button sends each recorded row to the update endpoint, and the row
 * menu deletes or reloads.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Linq.Expressions;
using Starterkit._keenthemes.libs;
using QUAVINEXModels.Enums;
using Client.Utilities.Export;

namespace Client.Pages.FinansYonetimi.Cari
{

    /// <summary>
    /// Hosted by the tab layout through ITabLayoutPage, which reads its Title, Id, footer settings
    /// and FooterFragment; SinglePage is fixed to true.
    /// </summary>
    public class CariHesapHizliBilgiDegisikligi : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Tab Ayarları

        /// <summary>
        /// This Turkish default is replaced by the localized title in OnInitializedAsync.
        /// </summary>
        public string Title { get; set; } = "Cari Hesap Hızlı Bilgi Değişikliği";
        public string Id { get; set; } = "finansyonetimi_cari_carihesaphizlibilgidegisikligi";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.AlayBilgileriSabitle;

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Null until OnInitializedAsync assigns the footer with the save, delete and close
        /// buttons.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; } = TabLayoutFooterButtonType.none;
        public Dictionary<string, object> PageParameters { get; set; } = new Dictionary<string, object>();
        public bool FromPopup { get; set; } = false;

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;

        /// <summary>
        /// Nothing to release: the class makes no event subscriptions.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Enjekte Edilenler

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }
        #endregion

        #region Globaller
        /// <summary>
        /// Bound to the loading panel's Visible, and written back by its VisibleChanged callback so
        /// both sides agree.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = false;

        // Each input keeps what is typed into it under its own key.
        private Dictionary<string, string> TextValue = new Dictionary<string, string>();
        /// <summary>
        /// Keyed like TextValue; AddDateInput seeds each key with the current time on its first
        /// render.
        /// </summary>
        private Dictionary<string, DateTime> TextValueDate = new Dictionary<string, DateTime>();

        /// <summary>
        /// Rows the grid shows. LoadGridData replaces the whole list, while Grid_SaveModel replaces
        /// single entries with their edited copies.
        /// </summary>
        protected List<QUAVINEXModels.Models.Api.CariModel> CariDataSource = new List<QUAVINEXModels.Models.Api.CariModel>();
        /// <summary>
        /// Edited copies waiting to be sent. Grid_CustomizeElement colours rows found here,
        /// ClickedSaveButton removes each one it writes, and Sil removes the deleted one.
        /// </summary>
        protected List<QUAVINEXModels.Models.Api.CariModel> ChangedElements = new List<QUAVINEXModels.Models.Api.CariModel>();
        /// <summary>
        /// Set by the reference capture in BuildGrid, so it is null until the grid has rendered
        /// once.
        /// </summary>
        private GridView grid { get; set; }
        /// <summary>
        /// Captured in BuildRenderTree; every call goes through ?. because it is null before the
        /// first render.
        /// </summary>
        private ToastProvider Toast { get; set; }

        #endregion

        #region Görünüm

        /// <summary>
        /// Lays out, in order: the tab header list, the four tab panels, the loading panel that
        /// wraps the grid, and the toast provider. Sequence numbers are fixed literals so Blazor
        /// can match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "mb-0");
            builder.OpenElement(4, "ul");
            builder.AddAttribute(5, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            // Each header's panel name must equal the one given to AddTabPanel, since the link
            // targets that panel's id. Only this first tab is active, so the page opens on the
            // search criteria.
            AddTabHeader(builder, 6, "kayitaramakriterleri", Localizer["kayitaramakriteri"], true);
            AddTabHeader(builder, 7, "bilgidegisikligi", Localizer["bilgidegisikligi"], false);
            AddTabHeader(builder, 8, "muhasebekodlari", Localizer["muhasbekodlari"], false);
            AddTabHeader(builder, 9, "fiyatpolitikasi", Localizer["fiuatpolitikasi"], false);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "tab-content");
            builder.AddAttribute(12, "id", "myTabContent");
            AddTabPanel(builder, 13, "kayitaramakriterleri", true, Localizer["aramakriteri"], "d-flex flex-row flex-wrap fs-7 mt-4", BuildSearchCriteria);
            AddTabPanel(builder, 14, "bilgidegisikligi", false, Localizer["yenidegerler"], "d-flex flex-row flex-wrap fs-7 mt-4", BuildNewValues);
            AddTabPanel(builder, 15, "muhasebekodlari", false, Localizer["yenidegerler"], "d-flex flex-row flex-wrap fs-7 mt-4", BuildAccountingCodes);
            // A null CSS class means AccordionContainerCssClass is not passed at all, so this
            // panel keeps the tree component's own default.
            AddTabPanel(builder, 16, "fiyatpolitikasi", false, "Yeni Değerler", null, BuildPricePolicy);
            builder.CloseElement();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "d-flex align-items-center flex-wrap mx-2");
            builder.OpenComponent<LoadingPanelComponent>(19);
            builder.AddComponentParameter(20, "IsContentBlocked", true);
            builder.AddComponentParameter(21, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(22, "IndicatorAreaVisible", false);
            builder.AddComponentParameter(23, "Text", "Yükleniyor...");
            builder.AddComponentParameter(24, "ZIndex", (int?)10);
            // Visible follows the field, so setting LoadingPanelVisible and re-rendering shows or
            // hides the blocking overlay over the grid.
            builder.AddComponentParameter(25, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(26, "VisibleChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => LoadingPanelVisible = value)));
            // The grid is the panel's child content, so IsContentBlocked covers the grid while the
            // panel is visible.
            builder.AddAttribute(27, "ChildContent", (RenderFragment)BuildGrid);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenComponent<ToastProvider>(28);
            builder.AddComponentReferenceCapture(29, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Renders one Bootstrap tab link; data-bs-toggle="tab" makes a click show the pane whose
        /// id matches the href.
        /// </summary>
        private static void AddTabHeader(RenderTreeBuilder builder, int sequence, string panelName, string text, bool active)
        {
            // The region gives this helper its own sequence space, so the literals below can start
            // at 0 for every header.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0" + (active ? " active" : ""));
            builder.AddAttribute(4, "data-bs-toggle", "tab");
            // For panelName "muhasebekodlari" the link is
            // "#carihesaphizlibilgidegisikligi_muhasebekodlari_tab_panel", the id AddTabPanel
            // builds from the same name.
            builder.AddAttribute(5, "href", $"#carihesaphizlibilgidegisikligi_{panelName}_tab_panel");
            builder.AddContent(6, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one tab pane, with the same id pattern AddTabHeader links to, holding an opened
        /// QuavinexTreeContent whose body is the given fragment.
        /// </summary>
        private static void AddTabPanel(RenderTreeBuilder builder, int sequence, string panelName, bool active, string title, string accordionCssClass, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", active ? "tab-pane fade show active" : "tab-pane fade");
            builder.AddAttribute(2, "id", $"carihesaphizlibilgidegisikligi_{panelName}_tab_panel");
            builder.AddAttribute(3, "role", "tabpanel");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(6, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "w-100 overflow-hidden");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row mx-0");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row mt-4 mx-2");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-12");
            builder.OpenComponent<QuavinexTreeContent>(15);
            builder.AddComponentParameter(16, "Title", title);
            builder.AddComponentParameter(17, "TreeViewOpened", true);
            // Sequence 18 is skipped when no class is given; within a region that is allowed,
            // because the numbers stay fixed in the code.
            if (accordionCssClass != null)
                builder.AddComponentParameter(18, "AccordionContainerCssClass", accordionCssClass);
            builder.AddAttribute(19, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds one date field. The key names the TextValueDate entry and also builds its caption
        /// and tooltip resource keys.
        /// </summary>
        private void AddDateInput(RenderTreeBuilder builder, int sequence, string key)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<DateTime>>(0);
            // For key "eklenmetarihi" the tooltip resource is
            // "tooltip_finans_cari_carihesaphizlibilgidegisikligi_eklenmetarihi".
            builder.AddComponentParameter(1, "TooltipText", Localizer["tooltip_finans_cari_carihesaphizlibilgidegisikligi_" + key].Value);
            builder.AddComponentParameter(2, "InputType", InputGroupType.DateEdit);
            builder.AddComponentParameter(3, "Caption", Localizer[key].Value);
            // Each date input is bound to its own entry of TextValueDate, today until one is chosen.
            TextValueDate.TryAdd(key, DateTime.Now);
            builder.AddComponentParameter(4, "Value", TextValueDate[key]);
            builder.AddComponentParameter(5, "CssClass", "align-items-center col-4 d-flex p-2");
            // The picked date is stored under the same key, so the next render shows it instead of
            // the seeded value.
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => TextValueDate[key] = value));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds one text field. labelKey changes only the caption; the TextValue key and the
        /// tooltip key still use key.
        /// </summary>
        private void AddTextInput(RenderTreeBuilder builder, int sequence, string key, string labelKey = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<string>>(0);
            builder.AddComponentParameter(1, "TooltipText", Localizer["tooltip_finans_cari_carihesaphizlibilgidegisikligi_" + key].Value);
            builder.AddComponentParameter(2, "InputType", InputGroupType.TextBox);
            builder.AddComponentParameter(3, "MaxLength", (int?)20);
            // For key "yenisatispersoneli" with labelKey "yenisatisperspneli", the caption comes
            // from the second key and the value is stored under the first.
            builder.AddComponentParameter(4, "Caption", Localizer[labelKey ?? key].Value);
            // Each text input is bound to its own entry of TextValue and limited to 20 characters.
            builder.AddComponentParameter(5, "Value", TextValue.GetValueOrDefault(key, ""));
            builder.AddComponentParameter(6, "CssClass", "align-items-center col-4 d-flex p-2");
            // Each keystroke result is stored under the key; a key that was never typed reads as
            // an empty string on render.
            builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => TextValue[key] = value));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Fills the search-criteria tab with thirteen fields, four dates and nine text boxes,
        /// numbered 0 to 12.
        /// </summary>
        private void BuildSearchCriteria(RenderTreeBuilder builder)
        {
            AddDateInput(builder, 0, "eklenmetarihi");
            AddDateInput(builder, 1, "duzeltmetarihi");
            AddTextInput(builder, 2, "kullanici");
            AddTextInput(builder, 3, "carihesapturu");
            AddTextInput(builder, 4, "carihesapgrubu");
            AddTextInput(builder, 5, "satispersoneli");
            AddTextInput(builder, 6, "islemsubesi");
            AddTextInput(builder, 7, "baslangiccari");
            AddTextInput(builder, 8, "bitiscari");
            AddTextInput(builder, 9, "hareketturu");
            AddTextInput(builder, 10, "hareketdeposu");
            AddDateInput(builder, 11, "hareketbaslangictarihi");
            AddDateInput(builder, 12, "hareketbitistarihi");
        }

        /// <summary>
        /// Fills the change tab with eight text fields for the new values.
        /// </summary>
        private void BuildNewValues(RenderTreeBuilder builder)
        {
            AddTextInput(builder, 0, "yenicarihesapturu");
            AddTextInput(builder, 1, "yenicarihesapgrubu");
            AddTextInput(builder, 2, "yenisatispersoneli", "yenisatisperspneli");
            AddTextInput(builder, 3, "aktifpasifdurumu");
            AddTextInput(builder, 4, "riskasiminda");
            AddTextInput(builder, 5, "hesapsinifi");
            AddTextInput(builder, 6, "risklimiti");
            AddTextInput(builder, 7, "referanscarisi");
        }

        private void BuildAccountingCodes(RenderTreeBuilder builder)
        {
            AddTextInput(builder, 0, "muhalicilar120");
            // The value is kept under "muhalicilar320", while the caption reads "muhsaticilar320".
            AddTextInput(builder, 1, "muhalicilar320", "muhsaticilar320");
        }

        private void BuildPricePolicy(RenderTreeBuilder builder)
        {
            AddTextInput(builder, 0, "satisondegeri");
            AddTextInput(builder, 1, "alisondegeri");
        }

        /// <summary>
        /// Builds the account grid on CariDataSource. Its save and row-styling events and its cell
        /// templates are all wired to members of this class.
        /// </summary>
        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12");
            builder.OpenComponent<GridView>(2);
            // A new list object is passed on the render after LoadGridData swaps CariDataSource.
            builder.AddComponentParameter(3, "Data", CariDataSource);
            builder.AddComponentParameter(4, "style", "height: 64vh;");
            builder.AddComponentParameter(5, "CustomCellColumns", true);
            builder.AddComponentParameter(6, "TextWrapEnabled", false);
            // With virtual scrolling on and the pager off, every row sits in one scrolling area
            // 64% of the viewport tall.
            builder.AddComponentParameter(7, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(8, "Pager", false);
            builder.AddComponentParameter(9, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_SaveModel));
            builder.AddComponentParameter(10, "CustomizeElement", new Action<GridCustomizeElementEventArgs>(Grid_CustomizeElement));
            builder.AddComponentParameter(11, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            // In cell edit mode, editing moves row by row; leaving a row raises EditModelSaving,
            // which is handled by Grid_SaveModel.
            builder.AddComponentParameter(12, "EditMode", GridEditMode.EditCell);
            builder.AddAttribute(13, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)BuildRowContextMenu);
            builder.AddAttribute(14, "Columns", (RenderFragment)BuildColumns);
            builder.AddAttribute(15, "DataColumnCellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)BuildCellEditTemplate);
            builder.AddAttribute(16, "DataColumnCellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)BuildCellDisplayTemplate);
            // The captured reference is what StartCellEditAsync, the display template and
            // Grid_CustomizeElement work through.
            builder.AddComponentReferenceCapture(17, value => grid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds two row-menu items: one reloads the whole list, and one deletes the clicked row's
        /// account.
        /// </summary>
        private RenderFragment BuildRowContextMenu(RowContextMenuItemTemplateContext context) => builder =>
        {
            builder.OpenComponent<QuavinexRowContextMenuItem>(0);
            builder.AddComponentParameter(1, "Text", Localizer["yenile"].Value);
            builder.AddComponentParameter(2, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexRowContextMenuItem>(3);
            builder.AddComponentParameter(4, "Text", Localizer["sil"].Value);
            // The row is taken from the menu's context when clicked; a data item that is not a
            // CariModel arrives at Sil as null.
            builder.AddComponentParameter(5, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => Sil(context.DataItem as QUAVINEXModels.Models.Api.CariModel)));
            builder.CloseComponent();
        };

        /// <summary>
        /// Adds one bound column. Every column gets a minimum width of 90; width, alignment and
        /// format are set only when asked.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName, bool autoWidth = true, GridTextAlignment? textAlignment = null, string displayFormat = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", caption);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            // Only the account-code column passes false, so it keeps the grid's default width
            // while the rest size to content.
            if (autoWidth)
                builder.AddComponentParameter(3, "Width", "auto");
            if (textAlignment.HasValue)
                builder.AddComponentParameter(4, "TextAlignment", textAlignment.Value);
            builder.AddComponentParameter(5, "MinWidth", 90);
            // "N2" is the .NET numeric format with two decimals, so 1234.5 shows as "1,234.50"
            // under an en-US culture.
            if (displayFormat != null)
                builder.AddComponentParameter(6, "DisplayFormat", displayFormat);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// FieldName must match a CariModel member, because the edit template reads and writes the
        /// cell through that same name.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            AddColumn(builder, 0, Localizer["carikodu"], "kod", autoWidth: false);
            AddColumn(builder, 1, Localizer["cariadi"], "adi");
            AddColumn(builder, 2, Localizer["evtelefonu"], "etel");
            AddColumn(builder, 3, Localizer["ceptelefonu"], "stel");
            AddColumn(builder, 4, Localizer["verginosu"], "vn");
            AddColumn(builder, 5, Localizer["vergidairesi"], "vd");
            AddColumn(builder, 6, Localizer["altadi"], "aadi");
            AddColumn(builder, 7, Localizer["ilgili"], "ilgili");
            AddColumn(builder, 8, Localizer["unvan1satir"], "unvan1");
            AddColumn(builder, 9, Localizer["unvan2satir"], "unvan2");
            // The caption joins the two localized strings around "1.", "2." or "3." with no spaces
            // added.
            AddColumn(builder, 10, Localizer["faturadres"].Value + "1." + Localizer["satir"].Value, "fadres1");
            AddColumn(builder, 11, Localizer["faturadres"].Value + "2." + Localizer["satir"].Value, "fadres2");
            AddColumn(builder, 12, Localizer["faturadres"].Value + "3." + Localizer["satir"].Value, "fadres3");
            AddColumn(builder, 13, Localizer["fatadresisehir"], "fsehir");
            AddColumn(builder, 14, Localizer["eposta"], "eemail");
            AddColumn(builder, 15, Localizer["web"], "eweb");
            AddColumn(builder, 16, Localizer["risklimiti"], "risklim", textAlignment: GridTextAlignment.Right);
            AddColumn(builder, 17, Localizer["isktutar"], "iskmeb", textAlignment: GridTextAlignment.Right, displayFormat: "N2");
            AddColumn(builder, 18, Localizer["iskorani"], "iskoran");
            AddColumn(builder, 19, Localizer["barkod"], "barkod");
            AddColumn(builder, 20, Localizer["alisvadegun"], "vguna");
            AddColumn(builder, 21, Localizer["satisvadegun"], "vguns");
            AddColumn(builder, 22, Localizer["hesapturu"], "htur");
            AddColumn(builder, 23, Localizer["hesapgrubu"], "hgrp");
            AddColumn(builder, 24, Localizer["ekleyenkulanici"], "kayit_kullanici");
            AddColumn(builder, 25, Localizer["eklemetarihi"], "kayit_tarihi");
            AddColumn(builder, 26, Localizer["guncelemekullanici"], "degistiren_kullanici");
            AddColumn(builder, 27, Localizer["guncellemetarihi"], "degistirilme_tarihi");
            AddColumn(builder, 28, Localizer["s"], "adi");
            AddColumn(builder, 29, Localizer["ap"], "adi");
            AddColumn(builder, 30, Localizer["cekrisklimiti"], "crisklim");
            AddColumn(builder, 31, Localizer["allcak"], "dalacak", textAlignment: GridTextAlignment.Right);
            AddColumn(builder, 32, Localizer["borc"], "dborc", textAlignment: GridTextAlignment.Right, displayFormat: "N2");
            AddColumn(builder, 33, Localizer["bakiye"], "bakiye", textAlignment: GridTextAlignment.Right, displayFormat: "N2");
            AddColumn(builder, 34, Localizer["bakiyetur"], "bakiyetur");
            AddColumn(builder, 35, Localizer["puancaprazi"], "puancarp");
        }

        /// <summary>
        /// Every editable cell gets a plain DxTextBox. The column's FieldName selects the CariModel
        /// member through DynamicPropertyHelper, which reads it as a string.
        /// </summary>
        private RenderFragment BuildCellEditTemplate(GridDataColumnCellEditTemplateContext context) => builder =>
        {
            string fieldName = context.DataColumn.FieldName;
            // Works on the grid's EditModel, not the row in CariDataSource, so typing changes only
            // that copy until Grid_SaveModel swaps it in.
            QUAVINEXModels.Models.Api.CariModel cari = context.EditModel as QUAVINEXModels.Models.Api.CariModel;
            DynamicPropertyHelper<QUAVINEXModels.Models.Api.CariModel> propertyHelper = new DynamicPropertyHelper<QUAVINEXModels.Models.Api.CariModel>(cari, fieldName);
            string value = propertyHelper.GetValue();

            builder.OpenComponent<DxTextBox>(0);
            builder.AddComponentParameter(1, "Text", value);
            builder.AddComponentParameter(2, "TextExpression", (Expression<Func<string>>)(() => value));
            // Each text change is written straight into the edit model's member named by the
            // column.
            builder.AddComponentParameter(3, "TextChanged", EventCallback.Factory.Create<string>(this, new Action<string>(newValue => propertyHelper.SetValue(newValue))));
            builder.CloseComponent();
        };

        /// <summary>
        /// Renders each cell as a full-size clickable span, so a single click anywhere in the cell
        /// starts editing that row.
        /// </summary>
        private RenderFragment BuildCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            // Columns set to GridTextAlignment.Right get the "dxbl-align-right" class from the
            // grid, which here becomes justify-content-end on the flex span. Before grid is
            // captured, every cell gets "".
            string alignmentCssClass = grid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";

            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
            builder.AddAttribute(2, "tabindex", "-1");
            // The visible index is captured from the template context, so the click edits the row
            // that was rendered there.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => StartCellEditAsync(context.VisibleIndex)));
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "align-items-center d-flex h-100 w-100 " + alignmentCssClass);
            builder.AddContent(6, context.DisplayText);
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Moves editing to the clicked row. Does nothing before the grid reference exists.
        /// </summary>
        private async Task StartCellEditAsync(int visibleIndex)
        {
            if (grid == null)
                return;

            // Saving the open row first raises EditModelSaving, so its change reaches
            // ChangedElements before another row opens.
            if (grid.IsEditingNewRow() || grid.IsEditing())
                await grid.SaveChangesAsync();

            await grid.StartEditRowAsync(visibleIndex, null);
        }

        #endregion

        #region Events

        /// <summary>
        /// Sets the localized title, builds the footer fragment, then loads the grid rows.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["carihesaphizlibilgidegisikligi"];

            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                #region Kaydet

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, nameof(QuavinexTooltipButton.TooltipText), Localizer["kaydet"].Value);
                builder.AddComponentParameter(4, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-save fs-4");
                // Save goes to ClickedSaveButton, which commits any open edit before sending.
                builder.AddComponentParameter(15, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, ClickedSaveButton));
                builder.CloseComponent();

                #endregion

                #region Sil

                builder.OpenComponent<QuavinexTooltipButton>(6);
                builder.AddComponentParameter(7, nameof(QuavinexTooltipButton.TooltipText), Localizer["sil"].Value);
                builder.AddComponentParameter(8, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(9, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-trash-alt fs-4");
                builder.CloseComponent();

                #endregion

                #region Çıkış

                builder.OpenComponent<QuavinexTooltipButton>(10);
                builder.AddComponentParameter(11, nameof(QuavinexTooltipButton.TooltipText), Localizer["kapat"].Value);
                builder.AddComponentParameter(12, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(13, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-times fs-4");
                // Close asks the tab layout for its layout object and closes this page in it;
                // nothing happens if none is returned.
                builder.AddComponentParameter(14, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    TabPageLayout aktifSayfa = TabPageManager.GetTabLayout();
                    if (aktifSayfa != null)
                        await aktifSayfa.ClosePage(this, true);
                }));
                builder.CloseComponent();

                #endregion

                builder.CloseElement();
            };

            // The row menu's refresh needs rows to open on, so the accounts are listed when the page opens.
            await LoadGridData();
        }

        /// <summary>
        /// Causes one extra render right after the first. By then the grid and toast references
        /// exist, so templates that read grid render again with it set.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await InvokeAsync(StateHasChanged);
            }
            await base.OnAfterRenderAsync(firstRender);
        }


        /// <summary>
        /// Fetches all accounts into CariDataSource and shows the loading panel during the request.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            LoadingPanelVisible = true;
            // Send is called without await and returns its result directly. The request is sent
            // with null as its payload.
            RequestResultModel<List<QUAVINEXModels.Models.Api.CariModel>> result = Api.Send<List<QUAVINEXModels.Models.Api.CariModel>>(EndPoints.CariGetList, null);
            // The list is replaced only on HTTP 200 with DURUM equal to the CariHesap message; on
            // any other reply the old rows stay in place.
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.CariHesap))
                {
                    await Task.Delay(100); //blur gibi problemler için 
                    // A null ICERIK becomes an empty list, so the grid never receives null.
                    CariDataSource = result.Response.ICERIK ?? new List<QUAVINEXModels.Models.Api.CariModel>();
                }
            }
            LoadingPanelVisible = false;
        }

        /// <summary>
        /// Called when the grid saves an edited row. The edit copy takes the row's place in
        /// CariDataSource and is queued in ChangedElements.
        /// </summary>
        protected virtual async Task Grid_SaveModel(DevExpress.Blazor.GridEditModelSavingEventArgs e)
        {
            var dataItem = (QUAVINEXModels.Models.Api.CariModel)e.DataItem;
            var editModel = (QUAVINEXModels.Models.Api.CariModel)e.EditModel;
            // The two are compared as references, so the row is queued whenever the grid hands
            // back an edit copy separate from the shown item.
            if (dataItem != editModel)
            {
                // Example: after editing the third row, CariDataSource[2] becomes the edited copy,
                // and that copy is added to ChangedElements and painted red.
                var index = CariDataSource.IndexOf((QUAVINEXModels.Models.Api.CariModel)e.DataItem);
                CariDataSource[index] = editModel;
                ChangedElements.Add(editModel);
            }
        }

        /// <summary>
        /// Değiştirilen (kırmızı) satırlar sırayla cari kartlarına yazılır; yazılan satır listeden
        /// düşer, biri yazılamazsa kalanlar işaretli kalır.
        /// </summary>
        protected virtual async Task ClickedSaveButton()
        {
            // Commits a cell still open, so its edit is queued before the loop starts.
            if (grid != null && grid.IsEditing())
                await grid.SaveChangesAsync();
            // Loops over a snapshot because the loop removes items from ChangedElements, which a
            // live foreach would not allow.
            foreach (var cari in ChangedElements.ToList())
            {
                var result = Api.Send<bool>(EndPoints.CariUpdate, new QUAVINEXModels.Models.Api.CariInsertModel { cari = cari });
                // A row counts as saved only if all three hold: HTTP 200, DURUM equal to the
                // Success message, and ICERIK true.
                if (result.Status != System.Net.HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Success) || !result.Response.ICERIK)
                {
                    // Shows the server's MESAJ when there is one, otherwise the generic error. The
                    // early return skips the reload, so the grid keeps the unsaved rows.
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    return;
                }
                ChangedElements.Remove(cari);
            }
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            // Example: with three queued rows all accepted, the queue empties, success is shown,
            // and the list is fetched again.
            await LoadGridData();
        }

        /// <summary>
        /// The row's account card is deleted once the question is answered yes, with its unsaved
        /// change; the list is read again.
        /// </summary>
        protected virtual async Task Sil(QUAVINEXModels.Models.Api.CariModel cari)
        {
            // Anything other than Yes, including closing the box, leaves the account untouched.
            if (await messageBoxManager.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru") != DialogResult.Yes)
                return;
            // The account id is sent as an ("id", value) pair.
            var result = Api.Send<bool>(EndPoints.CariDelete, ("id", cari.id.ToString()));
            // Uses the same three-part success test as ClickedSaveButton. On failure the generic
            // error and the server MESAJ are shown together.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success) && result.Response.ICERIK)
            {
                ChangedElements.Remove(cari);
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            }
            else
                Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"].Value} {result.Response?.MESAJ}");
            // The list is fetched again whether the delete succeeded or not.
            await LoadGridData();
        }

        /// <summary>
        /// Runs for each element the grid customizes. The data item at the element's visible index
        /// is looked up and checked against the queue.
        /// </summary>
        protected virtual async void Grid_CustomizeElement(DevExpress.Blazor.GridCustomizeElementEventArgs e)
        {
            QUAVINEXModels.Models.Api.CariModel data = (QUAVINEXModels.Models.Api.CariModel)grid.GetDataItem(e.VisibleIndex);

            // Contains uses CariModel's equality, so only the exact edited copies placed in
            // CariDataSource by Grid_SaveModel match.
            if (ChangedElements.Contains(data))
            {
                e.Style = "background-color: red;";
            }
        }

        #endregion
    }
}
