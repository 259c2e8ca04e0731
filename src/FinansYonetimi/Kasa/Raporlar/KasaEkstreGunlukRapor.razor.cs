/*
 * Hosts a tab page that gathers filters for a daily Kasa statement report and hands the result to
 * a report viewer. OnInitializedAsync loads the Sube and Kasa lists, sets default dates, fills the
 * sort and type option dictionaries and builds the footer with the print and close buttons.
 * BuildRenderTree wraps two date inputs, two combo boxes and two dropdowns inside a
 * RaporComponent, and every input writes straight into the shared request model. The print button
 * sends that model to the report endpoint. On success it opens the RaporAc page with the returned
 * data and then closes this tab.
 */
using System;
using Client.Comps;
using Client.Components;
using Client.Components.FilterComponent;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using Client.Components.Utilities;
using Client.Components.Resources;
using Microsoft.Extensions.Localization;
using System.Linq;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Pages.Rapor;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.Enums;
using Client.Components.General;
using Client.Pages.SatisDagitim.Fatura.Raporlar;
using Starterkit._keenthemes.libs;

namespace Client.Pages.FinansYonetimi.Kasa.Raporlar
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout can host it. Title, Id, footer, parent and popup
    /// callbacks are the members that contract exposes.
    /// </summary>
    public class KasaEkstreGunlukRapor : ComponentBase, ITabLayoutPage, IDisposable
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
        [Inject]
        private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Only a fallback: OnInitializedAsync replaces it with the localized
        /// "kasaekstregunlukrapor" text.
        /// </summary>
        public string Title { get; set; } = "Kasa Ekstre Gunluk Raporu";
        /// <summary>
        /// Also passed to RaporComponent as its PageName parameter.
        /// </summary>
        public string Id { get; set; } = "kasa_ekstre_gunluk_raporu";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Buttons;
        public Dictionary<string, object> PageParameters { get; set; } = new Dictionary<string, object>();
        /// <summary>
        /// Callbacks queued by select boxes that wait for a popup choice; OnPopupItemSelected runs
        /// them and then empties the list.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        private Client.Components.General.GridView? grid { get; set; }
        private Client.Components.General.Popup HeaderColumnSettingPopup { get; set; }
        private RaporComponent raporComponent { get; set; }
        /// <summary>
        /// The single request object for the page: every filter's ValueChanged writes into it, and
        /// ClickedPrintButton posts it unchanged to the endpoint.
        /// </summary>
        QUAVINEXModels.Models.Rapor.KasaEkstreRaporuRequestModel model { get; set; } = new QUAVINEXModels.Models.Rapor.KasaEkstreRaporuRequestModel();
        /// <summary>
        /// Sort options keyed by the int stored in model.Siralaam; filled with keys 1 and 2 in
        /// OnInitializedAsync.
        /// </summary>
        private Dictionary<int, string> Filtre_Siralama { get; set; } = new Dictionary<int, string>();
        /// <summary>
        /// Type options keyed by the int stored in model.Tur; filled with keys 0 to 3 in
        /// OnInitializedAsync.
        /// </summary>
        private Dictionary<int, string> Filtre_Tur { get; set; } = new Dictionary<int, string>();
        protected List<KasaModel> Filter_KasaList { get; set; } = new List<KasaModel>();
        protected List<SubeModel> Filter_SubeList { get; set; } = new List<SubeModel>();


        /// <summary>
        /// Passed to RaporComponent as ReportId.
        /// </summary>
        public int reportId { get; set; } = 73;

        private Dictionary<int, string> exportTypes = new Dictionary<int, string> {
        { 1, "PDF" },
        { 2, "Excel" },
    };

        /// <summary>
        /// Source rows for the Sube dropdown; selections are stored in the model only as ids and
        /// matched back to these rows by id.
        /// </summary>
        private List<SubeModel> SubeList { get; set; } = new List<SubeModel>();
        /// <summary>
        /// Source rows for the Kasa dropdown, matched to model.Kasalar by id in the same way.
        /// </summary>
        private List<KasaModel> KasaList { get; set; } = new List<KasaModel>();


        /// <summary>
        /// Converts between the id list in model.Subeler and the matching SubeModel rows. The
        /// getter returns the rows as List&lt;object&gt;. The setter accepts any sequence of
        /// SubeModel; a value of any other type leaves model.Subeler as it was but still
        /// re-renders.
        /// </summary>
        public object selectedsubelist
        {
            get
            {
                return SubeList.Where(l => model.Subeler.Contains(l.id)).Cast<object>().ToList();
            }
            set
            {
                if (value is List<SubeModel> keyValuePairs)
                {
                    model.Subeler = keyValuePairs.Select(l => l.id).ToList();
                }
                else if (value is IEnumerable<SubeModel> enumerableList)
                {
                    model.Subeler = enumerableList.Select(l => l.id).ToList();
                }

                StateHasChanged();
            }
        }
        /// <summary>
        /// Read-only counterpart for Kasa: the KasaList rows whose ids appear in model.Kasalar.
        /// </summary>
        public object selectedkasalist
        {
            get
            {
                return KasaList.Where(l => model.Kasalar.Contains(l.id)).Cast<object>().ToList();
            }
        }








        /// <summary>
        /// Reloads both lists when the tab layout creates the page. When no Sube is selected yet,
        /// every Sube is selected by default; for example SubeList ids 4, 7, 9 make model.Subeler
        /// [4, 7, 9].
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            SubeList = ApiManager.GetSubeList(Api); ;
            KasaList = ApiManager.GetKasaList(Api);
            if (model.Subeler == null || !model.Subeler.Any())
            {
                model.Subeler = SubeList.Select(s => s.id).ToList();
            }
            StateHasChanged();
        }



        /// <summary>
        /// raporComponent is set only by the reference capture in BuildRenderTree, so it first
        /// exists after the first render. Setting ciktitipi to 1 here is what lets
        /// ClickedPrintButton take its open-report branch, and StateHasChanged re-renders with that
        /// value.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                if (raporComponent != null)
                    raporComponent.ciktitipi = 1;
                StateHasChanged();
            }

            base.OnAfterRender(firstRender);
        }



        /// <summary>
        /// Shows the loading indicator, sends model to KasaEkstreGunlukRaporuGet, then hides the
        /// indicator. The page opens the report only when three things hold: the status is HTTP
        /// 200, DURUM equals the ISLEM_BASARILI message, and ICERIK is not null. Every other
        /// outcome falls through to the final Hide and leaves the tab open.
        /// </summary>
        protected virtual async Task ClickedPrintButton()
        {
            await LoadingManager.Show();



            // Captures the report layout chosen in RaporComponent before the request; it is passed
            // on to RaporAc as SelectResult.
            var rapor = raporComponent.rapor;



            var result = Api.Send<KasaEkstreGunlukRaporuModel>(EndPoints.KasaEkstreGunlukRaporuGet, model);
            await LoadingManager.Hide();

            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                // Success is decided by comparing the DURUM text with the message text of
                // NUMARATOR.ISLEM_BASARILI, not by the HTTP status alone.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI))
                {
                    if (result.Response?.ICERIK != null)
                    {
                        var sonuc = rapor;
                        // The model type travels to RaporAc as "Type" together with its data.
                        var t = typeof(KasaEkstreGunlukRaporuModel);

                        // Only output type 1 opens a page; with any other ciktitipi the method
                        // returns without opening anything.
                        if (raporComponent.ciktitipi == 1)
                        {
                            var layout = TabPageManager.GetTabLayout();
                            if (layout != null)
                            {
                                // RaporAc takes a list as its DataSource, so the single response
                                // object is wrapped in a one-element list.
                                var copiedData = new List<KasaEkstreGunlukRaporuModel> { result.Response.ICERIK };
                                // Parameters are passed as name/value tuples, so each name must
                                // match a RaporAc parameter exactly.
                                await layout.OpenPage<RaporAc>(("DataSource", copiedData), ("SelectResult", sonuc), ("Type", t), ("OpenInNewTab", raporComponent.tarayicidaac));
                                // Closes this filter tab after the report page is open, so the
                                // report replaces it.
                                await layout.ClosePage(this, true);
                            }
                        }

                        // Returning here skips the trailing Hide, since the indicator was already
                        // hidden after the request.
                        return;
                    }
                }
            }


            // Reached when the status is not OK, DURUM differs from the success text, or ICERIK is
            // null.
            await LoadingManager.Hide();
        }

        /// <summary>
        /// Builds the page by hand instead of with markup. Sequence numbers are fixed literals, and
        /// Blazor diffing relies on each position keeping its own number across renders, so keep
        /// them unique and stable when inserting elements. The child content is three rows of two
        /// col-6 cells: the dates, then sort and type, then Sube and Kasa.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<RaporComponent>(0);
            builder.AddComponentParameter(1, "Model", model);
            builder.AddComponentParameter(2, "PageName", Id);
            builder.AddComponentParameter(3, "ReportId", reportId);
            // A new dictionary offering only PDF is created on each render and passed as the
            // export choices.
            builder.AddComponentParameter(4, "ExportTypes", new Dictionary<int, string> { { 1, "PDF" } });
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(6, "div");
                content.AddAttribute(7, "class", "d-flex flex-column gap-3 w-100");

                content.OpenElement(8, "div");
                content.AddAttribute(9, "class", "row g-3");

                content.OpenElement(10, "div");
                content.AddAttribute(11, "class", "col-6");
                content.OpenComponent<CustomFilterComponent<DateTime>>(12);
                content.AddComponentParameter(13, "Caption", "Başlangıç Tarihi");
                content.AddComponentParameter(14, "UseHeaderText", true);
                // Shows the chosen date in dd.MM.yyyy form in the collapsed filter header, or
                // nothing while the date is still default.
                content.AddComponentParameter(15, "HeaderText", model.Baslangic_Tarihi != default ? model.Baslangic_Tarihi.ToString("dd.MM.yyyy") : string.Empty);
                content.AddAttribute(16, "ChildContent", (RenderFragment)(filter =>
                {
                    filter.OpenComponent<QUAVINEXInput<DateTime>>(17);
                    filter.AddComponentParameter(18, "Type", InputGroupType.Date);
                    filter.AddComponentParameter(19, "DivCssClass", "w-100");
                    filter.AddComponentParameter(20, "Label", "Başlangıç Tarihi");
                    filter.AddComponentParameter(21, "Value", model.Baslangic_Tarihi);
                    filter.AddComponentParameter(22, "CssClass", "form-control p-2");
                    // Because the callback's receiver is this component, Blazor re-renders it
                    // after the value is stored, which refreshes the header text.
                    filter.AddComponentParameter(23, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime e) => { model.Baslangic_Tarihi = e; }));
                    filter.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(25, "div");
                content.AddAttribute(26, "class", "col-6");
                content.OpenComponent<CustomFilterComponent<DateTime>>(27);
                content.AddComponentParameter(28, "Caption", "Bitiş Tarihi");
                content.AddComponentParameter(29, "UseHeaderText", true);
                content.AddComponentParameter(30, "HeaderText", model.Bitis_Tarihi != default ? model.Bitis_Tarihi.ToString("dd.MM.yyyy") : string.Empty);
                content.AddAttribute(31, "ChildContent", (RenderFragment)(filter =>
                {
                    filter.OpenComponent<QUAVINEXInput<DateTime>>(32);
                    filter.AddComponentParameter(33, "Type", InputGroupType.Date);
                    filter.AddComponentParameter(34, "DivCssClass", "w-100");
                    filter.AddComponentParameter(35, "Label", "Bitiş Tarihi");
                    filter.AddComponentParameter(36, "Value", model.Bitis_Tarihi);
                    filter.AddComponentParameter(37, "CssClass", "form-control p-2");
                    // Same pattern for the end date: the value goes straight into
                    // model.Bitis_Tarihi.
                    filter.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime e) => { model.Bitis_Tarihi = e; }));
                    filter.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();

                content.CloseElement();

                content.OpenElement(40, "div");
                content.AddAttribute(41, "class", "row g-3");

                content.OpenElement(42, "div");
                content.AddAttribute(43, "class", "col-6");
                content.OpenComponent<CustomFilterComponent<int?>>(44);
                content.AddComponentParameter(45, "Caption", (string)Localizer["siralama"]);
                content.AddComponentParameter(46, "UseHeaderText", true);
                // Header shows the localized name of the chosen sort, or empty for 0 or an unknown
                // key.
                content.AddComponentParameter(47, "HeaderText", GetSiralamaText());
                content.AddAttribute(48, "ChildContent", (RenderFragment)(filter =>
                {
                    filter.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(49);
                    filter.AddComponentParameter(50, "AllowSearch", false);
                    filter.AddComponentParameter(51, "DivCssClass", "w-100");
                    filter.AddComponentParameter(52, "LabelCssClass", "d-none");
                    filter.AddComponentParameter(53, "TextFieldName", "Value");
                    filter.AddComponentParameter(54, "ValueFieldName", "Key");
                    // The dictionary is bound as a sequence of KeyValuePair, so Key is stored as
                    // the value and Value is shown as the text.
                    filter.AddComponentParameter(55, "Data", (IEnumerable<KeyValuePair<int, string>>)Filtre_Siralama);
                    filter.AddComponentParameter(56, "CssClass", "w-100 p-2 form-control d-flex");
                    filter.AddComponentParameter(57, "Value", model.Siralaam);
                    filter.AddComponentParameter(58, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => { model.Siralaam = value; }));
                    // ValueExpression tells the input which model member it is bound to, which
                    // Blazor input components use for field identification.
                    filter.AddComponentParameter(59, "ValueExpression", (Expression<Func<int>>)(() => model.Siralaam));
                    filter.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(61, "div");
                content.AddAttribute(62, "class", "col-6");
                content.OpenComponent<CustomFilterComponent<int?>>(63);
                content.AddComponentParameter(64, "Caption", (string)Localizer["turu"]);
                content.AddComponentParameter(65, "UseHeaderText", true);
                // Header for the type filter; for key 0 it stays empty even though 0 is a listed
                // option.
                content.AddComponentParameter(66, "HeaderText", GetTurText());
                content.AddAttribute(67, "ChildContent", (RenderFragment)(filter =>
                {
                    filter.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(68);
                    filter.AddComponentParameter(69, "AllowSearch", false);
                    filter.AddComponentParameter(70, "DivCssClass", "w-100");
                    filter.AddComponentParameter(71, "LabelCssClass", "d-none");
                    filter.AddComponentParameter(72, "TextFieldName", "Value");
                    filter.AddComponentParameter(73, "ValueFieldName", "Key");
                    filter.AddComponentParameter(74, "Data", (IEnumerable<KeyValuePair<int, string>>)Filtre_Tur);
                    filter.AddComponentParameter(75, "CssClass", "w-100 p-2 form-control d-flex");
                    filter.AddComponentParameter(76, "Value", model.Tur);
                    filter.AddComponentParameter(77, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => { model.Tur = value; }));
                    filter.AddComponentParameter(78, "ValueExpression", (Expression<Func<int>>)(() => model.Tur));
                    filter.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();

                content.CloseElement();

                content.OpenElement(80, "div");
                content.AddAttribute(81, "class", "row g-3");

                content.OpenElement(82, "div");
                content.AddAttribute(83, "class", "col-6");
                content.OpenComponent<CustomFilterComponent<int>>(84);
                content.AddComponentParameter(85, "Caption", (string)Localizer["sube"]);
                content.AddComponentParameter(86, "UseHeaderText", true);
                // Header shows the selected Sube names joined with ", ".
                content.AddComponentParameter(87, "HeaderText", GetSelectedSubeNames());
                content.AddAttribute(88, "ChildContent", (RenderFragment)(filter =>
                {
                    filter.OpenComponent<QuavinexDropdownBox<SubeModel>>(89);
                    filter.AddComponentParameter(90, "ValueFieldName", "id");
                    filter.AddComponentParameter(91, "TextFieldName", "adi");
                    filter.AddComponentParameter(92, "ListBoxData", (IEnumerable<SubeModel>)SubeList);
                    // Recomputed from model.Subeler on every render, so the dropdown always
                    // reflects the model rather than its own state.
                    filter.AddComponentParameter(93, "SelectedValues", (object)GetSelectedSubeList());
                    // Lists with more than 50 rows use virtual rendering: 51 rows gives Virtual,
                    // 50 gives Entire.
                    filter.AddComponentParameter(94, "ListboxRenderMode", SubeList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                    // Multiple Sube can be chosen, and each one's id goes into model.Subeler.
                    filter.AddComponentParameter(95, "SelectionMode", ListBoxSelectionMode.Multiple);
                    filter.AddComponentParameter(96, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, OnSubeSelectionChanged));
                    filter.AddComponentParameter(97, "CloseOnSelected", false);
                    filter.AddComponentParameter(98, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    filter.AddComponentParameter(99, "ShowDropdownButton", true);
                    filter.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(101, "div");
                content.AddAttribute(102, "class", "col-6");
                content.OpenComponent<CustomFilterComponent<int>>(103);
                content.AddComponentParameter(104, "Caption", (string)Localizer["kasa"]);
                content.AddComponentParameter(105, "UseHeaderText", true);
                // GetSelectedKasaNames runs during render and, through GetSelectedKasaList, can
                // place a default Kasa into the model.
                content.AddComponentParameter(106, "HeaderText", GetSelectedKasaNames());
                content.AddAttribute(107, "ChildContent", (RenderFragment)(filter =>
                {
                    filter.OpenComponent<QuavinexDropdownBox<KasaModel>>(108);
                    filter.AddComponentParameter(109, "ValueFieldName", "id");
                    filter.AddComponentParameter(110, "TextFieldName", "adi");
                    filter.AddComponentParameter(111, "ListBoxData", (IEnumerable<KasaModel>)KasaList);
                    // When nothing is selected this call writes the first Kasa's id into
                    // model.Kasalar, so a print with no explicit choice still sends one Kasa.
                    filter.AddComponentParameter(112, "SelectedValues", (object)GetSelectedKasaList());
                    filter.AddComponentParameter(113, "ListboxRenderMode", KasaList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                    // Single selection; model.Kasalar stays a list but holds at most one id from
                    // this dropdown.
                    filter.AddComponentParameter(114, "SelectionMode", ListBoxSelectionMode.Single);
                    filter.AddComponentParameter(115, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, OnKasaSelectionChanged));
                    filter.AddComponentParameter(116, "CloseOnSelected", false);
                    filter.AddComponentParameter(117, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    filter.AddComponentParameter(118, "ShowDropdownButton", true);
                    filter.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();

                content.CloseElement();

                content.CloseElement();
            }));
            // Stores the RaporComponent instance after it renders; OnAfterRender and
            // ClickedPrintButton read it.
            builder.AddComponentReferenceCapture(119, value => raporComponent = (RaporComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Built once in OnInitializedAsync; the tab layout reads it through FooterFragment to draw
        /// the page's buttons.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        public ITabLayoutPage Parent { get; set; }

        public Guid GUID { get; set; }
        public bool FromPopup { get; set; }
        /// <summary>
        /// Always true; the setter is absent, so this cannot be changed.
        /// </summary>
        public bool SinglePage { get => true; }

        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Awaits each queued callback in order with the selected item, then clears the queue, so
        /// one registration handles only one selection.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var pageFunction in PageSelectBox_PopupSelectFunctions)
            {
                await pageFunction.Invoke(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Loads the lists only if OnCreatingPage has not already filled them.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Load data
            if (!SubeList.Any())
            {
                SubeList = ApiManager.GetSubeList(Api);
            }
            if (!KasaList.Any())
            {
                KasaList = ApiManager.GetKasaList(Api);
            }

            // Initialize empty lists if needed
            model.Subeler ??= new List<int>();
            model.Kasalar ??= new List<int>();

            Title = Localizer["kasaekstregunlukrapor"];

            // Fetched separately from KasaList and SubeList, so these filter lists are independent
            // copies of the same data.
            Filter_KasaList = ApiManager.GetKasaList(Api);
            Filter_SubeList = ApiManager.GetSubeList(Api);

            // Set default dates
            if (model.Baslangic_Tarihi == default)
            {
                // Together with the end date defaulting to today, this gives a 31-day inclusive
                // range, for example from day 1 to day 31 of a 31-day month. A date already set on
                // the model is kept.
                model.Baslangic_Tarihi = DateTime.Today.AddDays(-30); // Son 30 gün
            }

            if (model.Bitis_Tarihi == default)
            {
                model.Bitis_Tarihi = DateTime.Today;
            }

            // Key 0 is not present, so a model.Siralaam of 0 shows no selected sort.
            Filtre_Siralama = new Dictionary<int, string>
        {
            { 1, Localizer["tarihegore"] },
            { 2, Localizer["islemturunegore"] }
        };

            // Key 0 is a real option here, but GetTurText still returns empty text for it.
            Filtre_Tur = new Dictionary<int, string>
        {
            { 0, Localizer["tumu"] },
            { 1, Localizer["borclu"] },
            { 2, Localizer["alacakli"] },
            { 3, Localizer["bakiyesiz"] }
        };

            // The footer holds two buttons: print, which runs ClickedPrintButton, and close, which
            // only closes the tab. The layout supplies the context argument, which the fragment
            // does not read.
            _footerFragment = (TabPageLayoutFooterCreatingContext context) => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "Text", (string)Localizer["yazdir"]);
                builder.AddComponentParameter(4, "TooltipText", (string)Localizer["yazdir"]);
                builder.AddComponentParameter(5, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
                builder.AddComponentParameter(6, "IconCssClass", "fas fa-print");
                builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedPrintButton()));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(8);
                builder.AddComponentParameter(9, "Text", (string)Localizer["kapat"]);
                builder.AddComponentParameter(10, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(11, "CssClass", "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
                builder.AddComponentParameter(12, "IconCssClass", "fas fa-times");
                // Closes the tab without sending anything; if no layout is found, nothing happens.
                builder.AddComponentParameter(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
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

        /// <summary>
        /// Returns the label for model.Siralaam. 0 or a key missing from Filtre_Siralama gives
        /// empty text, and 2 gives the localized "islemturunegore" text.
        /// </summary>
        private string GetSiralamaText()
        {
            if (model.Siralaam != 0 && Filtre_Siralama.TryGetValue(model.Siralaam, out string? text))
            {
                return text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same lookup for model.Tur; because 0 is skipped, the "tumu" option never appears in the
        /// header.
        /// </summary>
        private string GetTurText()
        {
            if (model.Tur != 0 && Filtre_Tur.TryGetValue(model.Tur, out string? text))
            {
                return text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns SubeList rows whose id is in model.Subeler, in SubeList order. Ids with no
        /// matching row are silently dropped, and the result is lazy and re-evaluated on each
        /// enumeration.
        /// </summary>
        private IEnumerable<SubeModel> GetSelectedSubeList()
        {
            if (model.Subeler == null || !model.Subeler.Any())
            {
                return Enumerable.Empty<SubeModel>();
            }
            return SubeList.Where(s => model.Subeler.Contains(s.id));
        }

        private string GetSelectedSubeNames()
        {
            var selectedSubeleri = GetSelectedSubeList();
            // For selected rows named A and B this yields "A, B"; with no selection it yields an
            // empty string.
            return string.Join(", ", selectedSubeleri.Select(s => s.adi));
        }

        /// <summary>
        /// Replaces model.Subeler with the ids of the new selection, and an empty selection stores
        /// an empty list. Values that are not SubeModel sequences are ignored without re-rendering.
        /// </summary>
        private void OnSubeSelectionChanged(object selectedValues)
        {
            if (selectedValues is IEnumerable<SubeModel> selectedSubeleri)
            {
                model.Subeler = selectedSubeleri.Select(s => s.id).ToList();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Returns the one Kasa to show as selected. With an empty selection it picks the first
        /// KasaList row and records its id in model.Kasalar as a side effect. When KasaList is also
        /// empty, it returns nothing and the model stays empty.
        /// </summary>
        private IEnumerable<KasaModel> GetSelectedKasaList()
        {
            if (model.Kasalar == null || !model.Kasalar.Any())
            {
                // Eğer seçili kasa yoksa, ilk kasayı seç (varsa)
                var firstKasa = KasaList.FirstOrDefault();
                if (firstKasa != null)
                {
                    model.Kasalar = new List<int> { firstKasa.id };
                    return new List<KasaModel> { firstKasa };
                }
                return Enumerable.Empty<KasaModel>();
            }

            // Seçili kasayı döndür
            var selectedKasa = KasaList.FirstOrDefault(k => model.Kasalar.Contains(k.id));
            return selectedKasa != null ? new List<KasaModel> { selectedKasa } : Enumerable.Empty<KasaModel>();
        }

        private string GetSelectedKasaNames()
        {
            // Tek kasa olduğu için sadece ilk seçili kasayı döndür
            var selectedKasa = GetSelectedKasaList().FirstOrDefault();
            // An empty string when no Kasa can be resolved.
            return selectedKasa?.adi ?? string.Empty;
        }

        /// <summary>
        /// Keeps only the first selected Kasa. An empty selection leaves model.Kasalar unchanged,
        /// so the next render shows the previous Kasa again.
        /// </summary>
        private void OnKasaSelectionChanged(object selectedValues)
        {
            if (selectedValues is IEnumerable<KasaModel> selectedKasalar)
            {
                // Tek kasa seçildiği için sadece ilk kasayı al
                var selectedKasa = selectedKasalar.FirstOrDefault();
                if (selectedKasa != null)
                {
                    model.Kasalar = new List<int> { selectedKasa.id };
                }
                StateHasChanged();
            }
        }

        /// <summary>
        /// The body is empty, so disposing the page has no effect.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
