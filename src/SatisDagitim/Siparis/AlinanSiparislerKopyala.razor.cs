/*
 * Turns an existing received order into a new editable copy inside a tab page, reusing the editing
 * screen it inherits from. OnInitialized builds the footer: a context menu of related screens plus
 * icon buttons for saving, approving, opening that menu, showing record info and closing the tab.
 * On the first render, OnAfterRenderAsync reads the source order id, its type and the target type
 * from PageParameters. It then loads the next number, the withholding list, the order, its
 * account, warehouse, branch and detail rows through a chain of synchronous Api.Send calls.
 * Finally it resets the identity, status and document number fields so the loaded data becomes a
 * fresh document of the target type.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BackendMessageBox;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using DevExpress.XtraPrinting.Native;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using static QUAVINEXModels.Models.Api.ParametreResultList;

namespace Client.Pages.SatisDagitim.Siparis
{
    /// <summary>
    /// Tab page that loads an existing order and reshapes it into a new record of another order
    /// type, reusing the editing UI and save logic of the base page.
    /// </summary>
    public class AlinanSiparislerKopyala : AlinanSiparislerYeni, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Default caption; OnInitialized replaces it with the localized "alinansipariskopyala"
        /// text before the first render.
        /// </summary>
        public string Title { get; set; } = "Alınan Siparişler Kopyala";
        public string Id { get; set; } = "satis_alinansiparisler_kopyala";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.FooterPanel;

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public ITabLayoutPage Parent { get; set; }
        /// <summary>
        /// Hides the base class GUID with its own auto-property, so code typed as this class and
        /// code typed as the base read different storage.
        /// </summary>
        public new Guid GUID { get; set; }
        /// <summary>
        /// Always true; there is no setter, so the value cannot be changed from outside.
        /// </summary>
        public bool SinglePage { get { return true; } }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// Carries the navigation inputs "id", "tur" and "yenitur" read on first render; "id" is
        /// removed once the copy has been built.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Hides the base FooterFragment; the getter returns the fragment built in OnInitialized
        /// unless a caller has assigned another one.
        /// </summary>
        new public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get
            {
                return _footerFragment;
            }
            set
            {
                _footerFragment = value;
            }
        }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Empty; nothing here is subscribed or allocated that needs releasing.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Renders exactly the base page's markup; this class changes data and footer only.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            base.BuildRenderTree(__builder);
        }

        protected override void OnInitialized()
        {
            Title = Localizer["alinansipariskopyala"];
            // The footer is a lambda, so the _belgeKullanimda and Siparis.a_cuser checks are
            // evaluated on every footer render, not once here.
            _footerFragment = (context) => (__builder) =>
            {
                // Context menu listing related screens and actions; it is shown from the
                // "detaylar" footer button through the reference captured below.
                __builder.OpenComponent<DxContextMenu>(0);
                __builder.AddAttribute(1, "CssClass", "fs-4 mb-6");
                __builder.AddAttribute(2, "PositionTarget", "#section-Overview .target-container");
                // Each menu item gets its own outer sequence number (4 to 14), and
                // AddFooterMenuItem wraps it in a region so its inner sequences can restart at 0
                // without clashing.
                __builder.AddAttribute(3, "Items", (RenderFragment)(items =>
                {
                    AddFooterMenuItem(items, 4, Localizer["revizyonlar"], EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () => await RevizyonAc()));
                    AddFooterMenuItem(items, 5, Localizer["faturaolustur"], EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () => await BelgeOlusturPopupAc((int)FaggBelgeTip.Fatura)));
                    AddFooterMenuItem(items, 6, Localizer["irsaliyeolustur"], EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () => await BelgeOlusturPopupAc((int)FaggBelgeTip.Irsaliye)));
                    AddFooterMenuItem(items, 7, Localizer["faturalargoster"], EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => FaturalarAc()));
                    AddFooterMenuItem(items, 8, Localizer["verilensiparisler"], EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => SiparislerAc((int)QUAVINEXModels.Enums.SIPARISTUR.SatisSiparisi)));
                    AddFooterMenuItem(items, 9, Localizer["alinansiparisler"], EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => SiparislerAc((int)QUAVINEXModels.Enums.SIPARISTUR.AlimSiparisi)));
                    AddFooterMenuItem(items, 10, Localizer["stokhareketleri"], EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => StokHareketKaydiAc()));
                    AddFooterMenuItem(items, 11, Localizer["eknotlar"], EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => EkNotlarAc()));
                    // Passes the ids of every currently loaded detail row to the stock-sufficiency
                    // component; nothing is called when that component reference is null.
                    AddFooterMenuItem(items, 12, Localizer["stokyeterlilik"], EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => SiparisStokYeterlilik?.Init(SiparisDetDataSource.Select(l => l.Id).ToList())));
                    AddFooterMenuItem(items, 13, Localizer["teklifaktar"], EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () => await TeklifAktar()));
                    AddFooterMenuItem(items, 14, Localizer["tahsilatislemleri"], EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => FaturaKapatAc()));
                }));
                // Keeps the rendered menu instance in FooterExtraContextMenu so the "detaylar"
                // button can open it at the click position.
                __builder.AddComponentReferenceCapture(15, value => FooterExtraContextMenu = (DxContextMenu)value);
                __builder.CloseComponent();
                __builder.OpenElement(16, "div");
                __builder.AddAttribute(17, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                // Save, save-and-approve and details buttons are left out while _belgeKullanimda
                // is true; the copy routine sets it to false after loading.
                if (!_belgeKullanimda)
                {
                    // First argument true and second false are passed to the base SiparisKaydet,
                    // the same call the save icon uses.
                    AddFooterButton(__builder, 18, Localizer["kaydet"], "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2 p-2", "fas fa-save fs-4",
                        EventCallback.Factory.Create<MouseEventArgs>(this, async () => await SiparisKaydet(true, false)));
                    AddFooterButton(__builder, 19, Localizer["kaydetveonayla"], "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2", "fas fa-check fs-4",
                        EventCallback.Factory.Create<MouseEventArgs>(this, async () => await OnayIslem()));
                    AddFooterButton(__builder, 20, Localizer["detaylar"], "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2", "fas fa-angle-up fs-4",
                        EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) => await FooterExtraContextMenu?.ShowAsync(e)));
                }
                // The copied order keeps the source's a_cuser and audit fields, because the copy
                // step does not reset them; after loading, this button therefore shows the source
                // record's audit data.
                if (Siparis.a_cuser is not null)
                {
                    AddFooterButton(__builder, 21, Localizer["kayitbilgisi"], "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2", "fas fa-circle-info fs-4",
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => KayitBilgisi?.Init(Siparis.a_cuser, Siparis.a_muser, Siparis.a_cdate, Siparis.a_ctime, Siparis.a_mdate, Siparis.a_mtime)));
                }
                AddFooterButton(__builder, 22, Localizer["kapat"], "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2", "fas fa-times fs-4",
                    EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var layout = TabPageManager.GetTabLayout(); if (layout is not null) { await layout.ClosePage(this); } }));
                __builder.CloseElement();
            };
            base.OnInitialized();
        }

        /// <summary>
        /// Emits one DevExpress context menu item with the shared icon class; the region scopes
        /// sequences 0 to 3 so the caller only has to give a distinct outer sequence per item.
        /// </summary>
        private void AddFooterMenuItem(RenderTreeBuilder builder, int sequence, string text, EventCallback<ContextMenuItemClickEventArgs> click)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxContextMenuItem>(0);
            builder.AddAttribute(1, "Text", text);
            builder.AddAttribute(2, "IconCssClass", "menu-icon-sort-by menu-icon");
            builder.AddAttribute(3, "Click", click);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits one tooltip icon button; as with menu items, the region lets every call reuse
        /// inner sequences 0 to 4.
        /// </summary>
        private void AddFooterButton(RenderTreeBuilder builder, int sequence, string tooltipText, string cssClass, string iconCssClass, EventCallback<MouseEventArgs> click)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QuavinexTooltipButton>(0);
            builder.AddAttribute(1, "TooltipText", tooltipText);
            builder.AddAttribute(2, "CssClass", cssClass);
            builder.AddAttribute(3, "IconCssClass", iconCssClass);
            builder.AddAttribute(4, "Click", click);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // All loading happens once, after the first render, so the page first shows the base
            // layout and then refreshes when the data arrives.
            if (firstRender)
            {
                // A missing key yields a default pair whose Value is null, so TryParse fails and
                // the value stays 0; for example "id" = "42" gives 42, and an absent "id" gives 0.
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out long id);
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out long tur);
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "yenitur").Value?.ToString(), out long yeniturid);

                ////MaxId
                var maxid = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", yeniturid.ToString()), ("fp", "P"));
                // Every lookup below follows the same three checks: HTTP 200, DURUM equal to the
                // success message of NUMARATOR.Başarılı, and non-null ICERIK. Any failed check
                // shows one toast and leaves the target field unchanged.
                if (maxid.Status == System.Net.HttpStatusCode.OK)
                {
                    // MaxId is requested for the target type (yeniturid), not for the source
                    // order's type.
                    if (maxid.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                    {
                        if (maxid.Response.ICERIK != null)
                        {
                            MaxId = maxid.Response.ICERIK;
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["siparisturbilgisineerisilmedi"]);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["siparisturbilgisineerisilmedi"]);
                    }
                }
                else
                {
                    Toast?.ShowError(Localizer["siparisturbilgisineerisilmedi"]);
                }
                ////MaxId

                //Tevkifatlar
                var tevkifatlar = Api.Send<List<TevkifatModel>>(EndPoints.AzureTevkifatGetList);
                // The withholding list is fetched before the order so that the order's a_tevtur
                // can be matched against it further down.
                if (tevkifatlar.Status == System.Net.HttpStatusCode.OK)
                {
                    if (tevkifatlar.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                    {
                        if (tevkifatlar.Response.ICERIK != null)
                        {
                            TevkifatList = tevkifatlar.Response.ICERIK;
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["tevkifatbilgilerineerisilmedi"]);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["tevkifatbilgilerineerisilmedi"]);
                    }
                }
                else
                {
                    Toast?.ShowError(Localizer["tevkifatbilgilerineerisilmedi"]);
                }
                //Tevkifatlar

                List<SiparisBilgiRequestModel> param = new List<SiparisBilgiRequestModel>() { new SiparisBilgiRequestModel() { siparis_id = id, siparis_tur = tur } };
                // Unlike the other lookups, a failure here or an empty siparisList shows no toast;
                // the page simply stays unfilled and no copy is built.
                var siparis = Api.Send<SiparisBilgiModel>(EndPoints.GetSiparisBilgi, param);
                if (siparis.Status == System.Net.HttpStatusCode.OK)
                {
                    if (siparis.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                    {
                        if (siparis.Response.ICERIK != null)
                        {
                            // Only the first order in the returned list is used as the source.
                            if (siparis.Response.ICERIK.siparisList.Count > 0)
                            {
                                Siparis = siparis.Response.ICERIK.siparisList.First();
                                //Cari
                                //Cari
                                var cari = Api.Send<CariModel>(EndPoints.CariGet, new { id = Siparis.a_cari_id });
                                if (cari.Status == System.Net.HttpStatusCode.OK)
                                {
                                    if (cari.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                                    {
                                        // An account with id 0 or less counts as not found, just
                                        // like a null result.
                                        if (cari.Response.ICERIK != null && cari.Response.ICERIK.id > 0)
                                        {
                                            SiparisCari = cari.Response.ICERIK;
                                        }
                                        else
                                        {
                                            Toast?.ShowError(Localizer["caribilgilerineerisilmedi"]);
                                        }
                                    }
                                    else
                                    {
                                        Toast?.ShowError(Localizer["caribilgilerineerisilmedi"]);
                                    }
                                }
                                else
                                {
                                    Toast?.ShowError(Localizer["caribilgilerineerisilmedi"]);
                                }
                                //Cari
                                //Ambar
                                var resultambar = Api.Send<AmbarModel>(EndPoints.AmbarGet, new { id = Siparis.a_ambar_id });
                                if (resultambar.Status == System.Net.HttpStatusCode.OK)
                                {
                                    if (resultambar.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                                    {
                                        if (resultambar.Response.ICERIK != null && resultambar.Response.ICERIK.id > 0)
                                        {
                                            SiparisAmbar = resultambar.Response.ICERIK;
                                        }
                                        else
                                        {
                                            Toast?.ShowError(Localizer["depobilgilerineerisilmedi"]);
                                        }
                                    }
                                    else
                                    {
                                        Toast?.ShowError(Localizer["depobilgilerineerisilmedi"]);
                                    }
                                }
                                else
                                {
                                    Toast?.ShowError(Localizer["depobilgilerineerisilmedi"]);
                                }
                                //Ambar
                                //Sube
                                var resultsube = Api.Send<SubeModel>(EndPoints.SubeGet, new { id = Siparis.a_sube_id });
                                if (resultsube.Status == System.Net.HttpStatusCode.OK)
                                {
                                    if (resultsube.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                                    {
                                        if (resultsube.Response.ICERIK != null && resultsube.Response.ICERIK.id > 0)
                                        {
                                            SiparisSube = resultsube.Response.ICERIK;
                                        }
                                        else
                                        {
                                            Toast?.ShowError(Localizer["subebilgilerineerisilmedi"]);
                                        }
                                    }
                                    else
                                    {
                                        Toast?.ShowError(Localizer["subebilgilerineerisilmedi"]);
                                    }
                                }
                                else
                                {
                                    Toast?.ShowError(Localizer["subebilgilerineerisilmedi"]);
                                }
                                //Sube
                                //SiparisDet
                                var siparisdets = Api.Send<List<AlinanSiparisDetayResultModel>>(EndPoints.GetAlinanSiparisDetay, new { id = Siparis.a_id, sip_tur = Siparis.a_tur });
                                if (siparisdets.Status == System.Net.HttpStatusCode.OK)
                                {
                                    if (siparisdets.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                                    {
                                        if (siparisdets.Response.ICERIK != null)
                                        {
                                            SiparisDetDataSource = siparisdets.Response.ICERIK;
                                            // Each copied row gets empty Statu and Durum and
                                            // Kapamik 0, and is then recalculated with the base
                                            // KalemHesapla so the copy does not inherit the source
                                            // order's processing state.
                                            SiparisDetDataSource.ForEach(item =>
                                            {
                                                item.Statu = "";
                                                item.Durum = "";
                                                item.Kapamik = 0;
                                                KalemHesapla(item);
                                            });
                                        }
                                        else
                                        {
                                            Toast?.ShowError(Localizer["siparisdetaybilgilerineerisilmedi"]);
                                        }
                                    }
                                    else
                                    {
                                        Toast?.ShowError(Localizer["siparisdetaybilgilerineerisilmedi"]);
                                    }
                                }
                                else
                                {
                                    Toast?.ShowError(Localizer["siparisdetaybilgilerineerisilmedi"]);
                                }
                                //SiparisDet

                                Tevkifat = TevkifatList.Find(l => l.id == Siparis.a_tevtur) ?? new TevkifatModel();
                                // The order's own row list is emptied; the copied rows live only
                                // in SiparisDetDataSource.
                                Siparis.siparisSatirlari = new List<SiparisBilgiDetayModel>();
                                // From here the loaded order is reshaped into the copy: target
                                // type, zero id, a new code for that type, and cleared close and
                                // block flags.
                                Siparis.a_tur = Convert.ToInt32(yeniturid);
                                Siparis.a_id = 0;
                                // The code is taken from the last code for the new type (a_tur was
                                // just set), so this line must stay after the type change.
                                Siparis.a_kod = ApiManager.GetPeriyotZmxLastKod(Api, Siparis.a_tur);
                                Siparis.a_kapat = 0;
                                Siparis.a_bloke = 0;
                                // Approval, closed and in-use flags are cleared so the footer
                                // shows the save and approve buttons for the copy.
                                BelgeOnay = false;
                                BelgeKapat = false;
                                _belgeKullanimda = false;
                                // Dropping "id" leaves PageParameters with no reference to the
                                // source order once the copy exists.
                                PageParameters.Remove("id");
                                // Siparis is non-null here, so the ?. and ?? only guard a null
                                // a_bno, which becomes "" and is returned unchanged.
                                Siparis.a_bno = GenereateBelgeNo(Siparis?.a_bno ?? "");
                                // Loading happened after the first render, so a re-render is
                                // requested explicitly to show the copied data and the updated
                                // footer.
                                await InvokeAsync(StateHasChanged);
                            }
                        }
                    }
                }
            }
            // The base class always receives false, even on the first render, so it treats every
            // call as a later render.
            await base.OnAfterRenderAsync(false);
        }

        /// <summary>
        /// Derives the copy's document number from the source number by treating the text before
        /// the first hyphen as a counter.
        /// </summary>
        protected string GenereateBelgeNo(string belgeno)
        {
            // Null, empty or whitespace input is returned unchanged, for example "  " stays "  ".
            if (string.IsNullOrWhiteSpace(belgeno))
            {
                return belgeno;
            }
            if (!belgeno.Contains("-"))
            {
                // A number without a hyphen gets counter 1, for example "A100" becomes "1-A100".
                return $"1-{belgeno}";
            }

            // The split is limited to two parts, so only the first hyphen counts; "2-A-B" gives
            // "2" and "A-B".
            var parts = belgeno.Split('-', 2);

            if (int.TryParse(parts[0], out int number))
            {
                // A numeric prefix is increased by one, for example "2-A-B" becomes "3-A-B" and
                // "9-X" becomes "10-X".
                number++;
                return $"{number}-{parts[1]}";
            }
            else
            {
                // A non-numeric prefix keeps the whole original text behind a new counter, for
                // example "AB-12" becomes "1-AB-12" and "-5" becomes "1--5".
                return $"1-{belgeno}";
            }
        }
    }
}
