/*
 * Opens an existing sales waybill as a copy that can be saved as a new record. The page reuses the
 * form, fields and save logic of SatisIrsaliyesiYeni and adds only the tab-page contract, the
 * footer buttons and the loading step. On first render it reads "id" and "tur" from PageParameters
 * and loads lookup data: max id, company, e-document lists when the company has e-waybill enabled,
 * and the withholding list. It then loads the source waybill with its customer, warehouse, branch,
 * invoice type and detail lines. Before re-rendering it clears the record id and approval flag and
 * drops "id" from the parameters.
 */
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Services;
using Client.Components.Resources;
using Client.Models;


namespace Client.Pages.SatisDagitim.İrsaliye
{
    /// <summary>
    /// Irsaliye, Toast, MaxId, FaturaKaydet, KalemHesapla and the other fields set below are
    /// inherited from SatisIrsaliyesiYeni, so this page fills the base class's state and the base
    /// markup displays it.
    /// </summary>
    public class SatisIrsaliyesiKopyala : SatisIrsaliyesiYeni, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Injected properties are set by the Blazor container after construction, so they can be
        /// used from OnInitialized onward but not in a constructor.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject] private Services.LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// This default is replaced by the localized text in OnInitialized.
        /// </summary>
        public string Title { get; set; } = "Satış İrsaliyesi Kopyala";
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public string Id { get; set; } = "satis_satisirsaliyesi_kopyala";
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.BoardButtons;
        /// <summary>
        /// Must be non-null before the first render; "id" and "tur" are read from it, and "id" is
        /// removed once the copy is loaded.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; }

        /// <summary>
        /// Backing field for FooterFragment, assigned once in OnInitialized; the tab layout renders
        /// it with its footer context.
        /// </summary>
        private Microsoft.AspNetCore.Components.RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get
            {
                return _footerFragment;
            }
            set { _footerFragment = value; }
        }

        public bool FromPopup { get; set; }

        public void Dispose()
        {
        }

        /// <summary>
        /// Renders the base page's markup unchanged; only the footer differs from the new-waybill
        /// page.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            base.BuildRenderTree(__builder);
        }

        /// <summary>
        /// Title and footer are set before base.OnInitialized so that both are in place before the
        /// first render.
        /// </summary>
        protected override void OnInitialized()
        {
            Title = Localizer["satisirsaliyesikopyala"];

            _footerFragment = context =>
              builder =>
              {
                  // The sequence numbers 0 to 12 are literals that Blazor's diff uses to match
                  // frames between renders, so each must stay constant and unique within this
                  // fragment when buttons are added or reordered.
                  builder.OpenElement(0, "div");
                  builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                  builder.OpenComponent<QuavinexTooltipButton>(2);
                  builder.AddComponentParameter(3, "TooltipText", Localizer["kaydet"].Value);
                  builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                  builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                  // Save goes through the inherited FaturaKaydet, which works on whatever state
                  // the copy step below left in the fields.
                  builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => FaturaKaydet(true)));
                  builder.CloseComponent();
                  // Plain whitespace markup that spaces the two buttons.
                  builder.AddMarkupContent(7, "\r\n\r\n                ");
                  builder.OpenComponent<QuavinexTooltipButton>(8);
                  builder.AddComponentParameter(9, "TooltipText", Localizer["kapat"].Value);
                  builder.AddComponentParameter(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                  builder.AddComponentParameter(11, "IconCssClass", "fas fa-times fs-4");
                  builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                  {
                      // If no tab layout is active, the click does nothing and the page stays
                      // open.
                      TabPageLayout tabpage = TabPageManager.GetTabLayout();
                      if (tabpage != null)
                          await tabpage.ClosePage(this, true);

                  }));
                  builder.CloseComponent();
                  builder.CloseElement();
              };

            base.OnInitialized();
        }
        /// <summary>
        /// All loading happens on the first render only; later renders skip straight to the base
        /// call.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // A missing key gives a default pair whose Value is null, so TryParse fails and
                // the id becomes 0; for example "id" = "42" yields 42, while an absent or
                // non-numeric "id" yields 0, and the same applies to "tur".
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out long _faturaId);
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out long _faturaTur);

                //Max Id Bilgisi
                var maxIdResult = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", _faturaTur.ToString()), ("fp", "P"));
                // Every lookup follows this two-level check: the HTTP status must be OK, and the
                // payload's DURUM must equal the success message with a non-null ICERIK. Otherwise
                // a localized toast is shown, or nothing if Toast is null, and the field keeps its
                // earlier value. Send returns its result directly, so the calls run one after
                // another in the order written.
                if (maxIdResult.Status == System.Net.HttpStatusCode.OK)
                {
                    if (maxIdResult.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && maxIdResult.Response?.ICERIK != null)
                        MaxId = maxIdResult.Response.ICERIK;
                    else
                        Toast?.ShowError(Localizer["irsaliyeturbilgisineerisilmedi"]);
                }
                else
                    Toast?.ShowError(Localizer["irsaliyeturbilgisineerisilmedi"]);

                //Client Firma Bilgileri
                var firmaSonuc = Api.Send<FirmaModel>(EndPoints.GetUserFirma, (object)null);
                if (firmaSonuc.Status == System.Net.HttpStatusCode.OK)
                {
                    if (firmaSonuc.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && firmaSonuc.Response?.ICERIK != null)
                        Firma = firmaSonuc.Response.ICERIK;
                    else
                        Toast?.ShowError(Localizer["firmabilgilerinizeerisilmedi"]);
                }
                else
                    Toast?.ShowError(Localizer["firmabilgilerinizeerisilmedi"]);

                // E-document data is loaded only when the company's eirsaliye flag is 1, so this
                // depends on Firma being set, either from the lookup above or earlier.
                if (Firma.eirsaliye == 1)
                {
                    EBelgeDurum = true;
                    //EBelge Bilgileri
                    var ebelgeSonuc = Api.Send<EBelgeListModel>(EndPoints.EBelgeList, (object)null);
                    if (ebelgeSonuc.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (ebelgeSonuc.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && ebelgeSonuc.Response?.ICERIK != null)
                        {
                            EBelgeList = ebelgeSonuc.Response.ICERIK;
                            // Both lists keep only entries whose etur is 3. This is the same value
                            // assigned to EBelge.ebelge below, so the dropdowns match the preset
                            // type.
                            EBelgeList.ebelge_senaryo_list = EBelgeList.ebelge_senaryo_list.Where(l => l.etur == 3).ToList();
                            EBelgeList.ebelge_tip_list = EBelgeList.ebelge_tip_list.Where(l => l.etur == 3).ToList();
                        }
                        else
                            Toast?.ShowError(Localizer["ebelgelistesineerisilmedi"]);
                    }
                    else
                        Toast?.ShowError(Localizer["ebelgelistesineerisilmedi"]);

                    var muafiyetSonuc = Api.Send<List<AzureMuafiyetModel>>(EndPoints.MuafiyetGetList, (object)null);
                    if (muafiyetSonuc.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (muafiyetSonuc.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && muafiyetSonuc.Response?.ICERIK != null)
                            MuafiyetList = muafiyetSonuc.Response.ICERIK;
                        else
                            Toast?.ShowError(Localizer["muafiyetlistesineerisilmedi"]);
                    }
                    else
                        Toast?.ShowError(Localizer["muafiyetlistesineerisilmedi"]);

                    //EBelge Bilgileri Xslt LİST
                    var ebellgeXsltSonuc = Api.Send<List<XsltPayloadList>>(EndPoints.GetXsltList, ("documentType", "EFATURA"));
                    if (ebellgeXsltSonuc.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (ebellgeXsltSonuc.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && ebellgeXsltSonuc.Response?.ICERIK != null)
                            XsltList = ebellgeXsltSonuc.Response.ICERIK;
                        else
                            Toast?.ShowError(Localizer["ebelgelistesineerisilmedi"]);
                    }
                    else
                        Toast?.ShowError(Localizer["ebelgelistesineerisilmedi"]);

                    // Presets the e-document selection for the copy; these values are assigned as
                    // literals and are not taken from the source waybill.
                    EBelge.ebelge = 3;
                    EBelge.ebelge_senaryo = 8;
                    EBelge.ebelge_tip = 8;
                    EBelge.ebelge_sekli = 1;
                }

                //Tevkifat Bilgileri
                var tevkifatSonuc = Api.Send<List<TevkifatModel>>(EndPoints.AzureTevkifatGetList, (object)null);
                // Withholding data is loaded whether or not e-waybill is enabled.
                if (tevkifatSonuc.Status == System.Net.HttpStatusCode.OK)
                {
                    if (tevkifatSonuc.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && tevkifatSonuc.Response?.ICERIK != null)
                        TevkifatList = tevkifatSonuc.Response.ICERIK;
                    else
                        Toast?.ShowError(Localizer["tevkifatbilgilerineerisilmedi"]);
                }
                else
                    Toast?.ShowError(Localizer["tevkifatbilgilerineerisilmedi"]);

                // The request is a one-element list. The response must hold at least one waybill,
                // and the first is used; otherwise nothing below runs and no re-render is
                // requested.
                var faturaBilgiRequest = new List<FaturaBilgiRequestModel>() { new FaturaBilgiRequestModel() { fatura_id = _faturaId, fatura_tur = _faturaTur } };
                var faturaResult = Api.Send<FaturaBilgiModel>(EndPoints.GetIrsaliyeBilgi, faturaBilgiRequest);
                if (faturaResult.Status == System.Net.HttpStatusCode.OK)
                {
                    if (faturaResult.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && faturaResult.Response?.ICERIK != null && faturaResult.Response.ICERIK.faturaList.Count > 0)
                    {
                        Irsaliye = faturaResult.Response.ICERIK.faturaList.First();

                        // Customer, warehouse and branch are fetched by the ids stored on the
                        // source waybill. Each result is accepted only when its id is greater than
                        // 0.
                        var cariSonuc = Api.Send<CariModel>(EndPoints.CariGet, new { id = Irsaliye.a_cari_id });
                        if (cariSonuc.Status == System.Net.HttpStatusCode.OK)
                        {
                            if (cariSonuc.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && cariSonuc.Response?.ICERIK != null && cariSonuc.Response.ICERIK.id > 0)
                                IrsaliyeCari = cariSonuc.Response.ICERIK;
                            else
                                Toast?.ShowError(Localizer["caribilgilerineerisilmedi"]);
                        }
                        else
                            Toast?.ShowError(Localizer["caribilgilerineerisilmedi"]);
                        var ambarSonuc = Api.Send<AmbarModel>(EndPoints.AmbarGet, new { id = Irsaliye.a_ambar_id });
                        if (ambarSonuc.Status == System.Net.HttpStatusCode.OK)
                        {
                            if (ambarSonuc.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && ambarSonuc.Response?.ICERIK != null && ambarSonuc.Response.ICERIK.id > 0)
                                IrsaliyeAmbar = ambarSonuc.Response.ICERIK;
                            else
                                Toast?.ShowError(Localizer["depo bilgilerineerisilmedi"]);
                        }
                        else
                            Toast?.ShowError(Localizer["depo bilgilerineerisilmedi"]);

                        var subeSonuc = Api.Send<SubeModel>(EndPoints.SubeGet, new { id = Irsaliye.a_sube_id });
                        if (subeSonuc.Status == System.Net.HttpStatusCode.OK)
                        {
                            if (subeSonuc.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && subeSonuc.Response?.ICERIK != null && subeSonuc.Response.ICERIK.id > 0)
                                IrsaliyeSube = subeSonuc.Response.ICERIK;
                            else
                                Toast?.ShowError(Localizer["subebilgilerineerisilmedi"]);
                        }
                        else
                            Toast?.ShowError(Localizer["subebilgilerineerisilmedi"]);

                        // The invoice type is fetched only when a_fattur is set and non-zero;
                        // otherwise IrsaliyeFaturaTur is left as it was.
                        if (Irsaliye.a_fattur != null && Irsaliye.a_fattur != 0)
                        {
                            var fatturaTurSonuc = Api.Send<FaturaTurModel>(EndPoints.FaturaTurGet, new { id = Irsaliye.a_fattur });
                            if (fatturaTurSonuc.Status == System.Net.HttpStatusCode.OK)
                            {
                                if (fatturaTurSonuc.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && fatturaTurSonuc.Response?.ICERIK != null && fatturaTurSonuc.Response.ICERIK.id > 0)
                                    IrsaliyeFaturaTur = fatturaTurSonuc.Response.ICERIK;
                                else
                                    Toast?.ShowError(Localizer["faturaturbilgilerineerisilmedi"]);
                            }
                            else
                                Toast?.ShowError(Localizer["faturaturbilgilerineerisilmedi"]);
                        }
                        BelgeOnay = Irsaliye.a_kesin == 1;

                        // Detail lines are keyed by the source's a_id and a_tur, so this call must
                        // come before a_id is reset to 0 below.
                        var IrsaliyeDetSonuc = Api.Send<List<SatisIrsaliyesiDetayModel>>(EndPoints.GetSatisIrsaliyesiDetay, new { a_id = Irsaliye.a_id, a_tur = Irsaliye.a_tur });
                        if (IrsaliyeDetSonuc.Status == System.Net.HttpStatusCode.OK)
                        {
                            if (IrsaliyeDetSonuc.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage() && IrsaliyeDetSonuc.Response?.ICERIK != null)
                            {
                                IrsaliyeDetDataSource = IrsaliyeDetSonuc.Response.ICERIK;
                                // The lambda contains no await, so KalemHesapla runs synchronously
                                // for every line before ForEach returns, and the totals are ready
                                // for the re-render.
                                IrsaliyeDetDataSource.ForEach(async item =>
                                {
                                    KalemHesapla(item);
                                });
                            }
                            else
                                Toast?.ShowError(Localizer["irsaliyedetaybilgilerineerisilmedi"]);
                        }
                        else
                            Toast?.ShowError(Localizer["irsaliyedetaybilgilerineerisilmedi"]);

                        // The copy's line list starts empty; the lines shown come from
                        // IrsaliyeDetDataSource.
                        Irsaliye.faturaSatirlari = new List<FaturaBilgiDetayModel>();
                        Irsaliye.a_id = 0;//id işareti sıfırlanır ki yeni kayıt olarak kaydedilsin
                        // The copy always starts unapproved, whatever a_kesin held on the source.
                        BelgeOnay = false;
                        // After removal, the page parameters no longer name the source document.
                        PageParameters.Remove("id");
                        // The data arrives after the first render, so without this explicit
                        // re-render the form would stay empty until some other event refreshed it.
                        await InvokeAsync(StateHasChanged);
                    }
                }
            }

            // Passes false, so the base class never handles a first render of its own on this
            // page.
            await base.OnAfterRenderAsync(false);
        }
    }
}
