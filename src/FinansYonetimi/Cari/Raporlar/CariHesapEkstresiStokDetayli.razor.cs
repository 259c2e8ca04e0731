/*
 * Drives a report page for a customer account statement with stock detail, shown as a tab in a tab
 * layout. On first render it fetches named filter value lists from the API, fills the branch,
 * currency and personnel choices, and preselects all branches, all personnel and an "all
 * currencies" entry. BuildRenderTree draws the filter panel inside RaporComponent, plus a toast
 * host, a report selector and a popup grid for editing the Excel column captions. The print button
 * calls ClickedPrintButton, which needs a chosen customer, copies the selections into the request
 * model and sends it. It then opens a report tab when the output type is 1, or downloads an Excel
 * file when it is 2, which is the default set after first render.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Filters;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Comps;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Linq.Expressions;

namespace Client.Pages.FinansYonetimi.Cari.Raporlar
{
    public class CariHesapEkstresiStokDetayli : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Passed to RaporComponent as its ReportId parameter on every render.
        /// </summary>
        public int reportId { get; set; } = 5;
        [Inject] IStringLocalizer<Client.Components.Resources.Resource>? Localizer { get; set; }
        [Inject] private PermissionManager? permissionManager { get; set; } = null!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] private MessageBoxManager? messageBoxManager { get; set; } = null!;
        [Inject] private AuthenticationStateProvider? authProvider { get; set; } = null!;
        [Inject] private HttpClient HttpClient { get; set; } = null!;
        [Inject] private TabLayoutManager? TabPageManager { get; set; } = null!;
        [Inject] private EnumService? EnumService { get; set; } = null!;
        [Inject] private DateTimeService? DateTimeService { get; set; } = null!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] private AuthStateMonitorService? AuthMonitor { get; set; } = null!;
        [Inject] private ParametreService? parametreler { get; set; } = null!;
        [Inject] private NavigationManager? Navigation { get; set; } = null!;
        [Inject] private ShortcutManager? ShortcutManager { get; set; } = null!;
        [Inject] private ApiService Api { get; set; } = null!;
        [Inject] private LoadingManager LoadingManager { get; set; } = null!;
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;
        public List<Filtre> Filters { get; set; } = new();
        /// <summary>
        /// Request object sent to the report endpoint; the inputs write cari, the dates and the two
        /// flags straight into it, while doviz, islem_subesi and satis_personeli are filled only in
        /// ClickedPrintButton from the current selections.
        /// </summary>
        private CariHesapEkstresiStokDetayliRequestModel model { get; set; } = new();

        /// <summary>
        /// Starts true and is set to false once the first-render filter load finishes.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Customer picked in the select box, kept for its adi in the filter header; only its id
        /// goes into model.cari.
        /// </summary>
        private CariModel SelectedCari { get; set; } = new();

        private List<SubeModel> SubeList { get; set; } = new();
        /// <summary>
        /// Selected branches; set to the same list instance as SubeList on first render, so every
        /// branch starts selected until the dropdown replaces it with its own list.
        /// </summary>
        private List<SubeModel> SeciliSube { get; set; } = new();

        private List<DovizResultModel> DovizList { get; set; } = new();
        /// <summary>
        /// Holds at most one entry because the currency dropdown uses single selection; an entry
        /// with id -1 stands for all currencies.
        /// </summary>
        private List<DovizResultModel> SeciliDoviz { get; set; } = new();

        private List<PersonelModel> PersonelList { get; set; } = new();

        /// <summary>
        /// Selected personnel; like SeciliSube it starts as the same instance as the full list.
        /// </summary>
        private List<PersonelModel> SeciliPersonel { get; set; } = new();

        private List<CariGrupModel> CariGrupList { get; set; } = new();

        private List<CariGrupModel> SeciliCariGrup { get; set; } = new();

        private List<CariGrup2Model> CariGrup2List { get; set; } = new();

        private List<CariGrup2Model> SeciliCariGrup2 { get; set; } = new();

        private List<CariGrup3Model> CariGrup3List { get; set; } = new();

        private List<CariGrup3Model> SeciliCariGrup3 { get; set; } = new();

        private List<CariGrup4Model> CariGrup4List { get; set; } = new();

        private List<CariGrup4Model> SeciliCariGrup4 { get; set; } = new();
        /// <summary>
        /// Named value lists from the filters endpoint; each entry's adi ("sube", "doviz",
        /// "personel") picks the list and degerleri holds its items as JSON objects.
        /// </summary>
        protected List<FiltreDegerListesi> FilterCache { get; set; } = new();
        /// <summary>
        /// Runs its setup only once, after the first render, because it needs the injected Api and
        /// then re-renders with the loaded lists.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The default range is the first and last day of the current year, taken from the
                // local clock.
                model.baslangic_tarih = new DateTime(DateTime.Now.Year, 1, 1);
                model.bitis_tarih = new DateTime(DateTime.Now.Year, 12, 31);

                // The call is not awaited; its result is read at once. On a non-OK status or a
                // non-success DURUM, FilterCache stays empty and every list below comes out empty
                // through the ?? new() fallbacks.
                var result = Api.Send<List<FiltreDegerListesi>>(EndPoints.CariHesapEkstresiStokDetayliRaporuFiltersGet);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && result.Response.ICERIK is not null)
                    {
                        FilterCache = result.Response.ICERIK ?? new();
                        // This render comes before the lists are built; the InvokeAsync call at
                        // the end renders again with them.
                        StateHasChanged();
                    }
                }

                // Finds the "sube" entry and converts each value to SubeModel; a missing entry or
                // null degerleri gives an empty list, and a value that is not a JObject makes Cast
                // throw.
                SubeList = FilterCache.FirstOrDefault(l => l.adi == "sube")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<SubeModel>()).ToList() ?? new();
                // Shares the reference rather than copying it, which is what makes every branch
                // selected by default.
                SeciliSube = SubeList;

                // Currency choices get no preselection here; the "Hepsi" entry added below is
                // selected instead.
                DovizList = FilterCache.FirstOrDefault(l => l.adi == "doviz")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<DovizResultModel>()).ToList() ?? new();

                PersonelList = FilterCache.FirstOrDefault(l => l.adi == "personel")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<PersonelModel>()).ToList() ?? new();
                // All personnel start selected, through the same shared-reference approach as the
                // branches.
                SeciliPersonel = PersonelList;

                // Sentinel entry meaning all currencies; ClickedPrintButton checks for id -1 and
                // then requests the full currency list instead of sending this id.
                DovizResultModel d = new DovizResultModel { adi = "Hepsi", id = -1 };
                // Put at index 0 so it is the first item in the dropdown.
                DovizList.Insert(0, d);

                // Selects the sentinel object itself, so the default request covers every
                // currency.
                SeciliDoviz = [d];

                LoadingPanelVisible = false;
                await InvokeAsync(StateHasChanged);
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Column map handed to the Excel exporter with the statement rows: column_name names a row
        /// field and display_name is its header. The popup grid edits display_name and visible on
        /// these same instances, so the edits last for the life of the page and apply to every
        /// later export.
        /// </summary>
        private List<ExcelHeaderColumns> ExcelHeaderColumns = new List<ExcelHeaderColumns>()
       {
           new ExcelHeaderColumns { column_name = "tarih", display_name = "Tarih" },
           new ExcelHeaderColumns { column_name = "aciklama", display_name = "Açıklama" },
           new ExcelHeaderColumns { column_name = "borc", display_name = "Borç" },
           new ExcelHeaderColumns { column_name = "alacak", display_name = "Alacak" },
           new ExcelHeaderColumns { column_name = "bakiye", display_name = "Bakiye" },
           new ExcelHeaderColumns { column_name = "stok_kod", display_name = "Stok Kodu" },
           new ExcelHeaderColumns { column_name = "stok_adi", display_name = "Stok Adı" },
           new ExcelHeaderColumns { column_name = "miktar", display_name = "Miktar" },
           new ExcelHeaderColumns { column_name = "birim_fiyat", display_name = "Birim Fiyat" },
           new ExcelHeaderColumns { column_name = "iskonto_tutari", display_name = "İskonto Tutarı" },
           new ExcelHeaderColumns { column_name = "tutar", display_name = "Tutar" },
           new ExcelHeaderColumns { column_name = "grup1", display_name = "Grup 1" },
           new ExcelHeaderColumns { column_name = "devir_borc", display_name = "Devir Borç" },
           new ExcelHeaderColumns { column_name = "devir_alacak", display_name = "Devir Alacak" },
       };
        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null until the first render;
        /// ClickedPrintButton reads its rapor and ciktitipi.
        /// </summary>
        private Client.Pages.SatisDagitim.Fatura.Raporlar.RaporComponent? raporComponent { get; set; } = null!;
        /// <summary>
        /// Captured at render; used with ?. so a missing toast host skips the message instead of
        /// throwing.
        /// </summary>
        private ToastProvider Toast { get; set; } = null!;
        private RaporSelectComponent? raporSelectComponent { get; set; } = null!;
        /// <summary>
        /// Opened by the column-settings button in the footer.
        /// </summary>
        private Popup HeaderColumnSettingPopup { get; set; } = null!;
        private GridView grid { get; set; } = null!;
        #region Page

        /// <summary>
        /// Replaced by the localized title in OnInitializedAsync.
        /// </summary>
        public string Title { get; set; } = "Cari Hesap Ekstresi Stok Detaylı";
        /// <summary>
        /// Also sent to RaporComponent as PageName.
        /// </summary>
        public string Id { get; set; } = "rapor_carihesapekstresistokdetayli";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Print;

        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => false;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; }
        /// <summary>
        /// Callbacks that run when an item is picked from a popup list; the customer select box
        /// receives this list as PageFunctions.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Built in OnInitializedAsync; null before that runs.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }
        /// <summary>
        /// Has no await, so it clears the list synchronously and returns a completed task.
        /// </summary>
        public async Task ClearPopupSelectedFunctions() => PageSelectBox_PopupSelectFunctions.Clear();
        /// <summary>
        /// Runs each registered callback in order, awaiting each before the next, then clears the
        /// list so a callback fires for one selection only; if a callback throws, the loop stops
        /// and the list is left as is.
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
        /// Localizes the title and builds the footer: print, edit Excel columns and close buttons.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["carihesapekstresistokdetayli"];

            // The sequence numbers are fixed literals, which Blazor's diffing relies on; keep each
            // number tied to its position when editing.
            _footerFragment = (context) => builder =>
            {
                builder.OpenElement(148, "div");
                builder.AddAttribute(149, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(150);
                builder.AddComponentParameter(151, nameof(QuavinexTooltipButton.Text), Localizer["yazdir"].Value);
                builder.AddComponentParameter(152, nameof(QuavinexTooltipButton.TooltipText), Localizer["yazdir"].Value);
                builder.AddComponentParameter(153, nameof(QuavinexTooltipButton.CssClass), "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
                builder.AddComponentParameter(154, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-print");
                // Print runs the whole report flow in ClickedPrintButton.
                builder.AddComponentParameter(155, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ClickedPrintButton()));
                builder.CloseComponent();

                builder.AddMarkupContent(156, "\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(157);
                builder.AddComponentParameter(158, nameof(QuavinexTooltipButton.Text), Localizer["kolonlariduzenle"].Value);
                builder.AddComponentParameter(159, nameof(QuavinexTooltipButton.TooltipText), Localizer["excelkolonlariniduzenle"].Value);
                builder.AddComponentParameter(160, nameof(QuavinexTooltipButton.CssClass), "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-150px");
                builder.AddComponentParameter(161, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-gear");
                // Opens the popup whose grid edits ExcelHeaderColumns.
                builder.AddComponentParameter(162, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => HeaderColumnSettingPopup.Show()));
                builder.CloseComponent();

                builder.AddMarkupContent(163, "\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(164);
                builder.AddComponentParameter(165, nameof(QuavinexTooltipButton.Text), Localizer["kapat"].Value);
                builder.AddComponentParameter(166, nameof(QuavinexTooltipButton.TooltipText), Localizer["kapat"].Value);
                builder.AddComponentParameter(167, nameof(QuavinexTooltipButton.CssClass), "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
                builder.AddComponentParameter(168, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-times");
                // Closes this page through the current tab layout; when there is no layout,
                // nothing happens.
                builder.AddComponentParameter(169, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    var group = TabPageManager!.GetTabLayout();

                    if (group is not null)
                    {
                        await group!.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
        }

        #endregion

        /// <summary>
        /// Builds the markup by hand. RaporComponent gets the model and takes the filter panel as
        /// ChildContent, laid out in two columns: customer, dates and branches, then personnel,
        /// currency and two checkboxes. After it come the toast host, the report selector and the
        /// column popup. Headers read the fields on each render, so they update after every
        /// re-render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Pages.SatisDagitim.Fatura.Raporlar.RaporComponent>(0);
            builder.AddComponentParameter(1, "Model", model);
            builder.AddComponentParameter(2, "PageName", Id);
            builder.AddComponentParameter(3, "ReportId", reportId);
            // ClickedPrintButton opens a report tab when ciktitipi is 1 and builds an Excel file
            // when it is 2.
            builder.AddComponentParameter(4, "ExportTypes", new Dictionary<int, string>() { { 1, "PDF" }, { 2, "Excel" } });
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(builder2 =>
            {
                builder2.OpenElement(6, "div");
                builder2.AddAttribute(7, "class", "d-flex flex-column gap-3 w-100");

                builder2.OpenComponent<CustomFilterComponent<int>>(8);
                builder2.AddComponentParameter(9, "Caption", Localizer["cari"].Value);
                builder2.AddComponentParameter(10, "UseHeaderText", true);
                // SelectedCari starts as an empty model, so the header shows its default adi until
                // a customer is picked.
                builder2.AddComponentParameter(11, "HeaderText", SelectedCari.adi);
                builder2.AddAttribute(12, "ChildContent", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<QuavinexPageSelectBox<CariModel, CariAra>>(13);
                    builder3.AddComponentParameter(14, "Label", Localizer["cari"].Value);
                    // A model.cari of 0 means no customer is chosen, and ClickedPrintButton
                    // refuses to run with it.
                    builder3.AddComponentParameter(15, "Value", (int?)model.cari);
                    builder3.AddComponentParameter(16, "Selected", EventCallback.Factory.Create<CariModel>(this, cari =>
                    {
                        // A null id becomes 0 here, which the print check treats as no customer.
                        model.cari = cari.id.GetValueOrDefault();
                        SelectedCari = cari;
                        StateHasChanged();
                    }));
                    builder3.AddComponentParameter(17, "DivCssClass", "align-items-center col-12 d-flex p-2");
                    // Passes this page and the shared callback list, so the select box works with
                    // PageSelectBox_PopupSelectFunctions and OnPopupItemSelected.
                    builder3.AddComponentParameter(18, "CurrentPage", (ITabLayoutPage)this);
                    builder3.AddComponentParameter(19, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();

                builder2.AddMarkupContent(20, "\r\n        ");

                builder2.OpenComponent<CustomFilterComponent<int>>(21);
                builder2.AddComponentParameter(22, "Caption", Localizer["tarih"].Value);
                builder2.AddComponentParameter(23, "UseHeaderText", true);
                // Shows both dates as dd.MM.yyyy joined by " - ".
                builder2.AddComponentParameter(24, "HeaderText", model.baslangic_tarih.ToString("dd.MM.yyyy") + " - " + model.bitis_tarih.ToString("dd.MM.yyyy"));
                builder2.AddAttribute(25, "ChildContent", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<QUAVINEXInput<DateTime>>(26);
                    builder3.AddComponentParameter(27, "Type", InputGroupType.Date);
                    builder3.AddComponentParameter(28, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    builder3.AddComponentParameter(29, "Label", Localizer["baslangictarihi"].Value);
                    builder3.AddComponentParameter(30, "Value", model.baslangic_tarih);
                    builder3.AddComponentParameter(31, "CssClass", "form-control p-2 d-flex");
                    // An EventCallback bound to this re-renders the page after the handler, which
                    // refreshes the date header without an explicit StateHasChanged.
                    builder3.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, e =>
                    {
                        model.baslangic_tarih = e;
                    }));
                    builder3.CloseComponent();

                    builder3.AddMarkupContent(33, "\r\n\r\n                ");

                    builder3.OpenComponent<QUAVINEXInput<DateTime>>(34);
                    builder3.AddComponentParameter(35, "Type", InputGroupType.Date);
                    builder3.AddComponentParameter(36, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    builder3.AddComponentParameter(37, "Label", Localizer["bitistarihi"].Value);
                    builder3.AddComponentParameter(38, "Value", model.bitis_tarih);
                    builder3.AddComponentParameter(39, "CssClass", "form-control p-2 d-flex");
                    builder3.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, e =>
                    {
                        model.bitis_tarih = e;
                    }));
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();

                builder2.AddMarkupContent(41, "\r\n        ");

                builder2.OpenComponent<CustomFilterComponent<int>>(42);
                builder2.AddComponentParameter(43, "Caption", Localizer["sube"].Value);
                builder2.AddComponentParameter(44, "UseHeaderText", true);
                // Comma-separated names of the selected branches; with the default full selection
                // it lists every branch.
                builder2.AddComponentParameter(45, "HeaderText", string.Join(", ", SeciliSube.Select(l => l.adi)));
                builder2.AddAttribute(46, "ChildContent", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<QuavinexDropdownBox<SubeModel>>(47);
                    builder3.AddComponentParameter(48, "TextFieldName", "adi");
                    builder3.AddComponentParameter(49, "ListBoxData", (IEnumerable<SubeModel>)SubeList);
                    builder3.AddComponentParameter(50, "SelectedValues", SeciliSube);
                    // Uses virtual list rendering above 50 items and renders the whole list at 50
                    // or fewer.
                    builder3.AddComponentParameter(51, "ListboxRenderMode", SubeList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                    builder3.AddComponentParameter(52, "SelectionMode", ListBoxSelectionMode.Multiple);
                    builder3.AddComponentParameter(53, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, e =>
                    {
                        // The dropdown hands back an object, cast here to the list type; this also
                        // replaces the reference that was shared with SubeList.
                        SeciliSube = (List<SubeModel>)e;
                        StateHasChanged();
                    }));
                    builder3.AddComponentParameter(54, "CloseOnSelected", false);
                    builder3.AddComponentParameter(55, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();

                builder2.CloseElement();

                builder2.AddMarkupContent(56, "\r\n    ");

                builder2.OpenElement(57, "div");
                builder2.AddAttribute(58, "class", "d-flex flex-column gap-3 w-100");

                builder2.OpenComponent<CustomFilterComponent<int>>(59);
                builder2.AddComponentParameter(60, "Caption", Localizer["personel"].Value);
                builder2.AddComponentParameter(61, "UseHeaderText", true);
                // Personnel are shown by a_adi both in this header and in the list (TextFieldName
                // below).
                builder2.AddComponentParameter(62, "HeaderText", string.Join(", ", SeciliPersonel.Select(l => l.a_adi)));
                builder2.AddAttribute(63, "ChildContent", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<QuavinexDropdownBox<PersonelModel>>(64);
                    builder3.AddComponentParameter(65, "TextFieldName", "a_adi");
                    builder3.AddComponentParameter(66, "ListBoxData", (IEnumerable<PersonelModel>)PersonelList);
                    builder3.AddComponentParameter(67, "SelectedValues", SeciliPersonel);
                    builder3.AddComponentParameter(68, "ListboxRenderMode", PersonelList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                    builder3.AddComponentParameter(69, "SelectionMode", ListBoxSelectionMode.Multiple);
                    builder3.AddComponentParameter(70, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, e =>
                    {
                        SeciliPersonel = (List<PersonelModel>)e;
                        StateHasChanged();
                    }));
                    builder3.AddComponentParameter(71, "CloseOnSelected", false);
                    builder3.AddComponentParameter(72, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();

                builder2.AddMarkupContent(73, "\r\n        ");

                builder2.OpenComponent<CustomFilterComponent<int>>(74);
                builder2.AddComponentParameter(75, "Caption", Localizer["doviz"].Value);
                builder2.AddComponentParameter(76, "UseHeaderText", true);
                // No HeaderText is given for currency, unlike the other filters.
                builder2.AddAttribute(77, "ChildContent", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<QuavinexDropdownBox<DovizResultModel>>(78);
                    builder3.AddComponentParameter(79, "TextFieldName", "adi");
                    builder3.AddComponentParameter(80, "ListBoxData", (IEnumerable<DovizResultModel>)DovizList);
                    builder3.AddComponentParameter(81, "SelectedValues", SeciliDoviz);
                    builder3.AddComponentParameter(82, "ListboxRenderMode", DovizList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                    // Single selection, though the value is still kept as a list;
                    // ClickedPrintButton reads only its first element.
                    builder3.AddComponentParameter(83, "SelectionMode", ListBoxSelectionMode.Single);
                    builder3.AddComponentParameter(84, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, e =>
                    {
                        SeciliDoviz = (List<DovizResultModel>)e;
                        StateHasChanged();
                    }));
                    builder3.AddComponentParameter(85, "CloseOnSelected", true);
                    builder3.AddComponentParameter(86, "SelectAll", true);
                    builder3.AddComponentParameter(87, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();

                builder2.AddMarkupContent(88, "\r\n\r\n\r\n\r\n        ");

                builder2.OpenComponent<QUAVINEXCheckboxInput>(89);
                builder2.AddComponentParameter(90, "Label", Localizer["irsaliyelerihesapla"].Value);
                // The value is copied into model.irsaliye and sent with the request; the siparis
                // checkbox below works the same way.
                builder2.AddComponentParameter(91, "CheckboxValue", model.irsaliye);
                builder2.AddComponentParameter(92, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, value =>
                {
                    model.irsaliye = value;
                }));
                builder2.CloseComponent();

                builder2.AddMarkupContent(93, "\r\n        ");

                builder2.OpenComponent<QUAVINEXCheckboxInput>(94);
                builder2.AddComponentParameter(95, "Label", Localizer["siparislerihesapla"].Value);
                builder2.AddComponentParameter(96, "CheckboxValue", model.siparis);
                builder2.AddComponentParameter(97, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, value =>
                {
                    model.siparis = value;
                }));
                builder2.CloseComponent();

                builder2.CloseElement();
            }));
            // Captures the rendered RaporComponent so its output type and rapor can be read later.
            builder.AddComponentReferenceCapture(98, value => raporComponent = (Client.Pages.SatisDagitim.Fatura.Raporlar.RaporComponent)value);
            builder.CloseComponent();

            builder.AddMarkupContent(99, "\r\n\r\n");

            builder.OpenComponent<ToastProvider>(100);
            builder.AddComponentReferenceCapture(101, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.AddMarkupContent(102, "\r\n");

            builder.OpenComponent<RaporSelectComponent>(103);
            builder.AddComponentReferenceCapture(104, value => raporSelectComponent = (RaporSelectComponent)value);
            builder.CloseComponent();

            builder.AddMarkupContent(105, "\r\n\r\n");

            builder.OpenComponent<Popup>(106);
            builder.AddComponentParameter(107, "Width", "50vw");
            builder.AddComponentParameter(108, "Height", "40vh");
            // Popup body: a grid bound directly to ExcelHeaderColumns, with editors for the
            // caption and visibility.
            builder.AddAttribute(109, "Body", (RenderFragment<IPopupElementInfo>)(popupContext => builder2 =>
            {
                builder2.OpenElement(110, "div");
                builder2.AddAttribute(111, "class", "col-12 overflow-auto");

                builder2.OpenComponent<GridView>(112);
                builder2.AddComponentParameter(113, "Data", ExcelHeaderColumns);
                builder2.AddComponentParameter(114, "style", "height: 40vh;");
                builder2.AddComponentParameter(115, "ValidationEnabled", false);
                builder2.AddComponentParameter(116, "VirtualScrollingEnabled", true);
                builder2.AddComponentParameter(117, "Pager", false);
                builder2.AddAttribute(118, "Columns", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<DxGridDataColumn>(119);
                    builder3.AddComponentParameter(120, "Caption", Localizer["kolonadi"].Value);
                    builder3.AddComponentParameter(121, "FieldName", "column_name");
                    builder3.AddComponentParameter(122, "Width", "auto");
                    builder3.AddComponentParameter(123, "MinWidth", 50);
                    builder3.CloseComponent();

                    builder3.AddMarkupContent(124, "\r\n                    ");

                    builder3.OpenComponent<DxGridDataColumn>(125);
                    builder3.AddComponentParameter(126, "Caption", Localizer["gorunenadi"].Value);
                    builder3.AddComponentParameter(127, "FieldName", "display_name");
                    builder3.AddComponentParameter(128, "Width", "auto");
                    builder3.AddComponentParameter(129, "MinWidth", 50);
                    // Replaces the plain cell with a text box whose TextChanged writes into the
                    // row's ExcelHeaderColumns instance, so the change goes straight into the list
                    // used for export.
                    builder3.AddAttribute(130, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => builder4 =>
                    {
                        builder4.OpenComponent<DxTextBox>(131);
                        builder4.AddComponentParameter(132, "Text", (string)context.Value);
                        builder4.AddComponentParameter(133, "TextExpression", (Expression<Func<string>>)(() => (string)context.Value));
                        builder4.AddComponentParameter(134, "TextChanged", EventCallback.Factory.Create<string>(this, value =>
                        {
                            ((ExcelHeaderColumns)context.DataItem).display_name = value;
                        }));
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();

                    builder3.AddMarkupContent(135, "\r\n                    ");

                    builder3.OpenComponent<DxGridDataColumn>(136);
                    builder3.AddComponentParameter(137, "Caption", Localizer["aktifpasif"].Value);
                    builder3.AddComponentParameter(138, "FieldName", "visible");
                    builder3.AddComponentParameter(139, "Width", "auto");
                    builder3.AddComponentParameter(140, "MinWidth", 50);
                    // Same pattern for visibility: the checkbox writes visible on the row
                    // instance.
                    builder3.AddAttribute(141, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => builder4 =>
                    {
                        builder4.OpenComponent<DxCheckBox<bool>>(142);
                        builder4.AddComponentParameter(143, "Checked", (bool)context.Value);
                        builder4.AddComponentParameter(144, "CheckedExpression", (Expression<Func<bool>>)(() => (bool)context.Value));
                        builder4.AddComponentParameter(145, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value =>
                        {
                            ((ExcelHeaderColumns)context.DataItem).visible = value;
                        }));
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                }));
                builder2.AddComponentReferenceCapture(146, value => grid = (GridView)value);
                builder2.CloseComponent();

                builder2.CloseElement();
            }));
            builder.AddComponentReferenceCapture(147, value => HeaderColumnSettingPopup = (Popup)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// On first render it sets the output type to 2, so Excel is the default until the user
        /// picks another, and queues another render of this page.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // The capture sets raporComponent during the first render, but the check guards
                // against it still being null.
                if (raporComponent is not null)
                {
                    raporComponent.ciktitipi = 2;
                }

                StateHasChanged();
            }

            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Validates the customer, shows the loading overlay, copies the selections into the model
        /// and sends the report request. On success it hides the overlay and acts on ciktitipi; any
        /// other result, or an exception, hides the overlay and shows a toast. With a ciktitipi
        /// other than 1 or 2, a successful request produces no output.
        /// </summary>
        protected virtual async Task ClickedPrintButton()
        {


            // Returns before the overlay is shown, so there is nothing to hide on this path.
            if (model.cari == 0)
            {
                Toast?.ShowError(Localizer["cariseciniz"]);
                return;
            }

            await LoadingManager.Show();
            try
            {
            // The id -1 sentinel expands to every currency id from ApiManager.GetDovizList. An
            // empty selection gives a null FirstOrDefault, so it takes the else branch and sends
            // an empty list.
            if (SeciliDoviz.FirstOrDefault()?.id == -1)
            {
                model.doviz = Client.Utilities.ApiManager.GetDovizList(Api).Select(l => l.id).ToList();
            }
            else
            {
                model.doviz = SeciliDoviz.Select(l => l.id).ToList();
            }

            // Because SeciliSube starts as the full list, the default request carries every branch
            // id.
            model.islem_subesi = SeciliSube.Select(l => l.id).ToList();
            // Sends a_id, the same model's id field behind the a_adi shown in the list.
            model.satis_personeli = SeciliPersonel.Select(l => l.a_id).ToList();


            // raporComponent is used without a null check; if it were null, the exception would
            // end up in the catch below as a toast.
            var rapor = raporComponent.rapor;
            // Sent without await; the result is read at once, like the filter request.
            var result = Api.Send<QUAVINEXModels.Models.Rapor.CariHesapEkstresiStokDetayli>(EndPoints.CariHesapEkstresiStokDetayliRaporuGet, model);
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && result.Response.ICERIK is not null)
                {
                    // Hidden before either output path so the new tab or the download is not
                    // covered by the overlay.
                    await LoadingManager.Hide();

                    var selectResult = rapor;
                    var type = typeof(QUAVINEXModels.Models.Rapor.CariHesapEkstresiStokDetayli);

                    if (raporComponent.ciktitipi == 1)
                    {
                        var group = TabPageManager!.GetTabLayout();

                        if (group is not null)
                        {
                            // The report page takes a list as its data source, so the single
                            // result is wrapped in one.
                            var dataSource = new List<QUAVINEXModels.Models.Rapor.CariHesapEkstresiStokDetayli>() { result.Response.ICERIK };
                            await group!.OpenPage<Client.Pages.Rapor.RaporAc>(
                                ("DataSource", dataSource),
                                ("SelectResult", (object)selectResult!),
                                ("Type", type));
                        }
                    }
                    else if (raporComponent.ciktitipi == 2)
                    {
                        // Exports only the ekstre rows (an empty list when null), using the
                        // captions and visibility edited in the popup.
                        var excelBytes = Client.Utilities.ExcelExportService.ExportToExcel(result.Response.ICERIK.ekstre ?? new(), ExcelHeaderColumns);
                        // Base64 turns the workbook bytes into a string for the JS interop call.
                        string base64Excel = Convert.ToBase64String(excelBytes);

                        // The file name is the fixed prefix, a hyphen, today's date as dd-MM-yyyy
                        // and .xlsx.
                        string fileName = "Cari_Hesap_Ekstresi_Stok_Detayli" + "-" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";
                        // Needs a JavaScript function named downloadFileFromBytes on the page; a
                        // missing function throws, and the catch below reports it.
                        await JsRuntime.InvokeVoidAsync("downloadFileFromBytes", fileName, base64Excel);
                    }

                }
                else
                {
                    await LoadingManager.Hide();
                    // Prefers the server's MESAJ and falls back to the HTTP status name.
                    Toast?.ShowError(result.Response?.MESAJ ?? result.Status.ToString());
                }
            }
            else
            {
                await LoadingManager.Hide();
                Toast?.ShowError(result.Status.ToString());
            }
            }
            catch (Exception ex)
            {
                // Any exception in the flow, including JS interop or export errors, hides the
                // overlay and shows its message.
                await LoadingManager.Hide();
                Toast?.ShowError(ex.Message);
            }
        }
        public void Dispose()
        {

        }
    }
}
