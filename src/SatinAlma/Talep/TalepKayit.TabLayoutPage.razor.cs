/*
 * A tabbed page component for entering and editing a purchase request document: a master record
 * (`Talep`) with detail rows (`TalepDetDataSource`), opened inside a tab layout managed by
 * `TabPageManager`. Popup pickers hand their result back through `OnPopupItemSelected`, which runs
 * the callbacks queued in `PageSelectBox_PopupSelectFunctions` once and then drops them.
 * `SetFooterButtons` builds the footer as a render fragment that reads `BelgeOnay`, `isFormValid`
 * and `_belgeKullanimda` each time it renders, then asks the layout to re-render this page.
 * Closing the page can ask for confirmation, and disposing releases the document lock when a
 * record is loaded.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Microsoft.JSInterop;
using Client.Pages.SatisDagitim.Components;
using Microsoft.AspNetCore.Components.Server;
using System.Net.Http.Headers;
using QUAVINEXModels.Models;
using Client.Models;
using Starterkit._keenthemes.libs;
using Client.Utilities;
using Client.Services;
using DevExpress.Blazor;

namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        //-----------------------------------------------------------
        // [ Inject ]
        //-----------------------------------------------------------
        #region Inject
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = default!;

        [Inject]
        private PermissionManager permissionManager { get; set; } = default!;

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;

        [Inject]
        private MessageBoxManager messageBoxManager { get; set; } = default!;

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; } = default!;

        [Inject]
        private HttpClient HttpClient { get; set; } = default!;

        [Inject]
        private TabLayoutManager TabPageManager { get; set; } = default!;

        [Inject]
        private EnumService EnumService { get; set; } = default!;

        [Inject]
        private DateTimeService DateTimeService { get; set; } = default!;

        [Inject]
        private IJSRuntime JsRuntime { get; set; } = default!;

        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; } = default!;

        [Inject]
        private ParametreService parametreler { get; set; } = default!;

        [Inject]
        private NavigationManager Navigation { get; set; } = default!;

        [Inject]
        private ShortcutManager ShortcutManager { get; set; } = default!;

        [Inject]
        ApiService Api { get; set; } = default!;

        [Inject]
        LoadingManager LoadingManager { get; set; } = default!;

        [Inject]
        private IKTTheme KTTheme { get; set; } = default!;

        #endregion


        //-----------------------------------------------------------
        // [ Values ]
        //-----------------------------------------------------------
        #region Values

        protected string TabGuid_Teklif = Extensions.GenerateGuid();
        protected string TabGuid_Detay = Extensions.GenerateGuid();
        protected string TabGuid_Cari = Extensions.GenerateGuid();
        protected string TabGuid_Firma = Extensions.GenerateGuid();
        protected string TabGuid_BelgeBag = Extensions.GenerateGuid();
        protected string TabGuid_Sevkiyat = Extensions.GenerateGuid();

        /// <summary>
        /// Maps linked-document type codes to display names for the linked documents tab.
        /// </summary>
        protected Dictionary<int, string> BagliBelgeler_BelgeListesi { get; set; } = new Dictionary<int, string>()
        {
            {17, "Alış Faturası" },
            {71, "Alış Fişi" },
            {34, "Verilen Sipariş" },
            {43, "Alış İrsaliyesi" },
        };

        /// <summary>
        /// Starts on 17, the key of the first entry in `BagliBelgeler_BelgeListesi`.
        /// </summary>
        protected int? BagliBelgeler_SeciliBelge { get; set; } = 17;

        protected string BelgeKapatMesaj { get; set; } = "";

        /// <summary>
        /// `Dispose` treats an `a_id` of 0 as "no saved record", so no lock release is sent for a
        /// new, unsaved request.
        /// </summary>
        protected TalepBilgiMasterModel Talep = new TalepBilgiMasterModel();

        protected List<TalepDetayModel> TalepDetDataSource = new List<TalepDetayModel>();

        /// <summary>
        /// Callbacks queued by select boxes before a popup opens; `OnPopupItemSelected` runs them
        /// in the order they were added and then clears them, so each registration fires at most
        /// once.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        protected AmbarModel TalepAmbar = new AmbarModel();

        protected SubeModel TalepSube = new SubeModel();

        protected int KBS = 2;

        protected int BRF_BASAMAK = 2;
        protected int BASAMAK = 2;

        protected MaxIdModel MaxId = new MaxIdModel();

        protected DovizResultModel Doviz = new DovizResultModel();
        protected List<DovizResultModel> DovizList = new List<DovizResultModel>();

        protected int GenelIskontoTur { get; set; } = 1;

        protected List<TevkifatModel> TevkifatList = new List<TevkifatModel>();
        protected TevkifatModel Tevkifat = new TevkifatModel();

        protected int? BelgeOlusur_Cari = 0;
        protected int? BelgeOlusur_Tur = 38;
        protected string BelgeOlustur_FaturaBNO = "";
        #endregion

        //-----------------------------------------------------------
        // [ ITabLayoutPage ]
        //-----------------------------------------------------------
        #region ITabLayoutPage
        public ITabLayoutPage Parent { get; set; }

        public Guid GUID { get; set; }

        public bool SinglePage
        {
            get { return false; }
        }

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public Dictionary<string, object> PageParameters { get; set; }

        public bool FromPopup { get; set; }

        public string Title { get; set; } = "Talep Fişi";

        public string Id { get; set; } = "satinalma_talep_talepkayit";

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        #endregion

        public void Dispose()
        {
            // Releases the "TALEP" lock for this document's type and id when the tab is disposed,
            // so the record can be opened for editing elsewhere.
            if (Talep.a_id != 0)
                ApiManager.BelgeKilitKaldir(Api, "TALEP", Convert.ToInt32(Talep.a_tur), Convert.ToInt32(Talep.a_id));
        }

        public async Task ClearPopupSelectedFunctions()
        {
            // Drops any queued callbacks so a later popup selection runs none of them.
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public async Task OnPopupItemSelected<TData>(TData data)
        {
            // Each callback is awaited before the next starts, with the selection passed as
            // `object`. A callback must not add to or remove from this list while it runs, because
            // changing a `List<T>` during `foreach` throws `InvalidOperationException`.
            foreach (var itemFunc in PageSelectBox_PopupSelectFunctions)
            {
                await itemFunc.Invoke(data);
            }

            // Herşey bitince temizle
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public async Task OnClosingPage(TabLayoutClosingPageEventArgs e)
        {
            // The prompt is shown only when the layout asks for it, a `MessageBox` exists, the
            // document is not in use elsewhere and it is not approved. In every other case
            // `e.Cancel` is left as the caller set it.
            if (e.AskQuesiton)
            {
                if (MessageBox != null && !_belgeKullanimda && !BelgeOnay)
                {
                    var result = await MessageBox?.ShowQuestion(Client.Utilities.Constants.PageCloseWarningMessage, "Soru");
                    // Any answer other than Yes, including dismissing the dialog, cancels the
                    // close.
                    if (result != DialogResult.Yes)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        e.Cancel = false;
                    }
                }
            }

            // Runs without being awaited, so `OnClosingPage` returns before this check finishes
            // and it runs even when the close was cancelled. `InvokeAsync` moves the work back
            // onto the component's renderer context, which is required before touching the layout.
            // If a `TalepList` tab is open, `OpenPage` is called for it.
            Task.Run(() =>
            {
                InvokeAsync(async () =>
                {
                    // Talep listesi açıkmı? Eğer açıksa aç
                    bool listIsOpen = await e.TabPageLayout.IsOpen<TalepList>();
                    if (listIsOpen)
                        await e.TabPageLayout.OpenPage<TalepList>();
                });
            });
        }

        /// <summary>
        /// Set by the reference capture in the footer fragment, so it stays null until the footer
        /// has rendered at least once.
        /// </summary>
        protected DxContextMenu FooterExtraContextMenu { get; set; }
        protected List<int> InvalidTabs { get; set; } = new List<int>();

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        protected virtual async void SetFooterButtons()
        {
            const string buttonCss = "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-1";

            // The lambda reads `BelgeOnay`, `isFormValid` and `_belgeKullanimda` at render time,
            // not when it is assigned. A refresh is therefore enough to show new button states.
            // Sequence numbers are fixed constants per call site so the renderer can diff
            // consistently across renders.
            _footerFragment = (context) => __builder =>
            {
                __builder.OpenComponent<DxContextMenu>(0);
                __builder.AddComponentParameter(1, "CssClass", "fs-4 mb-6");
                __builder.AddComponentParameter(2, "PositionTarget", "#section-Overview .target-container");
                __builder.AddAttribute(3, "Items", (RenderFragment)(itemsBuilder => { }));
                __builder.AddComponentReferenceCapture(4, value => FooterExtraContextMenu = (DxContextMenu)value);
                __builder.CloseComponent();

                __builder.OpenElement(5, "div");
                __builder.AddAttribute(6, "class", "d-flex align-items-center mt-2 py-2 mb-6 fs-4");

                // While the document is in use elsewhere, sequence numbers 7–29 are skipped and
                // only the record info and close buttons render.
                if (!_belgeKullanimda)
                {
                    // Kaydet
                    __builder.OpenComponent<QuavinexTooltipButton>(7);
                    __builder.AddComponentParameter(8, "TooltipText", BelgeOnay ? Localizer["onaylibelgekaydedilemez"].Value : Localizer["kaydet"].Value);
                    // Saving needs a valid form and is blocked once the document is approved.
                    __builder.AddComponentParameter(9, "Enabled", isFormValid && !BelgeOnay);
                    __builder.AddComponentParameter(10, "CssClass", !BelgeOnay
                        ? "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up me-2 p-1"
                        : "w-35 h-35 btn btn-icon btn-light-primary disabled me-2 p-1");
                    __builder.AddComponentParameter(11, "IconCssClass", "fas fa-save fs-4");
                    __builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        await TalepKaydet(true);
                    }));
                    __builder.CloseComponent();

                    // Kaydet ve onayla / Onay iptal
                    __builder.OpenComponent<QuavinexTooltipButton>(13);
                    __builder.AddComponentParameter(14, "TooltipText", BelgeOnay ? Localizer["onayiptal"].Value : Localizer["kaydetveonayla"].Value);
                    // Enabled on form validity alone, so an approved document can still have its
                    // approval revoked through `OnayIslem`.
                    __builder.AddComponentParameter(15, "Enabled", isFormValid);
                    __builder.AddComponentParameter(16, "CssClass", buttonCss);
                    __builder.AddComponentParameter(17, "IconCssClass", BelgeOnay ? "fas fa-check-double fs-4" : "fas fa-check fs-4");
                    __builder.AddComponentParameter(18, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnayIslem()));
                    __builder.CloseComponent();

                    // Teklif oluştur
                    __builder.OpenComponent<QuavinexTooltipButton>(19);
                    __builder.AddComponentParameter(20, "TooltipText", Localizer["teklifolustur"].Value);
                    // Creating an offer is possible only from an approved request.
                    __builder.AddComponentParameter(21, "Enabled", BelgeOnay);
                    __builder.AddComponentParameter(22, "CssClass", buttonCss);
                    __builder.AddComponentParameter(23, "IconCssClass", "fas fa-file fs-4");
                    __builder.AddComponentParameter(24, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => BelgeOlusturPopup.Show()));
                    __builder.CloseComponent();

                    // Detaylar
                    __builder.OpenComponent<QuavinexTooltipButton>(25);
                    __builder.AddComponentParameter(26, "TooltipText", Localizer["detaylar"].Value);
                    __builder.AddComponentParameter(27, "CssClass", buttonCss);
                    __builder.AddComponentParameter(28, "IconCssClass", "fas fa-angle-up fs-4");
                    // Opens the extra context menu rendered at the top of this footer, positioned
                    // from the mouse event.
                    __builder.AddComponentParameter(29, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) =>
                    {
                        await FooterExtraContextMenu?.ShowAsync(e);
                    }));
                    __builder.CloseComponent();
                }

                // Kayıt bilgisi
                __builder.OpenComponent<QuavinexTooltipButton>(30);
                __builder.AddComponentParameter(31, "TooltipText", Localizer["kayitbilgisi"].Value);
                __builder.AddComponentParameter(32, "CssClass", buttonCss);
                __builder.AddComponentParameter(33, "IconCssClass", "fas fa-circle-info fs-4");
                __builder.AddComponentParameter(34, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    // Passes the creating and modifying user, date and time from the master record
                    // to the record-info component.
                    KayitBilgisi?.Init(Talep.a_cuser, Talep.a_muser, Talep.a_cdate, Talep.a_ctime, Talep.a_mdate, Talep.a_mtime);
                }));
                __builder.CloseComponent();

                // Adds literal whitespace that separates the close button from the buttons before
                // it.
                __builder.AddMarkupContent(35, " ");

                // Kapat
                __builder.OpenComponent<QuavinexTooltipButton>(36);
                __builder.AddComponentParameter(37, "TooltipText", Localizer["kapat"].Value);
                __builder.AddComponentParameter(38, "CssClass", buttonCss);
                __builder.AddComponentParameter(39, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(40, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    TabPageLayout? page = TabPageManager.GetTabLayout();
                    // If no tab layout is available, the click does nothing.
                    if (page is not null)
                    {
                        await page.ClosePage(this, true);
                    }
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };

            // Footer arayüzünü güncelle
            TabPageLayout? layout = TabPageManager.GetTabLayout();
            // Without a layout, the new fragment is only stored and appears on the page's next
            // normal render. Since this method is `async void`, callers cannot await the refresh.
            if (layout is not null)
            {
                await layout.RefreshPage(this);
            }
        }

        #region Kdv
        // Birim fiyata KDV ekler
        private void KdvDahilFiyatHesapla(TalepDetayModel item)
        {
            // Adds the VAT share to the unit price, e.g. price 100 at rate 18 gives 100 + 100 /
            // 100 * 18 = 118. `KalemHesapla` then recomputes the row from the new price.
            item.sbrmfiy = item.sbrmfiy + (item.sbrmfiy / 100 * item.skdvo);
            KalemHesapla(item);
        }

        // Birim fiyattan KDV çıkarır
        private void KdvHaricFiyatHesapla(TalepDetayModel item)
        {
            // Divides by (1 + rate / 100), which mathematically undoes `KdvDahilFiyatHesapla` for
            // the same rate. The row totals are then recomputed.
            item.sbrmfiy = item.sbrmfiy / (1 + item.skdvo / 100);
            KalemHesapla(item);
        }
        #endregion

        #region Loading Panel
        /// <summary>
        /// Wraps the page body (`renderBodyContent`) in a loading panel whose visibility is bound
        /// two ways to `LoadingPanelVisible`.
        /// </summary>
        private RenderFragment renderBody(EditContext FormContext) => builder2 =>
        {
            builder2.OpenComponent<LoadingPanelComponent>(0);
            builder2.AddComponentParameter(1, "Visible", LoadingPanelVisible);
            builder2.AddComponentParameter(2, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) =>
            {
                // Writes the panel's own visibility changes back, so the field stays in step when
                // the panel hides itself.
                LoadingPanelVisible = value;
            }));
            builder2.AddAttribute(3, "ChildContent", (RenderFragment)renderBodyContent);
            builder2.CloseComponent();
        };

        #endregion
    }
}
