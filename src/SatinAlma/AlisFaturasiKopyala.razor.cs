/*
 * Opens a copy of an existing purchase invoice as a new, unsaved invoice in a tab page, reusing
 * the inherited invoice-entry form. OnInitialized sets the localized title and builds a footer
 * with save and close buttons. On the first render, OnAfterRenderAsync reads the source invoice's
 * id and type from PageParameters and fetches the supporting data: max id, company, withholding
 * list, the invoice itself, its account, warehouse, branch, invoice type and line details. It then
 * recalculates each line, clears the source identity, derives a new document number through
 * GenereateBelgeNo and removes "id" before handing over to the base class.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Pages.SatinAlma.Fatura;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System.Net;

namespace Client.Pages.SatinAlma
{
    /// <summary>
    /// Behaves as a tab page through ITabLayoutPage and takes its form, fields and saving logic
    /// from AlisFaturasiKayit.
    /// </summary>
    public class AlisFaturasiKopyala : AlisFaturasiKayit, ITabLayoutPage, IDisposable
    {
        [Inject]
        private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private System.Net.Http.HttpClient HttpClient { get; set; }
        [Inject]
        private Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private Client.Services.EnumService EnumService { get; set; }
        [Inject]
        private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject]
        private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject]
        private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private Client.Services.ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private Client.Services.ApiService Api { get; set; }
        [Inject]
        private Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Reported as true to the tab layout for every instance of this page.
        /// </summary>
        public bool SinglePage => true;
        /// <summary>
        /// Only a fallback; OnInitialized replaces it with the localized "alisfaturasikopyala"
        /// text.
        /// </summary>
        public string Title { get; set; } = "Alış Faturası Kopyala";
        public string Id { get; set; } = "alis_alisfaturasi_kopyala";
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// UseFragment tells the tab layout to render FooterFragment instead of its standard footer
        /// buttons.
        /// </summary>
        public Components.Models.TabPageFooterType FooterType { get; set; } = Components.Models.TabPageFooterType.UseFragment;
        /// <summary>
        /// Hides the inherited member with new, so the tab layout reads the fragment built in
        /// OnInitialized through _footerFragment.
        /// </summary>
        public new RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set { _footerFragment = value; }
        }
        public Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Renders exactly the inherited form; the page adds no markup of its own.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);
        }

        /// <summary>
        /// Declared with new and left empty. Because the class lists IDisposable again, a call
        /// through that interface maps to this method and not to the inherited Dispose.
        /// </summary>
        public new void Dispose()
        {
        }

        protected override void OnInitialized()
        {
            // Localized before base.OnInitialized runs, so the tab header already shows the
            // translated title.
            Title = Localizer["alisfaturasikopyala"];
            // The context argument is ignored; the footer is always a row of two tooltip buttons.
            _footerFragment = context => __builder2 =>
            {
                __builder2.OpenElement(0, "div");
                __builder2.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                __builder2.OpenComponent<Client.Components.General.QuavinexTooltipButton>(2);
                __builder2.AddComponentParameter(3, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)Localizer)["kaydet"]));
                __builder2.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder2.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                // Save calls the inherited FaturaKaydet with true and stores the copied invoice
                // through the base class's save path.
                __builder2.AddComponentParameter(6, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((IHandleEvent)this, new Func<Task>(() => FaturaKaydet(true))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(7, "\r\n\r\n                ");
                __builder2.OpenComponent<Client.Components.General.QuavinexTooltipButton>(8);
                __builder2.AddComponentParameter(9, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)Localizer)["kapat"]));
                __builder2.AddComponentParameter(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder2.AddComponentParameter(11, "IconCssClass", "fas fa-times fs-4");
                __builder2.AddComponentParameter(12, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((IHandleEvent)this, new Func<Task>(async () =>
                {
                    // Closes this page only when a tab layout is available; with no layout the
                    // click does nothing.
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.ClosePage(this, true);
                    }
                })));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            };
            base.OnInitialized();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // All loading happens once, after the first render; later renders skip straight past
            // this method.
            if (firstRender)
            {
                long fat_id;
                // FirstOrDefault on a missing key yields a pair whose Value is null, so TryParse
                // fails and fat_id stays 0. The same holds for an unparsable value.
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out fat_id);
                long fat_tur;
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out fat_tur);
                // Strips every "N" from the precision setting, so a value such as "N4" becomes
                // "4". What remains must be an integer or Convert.ToInt32 throws.
                string birimfiyatHatasiyetifyetuttursiklar = parametreler.GetBirimFiyatKurusHassasiyet().Replace("N", "");

                // Both BASAMAK and BRF_BASAMAK receive the same digit count.
                BASAMAK = Convert.ToInt32(birimfiyatHatasiyetifyetuttursiklar);
                BRF_BASAMAK = Convert.ToInt32(birimfiyatHatasiyetifyetuttursiklar);
                #region Api İşlemleri
                // Each Api.Send result is accepted only when the HTTP status is OK, DURUM equals
                // the OK message and ICERIK is not null. Otherwise a toast is shown, if Toast
                // exists, and loading continues with the field unchanged.
                var maxIdResult = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", fat_tur.ToString()), ("fp", "P"));
                if (maxIdResult.Status == HttpStatusCode.OK && maxIdResult.Response?.DURUM == EnumsHelper.GetMessage(BillAndStatusMessage.OK) && maxIdResult.Response.ICERIK != null)
                {
                    MaxId = maxIdResult.Response.ICERIK;
                }
                else
                {
                    Toast?.ShowError(Localizer["faturaturbilgisineerisilemedi"]);
                }
                // Sends no request body.
                var FirmaResult = Api.Send<FirmaModel>(EndPoints.GetUserFirma, (object)null);
                if (FirmaResult.Status == HttpStatusCode.OK && FirmaResult.Response?.DURUM == EnumsHelper.GetMessage(BillAndStatusMessage.OK) && FirmaResult.Response.ICERIK != null)
                {
                    Firma = FirmaResult.Response.ICERIK;
                }
                else
                {
                    Toast?.ShowError(Localizer["firmabilgilerinizeerisilemedi"]);
                }
                #region Tevkifat 
                // The loaded list is searched further down by the source invoice's a_tevtur.
                RequestResultModel<List<TevkifatModel>> TevkifatListResult = Api.Send<List<TevkifatModel>>(EndPoints.AzureTevkifatGetList, (object)null);
                if (TevkifatListResult.Status == HttpStatusCode.OK && TevkifatListResult.Response?.DURUM == EnumsHelper.GetMessage(BillAndStatusMessage.OK) && TevkifatListResult.Response.ICERIK != null)
                {
                    TevkifatList = TevkifatListResult.Response.ICERIK;
                }
                else
                {
                    Toast?.ShowError(Localizer["tevkifatbilgilerineerisilemedi"]);
                }
                #endregion
                // Asks for exactly one invoice, identified by the parsed id and type.
                List<FaturaBilgiRequestModel> items = new List<FaturaBilgiRequestModel>()
                {
                    new FaturaBilgiRequestModel()
                    {
                        fatura_id = fat_id,
                        fatura_tur = fat_tur
                    }
                };
                var FaturaBilgisiDetayindanGetirGerekli = Api.Send<FaturaBilgiModel>(EndPoints.GetFaturaBilgi, items);
                if (FaturaBilgisiDetayindanGetirGerekli.Status == HttpStatusCode.OK && FaturaBilgisiDetayindanGetirGerekli.Response?.DURUM == EnumsHelper.GetMessage(BillAndStatusMessage.OK) && FaturaBilgisiDetayindanGetirGerekli.Response.ICERIK != null)
                {
                    // When the list comes back empty, nothing below runs and no error is shown;
                    // only the base call at the end still happens.
                    if (FaturaBilgisiDetayindanGetirGerekli.Response.ICERIK.faturaList.Count > 0)
                    {
                        // Only the first returned invoice is copied, even if more come back.
                        AFat = FaturaBilgisiDetayindanGetirGerekli.Response.ICERIK.faturaList.First();
                        var AFatCariCekDetay = Api.Send<CariModel>(EndPoints.CariGet, new { id = AFat.a_cari_id });
                        if (AFatCariCekDetay.Status == HttpStatusCode.OK && AFatCariCekDetay.Response?.DURUM == EnumsHelper.GetMessage(BillAndStatusMessage.OK) && AFatCariCekDetay.Response.ICERIK != null)
                        {
                            // A response whose account has a null id, or an id of 0 or less,
                            // counts as a failure and shows the same error as a failed request.
                            if (AFatCariCekDetay.Response.ICERIK.id != null && AFatCariCekDetay.Response.ICERIK.id > 0)
                            {
                                AFatCari = AFatCariCekDetay.Response.ICERIK;
                            }
                            else
                            {
                                Toast?.ShowError(Localizer["caribilgilerineerisilemedi"]);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["caribilgilerineerisilemedi"]);
                        }
                        var AFatAmbarCek = Api.Send<AmbarModel>(EndPoints.AmbarGet, new { id = AFat.a_ambar_id });
                        if (AFatAmbarCek.Status == HttpStatusCode.OK && AFatAmbarCek.Response?.DURUM == EnumsHelper.GetMessage(BillAndStatusMessage.OK) && AFatAmbarCek.Response.ICERIK != null)
                        {
                            if (AFatAmbarCek.Response.ICERIK.id > 0)
                            {
                                AFatAmbar = AFatAmbarCek.Response.ICERIK;
                            }
                            else
                            {
                                Toast?.ShowError(Localizer["depobilgilerineerisilemedi"]);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["depobilgilerineerisilemedi"]);
                        }
                        // The branch is looked up only when a_sube_id is set and non-zero. A
                        // failed lookup leaves AFatSube unchanged and shows no message.
                        if (AFat.a_sube_id != null && AFat.a_sube_id != 0)
                        {
                            var AFatSubeBilgileriniGetir = Api.Send<SubeModel>(EndPoints.SubeGet, new { id = AFat.a_sube_id });
                            if (AFatSubeBilgileriniGetir.Status == HttpStatusCode.OK && AFatSubeBilgileriniGetir.Response?.DURUM == EnumsHelper.GetMessage(BillAndStatusMessage.OK) && AFatSubeBilgileriniGetir.Response.ICERIK != null)
                            {
                                if (AFatSubeBilgileriniGetir.Response.ICERIK.id > 0)
                                {
                                    AFatSube = AFatSubeBilgileriniGetir.Response.ICERIK;
                                }
                            }
                        }
                        // The invoice type is skipped entirely when a_fattur is null or 0.
                        if (AFat.a_fattur != null && AFat.a_fattur != 0)
                        {
                            var FatTurCek = Api.Send<FaturaTurModel>(EndPoints.FaturaTurGet, new { id = AFat.a_fattur });
                            if (FatTurCek.Status == HttpStatusCode.OK && FatTurCek.Response?.DURUM == EnumsHelper.GetMessage(BillAndStatusMessage.OK) && FatTurCek.Response.ICERIK != null)
                            {
                                if (FatTurCek.Response.ICERIK.id > 0)
                                {
                                    FaturaTur = FatTurCek.Response.ICERIK;
                                }
                                else
                                {
                                    Toast?.ShowError(Localizer["faturabilgilerineerisilemedi"]);
                                }
                            }
                            else
                            {
                                Toast?.ShowError(Localizer["faturabilgilerineerisilemedi"]);
                            }
                        }
                        // Lines are requested with the source invoice's a_id and a_tur, before
                        // a_id is reset to 0 below.
                        var FaturaDetay = Api.Send<List<AlisFaturasiDetayModel>>(EndPoints.GetAlisFaturasiDetay, new { id = AFat.a_id, tur = AFat.a_tur });
                        if (FaturaDetay.Status == HttpStatusCode.OK && FaturaDetay.Response?.DURUM == EnumsHelper.GetMessage(BillAndStatusMessage.OK) && FaturaDetay.Response.ICERIK != null)
                        {
                            FaturaDetDataSource = FaturaDetay.Response.ICERIK;
                            // The lambda contains no await, so each line is fully recalculated
                            // before ForEach returns.
                            FaturaDetDataSource.ForEach(async item =>
                            {
                                // Line total is quantity times price; for example 3 × 10 gives 30.
                                item.stutar = item.smik * item.sfiyat;
                                // Net-of-VAT foreign unit amount, taken from the stored foreign
                                // total before the branch below can overwrite it. For example, 118
                                // at 18% VAT for quantity 2 gives 118 / 1.18 / 2 = 50, which is
                                // then rounded with Kurus(KBS).
                                item.sdovtutharic = item.sdovtut / (1 + item.skdvo / 100) / item.smik;
                                item.sdovtutharic = item.sdovtutharic.Kurus(KBS);
                                // Only an exactly empty sabirim falls back to sbrm. In that case
                                // the unit multiplier is forced to 1, because the line now uses
                                // the base unit.
                                if (item.sabirim != "")
                                {
                                    item.sabirim = item.sabirim.Trim();
                                }
                                else
                                {
                                    item.sabirim = item.sbrm.Trim();
                                    item.sbrmcarp = 1;
                                }
                                // VAT-inclusive unit price, for example 100 at 18% giving 118. It
                                // is zero when the quantity is zero.
                                if (item.smik == 0) { item.sbrmfykdv = 0; }
                                else { item.sbrmfykdv = item.sbrmfiy * (1 + item.skdvo / 100); }
                                if (item.smik == 0) item.a_brmnetfiy = 0;

                                // A currency type of 0 marks a local-currency line. Its foreign
                                // total equals the line total at rate 1, and its currency name
                                // comes from Doviz, or "" when Doviz is null.
                                if (item.sdovtur == 0)
                                {
                                    item.sdovadi = Doviz?.adi ?? "";
                                    item.sdovtut = item.stutar;
                                    item.sdovkur = 1;
                                }
                                else
                                {
                                    // A zero rate is replaced with 1 so that the division below
                                    // cannot be by zero. A missing foreign total is then derived
                                    // from the rate, for example 300 / 30 = 10.
                                    if (item.sdovkur == 0) { item.sdovkur = 1; }
                                    if (item.sdovtut == 0) { item.sdovtut = item.stutar / item.sdovkur; }
                                }

                                // Runs the inherited per-line calculation only after all the
                                // fields above are filled in.
                                KalemHesapla(item);
                            });
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["faturadetaybilgilerineerisilemedi"]);
                        }
                        // Falls back to an empty TevkifatModel when no withholding entry matches
                        // a_tevtur.
                        Tevkifat = TevkifatList.Find(l => l.id == AFat.a_tevtur) ?? new TevkifatModel();
                        // Clears the line collection attached to the invoice; the loaded lines
                        // live in FaturaDetDataSource.
                        AFat.faturaSatirlari = new List<FaturaBilgiDetayModel>();
                        // Setting a_id to 0 removes the source invoice's identity from the copy.
                        AFat.a_id = 0;
                        // The copy always starts as an unapproved document.
                        BelgeOnay = false;
                        AFat.a_bno = GenereateBelgeNo(AFat.a_bno);
                        // Removes the source id, so any later reader of PageParameters, including
                        // the base call below, finds no "id" key.
                        PageParameters.Remove("id");
                        // Goes through InvokeAsync so that the re-render runs on the component's
                        // dispatcher.
                        await InvokeAsync(StateHasChanged);
                    }
                }
                #endregion
                // Passes false instead of firstRender, so the base class sees this call as an
                // ordinary render.
                await base.OnAfterRenderAsync(false);
            }
        }

        /// <summary>
        /// Produces the next copy number by raising the counter in front of the first dash. A null
        /// or blank input is returned unchanged.
        /// </summary>
        protected string GenereateBelgeNo(string belgeno)
        {
            // Önce gelen belgeno'nun null/empty olup olmadığını kontrol ediyoruz:
            if (string.IsNullOrWhiteSpace(belgeno))
            {
                // Belge numarası boş ise tekrar aynı string'i dön:
                return belgeno;
            }

            // Eğer içinde "-" yoksa, en başa "1-" ekliyoruz:
            if (!belgeno.Contains("-"))
            {
                return "1-" + belgeno;
            }

            // "-" varsa ilk "-" karakterinden split edelim:
            //  örn: "1-F20250007" -> sayi = "1", fatNo = "F20250007"
            var parts = belgeno.Split(new[] { '-' }, 2);
            // The split yields at most two parts, so "1-A-B" becomes "2-A-B". A prefix too large
            // for int, such as "99999999999-X", fails to parse and falls through to the final "1-"
            // return.
            if (int.TryParse(parts[0], out int currentNum))
            {
                // currentNum +1 yaparak yeni numarayı artıralım:
                currentNum += 1;

                // Yeni sayı + "-" + kalan fatura no ;
                // örn: currentNum: 1 → "2-F20250007"
                return currentNum.ToString() + "-" + parts[1];
            }

            // Bu noktada, ilk kısmı sayıya dönüştüremedik; formatı beklediğimiz gibi değil.
            // Örneğin formatı bozuk olan "ABC-F20250007" durumunda:
            return "1-" + belgeno;
        }
    }
}
