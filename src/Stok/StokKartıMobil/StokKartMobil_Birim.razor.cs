/*
 * Shows and edits a stock item's extra units of measure, and each unit's barcode list, on a mobile
 * card with two popups. The unit rows come from the BirimData parameter, which is two-way bound
 * through BirimDataChanged. Adding or removing a unit builds a new list and hands it to the
 * parent, while adding, editing or deleting a barcode changes the unit objects inside BirimData in
 * place. Startup runs in a fixed order: OnInitializedAsync loads the catalog of unit names, each
 * parameter set refreshes the rendered copy, and the first OnAfterRenderAsync fetches units when
 * the parent passed none and then clears the spinner. Popup and edit state is tracked by the
 * indexes _activeDataIndex and _editingBarkodIndex, where -1 means none.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Utilities;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace Client.Pages.Stok.StokKartıMobil
{
    /// <summary>
    /// Renders by hand through BuildRenderTree. It implements IDisposable only so that pending
    /// async work can see, through _disposed, that the component was removed, and then skip parent
    /// notifications and re-renders.
    /// </summary>
    public class StokKartMobil_Birim : ComponentBase, IDisposable
    {
        #region Parameters

        /// <summary>
        /// Supplies three things: the stock id used to fetch units, the main unit name a_birim
        /// (left out of the add choices and shown in the formula), and the sale price a_sfiyat that
        /// each new unit scales by its multiplier.
        /// </summary>
        [Parameter] public StokModel? Stok { get; set; }
        /// <summary>
        /// StokPage and MasrafPage are used only to close the host page's loader after the first
        /// load. Either or both may be null.
        /// </summary>
        [Parameter] public Pages.Stok.StokKart.Stok? StokPage { get; set; }
        [Parameter] public Pages.Stok.MasrafKart.Masraf? MasrafPage { get; set; }
        /// <summary>
        /// Unit rows owned by the parent, paired with BirimDataChanged in Blazor's Name/NameChanged
        /// binding pattern. Unit adds, unit removals and the fetched result reach the parent only
        /// by raising the callback with a new list. Barcode operations change the rows inside this
        /// list directly.
        /// </summary>
        [Parameter] public List<StokBirimListModel>? BirimData { get; set; }
        /// <summary>
        /// Raised with the fetched list, or with a copy of BirimData that has one unit added or
        /// removed. Barcode changes never raise it.
        /// </summary>
        [Parameter] public EventCallback<List<StokBirimListModel>> BirimDataChanged { get; set; }

        #endregion

        #region Dependency Injection

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject] private System.Net.Http.HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private Services.EnumService EnumService { get; set; }
        [Inject] private Services.DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Services.ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Used through Send for both loads. Only the result's Status, Response.DURUM and
        /// Response.ICERIK are read.
        /// </summary>
        [Inject] private Services.ApiService Api { get; set; }
        [Inject] private Services.LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        #endregion

        #region Component References

        /// <summary>
        /// Add-unit popup. The render's reference capture sets it, so it is null until the first
        /// render is applied, which is why every call on it goes through ?.
        /// </summary>
        private Components.General.Popup _barkodEklePopup;
        /// <summary>
        /// Barcode list popup for the unit at _activeDataIndex. Captured the same way as the add
        /// popup.
        /// </summary>
        private Components.General.Popup _barkodPopup;
        /// <summary>
        /// Toast host used by ShowError. Until it is captured, ShowError's ?. call shows nothing.
        /// </summary>
        private Components.General.ToastProvider _toast;

        #endregion

        #region State Variables

        /// <summary>
        /// Set only by Dispose. It is checked before and after awaits so that late results neither
        /// notify the parent nor call StateHasChanged.
        /// </summary>
        private bool _disposed = false;
        private bool _isInitialized = false;
        /// <summary>
        /// Starts true so the first render shows the spinner. OnAfterRenderAsync clears it in its
        /// finally block whatever the load outcome.
        /// </summary>
        private bool _isLoading = true;
        
        /// <summary>
        /// Snapshot of BirimData that the card renders. RefreshBirimDataCopy replaces it as a whole
        /// and never edits it row by row.
        /// </summary>
        private List<StokBirimListModel> _birimDataCopy = new();
        /// <summary>
        /// Catalog of all unit names (adi), loaded in OnInitializedAsync. It stays empty if that
        /// load fails or does not report success.
        /// </summary>
        private List<StokBirimModel> _birimList = new();
        /// <summary>
        /// The catalog minus the stock's main unit and any unit already on the stock. It is rebuilt
        /// each time the add popup opens and feeds that popup's unit select.
        /// </summary>
        private List<StokBirimModel> _filteredBirimListCopy = new();
        /// <summary>
        /// Copy of the active unit's barkod_list that the barcode popup renders. It is rebuilt
        /// after each barcode change, so a row index here is also the index into the underlying
        /// list.
        /// </summary>
        private List<StokBirimBarkodListModel> _barkodListCopy = new();
        
        // Popup variables
        private int _activeDataIndex = -1;
        private string _barkodPopupTitle = "Barkod Listesi";
        
        // New item variables
        private string _selectedBirim;
        /// <summary>
        /// Either "*" or "/": whether the new unit equals the main unit multiplied or divided by
        /// _selectedCarpan.
        /// </summary>
        private string _selectedCarpanTur = "*";
        /// <summary>
        /// Multiplier typed in the add popup. 0 is the reset value, and YeniBirimEkle rejects it.
        /// </summary>
        private double _selectedCarpan;
        
        // Barkod edit variables
        private int _editingBarkodIndex = -1;
        /// <summary>
        /// Edit buffers. The three _edit fields hold the form's values and reach the barcode item
        /// only when SaveBarkodEdit runs, so cancelling leaves the item as it was.
        /// </summary>
        private string _editBarkodValue = "";
        private double _editFiyatValue = 0;
        private string _editBarkodTipValue = "EAN13";
        
        public StokKartMobil_Birim()
        {
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Choices for the barcode type select, in display order. In all twelve entries the key,
        /// used as the option value, equals the shown text. The first entry is blank.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> BarkodTurList { get; } = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("", ""),
            new KeyValuePair<string, string>("EAN8", "EAN8"),
            new KeyValuePair<string, string>("EAN13", "EAN13"),
            new KeyValuePair<string, string>("EAN14", "EAN14"),
            new KeyValuePair<string, string>("TERAZİ", "TERAZİ"),
            new KeyValuePair<string, string>("ADETLİ", "ADETLİ"),
            new KeyValuePair<string, string>("CODE39", "CODE39"),
            new KeyValuePair<string, string>("CODE128", "CODE128"),
            new KeyValuePair<string, string>("UPC E", "UPC E"),
            new KeyValuePair<string, string>("UPC A", "UPC A"),
            new KeyValuePair<string, string>("INT2of5", "INT2of5"),
            new KeyValuePair<string, string>("PLU", "PLU"),
        };

        #endregion

        #region Rendering

        /// <summary>
        /// Added as a bare attribute to each element, including those inside raw markup strings, so
        /// the component's scoped stylesheet selectors match them.
        /// </summary>
        private const string CssScope = "b-9yv9viltez";

        /// <summary>
        /// Sequence numbers are fixed constants per call site so the renderer's diff can match
        /// frames from one render to the next. Loop bodies reuse the same numbers for every row,
        /// and rows carry no key, so rows are matched by position.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mobil-birim-container");
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "mobile-card");
            builder.AddAttribute(5, CssScope);

            // Header
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "mobile-card-header");
            builder.AddAttribute(8, CssScope);
            // Raw HTML inserted as is. The scope attribute has to be interpolated into the string
            // because no attributes can be added to markup content afterwards.
            builder.AddMarkupContent(9, $"<i class=\"fas fa-cubes\" {CssScope}></i> ");
            builder.OpenElement(10, "span");
            builder.AddAttribute(11, CssScope);
            builder.AddContent(12, Localizer["birimler"]);
            builder.CloseElement();
            builder.AddMarkupContent(13, " ");
            builder.OpenElement(14, "button");
            builder.AddAttribute(15, "type", "button");
            builder.AddAttribute(16, "class", "btn-header-action");
            // Opens the add-unit popup through ShowBarkodEklePopup, which first rebuilds the
            // selectable units and resets the form.
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowBarkodEklePopup));
            builder.AddAttribute(18, CssScope);
            builder.AddMarkupContent(19, $"<i class=\"fas fa-plus\" {CssScope}></i>");
            builder.CloseElement();
            builder.CloseElement();

            // Body
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "mobile-card-body p-0");
            builder.AddAttribute(23, CssScope);
            // Shows the spinner until the first OnAfterRenderAsync finishes. The empty state
            // appears only after that, even for a stock with no units.
            if (_isLoading)
            {
                builder.AddMarkupContent(24, $"<div class=\"empty-state\" {CssScope}><i class=\"fas fa-spinner fa-spin\" {CssScope}></i> <span {CssScope}>Yükleniyor...</span></div>");
            }
            else if (_birimDataCopy == null || _birimDataCopy.Count == 0)
            {
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "empty-state");
                builder.AddAttribute(27, CssScope);
                builder.AddMarkupContent(28, $"<i class=\"fas fa-box-open\" {CssScope}></i> ");
                builder.OpenElement(29, "span");
                builder.AddAttribute(30, CssScope);
                builder.AddContent(31, Localizer["birimbulunamadi"]);
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "birim-list");
                builder.AddAttribute(34, CssScope);
                for (int i = 0; i < _birimDataCopy.Count; i++)
                {
                    var item = _birimDataCopy[i];
                    // Copies the loop variable so each click lambda captures its own row index. A
                    // for loop's variable is shared across iterations, so capturing i directly
                    // would give every handler the final count.
                    int index = i;

                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "class", "birim-item");
                    builder.AddAttribute(37, CssScope);
                    builder.OpenElement(38, "div");
                    builder.AddAttribute(39, "class", "birim-item-content");
                    builder.AddAttribute(40, CssScope);

                    builder.OpenElement(41, "div");
                    builder.AddAttribute(42, "class", "birim-info");
                    builder.AddAttribute(43, CssScope);
                    builder.OpenElement(44, "span");
                    builder.AddAttribute(45, "class", "birim-name");
                    builder.AddAttribute(46, CssScope);
                    builder.AddContent(47, item?.birim ?? "");
                    builder.CloseElement();
                    builder.AddMarkupContent(48, " ");
                    builder.OpenElement(49, "span");
                    builder.AddAttribute(50, "class", "birim-carpan");
                    builder.AddAttribute(51, CssScope);
                    builder.AddContent(52, item?.carpan_str ?? "");
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(54, "div");
                    builder.AddAttribute(55, "class", "birim-actions");
                    builder.AddAttribute(56, CssScope);
                    builder.OpenElement(57, "button");
                    builder.AddAttribute(58, "type", "button");
                    builder.AddAttribute(59, "class", "btn-birim-action barkod-btn");
                    // Passes the rendered row's index, which ShowBarkodPopup applies to BirimData.
                    builder.AddAttribute(60, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowBarkodPopup(index)));
                    builder.AddAttribute(61, "title", Localizer["barkodlistesi"]);
                    builder.AddAttribute(62, CssScope);
                    builder.AddMarkupContent(63, $"<i class=\"fas fa-barcode\" {CssScope}></i>");
                    builder.CloseElement();
                    builder.AddMarkupContent(64, " ");
                    builder.OpenElement(65, "button");
                    builder.AddAttribute(66, "type", "button");
                    // Rows whose silinebilir_mi is not true get both the disabled class and the
                    // disabled attribute. Blazor leaves a false boolean attribute out of the DOM,
                    // so deletable rows stay clickable. DeleteBirim checks the same flag again.
                    builder.AddAttribute(67, "class", "btn-birim-action delete-btn " + (item?.silinebilir_mi == true ? "" : "disabled"));
                    builder.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteBirim(index)));
                    builder.AddAttribute(69, "disabled", item?.silinebilir_mi != true);
                    builder.AddAttribute(70, "title", Localizer["sil"]);
                    builder.AddAttribute(71, CssScope);
                    builder.AddMarkupContent(72, $"<i class=\"fas fa-trash-alt\" {CssScope}></i>");
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Yeni birim popup
            builder.OpenComponent<Components.General.Popup>(74);
            // The popup's Body takes a fragment with an element-info context. The context is
            // ignored, and the method group converts to a plain RenderFragment.
            builder.AddAttribute(75, "Body", (RenderFragment<DevExpress.Blazor.IPopupElementInfo>)(context => BuildBirimEklePopupBody));
            builder.AddAttribute(149, "FooterTemplate", (RenderFragment<DevExpress.Blazor.IPopupElementInfo>)(context => BuildBirimEklePopupFooter));
            // The capture runs when this render is applied, so the field is null during the first
            // BuildRenderTree call.
            builder.AddComponentReferenceCapture(166, value => _barkodEklePopup = (Components.General.Popup)value);
            builder.CloseComponent();

            // Barkod listesi popup
            builder.OpenComponent<Components.General.Popup>(168);
            builder.AddAttribute(169, "Body", (RenderFragment<DevExpress.Blazor.IPopupElementInfo>)(context => BuildBarkodPopupBody));
            builder.AddAttribute(315, "FooterTemplate", (RenderFragment<DevExpress.Blazor.IPopupElementInfo>)(context => BuildBarkodPopupFooter));
            builder.AddComponentReferenceCapture(325, value => _barkodPopup = (Components.General.Popup)value);
            builder.CloseComponent();

            // ToastProvider instance that ShowError writes to.
            builder.OpenComponent<Components.General.ToastProvider>(327);
            builder.AddComponentReferenceCapture(328, value => _toast = (Components.General.ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the add-unit form: a select of unit names bound to _selectedBirim, then a formula
        /// row that reads "picked unit = main unit × or ÷ multiplier".
        /// </summary>
        private void BuildBirimEklePopupBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "class", "mobil-popup-content");
            builder.AddAttribute(78, CssScope);

            builder.OpenElement(79, "div");
            builder.AddAttribute(80, "class", "form-group-mobile");
            builder.AddAttribute(81, CssScope);
            builder.OpenElement(82, "label");
            builder.AddAttribute(83, "class", "form-label-mobile");
            builder.AddAttribute(84, CssScope);
            builder.AddContent(85, Localizer["birim"]);
            builder.CloseElement();
            builder.AddMarkupContent(86, " ");
            builder.OpenElement(87, "select");
            builder.AddAttribute(88, "class", "form-control-mobile");
            // Two-way binding. The value is formatted from the field and the change handler writes
            // it back. SetUpdatesAttributeName tells the renderer that the event updates value, so
            // it does not reapply a stale one.
            builder.AddAttribute(89, "value", BindConverter.FormatValue(_selectedBirim));
            builder.AddAttribute(90, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => _selectedBirim = value, _selectedBirim));
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(91, CssScope);
            // Placeholder option. Its value attribute is added with no value, and it shows the
            // localized "choose" text.
            builder.OpenElement(92, "option");
            builder.AddAttribute(93, "value");
            builder.AddAttribute(94, CssScope);
            builder.AddContent(95, Localizer["seciniz"] + "...");
            builder.CloseElement();
            // Options come only from _filteredBirimListCopy, so the main unit and units already on
            // the stock never appear here.
            if (_filteredBirimListCopy != null)
            {
                foreach (var birim in _filteredBirimListCopy)
                {
                    builder.OpenElement(96, "option");
                    builder.AddAttribute(97, "value", birim?.adi ?? "");
                    builder.AddAttribute(98, CssScope);
                    builder.AddContent(99, birim?.adi ?? "");
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();

            // Çarpan formülü: seçilen birim = ana birim (× / ÷) çarpan
            builder.OpenElement(101, "div");
            builder.AddAttribute(102, "class", "carpan-formula");
            builder.AddAttribute(103, CssScope);

            builder.OpenElement(104, "div");
            builder.AddAttribute(105, "class", "formula-item selected-birim");
            builder.AddAttribute(106, CssScope);
            builder.OpenElement(107, "span");
            builder.AddAttribute(108, CssScope);
            // Shows "?" until a unit is picked, so the formula still reads as a sentence on an
            // empty form.
            builder.AddContent(109, string.IsNullOrEmpty(_selectedBirim) ? "?" : _selectedBirim);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(111, $"<div class=\"formula-item equals\" {CssScope}><span {CssScope}>=</span></div>");

            builder.OpenElement(112, "div");
            builder.AddAttribute(113, "class", "formula-item ana-birim");
            builder.AddAttribute(114, CssScope);
            builder.OpenElement(115, "span");
            builder.AddAttribute(116, CssScope);
            // The stock's main unit, or "?" when Stok is null.
            builder.AddContent(117, Stok?.a_birim ?? "?");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(119, "div");
            builder.AddAttribute(120, "class", "formula-item operator");
            builder.AddAttribute(121, CssScope);
            builder.OpenElement(122, "select");
            builder.AddAttribute(123, "class", "form-control-mobile operator-select");
            // Operator select bound to _selectedCarpanTur. Its option values "*" and "/" are the
            // exact strings YeniBirimEkle compares against.
            builder.AddAttribute(124, "value", BindConverter.FormatValue(_selectedCarpanTur));
            builder.AddAttribute(125, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => _selectedCarpanTur = value, _selectedCarpanTur));
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(126, CssScope);
            builder.OpenElement(127, "option");
            builder.AddAttribute(128, "value", "*");
            builder.AddAttribute(129, CssScope);
            builder.AddMarkupContent(130, "×");
            builder.CloseElement();
            builder.OpenElement(132, "option");
            builder.AddAttribute(133, "value", "/");
            builder.AddAttribute(134, CssScope);
            builder.AddMarkupContent(135, "÷");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(137, "div");
            builder.AddAttribute(138, "class", "formula-item carpan-input");
            builder.AddAttribute(139, CssScope);
            builder.OpenElement(140, "input");
            builder.AddAttribute(141, "type", "number");
            builder.AddAttribute(142, "class", "form-control-mobile");
            builder.AddAttribute(143, "step", "0.01");
            builder.AddAttribute(144, "quavinex-on-focus-select-all");
            builder.AddAttribute(145, "placeholder", "0");
            // InvariantCulture on both formatting and parsing keeps "." as the decimal separator,
            // matching what a number input sends whatever the user's culture. Typing 0.5 stores
            // 0.5.
            builder.AddAttribute(146, "value", BindConverter.FormatValue(_selectedCarpan, CultureInfo.InvariantCulture));
            builder.AddAttribute(147, "onchange", EventCallback.Factory.CreateBinder(this, (double value) => _selectedCarpan = value, _selectedCarpan, CultureInfo.InvariantCulture));
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(148, CssScope);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Cancel closes the popup without touching the form fields. The next ShowBarkodEklePopup
        /// resets them.
        /// </summary>
        private void BuildBirimEklePopupFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(150, "div");
            builder.AddAttribute(151, "class", "popup-footer-mobile");
            builder.AddAttribute(152, CssScope);
            builder.OpenElement(153, "button");
            builder.AddAttribute(154, "class", "popup-btn cancel-btn");
            builder.AddAttribute(155, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseBarkodEklePopup));
            builder.AddAttribute(156, CssScope);
            builder.AddMarkupContent(157, $"<i class=\"fas fa-times\" {CssScope}></i> ");
            builder.AddContent(158, Localizer["iptal"]);
            builder.CloseElement();
            builder.AddMarkupContent(159, " ");
            builder.OpenElement(160, "button");
            builder.AddAttribute(161, "class", "popup-btn save-btn");
            // Runs YeniBirimEkle, which validates the form, raises BirimDataChanged and closes the
            // popup only on success.
            builder.AddAttribute(162, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, YeniBirimEkle));
            builder.AddAttribute(163, CssScope);
            builder.AddMarkupContent(164, $"<i class=\"fas fa-plus\" {CssScope}></i> ");
            builder.AddContent(165, Localizer["ekle"]);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the active unit's barcode list: a new-barcode button, then one entry per row of
        /// _barkodListCopy. The row at _editingBarkodIndex appears as an edit form and every other
        /// row as a read-only view.
        /// </summary>
        private void BuildBarkodPopupBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(170, "div");
            builder.AddAttribute(171, "class", "mobil-popup-content");
            builder.AddAttribute(172, CssScope);

            builder.OpenElement(173, "div");
            builder.AddAttribute(174, "class", "barkod-list-header");
            builder.AddAttribute(175, CssScope);
            builder.OpenElement(176, "button");
            builder.AddAttribute(177, "class", "add-barkod-btn");
            // Appends a blank barcode to the active unit and opens it in edit mode.
            builder.AddAttribute(178, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Grid_NewLine));
            builder.AddAttribute(179, CssScope);
            builder.AddMarkupContent(180, $"<i class=\"fas fa-plus\" {CssScope}></i> ");
            builder.AddContent(181, Localizer["yenibarkod"]);
            builder.CloseElement();
            builder.CloseElement();

            // The empty state also covers a unit whose barkod_list was null, since ShowBarkodPopup
            // replaces a null list with an empty one before the copy is made.
            if (_barkodListCopy == null || _barkodListCopy.Count == 0)
            {
                builder.OpenElement(182, "div");
                builder.AddAttribute(183, "class", "empty-state");
                builder.AddAttribute(184, CssScope);
                builder.AddMarkupContent(185, $"<i class=\"fas fa-barcode\" {CssScope}></i> ");
                builder.OpenElement(186, "span");
                builder.AddAttribute(187, CssScope);
                builder.AddContent(188, Localizer["barkodbulunamadi"]);
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(189, "div");
                builder.AddAttribute(190, "class", "barkod-list");
                builder.AddAttribute(191, CssScope);
                for (int i = 0; i < _barkodListCopy.Count; i++)
                {
                    var barkod = _barkodListCopy[i];
                    int barkodIndex = i;
                    // Only the row at _editingBarkodIndex renders as a form. Every other row shows
                    // its stored values.
                    bool isEditing = _editingBarkodIndex == barkodIndex;

                    builder.OpenElement(192, "div");
                    builder.AddAttribute(193, "class", "barkod-item " + (isEditing ? "editing" : ""));
                    builder.AddAttribute(194, CssScope);
                    if (isEditing)
                    {
                        builder.OpenElement(195, "div");
                        builder.AddAttribute(196, "class", "barkod-edit-form");
                        builder.AddAttribute(197, CssScope);

                        // Barkod
                        builder.OpenElement(198, "div");
                        builder.AddAttribute(199, "class", "form-group-mobile");
                        builder.AddAttribute(200, CssScope);
                        builder.OpenElement(201, "label");
                        builder.AddAttribute(202, "class", "form-label-mobile");
                        builder.AddAttribute(203, CssScope);
                        builder.AddContent(204, Localizer["barkod"]);
                        builder.CloseElement();
                        builder.AddMarkupContent(205, " ");
                        builder.OpenElement(206, "div");
                        builder.AddAttribute(207, "class", "input-with-button");
                        builder.AddAttribute(208, CssScope);
                        builder.OpenElement(209, "input");
                        builder.AddAttribute(210, "type", "text");
                        builder.AddAttribute(211, "class", "form-control-mobile");
                        // The edit inputs use a plain value plus an onchange handler that writes
                        // the _edit buffers, never the barcode item itself.
                        builder.AddAttribute(212, "value", _editBarkodValue);
                        builder.AddAttribute(213, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnEditBarkodChanged));
                        builder.AddAttribute(214, CssScope);
                        builder.CloseElement();
                        builder.AddMarkupContent(215, " ");
                        builder.OpenElement(216, "button");
                        builder.AddAttribute(217, "type", "button");
                        builder.AddAttribute(218, "class", "btn-addon");
                        // Replaces the barcode text in the buffer with one generated for the type
                        // currently selected in the form.
                        builder.AddAttribute(219, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GenerateBarkod));
                        builder.AddAttribute(220, "title", Localizer["barkodolustur"]);
                        builder.AddAttribute(221, CssScope);
                        builder.AddMarkupContent(222, $"<i class=\"fas fa-barcode\" {CssScope}></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();

                        // Fiyat
                        builder.OpenElement(224, "div");
                        builder.AddAttribute(225, "class", "form-group-mobile");
                        builder.AddAttribute(226, CssScope);
                        builder.OpenElement(227, "label");
                        builder.AddAttribute(228, "class", "form-label-mobile");
                        builder.AddAttribute(229, CssScope);
                        builder.AddContent(230, Localizer["fiyat"]);
                        builder.CloseElement();
                        builder.AddMarkupContent(231, " ");
                        builder.OpenElement(232, "input");
                        builder.AddAttribute(233, "type", "number");
                        builder.AddAttribute(234, "class", "form-control-mobile");
                        builder.AddAttribute(235, "value", BindConverter.FormatValue(_editFiyatValue, CultureInfo.InvariantCulture));
                        builder.AddAttribute(236, "quavinex-on-focus-select-all");
                        builder.AddAttribute(237, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnEditFiyatChanged));
                        builder.AddAttribute(238, "step", "0.01");
                        builder.AddAttribute(239, CssScope);
                        builder.CloseElement();
                        builder.CloseElement();

                        // Barkod tipi
                        builder.OpenElement(241, "div");
                        builder.AddAttribute(242, "class", "form-group-mobile");
                        builder.AddAttribute(243, CssScope);
                        builder.OpenElement(244, "label");
                        builder.AddAttribute(245, "class", "form-label-mobile");
                        builder.AddAttribute(246, CssScope);
                        builder.AddContent(247, Localizer["barkodtip"]);
                        builder.CloseElement();
                        builder.AddMarkupContent(248, " ");
                        builder.OpenElement(249, "select");
                        builder.AddAttribute(250, "class", "form-control-mobile");
                        // The select shows the buffered type, not the item's stored one, so a
                        // change is visible before saving.
                        builder.AddAttribute(251, "value", _editBarkodTipValue);
                        builder.AddAttribute(252, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnEditBarkodTipChanged));
                        builder.AddAttribute(253, CssScope);
                        foreach (var tur in BarkodTurList)
                        {
                            builder.OpenElement(254, "option");
                            builder.AddAttribute(255, "value", tur.Key);
                            builder.AddAttribute(256, CssScope);
                            builder.AddContent(257, tur.Value);
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                        builder.CloseElement();

                        // Kaydet / iptal
                        builder.OpenElement(259, "div");
                        builder.AddAttribute(260, "class", "barkod-edit-actions");
                        builder.AddAttribute(261, CssScope);
                        builder.OpenElement(262, "button");
                        builder.AddAttribute(263, "class", "popup-btn save-btn");
                        // Save copies the three buffers into the barcode at _editingBarkodIndex
                        // and leaves edit mode.
                        builder.AddAttribute(264, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveBarkodEdit));
                        builder.AddAttribute(265, CssScope);
                        builder.AddMarkupContent(266, $"<i class=\"fas fa-check\" {CssScope}></i> ");
                        builder.AddContent(267, Localizer["kaydet"]);
                        builder.CloseElement();
                        builder.AddMarkupContent(268, " ");
                        builder.OpenElement(269, "button");
                        builder.AddAttribute(270, "class", "popup-btn cancel-btn");
                        // Cancel only leaves edit mode. The buffers are discarded the next time
                        // editing starts.
                        builder.AddAttribute(271, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelBarkodEdit));
                        builder.AddAttribute(272, CssScope);
                        builder.AddMarkupContent(273, $"<i class=\"fas fa-times\" {CssScope}></i> ");
                        builder.AddContent(274, Localizer["iptal"]);
                        builder.CloseElement();
                        builder.CloseElement();

                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(275, "div");
                        builder.AddAttribute(276, "class", "barkod-item-content");
                        // Tapping a read-only row starts editing it. This reloads the buffers, so
                        // another row's unsaved edits are dropped.
                        builder.AddAttribute(277, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => StartBarkodEdit(barkodIndex)));
                        builder.AddAttribute(278, CssScope);

                        builder.OpenElement(279, "div");
                        builder.AddAttribute(280, "class", "barkod-info");
                        builder.AddAttribute(281, CssScope);
                        builder.OpenElement(282, "div");
                        builder.AddAttribute(283, "class", "barkod-code");
                        builder.AddAttribute(284, CssScope);
                        builder.AddMarkupContent(285, $"<i class=\"fas fa-barcode\" {CssScope}></i> ");
                        builder.OpenElement(286, "span");
                        builder.AddAttribute(287, CssScope);
                        builder.AddContent(288, barkod?.barkod ?? "");
                        builder.CloseElement();
                        builder.CloseElement();

                        builder.OpenElement(290, "div");
                        builder.AddAttribute(291, "class", "barkod-details");
                        builder.AddAttribute(292, CssScope);
                        builder.OpenElement(293, "span");
                        builder.AddAttribute(294, "class", "barkod-birim");
                        builder.AddAttribute(295, CssScope);
                        builder.AddContent(296, barkod?.birim ?? "");
                        builder.CloseElement();
                        builder.AddMarkupContent(297, " ");
                        builder.OpenElement(298, "span");
                        builder.AddAttribute(299, "class", "barkod-fiyat");
                        builder.AddAttribute(300, CssScope);
                        // Price formatted with "N2", two decimals in the current culture, or
                        // "0.00" when the price is null.
                        builder.AddContent(301, barkod?.fiyat?.ToString("N2") ?? "0.00");
                        builder.CloseElement();
                        builder.AddMarkupContent(302, " ");
                        builder.OpenElement(303, "span");
                        builder.AddAttribute(304, "class", "barkod-tip");
                        builder.AddAttribute(305, CssScope);
                        builder.AddContent(306, barkod?.barkod_tip ?? "");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();

                        builder.AddMarkupContent(307, " ");
                        builder.OpenElement(308, "button");
                        builder.AddAttribute(309, "type", "button");
                        builder.AddAttribute(310, "class", "btn-birim-action delete-btn");
                        // Stops the click from bubbling to the row div, whose onclick would
                        // otherwise also start editing the row being deleted.
                        builder.AddEventStopPropagationAttribute(311, "onclick", true);
                        builder.AddAttribute(312, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Grid_DeleteLine(barkodIndex)));
                        builder.AddAttribute(313, CssScope);
                        builder.AddMarkupContent(314, $"<i class=\"fas fa-trash-alt\" {CssScope}></i>");
                        builder.CloseElement();

                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private void BuildBarkodPopupFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(316, "div");
            builder.AddAttribute(317, "class", "popup-footer-mobile");
            builder.AddAttribute(318, CssScope);
            builder.OpenElement(319, "button");
            builder.AddAttribute(320, "class", "popup-btn cancel-btn full-width");
            // Close also clears the active unit, edit mode and the copied list.
            builder.AddAttribute(321, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseBarkodPopup));
            builder.AddAttribute(322, CssScope);
            builder.AddMarkupContent(323, $"<i class=\"fas fa-times\" {CssScope}></i> ");
            builder.AddContent(324, Localizer["kapat"]);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void OnEditBarkodChanged(ChangeEventArgs e)
        {
            // A null event value becomes an empty barcode string.
            _editBarkodValue = e.Value?.ToString() ?? "";
        }

        private void OnEditFiyatChanged(ChangeEventArgs e)
        {
            // Parses with InvariantCulture, as the number input always uses "." for decimals.
            // Input that does not parse leaves the previous price in place instead of resetting it
            // to 0.
            if (double.TryParse(e.Value?.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var fiyat))
            {
                _editFiyatValue = fiyat;
            }
        }

        private void OnEditBarkodTipChanged(ChangeEventArgs e)
        {
            // Falls back to "EAN13" when the event carries no value.
            _editBarkodTipValue = e.Value?.ToString() ?? "EAN13";
        }

        #endregion

        #region Lifecycle Methods

        /// <summary>
        /// Only logs around the base call. An exception is written to the console and not rethrown.
        /// </summary>
        protected override void OnInitialized()
        {
            try
            {
                Console.WriteLine("StokKartMobil_Birim: OnInitialized started");
                base.OnInitialized();
                Console.WriteLine("StokKartMobil_Birim: OnInitialized completed");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"StokKartMobil_Birim OnInitialized Error: {ex}");
            }
        }

        /// <summary>
        /// Blazor runs OnParametersSetAsync only after this task finishes, so the catalog load
        /// completes before the first copy of BirimData is made. A pending render in between still
        /// shows the spinner.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                Console.WriteLine("StokKartMobil_Birim: OnInitializedAsync started");
                await LoadBirimListAsync();
                Console.WriteLine("StokKartMobil_Birim: OnInitializedAsync completed");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"StokKartMobil_Birim OnInitializedAsync Error: {ex}");
            }
            // Called after the load and outside the try block, so it runs even when the load
            // threw.
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Fills _birimList with every unit name the add popup can offer. Api.Send runs inside
        /// Task.Run, and an exception in that lambda is logged and turned into a null result. The
        /// status check treats a null result like any other failure.
        /// </summary>
        private async Task LoadBirimListAsync()
        {
            try
            {
                Console.WriteLine("LoadBirimListAsync: Starting");
                
                var result = await Task.Run(() =>
                {
                    try
                    {
                        return Api.Send<List<StokBirimModel>>(EndPoints.StokBirimGetList);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("API Error: " + ex.Message);
                        return null;
                    }
                });

                // Requires both HTTP OK and a DURUM equal to the success message. Any other result
                // keeps the previous list and tells the user nothing.
                if (result?.Status == HttpStatusCode.OK && result.Response != null)
                {
                    if (result.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                    {
                        // A null ICERIK becomes an empty list, so the LINQ filter in
                        // ShowBarkodEklePopup never meets null.
                        _birimList = result.Response.ICERIK ?? new List<StokBirimModel>();
                    }
                }

                Console.WriteLine($"LoadBirimListAsync: Loaded {_birimList.Count} items");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"LoadBirimListAsync Error: {ex}");
                // The outer catch resets to an empty list, so the add popup opens with no unit
                // choices instead of failing.
                _birimList = new List<StokBirimModel>();
            }
        }

        /// <summary>
        /// Each time the parent passes parameters, the rendered copy is rebuilt from BirimData.
        /// This is how lists raised through BirimDataChanged come back into view.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            try
            {
                Console.WriteLine("OnParametersSetAsync: Updating birim data copy");
                RefreshBirimDataCopy();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"OnParametersSetAsync Error: {ex}");
            }
            await base.OnParametersSetAsync();
        }

        /// <summary>
        /// The unit fetch runs only on the first render. By then _toast has been captured, so a
        /// ShowError call from LoadBirimDataAsync can actually display.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender && !_disposed)
            {
                _isInitialized = true;
                
                try
                {
                    await LoadBirimDataAsync();
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"OnAfterRenderAsync Error: {ex}");
                }
                finally
                {
                    // Runs on every outcome, including LoadBirimDataAsync's early returns, so the
                    // spinner always gives way to the list or the empty state.
                    _isLoading = false;
                    SafeCloseLoader();
                    
                    if (!_disposed)
                    {
                        // InvokeAsync queues StateHasChanged on the renderer's dispatcher.
                        // _disposed is checked again inside because the component can be disposed
                        // before the queued work runs.
                        await InvokeAsync(() =>
                        {
                            if (!_disposed)
                            {
                                StateHasChanged();
                            }
                        });
                    }
                }
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        #endregion

        #region Data Management

        /// <summary>
        /// Fetches unit rows only when the parent supplied none. It returns at once for a null Stok
        /// or an id of 0 or less. When BirimData already has rows it only refreshes the copy.
        /// Otherwise the fetch result goes to the parent through BirimDataChanged.
        /// </summary>
        private async Task LoadBirimDataAsync()
        {
            if (Stok == null || Stok.id <= 0)
            {
                Console.WriteLine("LoadBirimDataAsync: Stok is null or invalid");
                return;
            }

            // Eğer zaten BirimData parametresi varsa onu kullan
            if (BirimData != null && BirimData.Count > 0)
            {
                Console.WriteLine("LoadBirimDataAsync: BirimData already exists");
                RefreshBirimDataCopy();
                return;
            }

            try
            {
                Console.WriteLine($"LoadBirimDataAsync: Loading for Stok.id={Stok.id}");
                
                var result = await Task.Run(() =>
                {
                    try
                    {
                        // Sends the stock id as the "id" pair. As in LoadBirimListAsync, an
                        // exception inside the lambda becomes a null result.
                        return Api.Send<List<StokBirimListModel>>(EndPoints.StokLotGet, 
                            ("id", Stok.id.ToString()));
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"LoadBirimDataAsync API Error: {ex.Message}");
                        return null;
                    }
                });

                // Dispose kontrolü
                if (_disposed) return;

                if (result?.Status == HttpStatusCode.OK && result.Response != null)
                {
                    if (result.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                    {
                        var data = result.Response.ICERIK ?? new List<StokBirimListModel>();
                        Console.WriteLine($"LoadBirimDataAsync: Loaded {data.Count} items");
                        
                        // Notifies first, then refreshes. RefreshBirimDataCopy reads BirimData, so
                        // the copy holds the fetched rows only once the parent has passed them
                        // back in.
                        await NotifyBirimDataChanged(data);
                        RefreshBirimDataCopy();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"LoadBirimDataAsync Error: {ex}");
                // Only exceptions outside the Task.Run lambda reach this catch and show a toast. A
                // failed API call or a non-success DURUM ends quietly with no rows.
                ShowError(Localizer["birimleryuklenirkenhataolustu"]);
            }
        }

        /// <summary>
        /// Rebuilds the rendered snapshot from BirimData. ToList makes a new list over the same row
        /// objects. A null parameter, or any failure, leaves an empty list.
        /// </summary>
        private void RefreshBirimDataCopy()
        {
            try
            {
                _birimDataCopy = BirimData?.ToList() ?? new List<StokBirimListModel>();
                Console.WriteLine($"RefreshBirimDataCopy: {_birimDataCopy.Count} items");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"RefreshBirimDataCopy Error: {ex}");
                _birimDataCopy = new List<StokBirimListModel>();
            }
        }

        /// <summary>
        /// Copies the active unit's barkod_list. An index of -1 or one out of range gives an empty
        /// list. Only the list object is new; its items are the same barcode objects held in
        /// BirimData.
        /// </summary>
        private void RefreshBarkodListCopy()
        {
            try
            {
                if (_activeDataIndex >= 0 && _activeDataIndex < (BirimData?.Count ?? 0))
                {
                    _barkodListCopy = BirimData?[_activeDataIndex]?.barkod_list?.ToList() ?? new List<StokBirimBarkodListModel>();
                }
                else
                {
                    _barkodListCopy = new List<StokBirimBarkodListModel>();
                }
                Console.WriteLine($"RefreshBarkodListCopy: {_barkodListCopy.Count} items");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"RefreshBarkodListCopy Error: {ex}");
                _barkodListCopy = new List<StokBirimBarkodListModel>();
            }
        }

        /// <summary>
        /// Raises the two-way binding callback unless the component is disposed. Exceptions from
        /// the parent's handler are logged and swallowed, so callers go on to refresh the copy.
        /// </summary>
        private async Task NotifyBirimDataChanged(List<StokBirimListModel> data)
        {
            try
            {
                if (!_disposed)
                {
                    await BirimDataChanged.InvokeAsync(data);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"NotifyBirimDataChanged Error: {ex}");
            }
        }

        #endregion

        #region Safe Operations

        /// <summary>
        /// Closes the loader on whichever host page reference is set. Errors are only logged.
        /// </summary>
        private void SafeCloseLoader()
        {
            try
            {
                StokPage?.CloseLoader();
                MasrafPage?.CloseLoader();
            }
            catch (Exception loaderEx)
            {
                Console.WriteLine($"SafeCloseLoader Error: {loaderEx}");
            }
        }

        /// <summary>
        /// Shows an error toast. It does nothing while _toast has not been captured, and it logs if
        /// the toast itself throws.
        /// </summary>
        private void ShowError(string message)
        {
            try
            {
                _toast?.ShowError(message);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"ShowError Error: {ex}");
            }
        }

        #endregion

        #region Popup Management

        /// <summary>
        /// Opens the add-unit popup after rebuilding its choices and resetting the form. Does
        /// nothing once disposed.
        /// </summary>
        private void ShowBarkodEklePopup()
        {
            if (_disposed) return;
            
            try
            {
                Console.WriteLine("ShowBarkodEklePopup: Opening");
                
                // Mevcut birimleri filtrele
                var existingBirims = _birimDataCopy.Select(f => f?.birim).Where(b => b != null).Distinct().ToList();
                _filteredBirimListCopy = _birimList.Where(l => 
                    l?.adi != Stok?.a_birim && 
                    !existingBirims.Contains(l?.adi)).ToList();
                
                // Reset form
                _selectedBirim = null;
                _selectedCarpanTur = "*";
                _selectedCarpan = 0;
                
                _barkodEklePopup?.Show();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"ShowBarkodEklePopup Error: {ex}");
                ShowError("Popup açılırken hata oluştu.");
            }
        }

        private void CloseBarkodEklePopup()
        {
            try
            {
                _barkodEklePopup?.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"CloseBarkodEklePopup Error: {ex}");
            }
        }

        /// <summary>
        /// Opens the barcode list for BirimData[index]. An out-of-range index shows an error and
        /// changes nothing.
        /// </summary>
        private void ShowBarkodPopup(int index)
        {
            if (_disposed) return;
            
            try
            {
                Console.WriteLine($"ShowBarkodPopup: index={index}");
                
                if (index < 0 || index >= (BirimData?.Count ?? 0))
                {
                    ShowError("Geçersiz birim seçimi.");
                    return;
                }
                
                _activeDataIndex = index;
                var item = BirimData[index];
                
                // Ensure barkod_list exists
                if (item.barkod_list == null)
                    item.barkod_list = new List<StokBirimBarkodListModel>();
                
                _barkodPopupTitle = $"{item.birim ?? ""} - {Localizer["barkodlistesi"]}";
                // Drops any edit left open from a previous unit's list.
                _editingBarkodIndex = -1;
                
                RefreshBarkodListCopy();
                _barkodPopup?.Show();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"ShowBarkodPopup Error: {ex}");
                ShowError("Barkod popup açılırken hata oluştu.");
            }
        }

        /// <summary>
        /// Clearing the active index makes the barcode operations ignore clicks until the popup is
        /// opened again.
        /// </summary>
        private void CloseBarkodPopup()
        {
            try
            {
                _barkodPopup?.Close();
                _activeDataIndex = -1;
                _editingBarkodIndex = -1;
                _barkodListCopy = new List<StokBirimBarkodListModel>();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"CloseBarkodPopup Error: {ex}");
            }
        }

        #endregion

        #region Birim Operations

        /// <summary>
        /// Adds a unit row. It needs a picked unit and a non-zero multiplier, folds the operator
        /// into a single multiplier, builds a deletable row and hands the parent a new list.
        /// Validation errors show a toast and keep the popup open.
        /// </summary>
        private async Task YeniBirimEkle()
        {
            if (_disposed) return;
            
            try
            {
                Console.WriteLine("YeniBirimEkle: Starting");
                
                if (string.IsNullOrEmpty(_selectedBirim))
                {
                    ShowError("Geçerli bir birim seçiniz.");
                    return;
                }
                
                // Exact comparison with 0. With "/" a zero would make 1 / 0, which for a double
                // gives infinity rather than an exception. Negative values pass this check.
                if (_selectedCarpan == 0)
                {
                    ShowError("Birim çarpanı 0 olamaz.");
                    return;
                }

                // Example: with a main price of 5, "*" and 12 give a multiplier of 12 and a price
                // of 60, while "/" and 4 give 0.25 and a price of 1.25.
                var birimCarpan = _selectedCarpanTur == "*" ? _selectedCarpan : (1 / _selectedCarpan);
                
                // The new row starts with zero quantities, an empty barcode list, type EAN13, a
                // random GUID as lot name and silinebilir_mi set to true.
                var newItem = new StokBirimListModel
                {
                    stok_id = Stok?.id ?? 0,
                    lot_adi = Guid.NewGuid().ToString(),
                    giren = 0,
                    cikan = 0,
                    kalan = 0,
                    barkod_list = new List<StokBirimBarkodListModel>(),
                    fiyat = (Stok?.a_sfiyat ?? 0) * birimCarpan,
                    barkod_tip = "EAN13",
                    birim = _selectedBirim,
                    birim_carpan = birimCarpan,
                    ekbirim = 1,
                    stok_ana_birim = Stok?.a_birim,
                    silinebilir_mi = true
                };

                // Copies the list so the parent's list instance is not changed here. The change
                // reaches the parent only through the callback.
                var newList = BirimData?.ToList() ?? new List<StokBirimListModel>();
                newList.Add(newItem);
                
                await NotifyBirimDataChanged(newList);
                RefreshBirimDataCopy();
                
                // Reset form
                _selectedCarpanTur = "*";
                // Resets the form only after success. Validation failures return earlier and keep
                // the values for correction.
                _selectedCarpan = 0;
                _selectedBirim = null;
                
                CloseBarkodEklePopup();
                StateHasChanged();
                
                Console.WriteLine("YeniBirimEkle: Completed");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"YeniBirimEkle Error: {ex}");
                ShowError("Birim eklenirken hata oluştu.");
            }
        }

        /// <summary>
        /// Removes the unit at index. The index comes from the rendered rows and is applied to
        /// BirimData; the two match as long as the copy was last refreshed from the current
        /// parameter. An out-of-range index returns quietly, and exceptions are only logged.
        /// </summary>
        private async Task DeleteBirim(int index)
        {
            if (_disposed) return;
            
            try
            {
                Console.WriteLine($"DeleteBirim: index={index}");
                
                if (index < 0 || index >= (BirimData?.Count ?? 0))
                    return;
                
                var item = BirimData[index];
                
                // The main unit is detected by comparing the row's own birim with its
                // stok_ana_birim, not with Stok.a_birim.
                if (item.birim == item.stok_ana_birim)
                {
                    ShowError("Stoğun ana birimi silinemez.");
                    return;
                }
                
                if (!item.silinebilir_mi)
                {
                    ShowError("Seçilen birim kullanılmaktadır, silinemez.");
                    return;
                }

                // Copies, removes and raises the callback, in the same way as adding a unit.
                var newList = BirimData?.ToList() ?? new List<StokBirimListModel>();
                newList.RemoveAt(index);
                
                await NotifyBirimDataChanged(newList);
                RefreshBirimDataCopy();
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"DeleteBirim Error: {ex}");
            }
        }

        #endregion

        #region Barkod Operations

        /// <summary>
        /// Appends a blank barcode directly to the row in BirimData, without raising
        /// BirimDataChanged. It then refreshes the copy and opens the new last row in edit mode
        /// with cleared buffers.
        /// </summary>
        private void Grid_NewLine()
        {
            if (_disposed || _activeDataIndex < 0) return;
            
            try
            {
                Console.WriteLine("Grid_NewLine: Adding new barkod");
                
                if (_activeDataIndex >= (BirimData?.Count ?? 0))
                    return;
                
                var item = BirimData[_activeDataIndex];

                var newBarkod = new StokBirimBarkodListModel
                {
                    birim = item.birim,
                    barkod = "",
                    fiyat = 0,
                    barkod_tip = "EAN13"
                };

                // Creates the list if it is null, so the first barcode of a unit can be added.
                item.barkod_list ??= new List<StokBirimBarkodListModel>();
                item.barkod_list.Add(newBarkod);
                
                RefreshBarkodListCopy();
                
                // Enter edit mode for new item
                _editingBarkodIndex = _barkodListCopy.Count - 1;
                _editBarkodValue = "";
                _editFiyatValue = 0;
                _editBarkodTipValue = "EAN13";
                
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Grid_NewLine Error: {ex}");
            }
        }

        /// <summary>
        /// Removes a barcode in place from the active unit's list, then adjusts _editingBarkodIndex
        /// so it still points at the same barcode.
        /// </summary>
        private void Grid_DeleteLine(int barkodIndex)
        {
            if (_disposed || _activeDataIndex < 0) return;
            
            try
            {
                Console.WriteLine($"Grid_DeleteLine: barkodIndex={barkodIndex}");
                
                if (_activeDataIndex >= (BirimData?.Count ?? 0))
                    return;
                
                var item = BirimData[_activeDataIndex];
                if (barkodIndex < 0 || barkodIndex >= (item.barkod_list?.Count ?? 0))
                    return;

                // The range check above passes only when barkod_list is non-null and longer than
                // barkodIndex, so RemoveAt never sees null here.
                item.barkod_list.RemoveAt(barkodIndex);
                RefreshBarkodListCopy();
                
                // Reset edit mode if deleted item was being edited
                if (_editingBarkodIndex == barkodIndex)
                {
                    _editingBarkodIndex = -1;
                }
                else if (_editingBarkodIndex > barkodIndex)
                {
                    _editingBarkodIndex--;
                }
                
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Grid_DeleteLine Error: {ex}");
            }
        }

        /// <summary>
        /// Loads the buffers from the copy's row and marks it as being edited. An index beyond the
        /// copy is ignored.
        /// </summary>
        private void StartBarkodEdit(int barkodIndex)
        {
            if (_disposed || _activeDataIndex < 0) return;
            
            try
            {
                Console.WriteLine($"StartBarkodEdit: barkodIndex={barkodIndex}");
                
                if (barkodIndex < 0 || barkodIndex >= _barkodListCopy.Count)
                    return;

                var item = _barkodListCopy[barkodIndex];
                _editingBarkodIndex = barkodIndex;
                _editBarkodValue = item?.barkod ?? "";
                _editFiyatValue = item?.fiyat ?? 0;
                _editBarkodTipValue = item?.barkod_tip ?? "EAN13";
                
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"StartBarkodEdit Error: {ex}");
            }
        }

        /// <summary>
        /// Writes the buffers into the row of BirimData at the same index. This is correct because
        /// the copy mirrors that list. Out-of-range indexes change nothing and leave edit mode on.
        /// </summary>
        private void SaveBarkodEdit()
        {
            if (_disposed || _activeDataIndex < 0 || _editingBarkodIndex < 0) return;
            
            try
            {
                Console.WriteLine($"SaveBarkodEdit: Saving");
                
                if (_activeDataIndex >= (BirimData?.Count ?? 0))
                    return;
                
                var birimItem = BirimData[_activeDataIndex];
                
                if (_editingBarkodIndex >= (birimItem.barkod_list?.Count ?? 0))
                    return;

                var barkodItem = birimItem.barkod_list[_editingBarkodIndex];
                barkodItem.barkod = _editBarkodValue;
                barkodItem.fiyat = _editFiyatValue;
                barkodItem.barkod_tip = _editBarkodTipValue;

                // Leaves edit mode before refreshing, so the next render shows the saved values in
                // read-only form.
                _editingBarkodIndex = -1;
                RefreshBarkodListCopy();
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"SaveBarkodEdit Error: {ex}");
            }
        }

        /// <summary>
        /// Leaves edit mode without writing the buffers. A barcode added by Grid_NewLine stays in
        /// the list with its blank values until Grid_DeleteLine removes it.
        /// </summary>
        private void CancelBarkodEdit()
        {
            _editingBarkodIndex = -1;
            StateHasChanged();
        }

        /// <summary>
        /// Changes only the buffer, so the generated value reaches the item only on save. It passes
        /// the buffered type, or "EAN13" when that is null. Exceptions are logged.
        /// </summary>
        private void GenerateBarkod()
        {
            try
            {
                Console.WriteLine($"GenerateBarkod: Generating");
                _editBarkodValue = Extensions.BARKOD_URET(_editBarkodTipValue ?? "EAN13");
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"GenerateBarkod Error: {ex}");
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Only raises the flag that the async paths and popup handlers check.
        /// </summary>
        public void Dispose()
        {
            Console.WriteLine("StokKartMobil_Birim: Disposing");
            _disposed = true;
        }

        #endregion
    }
}
