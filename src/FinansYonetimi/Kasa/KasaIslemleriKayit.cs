/*
 * A Blazor page that writes its markup by hand through a RenderTreeBuilder: a card holding eleven
 * labelled select-box inputs, a horizontal rule, and a virtual-scrolling grid bound to
 * IslemlerDataSource. A row of seven footer buttons goes to the hosting tab layout through
 * FooterFragment. Small helpers emit each input, grid column and footer button from a base
 * sequence number plus fixed offsets, so callers space the bases so that no two ranges overlap.
 * OnInitializedAsync localizes the title, builds the footer fragment, then awaits LoadGridData;
 * only the close button is given a click handler.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Resources;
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
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Kasa
{
    /// <summary>
    /// Implements ITabLayoutPage so a tab layout host can read Title, Id, the footer settings and
    /// FooterFragment from this page.
    /// </summary>
    public class KasaIslemleriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Default title only; OnInitializedAsync replaces it with the localized
        /// "kasaislemleriyenikayit" string before the first render.
        /// </summary>
        public string Title { get; set; } = "Kasa İşlemleri Yeni Kayıt";

        public string Id { get; set; } = "finansyonetimi_kasa_kasaislemleripage";

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Selective;

        /// <summary>
        /// Shared by every footer button through AddFooterButton, so all seven buttons get the same
        /// size and styling.
        /// </summary>
        private const string FooterButtonCssClass = "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

        #region Inject
        /// <summary>
        /// Source of every label, tooltip, caption and button tooltip; each helper reads the
        /// looked-up entry's Value.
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
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
        #endregion

        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree, so it stays null until the grid
        /// has rendered once.
        /// </summary>
        protected GridView grid;

        #region IPageVariables
        public ITabLayoutPage Parent { get; set; }

        public Guid GUID { get; set; }

        /// <summary>
        /// Returns true whatever the page's state.
        /// </summary>
        public bool SinglePage { 
            get
            {
                return true;
            } 
        }

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public Dictionary<string, object> PageParameters { get; set; }

        /// <summary>
        /// Backing field filled in OnInitializedAsync; a host reading FooterFragment before
        /// initialization gets null.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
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
        #endregion

        #region Veri İşlemleri

        /// <summary>
        /// The same list instance is passed as the grid's Data on each render; it starts empty.
        /// </summary>
        protected List<ReceteDetModel> IslemlerDataSource = new List<ReceteDetModel>();

        private string TextValue = "";

        private DateTime DateTimeValue = DateTime.Now;

        #endregion

        #region Layout
        /// <summary>
        /// Sequence numbers are fixed literals so Blazor can diff renders by position. Inputs use
        /// bases 4 to 44 in steps of 4, with offsets up to +3. Columns use bases 64 to 144 in steps
        /// of 8, with offsets up to +7. The last column therefore spans 144 to 151, and the
        /// reference capture takes 152.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Outer card div, closed by the final CloseElement in this method.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "card mb-2");

            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "row mt-4 mx-2");
            // Each input uses base to base+3: with base 4, the component is 4, the tooltip 5, the
            // label 6 and the whitespace 7, so the next base is 8.
            AddSelectBoxInput(__builder, 4, "tooltip_kasaislemleirkayit_islemturu", "islemturu", true);
            AddSelectBoxInput(__builder, 8, "tooltip_kasaislemleirkayit_islemno", "islemno", true);
            AddSelectBoxInput(__builder, 12, "tooltip_kasaislemleirkayit_belgeno", "belgeno", true);
            AddSelectBoxInput(__builder, 16, "tooltip_kasaislemleirkayit_kasasecimi", "kasasecimi", true);
            AddSelectBoxInput(__builder, 20, "tooltip_kasaislemleirkayit_belgetarihi", "belgetarihi", true);
            AddSelectBoxInput(__builder, 24, "tooltip_kasaislemleirkayit_islemsubesi", "islemsubesi", true);
            AddSelectBoxInput(__builder, 28, "tooltip_kasaislemleirkayit_aciklama", "aciklama", true);
            AddSelectBoxInput(__builder, 32, "tooltip_kasaislemleirkayit_tutar", "tutar", true);
            AddSelectBoxInput(__builder, 36, "tooltip_kasaislemleirkayit_masrafmerkezi", "masrafmerkezi", true);
            AddSelectBoxInput(__builder, 40, "tooltip_kasaislemleirkayit_masrafyeri", "masrafyeri", true);
            // Separator false emits no whitespace, so this input ends at 46 and leaves 47 free for
            // the rule markup.
            AddSelectBoxInput(__builder, 44, "tooltip_kasaislemleirkayit_muhasebekody", "muhasebekodu", false);
            __builder.CloseElement();

            __builder.AddMarkupContent(47, "\r\n    <hr>\r\n\r\n    ");

            // Opens four nested divs; the four CloseElement calls after the grid close them, and
            // the fifth closes the card.
            __builder.OpenElement(48, "div");
            __builder.AddAttribute(49, "class", "border-light flex-row h-100 mx-0 p-3");
            __builder.AddAttribute(50, "style", "border-start-start-radius: 0px;");
            __builder.OpenElement(51, "div");
            __builder.AddAttribute(52, "class", "w-100 overflow-hidden");
            __builder.OpenElement(53, "div");
            __builder.AddAttribute(54, "class", "row mx-0");
            __builder.OpenElement(55, "div");
            __builder.AddAttribute(56, "class", "col-12");

            __builder.OpenComponent<GridView>(57);
            __builder.AddComponentParameter(58, "Data", IslemlerDataSource);
            __builder.AddComponentParameter(59, "CustomCellColumns", true);
            __builder.AddComponentParameter(60, "Pager", false);
            __builder.AddComponentParameter(61, "VirtualScrollingEnabled", true);
            __builder.AddComponentParameter(62, "style", "height: 50vh;");
            // Columns go in as a RenderFragment, so the grid renders its column definitions as
            // child content.
            __builder.AddAttribute(63, "Columns", (RenderFragment)(columnsBuilder =>
            {
                // The caption comes from the localizer key, while the grid reads each cell from
                // the FieldName property of the row type.
                AddGridColumn(columnsBuilder, 64, "islemnosu", "stok_kod", 100, null, null, true);
                AddGridColumn(columnsBuilder, 72, "islemturu", "stok_adi", 100, null, null, true);
                // The only column given an explicit alignment; the others keep the grid default.
                AddGridColumn(columnsBuilder, 80, "tutar", "birim_maliyet", 90, GridTextAlignment.Right, null, true);
                AddGridColumn(columnsBuilder, 88, "aciklama", "stok_kod", 100, null, null, true);
                AddGridColumn(columnsBuilder, 96, "tarih", "stok_birim_miktari", 90, null, null, true);
                AddGridColumn(columnsBuilder, 104, "kayittarihi", "stok_birim", 100, null, null, true);
                AddGridColumn(columnsBuilder, 112, "kayitsaati", "tutar", 90, null, null, true);
                AddGridColumn(columnsBuilder, 120, "kasaadi", "stok_id", 90, null, null, true);
                // Visible false keeps this column defined but hidden; the same holds for the next
                // two columns.
                AddGridColumn(columnsBuilder, 128, "hedefkodu", "stok_id", 100, null, false, true);
                AddGridColumn(columnsBuilder, 136, "hedefadi", "miktar", 90, null, false, true);
                // The last column passes separator false, so nothing is written at 151.
                AddGridColumn(columnsBuilder, 144, "islemturid", "stok_birim_carpani", 90, null, false, false);
            }));
            // Stores the rendered GridView instance in the grid field after each render.
            __builder.AddComponentReferenceCapture(152, component => grid = (GridView)component);
            __builder.CloseComponent();

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        /// <summary>
        /// Every input is typed on StokMamulResultModel. Only the tooltip and label parameters are
        /// passed, both resolved through the localizer at render time.
        /// </summary>
        private void AddSelectBoxInput(RenderTreeBuilder builder, int sequence, string tooltipKey, string labelKey, bool separator)
        {
            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(sequence);
            builder.AddComponentParameter(sequence + 1, "InfoTooltip", Localizer[tooltipKey].Value);
            builder.AddComponentParameter(sequence + 2, "Label", Localizer[labelKey].Value);
            builder.CloseComponent();
            if (separator)
                builder.AddMarkupContent(sequence + 3, "\r\n        ");
        }

        /// <summary>
        /// Alignment and visibility are sent only when they have a value, so otherwise the grid's
        /// defaults apply. Offsets +5 and +6 stay reserved even when skipped, which keeps the later
        /// whitespace at +7 on a stable sequence across renders.
        /// </summary>
        private void AddGridColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName, int minWidth, GridTextAlignment? textAlignment, bool? visible, bool separator)
        {
            builder.OpenComponent<DxGridDataColumn>(sequence);
            builder.AddComponentParameter(sequence + 1, "Caption", Localizer[captionKey].Value);
            builder.AddComponentParameter(sequence + 2, "FieldName", fieldName);
            builder.AddComponentParameter(sequence + 3, "Width", "auto");
            builder.AddComponentParameter(sequence + 4, "MinWidth", minWidth);
            if (textAlignment.HasValue)
                builder.AddComponentParameter(sequence + 5, "TextAlignment", textAlignment.Value);
            if (visible.HasValue)
                builder.AddComponentParameter(sequence + 6, "Visible", visible.Value);
            builder.CloseComponent();
            if (separator)
                builder.AddMarkupContent(sequence + 7, "\r\n                            ");
        }

        /// <summary>
        /// Same pattern as the column helper, with offsets up to +6. Enabled and Click are added
        /// only when supplied, so a null click leaves the button with no handler from this page.
        /// </summary>
        private void AddFooterButton(RenderTreeBuilder builder, int sequence, string tooltipKey, string iconCssClass, bool? enabled, EventCallback<MouseEventArgs>? click, bool separator)
        {
            builder.OpenComponent<QuavinexTooltipButton>(sequence);
            builder.AddComponentParameter(sequence + 1, "TooltipText", Localizer[tooltipKey].Value);
            builder.AddComponentParameter(sequence + 2, "CssClass", FooterButtonCssClass);
            builder.AddComponentParameter(sequence + 3, "IconCssClass", iconCssClass);
            if (enabled.HasValue)
                builder.AddComponentParameter(sequence + 4, "Enabled", enabled.Value);
            if (click.HasValue)
                builder.AddComponentParameter(sequence + 5, "Click", click.Value);
            builder.CloseComponent();
            if (separator)
                builder.AddMarkupContent(sequence + 6, "\r\n\r\n                ");
        }
        #endregion

        #region OnInitializedAsync
        /// <summary>
        /// Part of IDisposable; Blazor calls it when the component is removed from the render tree.
        /// </summary>
        public void Dispose()
        {

        }
        /// <summary>
        /// Virtual so a derived page can supply the grid rows. It is awaited at the end of
        /// OnInitializedAsync, after the title and footer are already set.
        /// </summary>
        protected virtual async Task LoadGridData()
        {

        }
        #endregion

        protected override async Task OnInitializedAsync()
        {
            // The localizer indexer yields a LocalizedString, which converts implicitly to the
            // string Title expects.
            Title = Localizer["kasaislemleriyenikayit"];

            // The fragment ignores footerContext. Its sequences start at 200 and each button base
            // is 8 apart: base 202 uses 202 to 208, so the next starts at 210.
            _footerFragment = footerContext => __builder =>
            {
                __builder.OpenElement(200, "div");
                __builder.AddAttribute(201, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                AddFooterButton(__builder, 202, "kaydet", "fas fa-save fs-4", null, null, true);

                // Enabled false renders the delete button disabled; the other buttons leave
                // Enabled unset.
                AddFooterButton(__builder, 210, "sil", "fas fa-trash-alt fs-4", false, null, true);

                AddFooterButton(__builder, 218, "makbuz", "fas fa-print fs-4", null, null, true);

                AddFooterButton(__builder, 226, "muhasebelestir", "fas fa-copy fs-4", null, null, true);

                AddFooterButton(__builder, 234, "muhasebefisyazdir", "fas fa-print fs-4", null, null, true);

                AddFooterButton(__builder, 242, "yedekle", "fas fa-tags fs-4", null, null, true);

                // Creating the callback with this as receiver makes Blazor re-render this
                // component after the handler runs. As the last button, it passes separator false.
                AddFooterButton(__builder, 250, "kapat", "fas fa-times fs-4", null, EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // When no tab layout is returned, the click does nothing.
                    var tabLayoutPage = TabPageManager.GetTabLayout();
                    if (tabLayoutPage != null)
                        await tabLayoutPage.ClosePage(this, true);
                }), false);

                __builder.CloseElement();
            };

            await LoadGridData();
        }

        #region OnAfterRenderAsync
        /// <summary>
        /// Defers to the base implementation only; no first-render work happens here.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
        }
        #endregion

        #region "Grid"

        /// <summary>
        /// Virtual hook for a derived page; the base body only awaits a one-millisecond delay.
        /// </summary>
        protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            await Task.Delay(1);
        }

        #endregion

        #region "Buttons"
        /// <summary>
        /// Virtual hook; awaiting Task.Delay(0) returns an already completed task, so the base
        /// version finishes at once.
        /// </summary>
        protected virtual async Task ClickedSaveButton()
        {
            await Task.Delay(0);
        }
        #endregion
    }
}
