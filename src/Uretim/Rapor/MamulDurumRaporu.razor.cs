/*
 * A Blazor tab page that gathers filters for a finished-goods status report, asks the server for
 * it, and shows the result as a PDF-style report tab or an Excel download. OnInitializedAsync
 * builds the footer buttons and the lookup dictionaries for status and stock type, and selects
 * status 2 by default. The first render sets the date range to the current month and loads the
 * unit list. ClickedPrintButton copies the selected units and statuses into the shared request
 * model, calls the report endpoint, and branches on raporComponent.ciktitipi. The status and
 * stock-type selections are object properties that convert between key/value pairs and the model's
 * integer key lists.
 */
using QUAVINEXModels.DbModels.Muhasebe.Cari;
using QUAVINEXModels.DbModels.Muhasebe.Stok;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Base;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Models.Siparis;
using QUAVINEXModels.Utilities;
using Client.Comps;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Data.Mask;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Serilog;
using Starterkit._keenthemes.libs;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Net;
using System.Net.NetworkInformation;

namespace Client.Pages.Uretim.Rapor
{
    public partial class MamulDurumRaporu : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Enjekte Edilenler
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
        #endregion

        #region Propertyler
        public string Title { get; set; } = "Mamul Durum Raporu";
        public string Id { get; set; } = "rapor_mamuldurumraporu";
        public int reportId { get; set; } = 78;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.FooterButtons;
        public Guid GUID { get; set; }
        protected bool LoadingPanelVisible { get; set; } = true;
        public List<Filtre>? Filters { get; set; } = new List<Filtre>();


        #endregion

        Client.Pages.SatisDagitim.Fatura.Raporlar.RaporComponent raporComponent { get; set; }
        ToastProvider Toast { get; set; }
        Client.Pages.Rapor.RaporAc RaporAc { get; set; }
        RaporSelectComponent raporSelectComponent { get; set; }
        Popup HeaderColumnSettingPopup { get; set; }
        GridView grid { get; set; }
        private Dictionary<int, string> Filtre_DurumList;
        private Dictionary<int, string> Filtre_StokTurList;

        private MamulDurumRaporuRequestModel model { get; set; } = new MamulDurumRaporuRequestModel();

        public string stokText { get; set; }

        /// <summary>
        /// The getter returns a lazy sequence of the dictionary entries whose keys are in
        /// model.uretim_durumu, so Filtre_DurumList must already be built when it is read. The
        /// setter only accepts a List&lt;KeyValuePair&lt;int,string&gt;&gt; and ignores any other
        /// value, including the sequence the getter returns. For example, keys [2, 8] read back as
        /// the "tamamlandi" and "durduruldu" entries.
        /// </summary>
        public object selecteddurumlist
        {
            get
            {
                return Filtre_DurumList.Where(l => model.uretim_durumu.Contains(l.Key));
            }
            set
            {
                if (value is List<KeyValuePair<int, string>> list)
                {
                    model.uretim_durumu = list.Select(l => l.Key).ToList();
                }
            }
        }
        /// <summary>
        /// Works like selecteddurumlist but against Filtre_StokTurList and model.stok_tur.
        /// </summary>
        public object selectedstoktur
        {
            get
            {
                return Filtre_StokTurList.Where(l => model.stok_tur.Contains(l.Key));
            }
            set
            {
                if (value is List<KeyValuePair<int, string>> list)
                {
                    model.stok_tur = list.Select(l => l.Key).ToList();
                }
            }
        }

        /// <summary>
        /// On first render the request defaults to the whole current month: the start is day 1 and
        /// the end is DaysInMonth, so February in a leap year gives day 1 to day 29.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                model.baslangic_tarih = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                model.bitis_tarih = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));


                // Api.Send returns its result synchronously, so it is wrapped in Task.Run to keep
                // the blocking call off the render path. Further lookups can be added to this
                // WhenAll.
                await Task.WhenAll(
                    Task.Run(() =>
                    {
                        var result = Api.Send<List<StokBirimModel>>(EndPoints.StokBirimGetList, null);
                        if (result.Status == HttpStatusCode.OK)
                        {
                            // birimList is replaced only when the call returns HTTP OK, DURUM
                            // matches the success message and ICERIK is non-null. Otherwise it
                            // stays the empty list it was initialised with.
                            if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                            {
                                if (result.Response.ICERIK != null)
                                {
                                    birimList = result.Response.ICERIK;
                                }
                            }
                        }
                    })
                );

                LoadingPanelVisible = false;
                // StateHasChanged goes through InvokeAsync so the hidden loading panel and the new
                // unit list render on the component's dispatcher after the background work.
                await InvokeAsync(StateHasChanged);
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// ComponentBase calls this synchronous hook before OnAfterRenderAsync, so the output type
        /// default is set before the async first-render work starts.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                if (raporComponent != null)
                {
                    raporComponent.ciktitipi = 1; //basılabilecek rapor tipi olarak pdf geliyor pdf açılsın dedik
                }
                StateHasChanged();
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// The loading overlay is shown first and hidden on every path that reaches the end or the
        /// success return.
        /// </summary>
        protected virtual async Task ClickedPrintButton()
        {
            await LoadingManager.Show();

            // Only unit names are sent. A unit with a null adi is sent as an empty string, and no
            // selection gives an empty list.
            model.mamul_birimi = seciliBirimList?.Select(l => l.adi ?? "").ToList() ?? new List<string>();
            // Reading selecteddurumlist and taking the keys again keeps only keys that exist in
            // Filtre_DurumList. For example, [2, 16] becomes [2].
            model.uretim_durumu = (selecteddurumlist as IEnumerable<KeyValuePair<int, string>>)?.ToList().Select(l => l.Key).ToList() ?? new List<int>();

            // raporComponent must be bound by the markup before the button is clicked, since it is
            // dereferenced here and for ciktitipi.
            var rapor = raporComponent.rapor;


            var result = Api.Send<QUAVINEXModels.Models.Rapor.MamulDurumRaporu>(EndPoints.UretimMamulDurumRaporuGet, model);
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    if (result.Response.ICERIK != null)
                    {
                        // The overlay is hidden before branching because both output paths return
                        // early and never reach the Hide call below.
                        await LoadingManager.Hide();

                        var selectresult = rapor;
                        var type = typeof(QUAVINEXModels.Models.Rapor.MamulDurumRaporu);

                        // 1 opens the report viewer and 2 produces an Excel file. Any other value
                        // returns with no output and no message.
                        if (raporComponent.ciktitipi == 1)
                        {
                            // The viewer takes a list as its data source, so the single report
                            // object is wrapped in a one-element list.
                            var dtsource = new List<QUAVINEXModels.Models.Rapor.MamulDurumRaporu>();
                            dtsource.Add(result.Response.ICERIK);

                            var pageParam = TabPageManager.GetTabLayout();
                            if (pageParam != null)
                            {
                                LoadingPanelVisible = false;
                                // The tuple names must match the parameter names that RaporAc
                                // reads. Type tells it which model the data source holds.
                                await pageParam.OpenPage<Client.Pages.Rapor.RaporAc>(
                                    ("DataSource", dtsource),
                                    ("SelectResult", selectresult),
                                    ("Type", type)
                                );
                            }
                        }
                        else if (raporComponent.ciktitipi == 2 )
                        {
                          
                            // Only the rapor row collection is exported, with columns mapped
                            // through ExcelHeaderColumns.
                            var excel = ExcelExportService.ExportToExcel<MamulDurumRaporuList>((result.Response.ICERIK ?? new QUAVINEXModels.Models.Rapor.MamulDurumRaporu()).rapor, ExcelHeaderColumns);
                            // The bytes are sent to the browser as Base64 because the JS interop
                            // call passes them as a string.
                            string DataSource = Convert.ToBase64String(excel);

                            // The file name carries the export day as day-month-year.
                            string fileName = "Uretim_Mamul_Durum_Raporu-" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";
                            await JsRuntime.InvokeVoidAsync("downloadFileFromBytes", fileName, DataSource);
                        }
                        return;
                    }
                }
            }
            // This is reached when the status is not OK, DURUM does not match the success message,
            // or ICERIK is null. The server's MESAJ is shown when present, otherwise a generic
            // localized error.
            await LoadingManager.Hide();
            Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
        }

        #region override metods

        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["mamuldurumraporu"];

            // The footer is built by hand. Each sequence number (1–22) must stay constant and
            // unique within this fragment so Blazor's diff can match elements between renders.
            // Reusing or reordering them breaks that matching.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                {
                    {
                        builder.OpenComponent(3, typeof(QuavinexTooltipButton));
                        builder.AddComponentParameter(4, "Text", Localizer["yazdir"]);
                        builder.AddComponentParameter(5, "TooltipText", Localizer["yazdir"]);
                        builder.AddComponentParameter(6, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
                        builder.AddComponentParameter(7, "IconCssClass", "fas fa-print");
                        // The lambda drops the MouseEventArgs and starts the report flow.
                        builder.AddComponentParameter(8, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedPrintButton()));
                        builder.CloseComponent();
                    }

                    builder.AddMarkupContent(9, "\r\n                ");
                    {
                        builder.OpenComponent(10, typeof(QuavinexTooltipButton));
                        builder.AddComponentParameter(11, "Text", Localizer["kolonlariduzenle"]);
                        builder.AddComponentParameter(12, "TooltipText", Localizer["excelkolonlariniduzenle"]);
                        builder.AddComponentParameter(13, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-150px");
                        builder.AddComponentParameter(14, "IconCssClass", "fas fa-gear");
                        // This opens the popup referenced as HeaderColumnSettingPopup, which must
                        // be bound in the markup before the button is clicked.
                        builder.AddComponentParameter(15, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HeaderColumnSettingPopup.Show()));
                        builder.CloseComponent();
                    }
                    builder.AddMarkupContent(16, "\r\n                ");
                    {
                        builder.OpenComponent(17, typeof(QuavinexTooltipButton));
                        builder.AddComponentParameter(18, "Text", Localizer["kapat"]);
                        builder.AddComponentParameter(19, "TooltipText", Localizer["kapat"]);
                        builder.AddComponentParameter(20, "CssClass", "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
                        builder.AddComponentParameter(21, "IconCssClass", "fas fa-times");
                        // The tab is closed only when a tab layout is available. If none is, the
                        // click does nothing.
                        builder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                        {
                            var pageParam = TabPageManager.GetTabLayout();
                            if (pageParam != null)
                            {
                                await pageParam.ClosePage(this, true);
                            }
                        }));
                        builder.CloseComponent();
                    }
                }
                builder.CloseElement();
            };

            // Status keys are 1, 2, 4 and 8. These are the values sent in model.uretim_durumu.
            Filtre_DurumList = new Dictionary<int, string>
        {
            {1,  Localizer["beklemede"]},
            {2,  Localizer["tamamlandi"]},
            {4,  Localizer["basladi"]},
            {8,  Localizer["durduruldu"]}
        };

            // Stock-type keys run 1–5 and then 7. These are the values sent in model.stok_tur.
            Filtre_StokTurList = new Dictionary<int, string>
        {
            {1,  Localizer["malzeme"]},
            {2,  Localizer["mamul"]},
            {3,  Localizer["yarimamul"]},
            {4,  Localizer["hammadde"]},
            {5,  Localizer["hizmet"]},
            {7,  Localizer["masraf"]}
        };

            // This goes through the setter, so model.uretim_durumu becomes [2]. The localized text
            // is not stored, only the key.
            selecteddurumlist = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(2, Localizer["tamamlandi"]),
        };
        }

        #endregion

        #region Excel Report

        /// <summary>
        /// Passed to ExcelExportService in the Excel branch. Each entry pairs a column_name with
        /// the header text shown in the file.
        /// </summary>
        private List<ExcelHeaderColumns> ExcelHeaderColumns = new List<ExcelHeaderColumns>()
{
    new ExcelHeaderColumns() {column_name = "stok_id", display_name = "Stok Id"},
    new ExcelHeaderColumns() {column_name = "stok_kod", display_name = "Stok Kod"},
    new ExcelHeaderColumns() {column_name = "stok_adi", display_name = "Stok Adı"},
    new ExcelHeaderColumns() {column_name = "miktar", display_name = "Miktar"},
    new ExcelHeaderColumns() {column_name = "birim", display_name = "Birim"},
    new ExcelHeaderColumns() {column_name = "tutar", display_name = "Tutar"},

};



        #endregion

        #region Filterler

        /// <summary>
        /// Filled on first render from the unit endpoint and offered as the choices for
        /// seciliBirimList.
        /// </summary>
        protected List<StokBirimModel> birimList = new List<StokBirimModel>();
        /// <summary>
        /// The names of these units are what ClickedPrintButton sends as mamul_birimi.
        /// </summary>
        protected List<StokBirimModel> seciliBirimList { get; set; } = new List<StokBirimModel>();
        #endregion

        #region Popup/Sayfalar açılacaksa kullanılanlar
        public ITabLayoutPage Parent { get; set; }
        public bool SinglePage => false;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        /// <summary>
        /// Removes every pending popup-selection callback without calling any.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Each registered callback is awaited in order with the selected item, then the list is
        /// cleared so a callback fires for one selection only. If a callback throws, the remaining
        /// callbacks are skipped and the list is not cleared.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var Func in PageSelectBox_PopupSelectFunctions)
            {
                await Func(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        #endregion

        /// <summary>
        /// The body does nothing and only fulfils IDisposable.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
