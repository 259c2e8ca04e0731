/*
 * Copies an existing stock price list into the new-record form inherited from
 * FiyatListesiKayitlariYeniKayit and shows it as a tab page. After the first render it reads the
 * "id" entry from PageParameters and fetches that list through Api.Send. It then copies the master
 * fields and the detail rows into the inherited StokFiyatListesi, FiyatListesiCari,
 * FiyatListesiSube and FiyatListeKayitlariDetDataSource state. The footer built in OnInitialized
 * has a save button that runs FiyatListesiKopyala(true) and a close button that closes the tab
 * through TabPageManager. If the fetch does not succeed, the user is asked whether to open a new
 * record instead.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Utilities;
using DevExpress.Blazor.Popup;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Common;
using QUAVINEXModels.Types;
using QUAVINEXModels.Utilities;
using Client.Components.Resources;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Linq;
using System.Net;
using System.Net.Http;
using static QUAVINEXModels.Types.CommonEnumTypes;
using System;
using System.Collections.Generic;
using Client.Components.Utilities;
using Starterkit._keenthemes.libs;
using QUAVINEXModels.Enums;
using static QUAVINEXModels.Utilities.EnumsHelper;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Authorization;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using Client.Services;

namespace Client.Pages.Stok
{
    public class FiyatListesiKayitlariKopyala : FiyatListesiKayitlariYeniKayit, ITabLayoutPage, IDisposable
    {
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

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
        /// Bound as a parameter, but it is also set to true when the loaded master has cari_id
        /// equal to 0.
        /// </summary>
        [Parameter]
        public bool TumCariHesaplariKullan { get; set; } = false;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public string Title { get; set; } = "Fiyat Listesi Kopyala";
        public string Id { get; set; } = "stok_fiyatlistesikopyala";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.WithSave;
        /// <summary>
        /// Always true for this page.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }
        public void Dispose()
        {
        }

        protected override void OnInitialized()
        {
            // The literal default Title is shown only until this localized value replaces it.
            Title = Localizer["fiyatlistesikopyala"];
            // Builds the footer by hand; the sequence numbers 0 to 12 must stay fixed for each
            // position so Blazor's render-tree diffing matches elements between renders.
            _footerFragment = (context) => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex mt-2 py-2 align-items-center");
                #region Kaydet
                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", Localizer["kaydet"]);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                // The click callback awaits FiyatListesiKopyala with true, so the save runs
                // through the inherited copy logic.
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () => await FiyatListesiKopyala(true)));
                builder.CloseComponent();
                #endregion
                // Adds literal whitespace markup between the two buttons.
                builder.AddMarkupContent(7, "\r\n                ");
                #region iptal et
                builder.OpenComponent<QuavinexTooltipButton>(8);
                builder.AddComponentParameter(9, "TooltipText", Localizer["kapat"]);
                builder.AddComponentParameter(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(11, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () =>
                {
                    // If no tab layout is available, the click does nothing.
                    var i = TabPageManager.GetTabLayout();
                    if (i != null) await i.ClosePage(this, true);
                }));
                builder.CloseComponent();

                #endregion

                builder.CloseElement();
            };
            // Called after the fragment is assigned, so the footer already exists when the base
            // initialization runs.
            base.OnInitialized();

        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Loading happens only on the first render, so the list is fetched once for each page
            // instance.
            if (firstRender)
            {
                // A missing "id" key gives a default KeyValuePair whose Value is null, so id is
                // null and nothing is loaded.
                var id = PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();

                if (!string.IsNullOrEmpty(id))
                {
                    // A non-numeric id makes Convert.ToInt32 throw.
                    var fiyatID = Convert.ToInt32(id);
                    // Api.Send is not awaited; its result exposes the HTTP Status and the parsed
                    // Response.
                    var response = Api.Send<StokFiyatListesiModel>(EndPoints.GetStokFiyatListesiByID, ("id", fiyatID.ToString()));

                    // A load counts as successful only if the status is 200, DURUM equals the
                    // KAYIT_BASARILI message and ICERIK is present; any other result goes to the
                    // question branch below.
                    if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == GetMessage(NUMARATOR.KAYIT_BASARILI) && response.Response.ICERIK != null)
                    {
                        StokFiyatListesiModel fiyatListesiData = response.Response.ICERIK;

                        if (fiyatListesiData.StokFiyatMaster != null)
                        {
                            StokFiyatListeKayitlariMasterModel fiyatListesiMaster = fiyatListesiData.StokFiyatMaster;

                            StokFiyatListesi.id = fiyatListesiMaster.id;
                            StokFiyatListesi.fiyat_liste_kodu = fiyatListesiMaster.fiyat_liste_kodu;
                            // The name gets the localized "kopyasi" word and a space in front, so
                            // "Retail" becomes "<kopyasi> Retail".
                            StokFiyatListesi.fiyat_liste_adi = Localizer["kopyasi"] + " " + fiyatListesiMaster.fiyat_liste_adi;
                            StokFiyatListesi.liste_notu = fiyatListesiMaster.liste_notu;
                            StokFiyatListesi.sube_id = fiyatListesiMaster.sube_id;
                            StokFiyatListesi.sube_adi = fiyatListesiMaster.sube_adi;
                            StokFiyatListesi.cari_hesap_grubu = fiyatListesiMaster.cari_hesap_grubu;
                            StokFiyatListesi.acik_kapali = fiyatListesiMaster.acik_kapali;
                            StokFiyatListesi.cari_kodu = fiyatListesiMaster.cari_kodu;
                            StokFiyatListesi.cari_adi = fiyatListesiMaster.cari_adi;
                            StokFiyatListesi.cari_id = fiyatListesiMaster.cari_id;
                            StokFiyatListesi.cari_sinif = fiyatListesiMaster.cari_sinif;
                            StokFiyatListesi.kdv_DH = fiyatListesiMaster.kdv_DH;
                            StokFiyatListesi.baslangic_tarih = fiyatListesiMaster.baslangic_tarih;
                            StokFiyatListesi.bitis_tarih = fiyatListesiMaster.bitis_tarih;
                            StokFiyatListesi.durum = fiyatListesiMaster.durum;

                            // A positive cari_id fills the account selector, 0 switches on the
                            // all-accounts flag, and null changes neither.
                            if (fiyatListesiMaster.cari_id != null && fiyatListesiMaster.cari_id > 0)
                            {
                                FiyatListesiCari.id = (int)fiyatListesiMaster.cari_id;
                                FiyatListesiCari.kod = fiyatListesiMaster.cari_kodu;
                                FiyatListesiCari.adi = fiyatListesiMaster.cari_adi;
                            }
                            else if (fiyatListesiMaster.cari_id == 0)
                            {
                                TumCariHesaplariKullan = true;
                            }

                            // The branch selector is filled only when sube_id is positive.
                            if (fiyatListesiMaster.sube_id != null && fiyatListesiMaster.sube_id > 0)
                            {
                                FiyatListesiSube.id = (int)fiyatListesiMaster.sube_id;
                                FiyatListesiSube.adi = fiyatListesiMaster.sube_adi;
                            }

                            // A status of 0 sets BelgeOnay and then BelgeKilit; any other status
                            // leaves BelgeKilit as it already was.
                            BelgeOnay = fiyatListesiMaster.durum == 0;
                            if (BelgeOnay)
                            {
                                BelgeKilit = true;
                            }

                            // Renders the master fields before the detail rows are processed.
                            await InvokeAsync(StateHasChanged);

                            if (fiyatListesiData.StokFiyatDetay?.Count > 0)
                            {
                                // The detail work runs on a pool thread, so every UI update inside
                                // it goes through InvokeAsync.
                                await Task.Run(async () =>
                                {
                                    try
                                    {
                                        // ToList builds a new list, but the rows in it are the
                                        // same objects as in the response, so the edits below
                                        // change those objects.
                                        FiyatListeKayitlariDetDataSource = fiyatListesiData.StokFiyatDetay.ToList();
                                        FiyatListeKayitlariDetDataSource.ForEach(item =>
                                        {
                                            // A row with sira null or 0 is numbered by its 1-based
                                            // position; for example, the third row with sira 0
                                            // gets 3. Rows that already have a sira keep it.
                                            if (item.sira == null || item.sira == 0)
                                            {
                                                item.sira = FiyatListeKayitlariDetDataSource.IndexOf(item) + 1;
                                            }

                                            // A missing sales or purchase currency defaults to 1,
                                            // and the same is done for AlisDovizi on the next
                                            // line.
                                            if (item.SatisDovizi == null) item.SatisDovizi = 1;
                                            if (item.AlisDovizi == null) item.AlisDovizi = 1;
                                        });

                                        await InvokeAsync(StateHasChanged);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any exception is shown as an error toast, with the
                                        // message marshalled back onto the renderer.
                                        await InvokeAsync(() => Toast?.ShowError("Liste kopyalanırken hata: " + ex.Message));
                                    }
                                });
                            }
                        }
                        else
                        {
                            // If the master is missing, an error is shown and the method returns
                            // before the base OnAfterRenderAsync call.
                            Toast?.ShowError(Localizer["fiyatlistesineerisilemedi"]);
                            return;
                        }
                    }
                    else
                    {
                        // Runs when the fetch did not succeed and asks whether a new record should
                        // be created.
                        var messageResult = await MessageBox?.ShowQuestion(Localizer["bölyebirkayıtbulunamadyeniolusturmakistermisiniz"], "Soru");

                        if (messageResult == DialogResult.Yes)
                        {
                            // forceLoad is true, so the browser fully reloads at the new address
                            // instead of routing within the app.
                            Navigation.NavigateTo("/recete/kayit", true);
                        }
                    }
                }
            }

            // The base is always called with false, whether or not this is the first render.
            await base.OnAfterRenderAsync(false);
        }
    }
}
