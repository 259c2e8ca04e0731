/*
 * Opens a copy of an existing given offer as a new, unsaved offer, reusing the inherited
 * offer-entry form and replacing only its footer with save and close buttons. After the first
 * render, it reads the source offer id, its type and a target type from PageParameters. It then
 * loads numbering, withholding options, the offer header, customer, warehouse, branch and detail
 * lines through Api.Send, reading each result without awaiting it. Every lookup shows a toast on
 * failure and lets the later steps run, except the header lookup, which gates all the rest. It
 * finally rewrites the header's identity fields so that a save stores a separate record.
 */
#pragma warning disable 1591

namespace Client.Pages.SatisDagitim.Teklifler
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.JSInterop;
	using Microsoft.Extensions.Localization;
    using Client;
	using Client.Utilities;
	using Client.Models;
	using Client.Components;
	using Client.Components.General;
	using Client.Components.Models;
	using Client.Components.Utilities;
	using BYMModels.Models;
	using BYMModels.Models.Api;
	using Starterkit._keenthemes.libs;

	/// <summary>
	/// Tab page for copying offers; it plugs into the tab layout through ITabLayoutPage and takes
	/// its form and save logic from VerilenTeklifYeni.
	/// </summary>
	public class VerilenTekliflerKopyala : Client.Pages.SatisDagitim.Teklifler.VerilenTeklifYeni, Client.Components.Interface.ITabLayoutPage, IDisposable
    {
#pragma warning restore 1591
        /// <summary>
        /// Holds the custom footer; it stays null until OnInitialized builds it.
        /// </summary>
        private Microsoft.AspNetCore.Components.RenderFragment<Client.Components.Models.TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Renders exactly what VerilenTeklifYeni renders; this page changes data, not markup.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            base.BuildRenderTree(__builder);
        }
        public Client.Components.Interface.ITabLayoutPage Parent { get; set; }
        public System.Guid GUID { get; set; }
        /// <summary>
        /// Always true, whatever is assigned to the other layout properties.
        /// </summary>
        public bool SinglePage { get { return true; } }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Reads and writes the same field that OnInitialized fills, so a layout that reads it
        /// before initialization gets null.
        /// </summary>
        public Microsoft.AspNetCore.Components.RenderFragment<Client.Components.Models.TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Empty; the page holds nothing that needs releasing here.
        /// </summary>
        public void Dispose()
        {

        }

        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private Client.Services.EnumService EnumService { get; set; }

        [Inject]
        private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        private Client.Services.ParametreService parametreler { get; set; }
        [Inject]
        private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }
        [Inject]
        private ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private Client.Services.ApiService Api { get; set; }
        [Inject]
        private Client.Services.LoadingManager LoadingManager { get; set; }
        /// <summary>
        /// Placeholder only; OnInitialized overwrites it with the localized
        /// "verilentekliflerikopyala" text.
        /// </summary>
        public string Title { get; set; } = "Verilen Teklifler Kopyala";
        public string Id { get; set; } = "satis_verilenteklifler_kopyala";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        [Inject]
        private IKTTheme KTTheme { get; set; }
        protected override void OnInitialized()
        {
            // Localized before the footer is built, so the title reflects the current culture.
            Title = Localizer["verilentekliflerikopyala"];
            // Builds the footer by hand: one div holding a save button and a close button, with
            // fixed sequence numbers 0 to 12 that the renderer uses to diff this fragment between
            // renders.
            _footerFragment = new RenderFragment<TabPageLayoutFooterCreatingContext>(context => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                __builder.OpenComponent<BymTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", Localizer["kaydet"].Value);
                __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                // Save goes straight to TeklifKaydet(true), so the copy is stored by the same
                // routine the new-offer page uses.
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => TeklifKaydet(true)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(7, "\r\n                ");
                __builder.OpenComponent<BymTooltipButton>(8);
                __builder.AddComponentParameter(9, "TooltipText", Localizer["kapat"].Value);
                __builder.AddComponentParameter(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(11, "IconCssClass", "fas fa-times fs-4");
                // Close asks the current tab layout to close this page; if GetTabLayout returns
                // null, the click does nothing.
                __builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () => { var layout = TabPageManager.GetTabLayout(); if (layout != null) await layout.ClosePage(this, true); })));
                __builder.CloseComponent();
                __builder.CloseElement();
            });

            base.OnInitialized();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Loading runs only once, after the first render, so later re-renders do not reload
            // the source offer or undo the user's edits.
            if (firstRender) //This is to ignore sonraki rendering'ler.
            {

                // A missing key yields a default pair with a null Value, so TryParse fails and
                // leaves 0; a null PageParameters would throw here instead. Example: "id" = "57"
                // gives teklif_kod 57.
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out long teklif_kod);
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out long tur);
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "yenitur").Value?.ToString(), out long turyeni);
                // The precision setting is a numeric format string; "N2" becomes "2", which sets
                // both BASAMAK and BRF_BASAMAK to 2. Anything that is not N followed by digits
                // makes Convert.ToInt32 throw.
                var BRF_BASAMAK_str = parametreler.GetBirimFiyatKurusHassasiyet().Replace("N", "");
                BASAMAK = Convert.ToInt32(BRF_BASAMAK_str);
                BRF_BASAMAK = Convert.ToInt32(BRF_BASAMAK_str);
                // Numbering is requested for the target type (yenitur), not the source type,
                // because the copy is saved under the new type.
                var getmaxidResult = Api.Send<MaxIdModel>(Client.Utilities.EndPoints.GetMaxId,
                    ("id", turyeni.ToString()),
                    ("fp", "P"));
                // Every lookup below uses the same two checks: an HTTP 200 status, then a DURUM
                // equal to the success message with non-null content. Either failure shows a toast
                // and loading continues.
                if (getmaxidResult.Status == System.Net.HttpStatusCode.OK)
                {
                    if (getmaxidResult.Response?.DURUM ==  BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.Bunlar_hizlandirilan_kayit)
                        && getmaxidResult.Response.ICERIK != null) //Sunucudan dönen yanıt başarılı ve içeriği boş değil ise
                    {
                        MaxId = getmaxidResult.Response.ICERIK;
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["teklifturbilgisineerisilemedi"]);
                    }
                }
                else
                {
                    Toast?.ShowError(Localizer["teklifturbilgisineerisilemedi"]);
                }
                // Loads the withholding options; the match for the copied offer is picked from
                // this list further down.
                var getTevkResult = Api.Send<List<TevkifatModel>>(Client.Utilities.EndPoints.AzureTevkifatGetList);
                if (getTevkResult.Status == System.Net.HttpStatusCode.OK)
                {
                    if (getTevkResult.Response?.DURUM == BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.Bunlar_hizlandirilan_kayit)
                        && getTevkResult.Response.ICERIK != null) //Sunucudan dönen yanıt başarılı ve içeriği boş değil ise
                    {
                        TevkifatList = getTevkResult.Response.ICERIK;
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["tevkifatbilgisineerisilemedi"]);
                    }
                }
                else
                {
                    Toast?.ShowError(Localizer["tevkifatbilgisineerisilemedi"]);
                }
                // GetTeklifBilgi takes a list of requests, so the single source offer is wrapped
                // in a one-element list.
                List<TeklifBilgiRequestModel> TeklifList = new List<TeklifBilgiRequestModel>()
                {
                    new ()
                    {
                        teklif_id = teklif_kod,
                        teklif_tur = tur,
                    }
                };
                var TeklifResult = Api.Send<TeklifBilgiModel>(Client.Utilities.EndPoints.GetTeklifBilgi, TeklifList);
                if (TeklifResult.Status == System.Net.HttpStatusCode.OK)
                {
                    // Nothing below runs unless at least one offer comes back; an empty result
                    // leaves the form blank with no toast and no re-render.
                    if (TeklifResult.Response?.DURUM == BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.Bunlar_hizlandirilan_kayit)
                        && TeklifResult.Response.ICERIK != null && TeklifResult.Response.ICERIK.teklifList.Count>0) //Sunucudan dönen yanıt başarılı ve içeriği boş değil ise
                    {
                        // Only the first returned offer is copied.
                        Teklif = TeklifResult.Response.ICERIK.teklifList.First();
                        // Customer, warehouse and branch are fetched by the ids stored on the
                        // source header, so the copy starts with the same parties.
                        var CariResult = Api.Send<CariModel>(Client.Utilities.EndPoints.CariGet, new { id = Teklif.a_cari_id });
                        if (CariResult.Status == System.Net.HttpStatusCode.OK)
                        {
                            if (CariResult.Response?.DURUM == BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.Bunlar_hizlandirilan_kayit)
                                && CariResult.Response.ICERIK != null && CariResult.Response.ICERIK.id > 0) //Sunucudan dönen yanıt başarılı ve içeriği boş değil ise
                            {
                                TeklifCari = CariResult.Response.ICERIK;
                            }
                            else
                            {
                                Toast?.ShowError(Localizer["caribilgisineerisilemedi"]);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["caribilgisineerisilemedi"]);
                        }
                        var AmbarResult = Api.Send<AmbarModel>(Client.Utilities.EndPoints.AmbarGet, new { id = Teklif.a_ambar_id });
                        if (AmbarResult.Status == System.Net.HttpStatusCode.OK)
                        {
                            if (AmbarResult.Response?.DURUM == BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.Bunlar_hizlandirilan_kayit)
                                && AmbarResult.Response.ICERIK != null && AmbarResult.Response.ICERIK.id>0) //Sunucudan dönen yanıt başarılı ve içeriği boş değil ise
                            {
                                TeklifAmbar = AmbarResult.Response.ICERIK;
                            }
                            else
                            {
                                Toast?.ShowError(Localizer["depobilgisineerisilemedi"]);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["depobilgisineerisilemedi"]);
                        }
                        var SubeResult = Api.Send<SubeModel>(Client.Utilities.EndPoints.SubeGet, new { id = Teklif.a_sube_id });
                        if (SubeResult.Status == System.Net.HttpStatusCode.OK)
                        {
                            if (SubeResult.Response?.DURUM == BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.Bunlar_hizlandirilan_kayit)
                                && SubeResult.Response.ICERIK != null && SubeResult.Response.ICERIK.id>0) //Sunucudan dönen yanıt başarılı ve içeriği boş değil ise
                            {
                                TeklifSube = SubeResult.Response.ICERIK;
                            }
                            else
                            {
                                Toast?.ShowError(Localizer["subebilgisineerisilemedi"]);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["subebilgisineerisilemedi"]);
                        }
                        // Details must be queried with the source a_id and a_tur before those two
                        // fields are overwritten below; moving this call after them would fetch
                        // the wrong lines or none.
                        var DetResult = Api.Send<List<VerilenTeklifDetayResultModel>>(Client.Utilities.EndPoints.GetVerilenTeklifDetay, new { teklifId = Teklif.a_id, teklifTur = Teklif.a_tur });
                        if (DetResult.Status == System.Net.HttpStatusCode.OK)
                        {
                            if (DetResult.Response?.DURUM == BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.Bunlar_hizlandirilan_kayit)
                                && DetResult.Response.ICERIK != null) //Sunucudan dönen yanıt başarılı ve içeriği boş değil ise
                            {
                                TeklifDetDataSource = DetResult.Response.ICERIK;
                                // Each fetched row goes through KalemHesapla before it is shown,
                                // so line values are computed the same way as on the new-offer
                                // page.
                                TeklifDetDataSource.ForEach(item =>
                                {
                                    KalemHesapla(item);
                                });
                            }
                            else
                            {
                                Toast?.ShowError(Localizer["tevkifatdetaybilgisineerisilemedi"]);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["tevkifatdetaybilgisineerisilemedi"]);
                        }

                        // Falls back to an empty model when no option matches a_tevtur, so
                        // Tevkifat is never null afterwards.
                        Tevkifat = TevkifatList.Find(l => l.id == Teklif.a_tevtur) ?? new TevkifatModel();
                        // Lines on the header object are cleared; the copied lines now live only
                        // in TeklifDetDataSource.
                        Teklif.teklifSatirlari = new List<TeklifBilgiDetayModel>();
                        // From here the header turns into a new record: the type switches to the
                        // target type and a_id is zeroed, so it no longer carries the source
                        // identifier.
                        Teklif.a_tur = Convert.ToInt32(turyeni);
                        Teklif.a_id = 0;
                        // The copy starts unapproved, even when the source document was approved.
                        BelgeOnay = false;
                        // The document number gets a revision prefix; see GenereateBelgeNo.
                        Teklif.a_bno = GenereateBelgeNo(Teklif.a_bno);
                        // After this, later reads of PageParameters no longer find the source
                        // offer id.
                        PageParameters.Remove("id");
                        // A fresh code is taken for the new type, so the copy does not reuse the
                        // source offer's a_kod.
                        Teklif.a_kod = ApiManager.GetFirmaZmxLastKod(Api, Teklif.a_tur, true);
                        // OnAfterRenderAsync does not re-render on its own, so the new state is
                        // pushed to the UI explicitly.
                        await InvokeAsync(StateHasChanged);
                    }
                }
            }
            // The base always receives false, even on the first render, so any firstRender branch
            // in VerilenTeklifYeni is skipped and cannot overwrite the copied data.
            await base.OnAfterRenderAsync(false);
        }
        /// <summary>
        /// Bumps or adds a numeric revision prefix. Null or whitespace comes back unchanged. "ABC"
        /// becomes "1-ABC" and "3-ABC" becomes "4-ABC". Split with a count of 2 keeps later dashes,
        /// so "2-A-B" becomes "3-A-B". A non-numeric prefix gets a new one, so "X-ABC" becomes
        /// "1-X-ABC", and "-ABC" becomes "1--ABC".
        /// </summary>
        protected string GenereateBelgeNo(string belgeno)
        {
            if (string.IsNullOrWhiteSpace(belgeno))
                return belgeno;

            if (!belgeno.Contains("-"))
                return "1-" + belgeno;

            var parts = belgeno.Split('-', 2);
            if (int.TryParse(parts[0], out int rev))
            {
                rev += 1;
                return rev + "-" + parts[1];
            }
            return "1-" + belgeno;
        }
    }
}
