/*
 * Turns an existing order into a new order of another type. OnInitialized localizes the title and
 * stores a footer fragment holding a context menu plus save, approve, details, record-info and
 * close buttons. On the first render, OnAfterRenderAsync reads "id", "tur" and "yenitur" from
 * PageParameters and requests a max id for the new type. It then loads the source order's master
 * row, account, warehouse, branch and detail lines, and recalculates each line. Last, it resets
 * the master's identity fields to the new type, empties siparisSatirlari and derives a new
 * document number with GenereateBelgeNo.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.SatinAlma.Siparis
{
    public partial class VerilenSiparislerKopyala:VerilenSiparislerYeni,ITabLayoutPage,IDisposable
    {
        /// <summary>
        /// Supplies the title, the menu and tooltip texts and every error toast in this page.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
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
        /// This default is replaced in OnInitialized by the localized "verilensiparislerkopyala"
        /// text.
        /// </summary>
        public string Title { get; set; } = "Verilen Siparişler Kopyala";
        public string Id { get; set; } = "alis_verilensiparisler_kopyala";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Buttons;

        /// <summary>
        /// Delegates straight to the base, so the markup this page renders is the inherited
        /// component's; only the footer is built here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            base.BuildRenderTree(__builder);
        }

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Fixed at true; unlike the other page properties it has no setter.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }

        /// <summary>
        /// Backing field for FooterFragment. OnInitialized assigns it, and the public setter lets
        /// outside code replace it afterwards.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        // Your current current footer render
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        public bool FromPopup { get; set; }

        /// <summary>
        /// Empty; the page releases nothing on disposal.
        /// </summary>
        public void Dispose()
        {

        }

        /// <summary>
        /// The footer is stored as a lambda rather than built once. This means _belgeKullanimda and
        /// Siparis.a_cuser are read again on every footer render, not fixed at initialization.
        /// </summary>
        protected override void OnInitialized()
        {
            Title = Localizer["verilensiparislerkopyala"];

            _footerFragment = (context) => __builder =>
            {
                // Sequence numbers 0 to 86 are hard-coded and must stay unique and in the same
                // order within this fragment so that Blazor's diffing matches frames between
                // renders.
                __builder.OpenComponent<DxContextMenu>(0);
                __builder.AddComponentParameter(1, "CssClass", "fs-4 mb-6");
                __builder.AddComponentParameter(2, "PositionTarget", "#section-Overview .target-container");
                __builder.AddAttribute(3, "Items", (RenderFragment)(menuBuilder =>
                {
                    menuBuilder.OpenComponent<DxContextMenuItem>(4);
                    menuBuilder.AddComponentParameter(5, "Text", Localizer["revizyonlar"].Value);
                    menuBuilder.AddComponentParameter(6, "IconCssClass", "menu-icon-sort-by menu-icon");
                    // Each menu item wires its Click to a page action; this first item opens
                    // revisions.
                    menuBuilder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => RevizyonAc()));
                    menuBuilder.CloseComponent();
                    menuBuilder.AddMarkupContent(8, "\r\n                    ");

                    menuBuilder.OpenComponent<DxContextMenuItem>(9);
                    menuBuilder.AddComponentParameter(10, "Text", Localizer["faturaolustur"].Value);
                    menuBuilder.AddComponentParameter(11, "IconCssClass", "menu-icon-sort-by menu-icon");
                    // The invoice and dispatch items both call BelgeOlusturPopupAc, with 1 for the
                    // invoice text and 2 for the dispatch text.
                    menuBuilder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeOlusturPopupAc(1)));
                    menuBuilder.CloseComponent();
                    menuBuilder.AddMarkupContent(13, "\r\n                    ");

                    menuBuilder.OpenComponent<DxContextMenuItem>(14);
                    menuBuilder.AddComponentParameter(15, "Text", Localizer["irsaliyeolustur"].Value);
                    menuBuilder.AddComponentParameter(16, "IconCssClass", "menu-icon-sort-by menu-icon");
                    menuBuilder.AddComponentParameter(17, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeOlusturPopupAc(2)));
                    menuBuilder.CloseComponent();
                    menuBuilder.AddMarkupContent(18, "\r\n                    ");

                    menuBuilder.OpenComponent<DxContextMenuItem>(19);
                    menuBuilder.AddComponentParameter(20, "Text", Localizer["faturalargoster"].Value);
                    menuBuilder.AddComponentParameter(21, "IconCssClass", "menu-icon-sort-by menu-icon");
                    menuBuilder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => FaturalarAc()));
                    menuBuilder.CloseComponent();
                    menuBuilder.AddMarkupContent(23, "\r\n                    ");

                    menuBuilder.OpenComponent<DxContextMenuItem>(24);
                    menuBuilder.AddComponentParameter(25, "Text", Localizer["verilensiparisler"].Value);
                    menuBuilder.AddComponentParameter(26, "IconCssClass", "menu-icon-sort-by menu-icon");
                    // The given-orders and received-orders items both call SiparislerAc, with 34
                    // and 33 respectively.
                    menuBuilder.AddComponentParameter(27, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => SiparislerAc(34)));
                    menuBuilder.CloseComponent();
                    menuBuilder.AddMarkupContent(28, "\r\n                    ");

                    menuBuilder.OpenComponent<DxContextMenuItem>(29);
                    menuBuilder.AddComponentParameter(30, "Text", Localizer["alinansiparisler"].Value);
                    menuBuilder.AddComponentParameter(31, "IconCssClass", "menu-icon-sort-by menu-icon");
                    menuBuilder.AddComponentParameter(32, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => SiparislerAc(33)));
                    menuBuilder.CloseComponent();
                    menuBuilder.AddMarkupContent(33, "\r\n                    ");

                    menuBuilder.OpenComponent<DxContextMenuItem>(34);
                    menuBuilder.AddComponentParameter(35, "Text", Localizer["stokhareketleri"].Value);
                    menuBuilder.AddComponentParameter(36, "IconCssClass", "menu-icon-sort-by menu-icon");
                    menuBuilder.AddComponentParameter(37, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => StokHareketKaydiAc()));
                    menuBuilder.CloseComponent();
                    menuBuilder.AddMarkupContent(38, "\r\n                    ");

                    menuBuilder.OpenComponent<DxContextMenuItem>(39);
                    menuBuilder.AddComponentParameter(40, "Text", Localizer["eknotlar"].Value);
                    menuBuilder.AddComponentParameter(41, "IconCssClass", "menu-icon-sort-by menu-icon");
                    menuBuilder.AddComponentParameter(42, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => EkNotlarAc()));
                    menuBuilder.CloseComponent();
                    menuBuilder.AddMarkupContent(43, "\r\n                    ");

                    menuBuilder.OpenComponent<DxContextMenuItem>(44);
                    menuBuilder.AddComponentParameter(45, "Text", Localizer["stokyeterlilik"].Value);
                    menuBuilder.AddComponentParameter(46, "IconCssClass", "menu-icon-sort-by menu-icon");
                    // Passes the Id of every line currently in SiparisDetDataSource. The
                    // null-conditional call does nothing if SiparisStokYeterlilik has no instance.
                    menuBuilder.AddComponentParameter(47, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => SiparisStokYeterlilik?.Init(SiparisDetDataSource.Select(l => l.Id).ToList())));
                    menuBuilder.CloseComponent();
                    menuBuilder.AddMarkupContent(48, "\r\n                    ");

                    menuBuilder.OpenComponent<DxContextMenuItem>(49);
                    menuBuilder.AddComponentParameter(50, "Text", Localizer["teklifaktar"].Value);
                    menuBuilder.AddComponentParameter(51, "IconCssClass", "menu-icon-sort-by menu-icon");
                    // The only asynchronous menu action; the handler awaits TeklifAktar before the
                    // callback completes.
                    menuBuilder.AddComponentParameter(52, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () => await TeklifAktar()));
                    menuBuilder.CloseComponent();
                    menuBuilder.AddMarkupContent(53, "\r\n                    ");

                    menuBuilder.OpenComponent<DxContextMenuItem>(54);
                    menuBuilder.AddComponentParameter(55, "Text", Localizer["tahsilatislemleri"].Value);
                    menuBuilder.AddComponentParameter(56, "IconCssClass", "menu-icon-sort-by menu-icon");
                    menuBuilder.AddComponentParameter(57, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => FaturaKapatAc()));
                    menuBuilder.CloseComponent();
                }));
                // Stores the rendered menu in FooterExtraContextMenu, so the details button below
                // can open it at the mouse position of its click.
                __builder.AddComponentReferenceCapture(58, menu => FooterExtraContextMenu = (DxContextMenu)menu);
                __builder.CloseComponent();
                __builder.AddMarkupContent(59, "\r\n            ");

                __builder.OpenElement(60, "div");
                __builder.AddAttribute(61, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                // While _belgeKullanimda is true, the save, save-and-approve and details buttons
                // are not rendered at all. Only record info, when available, and close remain.
                if (!_belgeKullanimda)
                {
                    __builder.OpenComponent<QuavinexTooltipButton>(62);
                    __builder.AddComponentParameter(63, "TooltipText", Localizer["kaydet"].Value);
                    __builder.AddComponentParameter(64, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2 p-2");
                    __builder.AddComponentParameter(65, "IconCssClass", "fas fa-save fs-4");
                    // Saves through SiparisKaydet with the argument true.
                    __builder.AddComponentParameter(66, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await SiparisKaydet(true)));
                    __builder.CloseComponent();

                    __builder.OpenComponent<QuavinexTooltipButton>(67);
                    __builder.AddComponentParameter(68, "TooltipText", Localizer["kaydetveonayla"].Value);
                    __builder.AddComponentParameter(69, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(70, "IconCssClass", "fas fa-check fs-4");
                    // Approval goes through OnayIslem rather than a save call.
                    __builder.AddComponentParameter(71, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnayIslem()));
                    __builder.CloseComponent();

                    __builder.OpenComponent<QuavinexTooltipButton>(72);
                    __builder.AddComponentParameter(73, "TooltipText", Localizer["detaylar"].Value);
                    __builder.AddComponentParameter(74, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(75, "IconCssClass", "fas fa-angle-up fs-4");
                    // Opens the captured context menu at the click's mouse event position.
                    __builder.AddComponentParameter(76, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) => await FooterExtraContextMenu?.ShowAsync(e)));
                    __builder.CloseComponent();
                }
                // Record info appears only once the loaded order has a creating user. It passes
                // the creator, the modifier and the creation and modification dates and times to
                // KayitBilgisi.
                if (Siparis.a_cuser != null)
                {
                    __builder.OpenComponent<QuavinexTooltipButton>(77);
                    __builder.AddComponentParameter(78, "TooltipText", Localizer["kayitbilgisi"].Value);
                    __builder.AddComponentParameter(79, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(80, "IconCssClass", "fas fa-circle-info fs-4");
                    __builder.AddComponentParameter(81, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => KayitBilgisi?.Init(Siparis.a_cuser, Siparis.a_muser, Siparis.a_cdate, Siparis.a_ctime, Siparis.a_mdate, Siparis.a_mtime)));
                    __builder.CloseComponent();
                }
                __builder.OpenComponent<QuavinexTooltipButton>(82);
                __builder.AddComponentParameter(83, "TooltipText", Localizer["kapat"].Value);
                __builder.AddComponentParameter(84, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(85, "IconCssClass", "fas fa-times fs-4");
                // Closing asks the tab layout to close this page with true. If GetTabLayout
                // returns null, the click does nothing.
                __builder.AddComponentParameter(86, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var page = TabPageManager.GetTabLayout();
                    if (page is not null)
                        await page.ClosePage(this, true);
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
            };
            base.OnInitialized();
        }

        /// <summary>
        /// All loading runs once, after the first render, because only then are the component
        /// references used by Toast and the grid available.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                //URLden gelen parametreleri yakalama
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out long siparis_id);
                // "tur" is the type of the source order and is used only to look it up. "yenitur"
                // is the type the copy becomes.
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out long siparis_tur);
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "yenitur").Value?.ToString(), out long yenitur);

                //Based alınan tur'a göre yeni gidecek Siparise maxid değeri çekilip gönderiliyor
                var response = Api.Send<MaxIdModel>(EndPoints.GetMaxId,
                    ("id", yenitur.ToString()), ("fp", "P"));

                // A max-id failure only raises a toast; MaxId keeps its previous value and loading
                // continues.
                if (response.Status == System.Net.HttpStatusCode.OK
                    && response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(SuccessState.OK)
                    && response.Response?.ICERIK != null)
                {
                    MaxId = response.Response?.ICERIK;
                }
                else
                    Toast?.ShowError(Localizer["siparisturbilgisineerisimedi"]);

                // The order lookup takes a list, and here it holds exactly one id and type pair.
                List<SiparisBilgiRequestModel> list = new List<SiparisBilgiRequestModel>()
            {
                new SiparisBilgiRequestModel()
                {
                    siparis_id = siparis_id,
                    siparis_tur = siparis_tur
                }
            };

                var response1 = Api.Send<SiparisBilgiModel>(EndPoints.GetSiparisBilgi, list);

                // Four conditions must all hold: HTTP OK, DURUM equal to the OK message, non-null
                // content and at least one order. Otherwise the method toasts and returns early.
                // In that case no reset runs, and "id" stays in PageParameters.
                if (response1.Status == System.Net.HttpStatusCode.OK && response1.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(SuccessState.OK)
                    && response1.Response?.ICERIK != null
                    && response1.Response.ICERIK.siparisList.Count > 0)
                {
                    //İlk Table'daki Master Siparis bilgisi
                    Siparis = response1.Response.ICERIK.siparisList.First();

                    //Detay satırlarının geri kalanını dolduralım.
                    var response2 = Api.Send<CariModel>(EndPoints.CariGet, new GetRequestModel<int?>(Siparis.a_cari_id));
                    // The account must come back with a positive id. A failure here, and in the
                    // warehouse, branch and detail lookups below, only raises a toast and does not
                    // stop the copy.
                    if (response2.Status == System.Net.HttpStatusCode.OK && response2.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(SuccessState.OK)
                        && response2.Response?.ICERIK != null
                        && response2.Response.ICERIK.id != null && response2.Response.ICERIK.id > 0)
                    {
                        SiparisCari = response2.Response.ICERIK;
                    }
                    else
                        Toast?.ShowError(Localizer["caribilgilerineerisimedi"]);

                    //Ambar bilgileri
                    var response3 = Api.Send<AmbarModel>(EndPoints.AmbarGet, new GetRequestModel<int?>(Siparis.a_ambar_id));
                    // Warehouse lookup uses the source order's a_ambar_id and requires a positive
                    // id.
                    if (response3.Status == System.Net.HttpStatusCode.OK && response3.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(SuccessState.OK)
                        && response3.Response?.ICERIK != null
                        && response3.Response.ICERIK.id > 0)
                    {
                        SiparisAmbar = response3.Response.ICERIK;
                    }
                    else
                        Toast?.ShowError(Localizer["depobilgilerineerisimedi"]);


                    //Sube Bilgileri
                    var response4 = Api.Send<SubeModel>(EndPoints.SubeGet, new GetRequestModel<int?>(Siparis.a_sube_id));
                    // Branch lookup uses a_sube_id and accepts only a positive id.
                    if (response4.Status == System.Net.HttpStatusCode.OK && response4.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(SuccessState.OK)
                        && response4.Response?.ICERIK != null
                        && response4.Response.ICERIK.id > 0)
                    {
                        SiparisSube = response4.Response.ICERIK;
                    }
                    else
                        Toast?.ShowError(Localizer["subebilgilerineerisimedi"]);


                    //Grid doldurulması
                    var response5 = Api.Send<List<AlinanSiparisDetayResultModel>>(EndPoints.GetAlinanSiparisDetay, new GetAlinanSiparisDetay(Siparis.a_id, Siparis.a_tur));
                    // Lines are fetched with the source a_id and a_tur. This must happen before
                    // those two fields are overwritten further down, or the lookup would use the
                    // new type and id 0.
                    if (response5.Status == System.Net.HttpStatusCode.OK
                        && response5.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(SuccessState.OK)
                        && response5.Response.ICERIK != null)
                    {
                        SiparisDetDataSource = response5.Response.ICERIK;

                        // Each copied line has Statu and Durum cleared and Kapamik set to 0 before
                        // KalemHesapla recalculates it. The new order therefore starts with the
                        // line values recomputed rather than carried over from the source.
                        SiparisDetDataSource.ForEach(item =>
                        {
                            item.Statu = "";
                            item.Durum = "";
                            item.Kapamik = 0;
                            KalemHesapla(item);
                        });
                    }
                    else
                        Toast?.ShowError(Localizer["siparisdetaybilgilerineerisimedi"]);

                    // Renders the loaded source data before the identity fields are reset below.
                    await InvokeAsync(StateHasChanged);
                }
                else
                {
                    Toast?.ShowError(Localizer["boylebirkayitbulunamadi"]);
                    return;
                }

                //Fiyat ve stoklardaki icelikler Siparis icin boşaltıldı.
                Siparis.siparisSatirlari = new List<SiparisBilgiDetayModel>();

                // After siparisSatirlari is emptied, the master takes the new type. This
                // assignment must come before the code lookup, since GetPeriyotZmxLastKod is
                // called with Siparis.a_tur.
                Siparis.a_tur = Convert.ToInt32(yenitur);
                // The id is cleared to 0, so the record no longer carries the source order's id.
                Siparis.a_id = 0;
                Siparis.a_kod = ApiManager.GetPeriyotZmxLastKod(Api, Siparis.a_tur, true)!;
                // Closed and blocked flags are both reset to 0 on the copy.
                Siparis.a_kapat = 0;
                Siparis.a_bloke = 0;
                // The copy starts unapproved, whatever the source order's approval state was.
                BelgeOnay = false;
                // Example: a source document number "3-A100" becomes "4-A100", and "A100" becomes
                // "1-A100".
                Siparis.a_bno = GenereateBelgeNo(Siparis?.a_bno);
                // Removing "id" keeps the source id out of the page parameters once the copy has
                // been prepared.
                PageParameters.Remove("id");
                await InvokeAsync(StateHasChanged);
            }
            // The base handler receives false even on the first render, so any first-render branch
            // it keys on that flag does not run from here.
            await base.OnAfterRenderAsync(false);
        }


        /// <summary>
        /// Works only on the part before the first hyphen and leaves the rest untouched. Null,
        /// empty or whitespace input is returned as it is.
        /// </summary>
        protected string GenereateBelgeNo(string belgeno)
        {
            if (string.IsNullOrWhiteSpace(belgeno))
                return belgeno;

            // Eğer "-" yoksa doğrudan başına 1- eklenir
            if (!belgeno.Contains("-"))
            {
                return "1-" + belgeno;
            }

            // "-" varsa split edip ilk kısmını int yapmaya çalış
            var parts = belgeno.Split('-', 2);
            // Because of the limit of 2, later hyphens stay in parts[1]. For example, "2-ABC-7"
            // splits into "2" and "ABC-7" and yields "3-ABC-7". A leading hyphen such as "-5"
            // gives an empty prefix, fails parsing and falls through to "1--5".
            if (int.TryParse(parts[0], out int prefix))
            {
                prefix += 1;
                // A prefix with a leading zero loses it, for example "09-X" becomes "10-X",
                // because the number is rebuilt from the parsed int.
                return prefix + "-" + parts[1];
            }

            // Sayı değilse direkt başına 1- ekle
            return "1-" + belgeno;
        }

    }
}
