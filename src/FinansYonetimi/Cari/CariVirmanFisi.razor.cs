/*
 * Renders an editable document made of a header (`Master`), a grid of detail rows (`DataSource`)
 * and two read-only totals, and saves it through the API. The tab layout first calls
 * `OnCreatingPage` with `id` and `tur` parameters. That call either loads an existing record on a
 * background thread and marshals the results back with `InvokeAsync`, or resets the form for a new
 * record and fetches `MaxId`. Picking a cari in the grid goes through `KalemEkle`, and editing
 * borc or alacak goes through `KalemHesapla`; both end in `ToplamHesapla`, which refreshes `BORC`
 * and `ALACAK`. Saving commits any open grid edit, drops rows without a `kod`, then inserts or
 * updates depending on `Master.id`. `PageSelectBox_PopupSelectFunctions` is one callback list
 * shared by the select boxes, the grid config and `OnPopupItemSelected`.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.ProjeYonetimi;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.SistemAraclari;
using Client.Providers;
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

namespace Client.Pages.FinansYonetimi.Cari
{
    /// <summary>
    /// Hosted by the tab layout through `ITabLayoutPage`; the whole UI is produced in
    /// `BuildRenderTree` and the footer in a fragment built during `OnInitializedAsync`.
    /// </summary>
    public class CariVirmanFisi : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Variables
        #region ParameterClasses
        /// <summary>
        /// Injected by the DI container before any lifecycle method runs; the `default!`
        /// initialisers only satisfy nullable analysis.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager permissionManager { get; set; } = default!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] private HttpClient HttpClient { get; set; } = default!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] private EnumService EnumService { get; set; } = default!;
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; } = default!;
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private ApiService Api { get; set; } = default!;
        [Inject] private LoadingManager LoadingManager { get; set; } = default!;
        [Inject] private IKTTheme KTTheme { get; set; } = default!;
        #endregion
        /// <summary>
        /// Handed both to the header select boxes (as `PageFunctions`) and to the grid config, so
        /// every popup on the page registers into and is drained from this one list.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        /// <summary>
        /// Written by `ToplamHesapla` and shown in the two read-only N2 inputs under the grid.
        /// </summary>
        protected double BORC;
        protected double ALACAK;
        /// <summary>
        /// Assigned by the reference capture in `BuildRenderTree`, so it stays null until the
        /// component has rendered once; `ToplamHesapla` and `ClickedSaveButton` dereference it.
        /// </summary>
        private YGrid<CariVirmanDetayModel> grid { get; set; } = default!;
        /// <summary>
        /// Expression-bodied, so a fresh config object is built on every read, i.e. every render.
        /// `Page = this` and the shared callback list let grid select-box columns report back to
        /// this page; `EditNewColumnName` names the column where a new row's editing starts.
        /// </summary>
        private GridConfig FaturaGridConfig => new()
        {
            Id = "grid-carivirman-fisi",
            Height = "45vh",
            EnablePaging = false,
            EnableSorting = false,
            ShowCommandColumn = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            EditNewColumnName = "cari_ad",
            SelectBoxPageFunctions = PageSelectBox_PopupSelectFunctions,
            Page = this,
            InsertKey = true,
            SelectionMode = GridSelectionMode.Multiple
        };

        #endregion


        #region ITabLayoutPage
        /// <summary>
        /// Replaced by a localized title in `OnInitializedAsync` and then by the `MaxId.Adi [
        /// belge_no ]` form in `OnAfterRenderAsync`.
        /// </summary>
        public string Title { get; set; } = "Cari Virman Fişi";
        public string Id { get; set; } = "finansyonetimi_cari_carivirmanfisi";

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public bool FromPopup { get; set; } = false;
        public bool SinglePage => true;
        public Guid GUID { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; }
        /// <summary>
        /// `Custom` footer type makes the layout render `FooterFragment` instead of its standard
        /// buttons.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = default!;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public ITabLayoutPage? Parent { get; set; } = null;
        #endregion



        public void Dispose()
        {

        }
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Each registered callback is awaited in registration order with the selected item, then
        /// the list is emptied so the next popup starts with no leftover handlers. `data!` only
        /// silences the nullable warning; a null item is still passed through.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var func in PageSelectBox_PopupSelectFunctions)
                await func(data!);

            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Filled by the reference capture at the end of the render tree; the `?.` calls below
        /// simply do nothing before that capture.
        /// </summary>
        private ToastProvider Toast { get; set; } = default!;
        /// <summary>
        /// Filled only on the new-record path of `OnCreatingPage`; its `Adi` is the first half of
        /// the tab title.
        /// </summary>
        protected QUAVINEXModels.Models.Api.MaxIdModel MaxId { get; set; } = new QUAVINEXModels.Models.Api.MaxIdModel();
        /// <summary>
        /// Passed as `IsReadOnly` to every editable header input and to the grid, so this single
        /// flag locks the whole form.
        /// </summary>
        protected bool BelgeKilit { get; set; } = false;
        /// <summary>
        /// Holds the loaded record as returned by the API; the footer reads its `master` audit
        /// fields. Editing goes through `Master` and `DataSource`, and save builds a new model from
        /// those two.
        /// </summary>
        protected CariVirmanModel Fis { get; set; } = new CariVirmanModel();
        protected List<CariVirmanDetayModel> DataSource { get; set; } = new List<CariVirmanDetayModel>();
        protected CariVirmanMasterModel Master { get; set; } = new CariVirmanMasterModel();
        /// <summary>
        /// Built once in `InitializeColumnConfigs` before the first render.
        /// </summary>
        private List<GridColumnConfig> FaturaGridColumns { get; set; } = new List<GridColumnConfig>();

        protected Client.Pages.SatisDagitim.Components.KayitBilgisi KayitBilgisi = default!;

        /// <summary>
        /// Sequence numbers are fixed constants so the renderer can diff frames; nesting is header
        /// card with two columns of inputs, a rule, the grid with the totals beneath, and finally
        /// the toast and record-info components.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "card mb-2");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "row mt-4 mx-2");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", "d-flex flex-column-fluid flex-md-nowrap flex-wrap gap-0 gap-md-5");

            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "w-100");

            // Işlem no input. Pressing F5 inside it replaces `Master.kod` with the value
            // `ApiManager.GetPeriyotZmxLastKod` returns for the current `Master.tur`, using the
            // same call that seeds new records.
            __builder.OpenComponent<QUAVINEXInput<string>>(8);
            __builder.AddComponentParameter(9, "InfoTooltip", (string)Localizer["tooltip_finans_cari_carivirmanfisi_islemno"]);
            __builder.AddComponentParameter(10, "Type", InputGroupType.Kod);
            __builder.AddComponentParameter(11, "Label", (string)Localizer["islemno"]);
            __builder.AddComponentParameter(12, "IsReadOnly", BelgeKilit);
            __builder.AddComponentParameter(13, "CssClass", "align-items-center col-12 d-flex p-2");
            __builder.AddComponentParameter(14, "ShortcutKeys", new List<string>() { "F5" });
            __builder.AddComponentParameter(15, "ShortcutKeyPressed", EventCallback.Factory.Create<KeyboardEventArgs>(this, (KeyboardEventArgs key) =>
            {
                Master.kod = ApiManager.GetPeriyotZmxLastKod(Api, Master.tur);
            }));
            __builder.AddComponentParameter(16, "Value", Master.kod);
            __builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { Master.kod = value; }));
            __builder.AddComponentParameter(18, "ValueExpression", (Expression<Func<string>>)(() => Master.kod));
            __builder.CloseComponent();

            __builder.OpenComponent<QUAVINEXInput<string>>(19);
            __builder.AddComponentParameter(20, "InfoTooltip", (string)Localizer["tooltip_finans_cari_carivirmanfisi_belgeno"]);
            __builder.AddComponentParameter(21, "Type", InputGroupType.BelgeNo);
            __builder.AddComponentParameter(22, "Label", (string)Localizer["belgeno"]);
            __builder.AddComponentParameter(23, "IsReadOnly", BelgeKilit);
            __builder.AddComponentParameter(24, "CssClass", "align-items-center col-12 d-flex p-2");
            __builder.AddComponentParameter(25, "ShortcutKeys", new List<string>() { "F5" });
            // `belge_no` also forms the bracketed part of the tab title, so editing it retitles
            // the tab after the next render.
            __builder.AddComponentParameter(26, "Value", Master.belge_no);
            __builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { Master.belge_no = value; }));
            __builder.AddComponentParameter(28, "ValueExpression", (Expression<Func<string>>)(() => Master.belge_no));
            __builder.CloseComponent();

            __builder.OpenComponent<QUAVINEXInput<string>>(29);
            __builder.AddComponentParameter(30, "InfoTooltip", (string)Localizer["tooltip_finans_cari_carivirmanfisi_aciklama"]);
            __builder.AddComponentParameter(31, "Type", InputGroupType.Default);
            __builder.AddComponentParameter(32, "Label", (string)Localizer["aciklama"]);
            __builder.AddComponentParameter(33, "IsReadOnly", BelgeKilit);
            __builder.AddComponentParameter(34, "CssClass", "align-items-center col-12 d-flex p-2");
            __builder.AddComponentParameter(35, "Value", Master.aciklama);
            __builder.AddComponentParameter(36, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { Master.aciklama = value; }));
            __builder.AddComponentParameter(37, "ValueExpression", (Expression<Func<string>>)(() => Master.aciklama));
            __builder.CloseComponent();

            __builder.CloseElement();

            __builder.OpenElement(38, "div");
            __builder.AddAttribute(39, "class", "w-100");

            // Şube picker: the popup page is `SubeTanimlari`, and the bound value is the nullable
            // id stored in `Master.sube_id`.
            __builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<SubeModel, SubeTanimlari>>(40);
            __builder.AddComponentParameter(41, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            __builder.AddComponentParameter(42, "IsReadOnly", BelgeKilit);
            __builder.AddComponentParameter(43, "Label", (string)Localizer["sube"]);
            __builder.AddComponentParameter(44, "InfoTooltip", (string)Localizer["tooltip_finans_cari_carivirmanfisi_sube"]);
            __builder.AddComponentParameter(45, "HeaderText", (string)Localizer["islemsubesi"]);
            __builder.AddComponentParameter(46, "NullText", (string)Localizer["subeseciniz"]);
            __builder.AddComponentParameter(47, "GridColumns", ModernSelectBoxGridColumns.Sube());
            __builder.AddComponentParameter(48, "Value", Master.sube_id);
            __builder.AddComponentParameter(49, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => { Master.sube_id = value; }));
            __builder.CloseComponent();

            // Header date; new rows copy it into their `tarih` and `v_tarih` in
            // `Grid_CustomizeEditModel` and `KalemEkle`, falling back to now when it is null.
            __builder.OpenComponent<QUAVINEXInput<DateTime?>>(50);
            __builder.AddComponentParameter(51, "InfoTooltip", (string)Localizer["tooltip_finans_cari_carivirmanfisi_belgetarihi"]);
            __builder.AddComponentParameter(52, "Type", InputGroupType.Date);
            __builder.AddComponentParameter(53, "DateMask", DateTimeMask.ShortDate);
            __builder.AddComponentParameter(54, "Label", (string)Localizer["belgetarihi"]);
            __builder.AddComponentParameter(55, "IsReadOnly", BelgeKilit);
            __builder.AddComponentParameter(56, "CssClass", "align-items-center col-12 d-flex p-2");
            __builder.AddComponentParameter(57, "Value", Master.tarih);
            __builder.AddComponentParameter(58, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, (DateTime? value) => { Master.tarih = value; }));
            __builder.AddComponentParameter(59, "ValueExpression", (Expression<Func<DateTime?>>)(() => Master.tarih));
            __builder.CloseComponent();

            // Project picker bound to the nullable `Master.proje` id, using the project list page
            // as its popup.
            __builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<ProjeModel, Client.Pages.ProjeYonetimi.List>>(60);
            __builder.AddComponentParameter(61, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            __builder.AddComponentParameter(62, "IsReadOnly", BelgeKilit);
            __builder.AddComponentParameter(63, "Label", (string)Localizer["proje"]);
            __builder.AddComponentParameter(64, "InfoTooltip", (string)Localizer["tooltip_finans_cari_carivirmanfisi_proje"]);
            __builder.AddComponentParameter(65, "HeaderText", (string)Localizer["projesecimi"]);
            __builder.AddComponentParameter(66, "NullText", (string)Localizer["projeseciniz"]);
            __builder.AddComponentParameter(67, "GridColumns", ModernSelectBoxGridColumns.Proje());
            __builder.AddComponentParameter(68, "Value", Master.proje);
            __builder.AddComponentParameter(69, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => { Master.proje = value; }));
            __builder.CloseComponent();

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.AddMarkupContent(70, "<hr>");

            __builder.OpenElement(71, "div");
            __builder.AddAttribute(72, "class", "border-light flex-row h-100 mx-0 p-3");
            __builder.AddAttribute(73, "style", "border-start-start-radius: 0px;");
            __builder.OpenElement(74, "div");
            __builder.AddAttribute(75, "class", "w-100 overflow-hidden");
            __builder.OpenElement(76, "div");
            __builder.AddAttribute(77, "class", "row mx-0");

            __builder.OpenElement(78, "div");
            __builder.AddAttribute(79, "class", "col-12");
            // The grid receives the `DataSource` list instance. When the code assigns a new list
            // to `DataSource`, the grid only sees it on the next render. New-row numbering comes
            // from `Grid_CustomizeEditModel`.
            __builder.OpenComponent<YGrid<CariVirmanDetayModel>>(80);
            __builder.AddComponentParameter(81, "Config", FaturaGridConfig);
            __builder.AddComponentParameter(82, "Columns", FaturaGridColumns);
            __builder.AddComponentParameter(83, "DataSource", DataSource);
            __builder.AddComponentParameter(84, "IsReadOnly", BelgeKilit);
            __builder.AddComponentParameter(85, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
            __builder.AddComponentParameter(86, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, Grid_CustomizeEditModel));
            __builder.AddComponentReferenceCapture(87, value => { grid = (YGrid<CariVirmanDetayModel>)value; });
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.OpenElement(88, "div");
            __builder.AddAttribute(89, "class", "col-12 d-flex flex-end");
            __builder.OpenElement(90, "div");
            __builder.AddAttribute(91, "class", "d-flex flex-column flex-end flex-grow-1 text-nowrap");
            __builder.OpenElement(92, "div");
            __builder.AddAttribute(93, "class", "col-12 col-md-4");

            // Display-only total; `IsReadOnly` is hard-wired true rather than tied to
            // `BelgeKilit`, so the user can never type here.
            __builder.OpenComponent<QUAVINEXInput<double>>(94);
            __builder.AddComponentParameter(95, "InfoTooltip", (string)Localizer["tooltip_finans_cari_carivirmanfisi_borc"]);
            __builder.AddComponentParameter(96, "DisplayFormat", "N2");
            __builder.AddComponentParameter(97, "Type", InputGroupType.Default);
            __builder.AddComponentParameter(98, "TabIndex", (int?)99);
            __builder.AddComponentParameter(99, "IsReadOnly", true);
            __builder.AddComponentParameter(100, "Label", (string)Localizer["borc"]);
            __builder.AddComponentParameter(101, "CssClass", "align-items-center d-flex p-2");
            __builder.AddComponentParameter(102, "Value", BORC);
            __builder.AddComponentParameter(103, "ValueChanged", EventCallback.Factory.Create<double>(this, (double value) => { BORC = value; }));
            __builder.AddComponentParameter(104, "ValueExpression", (Expression<Func<double>>)(() => BORC));
            __builder.CloseComponent();

            __builder.OpenComponent<QUAVINEXInput<double>>(105);
            __builder.AddComponentParameter(106, "InfoTooltip", (string)Localizer["tooltip_finans_cari_carivirmanfisi_alacak"]);
            __builder.AddComponentParameter(107, "DisplayFormat", "N2");
            __builder.AddComponentParameter(108, "Type", InputGroupType.Default);
            __builder.AddComponentParameter(109, "TabIndex", (int?)99);
            __builder.AddComponentParameter(110, "IsReadOnly", true);
            __builder.AddComponentParameter(111, "Label", (string)Localizer["alacak"]);
            __builder.AddComponentParameter(112, "CssClass", "align-items-center d-flex p-2");
            __builder.AddComponentParameter(113, "Value", ALACAK);
            __builder.AddComponentParameter(114, "ValueChanged", EventCallback.Factory.Create<double>(this, (double value) => { ALACAK = value; }));
            __builder.AddComponentParameter(115, "ValueExpression", (Expression<Func<double>>)(() => ALACAK));
            __builder.CloseComponent();

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // Rendered last so its reference is available to the handlers after the first render.
            __builder.OpenComponent<ToastProvider>(116);
            __builder.AddComponentReferenceCapture(117, value => { Toast = (ToastProvider)value; });
            __builder.CloseComponent();

            // Opened with audit data by the footer's record-info button through `Init`.
            __builder.OpenComponent<Client.Pages.SatisDagitim.Components.KayitBilgisi>(118);
            __builder.AddComponentReferenceCapture(119, value => { KayitBilgisi = (Client.Pages.SatisDagitim.Components.KayitBilgisi)value; });
            __builder.CloseComponent();
        }

        /// <summary>
        /// Columns must exist before the first render because the grid reads `FaturaGridColumns` at
        /// that point.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            InitializeColumnConfigs();
            Title = Localizer!["carivirmanfisi"];
            // The fragment is re-executed whenever the footer renders, so the conditional
            // record-info button appears once a loaded record supplies `kayit_kullanici`.
            _footerFragment = (context) => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", (string)Localizer!["kaydet"]);
                __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedSaveButton));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(7);
                __builder.AddComponentParameter(8, "TooltipText", (string)Localizer!["sil"]);
                __builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(10, "IconCssClass", "fas fa-trash-alt fs-4");
                __builder.CloseComponent();

                // The `?.` chain tolerates a null `Fis` or `master`; new records normally have no
                // `kayit_kullanici`, so the button only shows for saved records.
                if (Fis?.master?.kayit_kullanici is not null)
                {
                    __builder.OpenComponent<QuavinexTooltipButton>(11);
                    __builder.AddComponentParameter(12, "TooltipText", (string)Localizer!["kayitbilgisi"]);
                    __builder.AddComponentParameter(13, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(14, "IconCssClass", "fas fa-circle-info fs-4");
                    __builder.AddComponentParameter(15, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        // Passes the six creator/modifier fields in the order `KayitBilgisi.Init`
                        // takes them.
                        KayitBilgisi?.Init(Fis.master.kayit_kullanici, Fis.master.degistiren_kullanici, Fis.master.kayit_tarihi, Fis.master.kayit_saati, Fis.master.degistirilme_tarihi, Fis.master.degistirilme_saati);
                    }));
                    __builder.CloseComponent();
                }

                __builder.OpenComponent<QuavinexTooltipButton>(16);
                __builder.AddComponentParameter(17, "TooltipText", (string)Localizer!["kapat"]);
                __builder.AddComponentParameter(18, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(19, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(20, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // The layout lookup can return null, in which case the button does nothing.
                    var layout = TabPageManager.GetTabLayout();
                    if (layout is not null)
                        await layout.ClosePage(this);
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            }
                ;
        }

        /// <summary>
        /// Missing keys yield a default pair whose `Value` is null, so `TryParse` fails and leaves
        /// 0. For example, parameters without `id` give `_id = 0` and take the new-record branch.
        /// `e.Parameters!` assumes the dictionary itself is present.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            Int64.TryParse(e.Parameters!.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out Int64 _id);
            Int64.TryParse(e.Parameters!.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out Int64 _tur);
            // Hard cast: a provider of any other type throws `InvalidCastException` here.
            UserFrmModel userFrm = ((CustomAuthStateProvider)authProvider).UserFrm;

            if (_id != 0)
            {
                //Kayıt Düzenleme

                _ = Task.Run(() =>
                {
                    // `Api.Send` returns its result synchronously, so it runs inside `Task.Run` to
                    // keep page creation from blocking; everything after this point executes on a
                    // thread-pool thread.
                    var result = Api.Send<CariVirmanModel>(EndPoints.CariVirmanFisiGet, ("id", _id.ToString()), ("tur", _tur.ToString()));
                    if (result.Status == HttpStatusCode.OK)
                    {
                        // Both an HTTP 200 and a `DURUM` equal to the message of
                        // `NUMARATOR.Basarili` with non-null content are required; any other
                        // outcome leaves the form as it was, with no message.
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && result.Response.ICERIK is not null)
                        {
                            Fis = result.Response.ICERIK;
                            DataSource = result.Response.ICERIK.detay;
                            Master = result.Response.ICERIK.master;

                            // `InvokeAsync` marshals work onto the renderer's dispatcher, which is
                            // required because this code is off the UI thread.
                            _ = InvokeAsync(StateHasChanged);

                            // Each row is sent through `KalemHesapla` on the dispatcher so its
                            // `doviz_tutar` is filled from borc or alacak; a final `ToplamHesapla`
                            // follows to set the totals.
                            DataSource.ForEach(ds =>
                            {
                                _ = InvokeAsync(() =>
                                {
                                    KalemHesapla(ds);
                                });

                            });

                            _ = InvokeAsync(() =>
                            {
                                ToplamHesapla();
                            });
                        }
                    }
                });
            }
            else
            {
                // Yeni kayıt

                _ = Task.Run(() =>
                {
                    // The document type is sent as `id` together with a fixed `fp` value to obtain
                    // the `MaxId` metadata.
                    var result = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", _tur.ToString()), ("fp", "P"));
                    if (result.Status == HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && result.Response.ICERIK is not null)
                        {
                            MaxId = result.Response.ICERIK;
                            _ = InvokeAsync(StateHasChanged);
                            // Returning here is what keeps the error toast below from showing on
                            // success.
                            return;
                        }
                    }
                    // Reached on a non-200 status, an unsuccessful `DURUM` or empty content.
                    Toast?.ShowError(Localizer!["teklifturbilgisineerisilemedi"]);
                });

                // These resets run immediately on the calling thread while the `MaxId` request
                // above is still in flight.
                Fis = new CariVirmanModel();
                DataSource = new List<CariVirmanDetayModel>();
                Master = new CariVirmanMasterModel();
                Master.tur = (int)_tur;
                Master.tarih = DateTime.Now;
                // Synchronous call that seeds the işlem no, the same lookup F5 triggers in the
                // header.
                Master.kod = ApiManager.GetPeriyotZmxLastKod(Api, Master.tur);

                StateHasChanged();
            }
        }
        /// <summary>
        /// Runs after every render. The tab is refreshed only when the computed title differs, so a
        /// render caused by `RefreshPage` finds the same title and does not refresh again.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            var title = $"{MaxId.Adi} [ {Master.belge_no} ]";
            if (Title != title)
            {
                Title = title;
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout is not null)
                    await tabLayout.RefreshPage(this);
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        protected virtual async Task ClickedSaveButton()
        {
            // Commits a row still open in the editor so its values reach `DataSource` before the
            // payload is built.
            if (grid.IsEditingNewRow() || grid.IsEditing())
            {
                await grid.SaveChangesAsync();
            }

            // Rows whose `kod` is null, meaning no cari was picked for them through `KalemEkle`,
            // are dropped from both the payload and the page list.
            DataSource = DataSource.Where(x => x.kod != null).ToList();

            var input = new QUAVINEXModels.Models.Api.CariVirmanModel() { master = Master, detay = DataSource };

            // A zero header id marks a record not yet stored, which selects insert; any other id
            // selects update.
            if (input.master.id == 0)
            {
                // Only the envelope's `DURUM` decides success; the returned value is not
                // inspected.
                var res = Api.Send<int>(EndPoints.CariVirmanFisiInsert, input);
                if (res.Status == HttpStatusCode.OK)
                {
                    if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        Toast?.ShowSuccess(Localizer!["islembasariylatamamlandi"]);
                        var layout = TabPageManager.GetTabLayout();
                        if (layout is not null)
                        {
                            // On success the list page is opened first and then this tab is
                            // closed, passing `false` to `ClosePage`.
                            await layout.OpenPage<CariVirmanIslemleri>();
                            await layout.ClosePage(this, false);
                        }
                        return;
                    }
                }
                // Prefers the server's `MESAJ` and falls back to the localized generic error text.
                Toast?.ShowError(res.Response?.MESAJ ?? $"{Localizer!["islemtamamlanirkenhataolustu"]}");

            }
            else
            {

                // Same success handling as the insert branch, against the update endpoint.
                var res = Api.Send<bool>(EndPoints.CariVirmanFisiUpdate, input);
                if (res.Status == HttpStatusCode.OK)
                {
                    if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        Toast?.ShowSuccess(Localizer!["islembasariylatamamlandi"]);
                        var layout = TabPageManager.GetTabLayout();
                        if (layout is not null)
                        {
                            await layout.OpenPage<CariVirmanIslemleri>();
                            await layout.ClosePage(this, false);
                        }
                        return;
                    }
                }
                Toast?.ShowError(res.Response?.MESAJ ?? $"{Localizer!["islemtamamlanirkenhataolustu"]}");
            }
        }

        /// <summary>
        /// Called from both cari columns when a cari is chosen. A null cari or a cari without an id
        /// shows an error and leaves the row untouched. Otherwise header fields and cari identity
        /// are copied in and aciklama, borc and alacak are reset, so choosing a new cari on an
        /// existing row clears its amounts.
        /// </summary>
        protected virtual async void KalemEkle(CariVirmanDetayModel row, CariModel cari)
        {
            if (cari?.id is null)
            {
                await Toast?.ShowError(Localizer!["caribulunamadi"]);
                return;
            }
            row.tur = Master.tur;
            // The row carries the header id, which is 0 for a record not yet saved.
            row.id = Master.id;
            row.cari_ad = cari.adi;
            row.kod = cari.id;
            row.cari_kod = cari.kod;
            row.tarih = Master.tarih;
            row.v_tarih = (Master.tarih ?? DateTime.Now).GetDate();
            row.aciklama = "";
            row.borc = 0;
            row.alacak = 0;

            // Numbering comes before the calculation, because `ToplamHesapla` matches the edited
            // row by `sira`.
            FaturaSiraDuzelt(row);
            KalemHesapla(row);
            StateHasChanged();
        }
        /// <summary>
        /// The match is found before renumbering, by reference or by equal `sira`. All rows are
        /// then numbered 1..n in list order, and the row takes its match's new number or n+1.
        /// Example: sira values 3, 7, 9 and an unmatched row with sira 10 become 1, 2, 3 and the
        /// row gets 4. A row that is itself the second element gets 2. A row whose old `sira`
        /// equals an existing row's takes that row's new number.
        /// </summary>
        protected virtual void FaturaSiraDuzelt(CariVirmanDetayModel row)
        {
            // Veri listesindeki tüm kayıtlara sorgulayarak sıra numarası atıyoruz
            var kayitli = row == null ? null : DataSource.FirstOrDefault(d => ReferenceEquals(d, row) || d.sira == row.sira);
            var sira = 1;
            foreach (CariVirmanDetayModel drow in DataSource)
                drow.sira = sira++;
            if (row != null)
                row.sira = kayitli?.sira ?? sira++;
        }
        protected virtual void ToplamHesapla(CariVirmanDetayModel? currentRow = null)
        {
            double toplamBorc = 0;
            double toplamAlacak = 0;
            double toplam = 0;
            string tur = "";

            // Works on a copy so the swap below never alters `DataSource`.
            var tempTotals = DataSource.ToList();

            // While the grid editor is open, the edited row may not be in `DataSource` yet or may
            // hold newer values. It replaces the entry with the same `sira`, or is appended, so
            // the totals include uncommitted input.
            if (grid.IsEditingNewRow() || grid.IsEditing())
            {
                if (currentRow != null && tempTotals.Any(l => l.sira == currentRow.sira))
                {
                    tempTotals.Remove(tempTotals.Where(l => l.sira == currentRow.sira).First());
                    tempTotals = tempTotals.Append(currentRow).ToList();
                }
                else if (currentRow != null)
                {
                    tempTotals = tempTotals.Append(currentRow).ToList();
                }
            }

            // Null amounts count as 0. Example: committed rows with borc 100 and alacak 40, plus
            // an edited new row with alacak 25, give BORC 100 and ALACAK 65.
            foreach (var kalem in tempTotals)
            {
                toplamBorc += kalem.borc ?? 0;
                toplamAlacak += kalem.alacak ?? 0;
            }

            // Both sums pass through the `Kurus()` extension before being stored.
            toplamBorc = toplamBorc.Kurus();
            toplamAlacak = toplamAlacak.Kurus();

            if ((toplamBorc - toplamAlacak) < 0)
            {
                tur = " (A)";
                toplam = (toplamBorc - toplamAlacak) * -1;
            }
            if ((toplamBorc - toplamAlacak) > 0)
            {
                tur = " (B)";
                toplam = (toplamBorc - toplamAlacak);
            }
            if ((toplamBorc - toplamAlacak) == 0)
            {
                tur = "";
                toplam = 0;
            }

            BORC = toplamBorc;
            ALACAK = toplamAlacak;

            // Called directly, so callers must already be on the renderer's dispatcher, as the
            // `InvokeAsync` wrappers in `OnCreatingPage` ensure.
            StateHasChanged();
        }

        protected virtual void KalemHesapla(CariVirmanDetayModel row)
        {
            // A missing or zero rate is forced to 1 before the divisions below.
            if (row.doviz_kur == null || row.doviz_kur == 0)
                row.doviz_kur = 1;
            // Example: borc 150 at rate 30 gives `doviz_tutar` 5 before `Kurus()`. When both borc
            // and alacak are non-zero, the alacak branch runs second and its value is kept. When
            // both are zero or null, `doviz_tutar` keeps its previous value.
            if (row.borc != null && row.borc != 0)
            {
                row.doviz_tutar = row.borc / row.doviz_kur;
                row.doviz_tutar = row.doviz_tutar.GetValueOrDefault().Kurus();
            }
            if (row.alacak != null && row.alacak != 0)
            {
                row.doviz_tutar = row.alacak / row.doviz_kur;
                row.doviz_tutar = row.doviz_tutar.GetValueOrDefault().Kurus();
            }
            // Passes the row so `ToplamHesapla` can count it even while it is still in the editor.
            ToplamHesapla(row);
        }


        protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {

        }

        /// <summary>
        /// Only new rows are touched. A `sira` of 0 becomes the current maximum plus one, or 1 when
        /// the list is empty; for example, existing 1, 2, 5 gives 6. A non-zero `sira` is kept.
        /// Both dates are copied from the header, or from now when the header date is null.
        /// </summary>
        protected virtual void Grid_CustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew)
            {
                var editingRow = (CariVirmanDetayModel)e.EditModel;
                var sira = editingRow.sira;
                if (editingRow.sira == 0)
                {
                    if (this.DataSource.Count > 0)
                        sira = this.DataSource.Select(p1 => p1.sira).Max();

                    sira++;
                }

                editingRow.sira = sira;
                editingRow.tarih = (Master.tarih ?? DateTime.Now).GetDate();
                editingRow.v_tarih = (Master.tarih ?? DateTime.Now).GetDate();
            }
        }

        protected void InitializeColumnConfigs()
        {
            // `yy` increments once per column, giving each its position index from 0 upward in the
            // order added here.
            var b = new GridColumnsBuilder();

            var yy = 0;

            // `tur`, `id` and `sira` are kept on the row model but hidden, read-only columns.
            b.AddReadOnlyColumn(Localizer["tur"], "tur", yy++).MinWidth(60).Width("auto").Hidden();
            b.AddReadOnlyColumn(Localizer["id"], "id", yy++).MinWidth(60).Width("auto").Hidden();
            b.AddReadOnlyColumn(Localizer["sira"], "sira", yy++).MinWidth(60).Width("auto").Hidden();
            // Cari picker over `CariModel`/`CariListModel` with the `Cari` page as popup. It
            // displays `kod` and writes `kod` into `cari_kod`; a selection fills the entire row
            // through `KalemEkle`.
            b.AddPageSelectBoxColumn<QUAVINEXModels.Models.Api.CariModel, QUAVINEXModels.Models.Api.CariListModel, Client.Pages.FinansYonetimi.Cari.CariKart.Cari>(Localizer["carikod"], "cari_kod", yy++).MinWidth(120)
                .OnSelected((objRow, objModel) =>
                {
                    if (objRow is CariVirmanDetayModel model)
                    {
                        if (objModel is CariModel cariModel)
                        {
                            KalemEkle(model, cariModel);
                        }
                    }
                })
                .ModernPageSelectBoxTextField<QUAVINEXModels.Models.Api.CariModel>(val => val.kod)
                .ValueField("kod").ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Cari()).ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Cari());
            // The name column uses the same picker and the same `KalemEkle` path as the code
            // column, so choosing from either fills both; its value field is `cari_ad` while the
            // text field still shows `kod`.
            b.AddPageSelectBoxColumn<QUAVINEXModels.Models.Api.CariModel, QUAVINEXModels.Models.Api.CariListModel, Client.Pages.FinansYonetimi.Cari.CariKart.Cari>(Localizer["cari"], "cari_ad", yy++).MinWidth(120)
                .OnSelected((objRow, objModel) =>
                {
                    if (objRow is CariVirmanDetayModel model)
                    {
                        if (objModel is CariModel cariModel)
                        {
                            KalemEkle(model, cariModel);
                        }
                    }
                })
                .ModernPageSelectBoxTextField<QUAVINEXModels.Models.Api.CariModel>(val => val.kod)
                .ValueField("cari_ad").ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Cari()).ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Cari());
            b.AddDateColumn(Localizer["islemtarihi"], "tarih", yy++).MinWidth(100).Width("auto");
            b.AddDateColumn(Localizer["vadetarihi"], "v_tarih", yy++).MinWidth(100).Width("auto");
            b.AddTextColumn(Localizer["aciklama"], "aciklama", yy++).MinWidth(100).Width("auto");
            // Any change to borc or alacak reruns `KalemHesapla`, keeping `doviz_tutar` and the
            // totals in step with the cell being typed; the type pattern already guarantees a
            // non-null row.
            b.AddDoubleColumn(Localizer["borc"], "borc", yy++).MinWidth(100)
                .NumberFormat(2)
                .OnChange((objRow) =>
                {
                    if (objRow is CariVirmanDetayModel row)
                        if (row != null)
                            KalemHesapla(row);
                });
            b.AddDoubleColumn(Localizer["alacak"], "alacak", yy++).MinWidth(100)
                .NumberFormat(2)
                .OnChange((objRow) =>
                {
                    if (objRow is CariVirmanDetayModel row)
                        if (row != null)
                            KalemHesapla(row);
                });



            // Assigned once; the grid picks it up on the first render that follows.
            FaturaGridColumns = b.Build();
        }



    }
}
