/*
 * Builds the Kasa Ekstre report page as a tab page: the render tree wraps a RaporComponent around
 * a date-range filter and a sorting filter, both bound directly to the shared model request
 * object. OnInitializedAsync localizes the title, fills the sorting options and creates the footer
 * with print and close buttons. The sorting options must exist before the first render, because
 * GetSiralamaText and the combo box both read them. The print button calls ClickedPrintButton in
 * the other half of this partial class, which sends the same model that the filters edit and reads
 * the RaporComponent reference captured during rendering.
 */
using Client.Components;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Pages.SatisDagitim.Fatura.Raporlar;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;

namespace Client.Pages.FinansYonetimi.Kasa.Raporlar
{
    public partial class KasaEkstreRapor : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Backing store for FooterFragment; it stays null until OnInitializedAsync assigns the
        /// print and close footer, so a host that reads it earlier gets null.
        /// </summary>
        private RenderFragment<Client.Components.Models.TabPageLayoutFooterCreatingContext> _footerFragment;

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
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        public string Title { get; set; } = "Kasa Ekstre Raporu";
        public string Id { get; set; } = "kasa_ekstre_raporu";

        /// <summary>
        /// Defaults to the print-and-save footer type; the host layout can overwrite it through the
        /// FooterType setter.
        /// </summary>
        private TabPageFooterType _footerType = TabPageFooterType.PrintAndSaveAndSaveAndNew;
        public TabPageFooterType FooterType
        {
            get { return _footerType; }
            set { _footerType = value; }
        }

        public Dictionary<string, object> PageParameters { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// Callbacks registered for the next popup selection; OnPopupItemSelected runs them and
        /// then empties the list, so each registration serves a single selection.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Awaits each registered callback one after another in list order, passing the selected
        /// item, and clears the list only after the loop finishes.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            // Tüm kayıtlı callback fonksiyonlarını çağır
            foreach (var callback in PageSelectBox_PopupSelectFunctions)
            {
                await callback(data);
            }
            // İşlem tamamlandıktan sonra callback listesini temizle
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public bool FromPopup { get; set; } = false;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true; // Bu sayfa tek bir sayfa olarak açılsın

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; } = TabLayoutFooterButtonType.None;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        /// <summary>
        /// Sequence numbers are fixed literals, as Blazor's diffing expects, and they keep counting
        /// across the nested fragments so each frame has a distinct, stable number from render to
        /// render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<RaporComponent>(0);
            builder.AddComponentParameter(1, "Model", model);
            builder.AddComponentParameter(2, "PageName", Id);
            builder.AddComponentParameter(3, "ReportId", reportId);
            // Only PDF is offered as an export type here, and a new dictionary is built on every
            // render.
            builder.AddComponentParameter(4, "ExportTypes", new Dictionary<int, string> { { 1, "PDF" } });
            // The filter area is passed as RaporComponent's child content and rebuilt on each
            // render, so the header texts reflect the current model values.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(filters =>
            {
                filters.OpenElement(6, "div");
                filters.AddAttribute(7, "class", "d-flex flex-column gap-3 w-100");

                filters.OpenComponent<CustomFilterComponent<int>>(8);
                filters.AddComponentParameter(9, "Caption", (string)Localizer["tarih"]);
                filters.AddComponentParameter(10, "UseHeaderText", true);
                // The collapsed header shows the chosen range as text, or nothing when either date
                // is unset.
                filters.AddComponentParameter(11, "HeaderText", GetDateRangeText());
                filters.AddAttribute(12, "ChildContent", (RenderFragment)(inputs =>
                {
                    inputs.OpenComponent<BYMInput<DateTime>>(13);
                    inputs.AddComponentParameter(14, "Type", InputGroupType.DateTime);
                    inputs.AddComponentParameter(15, "Label", "Başlangıç Tarihi");
                    // A null start date is displayed as the current moment, but the model stays
                    // null until the user changes the input and ValueChanged writes the new value.
                    inputs.AddComponentParameter(16, "Value", model.BasTarih ?? DateTime.Now);
                    inputs.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<DateTime>(
                        this, (DateTime e) => { model.BasTarih = e; }));
                    inputs.CloseComponent();
                    inputs.AddMarkupContent(18, "\r\n\r\n                ");
                    inputs.OpenComponent<BYMInput<DateTime>>(19);
                    inputs.AddComponentParameter(20, "Type", InputGroupType.DateTime);
                    inputs.AddComponentParameter(21, "Label", "Bitiş Tarihi");
                    inputs.AddComponentParameter(22, "Value", model.BitTarih ?? DateTime.Now);
                    inputs.AddComponentParameter(23, "ValueChanged", EventCallback.Factory.Create<DateTime>(
                        this, (DateTime e) => { model.BitTarih = e; }));
                    inputs.CloseComponent();
                }));
                filters.CloseComponent();
                filters.AddMarkupContent(24, "\r\n        ");

                // Sorting filter: the combo box lists the Filtre_Siralama entries, showing each
                // Value and storing the int? Key in model.Siralama.
                filters.OpenComponent<CustomFilterComponent<int?>>(25);
                filters.AddComponentParameter(26, "Caption", (string)Localizer["siralama"]);
                filters.AddComponentParameter(27, "UseHeaderText", true);
                filters.AddComponentParameter(28, "HeaderText", GetSiralamaText());
                filters.AddAttribute(29, "ChildContent", (RenderFragment)(inputs =>
                {
                    inputs.OpenComponent<ComboBoxInput<KeyValuePair<int?, string>, int?>>(30);
                    inputs.AddComponentParameter(31, "AllowSearch", false);
                    inputs.AddComponentParameter(32, "TextFieldName", "Value");
                    inputs.AddComponentParameter(33, "ValueFieldName", "Key");
                    // The cast hands the dictionary to the combo box as a sequence of key/value
                    // pairs, so entries appear in the dictionary's enumeration order.
                    inputs.AddComponentParameter(34, "Data", (IEnumerable<KeyValuePair<int?, string>>)Filtre_Siralama);
                    inputs.AddComponentParameter(35, "Value", model.Siralama);
                    inputs.AddComponentParameter(36, "ValueChanged", EventCallback.Factory.Create<int?>(
                        this, (int? value) => { model.Siralama = value; }));
                    // ValueExpression points at model.Siralama, so the input can identify the
                    // bound field, as Blazor's Value/ValueChanged/ValueExpression binding trio
                    // requires.
                    inputs.AddComponentParameter(37, "ValueExpression", (Expression<Func<int?>>)(() => model.Siralama));
                    inputs.CloseComponent();
                }));
                filters.CloseComponent();
                filters.CloseElement();
            }));
            // Captures the rendered RaporComponent instance, so raporComponent is only set once
            // the first render has run; OnAfterRender and the print handler read it after that
            // point.
            builder.AddComponentReferenceCapture(38, value => raporComponent = (RaporComponent)value);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // Replaces the default Turkish title with the localized text.
            Title = Localizer["kasaekstreraporu"];
            // Sort options keyed 1 and 2 with localized labels; model.Siralama holds one of these
            // keys, and OnCreatingPage defaults it to 1.
            Filtre_Siralama = new Dictionary<int?, string>
            {
                { 1, Localizer["tarihegore"] },
                { 2, Localizer["islemturunegore"] }
            };

            // The footer is a template over the layout's creating context; the context argument is
            // ignored, so every footer rendered from it shows the same two buttons.
            _footerFragment = (context) => builder =>
                {
                    builder.OpenElement(0, "div");
                    builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                    builder.OpenComponent<BymTooltipButton>(2);
                    builder.AddComponentParameter(3, "Text", (string)Localizer["yazdir"]);
                    builder.AddComponentParameter(4, "TooltipText", (string)Localizer["yazdir"]);
                    builder.AddComponentParameter(5, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
                    builder.AddComponentParameter(6, "IconCssClass", "fas fa-print");
                    // Print delegates to ClickedPrintButton, which fetches the report and opens it
                    // in a viewer tab.
                    builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
                        this, () => ClickedPrintButton()));
                    builder.CloseComponent();
                    builder.AddMarkupContent(8, "\r\n                    ");
                    builder.OpenComponent<BymTooltipButton>(9);
                    builder.AddComponentParameter(10, "Text", (string)Localizer["kapat"]);
                    builder.AddComponentParameter(11, "TooltipText", (string)Localizer["kapat"]);
                    builder.AddComponentParameter(12, "CssClass", "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
                    builder.AddComponentParameter(13, "IconCssClass", "fas fa-times");
                    builder.AddComponentParameter(14, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
                        this, async () =>
                        {
                            // Close asks the current tab layout to close this page; when no layout
                            // is found, the click does nothing.
                            TabPageLayout layout = TabPageManager.GetTabLayout();
                            if (layout != null)
                            {
                                await layout.ClosePage(this, true);
                            }
                        }));
                    builder.CloseComponent();
                    builder.CloseElement();
                };
        }
        /// <summary>
        /// Formats both dates as dd.MM.yyyy joined by " - ". For example, a start on the 5th of
        /// March and an end on the 20th of June give 05.03 and 20.06, each followed by its
        /// four-digit year. Returns an empty string if either date is null.
        /// </summary>
        private string GetDateRangeText()
        {
            if (model.BasTarih.HasValue && model.BitTarih.HasValue)
            {
                return model.BasTarih.Value.ToString("dd.MM.yyyy") + " - " + model.BitTarih.Value.ToString("dd.MM.yyyy");
            }
            return string.Empty;
        }
        /// <summary>
        /// Looks up the label for the selected sort key: with Siralama 2 it returns the second
        /// localized label, while null or a key missing from Filtre_Siralama (such as 3) returns an
        /// empty string.
        /// </summary>
        private string GetSiralamaText()
        {
            if (model.Siralama.HasValue && Filtre_Siralama.TryGetValue(model.Siralama.Value, out string? value))
            {
                return value;
            }
            return string.Empty;
        }
        public void Dispose()
        {
        }
    }
}
