/*
 * A Blazor tab page that copies an existing received offer into a new one, reusing the markup and
 * save logic of AlinanTekliflerYeni. On the first render it reads the "id", "tur" and "yenitur"
 * page parameters, then loads in sequence the max id for the new type, the tevkifat list, the
 * source offer, and that offer's cari, ambar, sube and detail rows. Each failed lookup shows a
 * localized toast and loading continues. The loaded offer is then reset into a new document: the
 * new type, id 0, no approval, an incremented document number and a fresh code, followed by a
 * re-render.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.SatinAlma.Teklifler
{
    /// <summary>
    /// Runs as a tab page through ITabLayoutPage. Its state fields such as Teklif,
    /// TeklifDetDataSource, BASAMAK and MaxId come from the base page it extends.
    /// </summary>
    public class AlinanTekliflerKopyala : AlinanTekliflerYeni, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Backing field for FooterFragment, assigned in OnInitialized.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Delegates entirely to the base render tree, so the copy page shows the same form as the
        /// new-offer page and differs only in how its data is pre-filled.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            base.BuildRenderTree(__builder);
        }

        #region Parent Members

        public ITabLayoutPage Parent { get; set; }

        #endregion

        /// <summary>
        /// Overwritten in OnInitialized with the localized text for the "alinantekliflerkopyala"
        /// key.
        /// </summary>
        public string Title { get; set; } = "Alınan Teklifler Kopyala";
        public string Id { get; set; } = "alis_alinanteklifler_kopyala";
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Disable;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }
        public void Dispose()
        {
        }
        


        [Inject] private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// The footer fragment is built before base.OnInitialized runs. Its render sequence numbers
        /// 0 to 11 are fixed constants, as Blazor's diffing requires.
        /// </summary>
        protected override void OnInitialized()
        {
            Title = Localizer["alinantekliflerkopyala"];
            _footerFragment = (context) => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", (string)Localizer["kaydet"]);
                __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                // Save calls TeklifKaydet with true, so the copied offer goes through the same
                // save path as a new one.
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => TeklifKaydet(true)));
                __builder.CloseComponent();
                __builder.OpenComponent<QuavinexTooltipButton>(7);
                __builder.AddComponentParameter(8, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                // Close only acts when TabPageManager returns a tab layout, and then closes this
                // page in that layout.
                __builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var tabLayout = TabPageManager.GetTabLayout(); if (tabLayout != null) await tabLayout.ClosePage(this, true); }));
                __builder.CloseComponent();
                __builder.CloseElement();
            };
            base.OnInitialized();
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // A missing key yields a default pair with a null Value, so TryParse fails and the
                // id becomes 0. The same holds for "tur" and "yenitur".
                _ = long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out var TeklifId);
                _ = long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out var TeklifTur);
                _ = long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "yenitur").Value?.ToString(), out var YeniTur);
                // The setting is a numeric format string with its "N" removed. For "N4" both
                // BASAMAK and BRF_BASAMAK become 4. Any remainder that is not an integer makes
                // Convert.ToInt32 throw.
                var basamak = parametreler.GetBirimFiyatKurusHassasiyet().Replace("N", "");
                BASAMAK = Convert.ToInt32(basamak);
                BRF_BASAMAK = Convert.ToInt32(basamak);
                // Queried with the target type YeniTur, not the source type, along with the fixed
                // "fp" value "P".
                var resultmax = Api.Send<MaxIdModel>(Utilities.EndPoints.GetMaxId, ("id",YeniTur.ToString()), ("fp","P"));
                if (resultmax.Status == System.Net.HttpStatusCode.OK &&
                    resultmax.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) &&
                    resultmax.Response?.ICERIK != null)
                {
                    MaxId = resultmax.Response.ICERIK;
                }
                else
                {
                    // On failure MaxId keeps its previous value and loading goes on; only a toast
                    // reports it.
                    Toast?.ShowError(Localizer["teklifturbilgisineerisilmedi"]);
                }
                // Loaded before the source offer so that Tevkifat can later be looked up in it by
                // Teklif.a_tevtur.
                var resultTevkifat = Api.Send<List<TevkifatModel>>(Utilities.EndPoints.AzureTevkifatGetList, null);
                if (resultTevkifat.Status == System.Net.HttpStatusCode.OK &&
                    resultTevkifat.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) &&
                    resultTevkifat.Response?.ICERIK != null)
                {
                    TevkifatList = resultTevkifat.Response.ICERIK;
                }
                else
                {
                    Toast?.ShowError(Localizer["tevkifatbilgisineerisilmedi"]);
                }
                var param = new List<TeklifBilgiRequestModel>
                {
                    new TeklifBilgiRequestModel
                    {
                        teklif_id= TeklifId,
                        teklif_tur = TeklifTur
                    }
                };
                var result = Api.Send<TeklifBilgiModel>(Utilities.EndPoints.GetTeklifBilgi, param);
                // A success status with an empty teklifList also skips the whole copy block, and
                // no toast is shown for that case.
                if (result.Status == System.Net.HttpStatusCode.OK &&
                    result.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) &&
                    result.Response?.ICERIK != null &&
                    result.Response.ICERIK.teklifList.Count > 0)
                {
                    Teklif = result.Response.ICERIK.teklifList.First();
                    // The cari only counts as found when its id is present and positive; otherwise
                    // TeklifCari is left unchanged.
                    var resultCari = Api.Send<CariModel>(Utilities.EndPoints.CariGet,new { id = Teklif.a_cari_id });
                    if (resultCari.Status == System.Net.HttpStatusCode.OK &&
                    resultCari.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) &&
                    resultCari.Response?.ICERIK != null &&
                    resultCari.Response.ICERIK.id != null &&
                    resultCari.Response.ICERIK.id > 0)
                    {
                        TeklifCari = resultCari.Response.ICERIK;
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["caribilgisineerisilmedi"]);
                    }
                    var resultAmbar = Api.Send<AmbarModel>(Utilities.EndPoints.AmbarGet, new { id = Teklif.a_ambar_id });
                    if (resultAmbar.Status == System.Net.HttpStatusCode.OK &&
                    resultAmbar.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) &&
                    resultAmbar.Response?.ICERIK != null &&
                    resultAmbar.Response.ICERIK.id > 0)
                    {
                        TeklifAmbar = resultAmbar.Response.ICERIK;
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["depobilgisineerisilmedi"]);
                    }
                    var resultSube = Api.Send<SubeModel>(Utilities.EndPoints.SubeGet, new { id = Teklif.a_sube_id });
                    if (resultSube.Status == System.Net.HttpStatusCode.OK &&
                    resultSube.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) &&
                    resultSube.Response?.ICERIK != null &&
                    resultSube.Response.ICERIK.id > 0)
                    {
                        TeklifSube = resultSube.Response.ICERIK;
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["subebilgisineerisilmedi"]);
                    }
                    // The detail rows are requested with the source id and type, which is why this
                    // call comes before a_id and a_tur are overwritten below.
                    var resultdet = Api.Send<List<VerilenTeklifDetayResultModel>>(Utilities.EndPoints.GetVerilenTeklifDetay, new { teklifId = Teklif.a_id, teklifTur = Teklif.a_tur });
                    if (resultdet.Status == System.Net.HttpStatusCode.OK &&
                    resultdet.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) &&
                    resultdet.Response?.ICERIK != null)
                    {
                        TeklifDetDataSource = resultdet.Response.ICERIK;
                        TeklifDetDataSource.ForEach(item =>
                        {
                            // Each copied detail row is passed through KalemHesapla before it is
                            // shown.
                            KalemHesapla(item);
                        });
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["teklifdetaybilgisineerisilmedi"]);
                    }

                    // Falls back to an empty TevkifatModel when no list entry matches, so Tevkifat
                    // is not left null by this step.
                    Tevkifat=TevkifatList.Find(l=>l.id==Teklif.a_tevtur) ?? new TevkifatModel();
                    // From here the loaded offer is turned into a new document: its row list is
                    // emptied, its type is switched to YeniTur, its id is zeroed and approval is
                    // cleared.
                    Teklif.teklifSatirlari = new List<TeklifBilgiDetayModel>();
                    Teklif.a_tur = Convert.ToInt32(YeniTur);
                    Teklif.a_id = 0;
                    BelgeOnay = false;
                    // Runs after the reset and derives the new number from the source number, for
                    // example "3-ABC" becomes "4-ABC".
                    Teklif.a_bno = GenereateBelgeNo(Teklif.a_bno);
                    // The source id is dropped from the page parameters once it has been read, so
                    // later code reading PageParameters no longer sees it.
                    PageParameters.Remove("id");
                    // Must follow the a_tur assignment, because the code is fetched for the new
                    // type rather than the source type.
                    Teklif.a_kod = Client.Utilities.ApiManager.GetFirmaZmxLastKod(Api, Teklif.a_tur, true);
                    // A render is requested explicitly, because changing fields in
                    // OnAfterRenderAsync does not by itself trigger one.
                    await InvokeAsync(StateHasChanged);
                }
            }
            // The base method always receives false, even on this page's first render.
            await base.OnAfterRenderAsync(false);
        }


        /// <summary>
        /// Builds a new document number by incrementing a leading numeric prefix, or by adding a
        /// "1-" prefix when there is none. Null, empty or whitespace input is returned unchanged.
        /// "ABC" becomes "1-ABC".
        /// </summary>
        protected string GenereateBelgeNo(string belgeno)
        {
            if (string.IsNullOrWhiteSpace(belgeno))
                return belgeno;

            if (!belgeno.Contains("-"))
                return "1-" + belgeno;

            // Splits only at the first dash, so "2-3-X" gives "2" and "3-X", and the result is
            // "3-3-X".
            string[] parts = belgeno.Split(new[] { '-' }, 2);

            // The prefix must parse as an int. "-5-X" splits into "" and "5-X", parsing fails, and
            // the result is "1--5-X".
            if (int.TryParse(parts[0], out int oldNo))
            {
                oldNo++;
                return oldNo + "-" + parts[1];
            }

            // Eğer önceki kısım sayı değilse (örneğin: "A-123"), yine "1-" başlat
            return "1-" + belgeno;
        }



    }
}
