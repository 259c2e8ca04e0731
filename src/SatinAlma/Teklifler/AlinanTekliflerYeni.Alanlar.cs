/*
 * Holds the state and start-up logic of a Blazor tab page for entering or editing a purchase quote
 * with its supplier, depot, branch and item lines. OnInitializedAsync loads currencies, quote
 * statuses and required-field rules, and wires an EditContext that joins fixed checks with those
 * rules. OnCreatingPage reads the tab parameters, sets the lock state, and then either loads a
 * stored quote with its lines or fills defaults and asks for a number. OnAfterRenderAsync acts on
 * the flags these set, validates, and keeps the title current. Several lookups run on Task.Run and
 * return through InvokeAsync.
 */
#region using directives

using System.Net;
using BYMModels.Enums;
using BYMModels.Models.Api;
using BYMModels.Models.BaseBussinesModels;
using BYMModels.Models.Forms;
using BYMModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models;
using Client.Pages.FinansYonetimi.Cari;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.FinansYonetimi.Personel;
using Client.Pages.SatisDagitim.Teklifler;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.Stok;
using Client.Pages.Stok.Depo;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;

#endregion

namespace Client.Pages.SatinAlma.Teklifler
{
    public partial class AlinanTekliflerYeni : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Fields

        protected MessageBox MessageBox;
        protected ToastProvider Toast;
        protected YGrid<VerilenTeklifDetayResultModel> TeklifGrid;
        protected FiyatListesiPopup FiyatListesiPopup;
        protected DovizBilgisiPopup DovizBilgisiPopup;
        protected DepoSubeBazindaStokMiktariPopup DepoSubeBazindaStokMiktariPopup;
        protected StokHareketKayitlariPopup StokHareketKayitlariPopup;
        protected KayitBilgisi KayitBilgisi;
        protected StokBazliFaturaList StokBazliFaturaList;
        protected RevizyonDialog TeklifRevizyonDialog;

        private BymPageSelectBox<StokModel, StokAra> stokSecimi;
        private BymSelectBoxGridDataSource<CariModel, CariListModel, Cari> _cariDataSource;
        private BymSelectBoxGridDataSource<AmbarModel, Depo> _ambarDataSource;
        private BymSelectBoxGridDataSource<PersonelModel, PersonelAra> _personelDataSource;
        /// <summary>
        /// Set once PressedKey is subscribed to ShortcutManager.Pressed, so the handler is added at
        /// most once for this page.
        /// </summary>
        protected bool keyPressedInitalized;
        /// <summary>
        /// Id of the numbering template returned with the document number by BelgeNoGetir; 0 when
        /// the response carries a null id.
        /// </summary>
        protected int NumSablon = 0;
        private bool _belgeOnay = false;
        private bool _belgeKilit = false;
        /// <summary>
        /// Set when the quote is opened without edit permission or when the lock service reports it
        /// already locked; while true, BelgeKilit reads true whatever _belgeKilit holds.
        /// </summary>
        protected bool _belgeKullanimda = false;
        private EditContext editContext;
        private ValidationMessageStore messageStore;
        /// <summary>
        /// Result of the last editContext.Validate call made by ValidateForm.
        /// </summary>
        private bool isFormValid = false;
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        private bool shouldPreventDefault;

        /// <summary>
        /// An approved quote is treated as locked: assigning BelgeOnay copies the same value into
        /// BelgeKilit, so BelgeOnay = true also makes BelgeKilit true and queues a re-render.
        /// </summary>
        protected bool BelgeOnay
        {
            get { return _belgeOnay; }
            set
            {
                _belgeOnay = value;
                BelgeKilit = value;
            }
        }

        protected bool BelgeKilit
        {
            get
            {
                // The in-use flag takes priority, so assigning BelgeKilit = false, as
                // OnCreatingPage does for an unapproved quote, cannot unlock a quote the user may
                // not edit or that is locked elsewhere.
                if (_belgeKullanimda)
                    return true;
                else
                    return _belgeKilit;
            }
            set
            {
                _belgeKilit = value;
                // The re-render is queued through InvokeAsync so the setter works whichever thread
                // assigns it.
                InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Set when the page must not stay open for editing: no quote statuses defined, or the
        /// quote locked elsewhere. OnAfterRenderAsync reads it on the first render.
        /// </summary>
        protected bool BelgeKapat { get; set; } = false;

        protected bool LoadingPanelVisible { get; set; } = false;

        protected double kiskontotoplam { get; set; }

        protected double kdvtoplami { get; set; }

        protected double geneltoplam { get; set; }


        protected double toplam { get; set; }

        protected double giskontotoplam { get; set; }

        protected double doviztop { get; set; }



        /// <summary>
        /// Generated once per page instance, so each open copy of the page has its own values.
        /// </summary>
        protected string TabGuid_Teklif = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Detay = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Cari = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Firma = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_BelgeBag = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Sevkiyat = Utilities.Extensions.GenerateGuid();

        protected Dictionary<int, string> BagliBelgeler_BelgeListesi { get; set; } =
            new Dictionary<int, string>();

        /// <summary>
        /// Starts on 34, the first key of BagliBelgeler_BelgeListesi filled in OnInitializedAsync.
        /// </summary>
        protected int? BagliBelgeler_SeciliBelge { get; set; } = 34;


        protected string BelgeKapatMesaj { get; set; } = "";



        /// <summary>
        /// The quote header being edited; a stored quote replaces this instance in OnCreatingPage,
        /// while a new one keeps it and gets its defaults there.
        /// </summary>
        protected QUAVINEXModels.Models.Api.TeklifBilgiMasterModel Teklif = new QUAVINEXModels.Models.Api.TeklifBilgiMasterModel();
        /// <summary>
        /// Item lines of the quote; for a stored quote they are filled by a background request, and
        /// each line is then passed to KalemHesapla.
        /// </summary>
        protected List<VerilenTeklifDetayResultModel> TeklifDetDataSource = new List<VerilenTeklifDetayResultModel>();
        /*Select Boxlara dışarıdan SelectPopup Funcționlarını ekler*/
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        /// <summary>
        /// For a stored quote only its id is set, from a_cari_id; a supplier passed in the cari
        /// parameter replaces the whole model.
        /// </summary>
        protected CariModel TeklifCari = new CariModel();
        /// <summary>
        /// Its id and the branch id are sent to the numbering service by BelgeNoGetir.
        /// </summary>
        protected AmbarModel TeklifAmbar = new AmbarModel();
        protected SubeModel TeklifSube = new SubeModel();
        /// <summary>
        /// Filled in the background by OnCreatingPage; its Adi and the document number form the tab
        /// title.
        /// </summary>
        protected MaxIdModel MaxId = new MaxIdModel();
        /// <summary>
        /// Currency whose name KalemEkle copies into each new line.
        /// </summary>
        protected DovizResultModel Doviz = new DovizResultModel();
        protected List<DovizResultModel> DovizList = new List<DovizResultModel>();
        protected PersonelModel Personel = new PersonelModel();
        protected FListemModel TeklifFiyatListesi = new FListemModel();
        protected List<TevkifatModel> TevkifatList = new List<TevkifatModel>();
        /// <summary>
        /// For a stored quote, the entry of TevkifatList whose id matches a_tevtur, or an empty
        /// model when none matches.
        /// </summary>
        protected TevkifatModel Tevkifat = new TevkifatModel();
        /// <summary>
        /// Both default to 2 and are overwritten in OnCreatingPage from the unit-price precision
        /// setting.
        /// </summary>
        protected int BRF_BASAMAK = 2;
        protected int BASAMAK = 2;

        /// <summary>
        /// Required-field rules for form ALTEKLIF; only rules with deger true are enforced by the
        /// validation handler.
        /// </summary>
        protected List<ZorunluAlanlarModel> ZorunluAlanlarData { get; set; } = new List<ZorunluAlanlarModel>();
        protected int GenelIskontoTur { get; set; } = 1;
        /// <summary>
        /// Indexes of tabs holding a missing required field, rebuilt on every validation; an index
        /// is added once per failing field, so it can appear more than once.
        /// </summary>
        protected List<int> InvalidTabs { get; set; } = new List<int>();

        /// <summary>
        /// Replaced by a localized text in OnInitializedAsync, and after later renders by the
        /// numbering name and document number.
        /// </summary>
        public string Title { get; set; } = "Alınan Teklifler Yeni Kayıt";
        public string Id { get; set; } = "satinalma_teklifler_alinanteklifleryenipage";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.SaveCancel;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public bool FromPopup { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        List<GridColumnConfig> FaturaGridColumns { get; set; } = new List<GridColumnConfig>();
        #endregion

        protected override async Task OnInitializedAsync()
        {
            _cariDataSource = modernSelectBoxGridDataSources.Cari();
            _ambarDataSource = modernSelectBoxGridDataSources.Ambar();
            _personelDataSource = modernSelectBoxGridDataSources.Personel();

            InitializeColumnConfigs();

            Title = Localizer["alinanteklifleryenikayit"];
            BelgeKapatMesaj = Localizer["belgebaskakullanicitarafindankullanilmaktaduzenlenemez"];
            // The document types YeniBelgeOlustur links the quote to: purchase order, invoice and
            // waybill.
            BagliBelgeler_BelgeListesi = new Dictionary<int, string>()
            {
              {34, Localizer["verilensiparisler"]},
              {17, Localizer["alisfaturasi"]},
              {43, Localizer["alisirsaliyesi"]}
            };


            SetFooterButtons();

            // A failed currency request leaves DovizList as the empty list it starts with, and no
            // error is shown.
            var dovizListeRequest = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
            if (dovizListeRequest.Status == HttpStatusCode.OK &&
                dovizListeRequest.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS) &&
                dovizListeRequest.Response.ICERIK != null)
            {
                DovizList = dovizListeRequest.Response.ICERIK;
            }

            var teklifDurumlari = Api.Send<List<TeklifDurumModel>>(EndPoints.TeklifDurumGetList);
            if (teklifDurumlari.Status == HttpStatusCode.OK &&
                teklifDurumlari.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS) &&
                teklifDurumlari.Response.ICERIK != null)
            {
                // Only a successful call returning an empty list closes the page; a failed request
                // leaves it open.
                if (teklifDurumlari.Response.ICERIK.Count == 0)
                {
                    // With no quote statuses defined the page cannot be used. The message set
                    // here is matched in OnAfterRenderAsync to open the status page and close this
                    // one.
                    BelgeKapat = true;
                    BelgeKapatMesaj = Localizer["teklifdurumtanimlariyapilmamislutfenteklifdurumlarinitanimlayin"];
                }
            }

            // When this request fails, ZorunluAlanlarData stays empty and only the fixed checks
            // below apply.
            var zorAlanlar = Api.Send<List<ZorunluAlanlarModel>>(EndPoints.ZorunluAlanlarGetList, ("form", "ALTEKLIF"));

            if (zorAlanlar.Status == HttpStatusCode.OK &&
    zorAlanlar.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS) &&
    zorAlanlar.Response.ICERIK != null)
            {
                ZorunluAlanlarData = zorAlanlar.Response.ICERIK;

            }

            // Field CSS comes from CustomFieldCssClassProvider; validation is done by the handler
            // below, which runs each time editContext.Validate is called.
            editContext = new EditContext(Teklif);
            messageStore = new ValidationMessageStore(editContext);
            editContext.SetFieldCssClassProvider(new CustomFieldCssClassProvider());
            editContext.OnValidationRequested += (sender, args) =>
            {
                // Messages are cleared first so each pass reports only the fields that are still
                // invalid.
                messageStore.Clear();

                if (string.IsNullOrWhiteSpace(Teklif.a_kod))
                {
                    var fieldIdentifier = new FieldIdentifier(Teklif, nameof(Teklif.a_kod));
                    messageStore.Add(fieldIdentifier, "Kod boş olamaz.");
                }


                if (string.IsNullOrWhiteSpace(Teklif.a_bno))
                {
                    var fieldIdentifier = new FieldIdentifier(Teklif, nameof(Teklif.a_bno));
                    messageStore.Add(fieldIdentifier, "Belge No boş olamaz.");
                }


                // a_tarih is checked through its string form, which is empty only when the value
                // is null.
                if (string.IsNullOrWhiteSpace(Teklif.a_tarih.ToString()))
                {
                    var fieldIdentifier = new FieldIdentifier(Teklif, nameof(Teklif.a_tarih));
                    messageStore.Add(fieldIdentifier, "Tarih boş olamaz.");
                }


                // The supplier is checked on TeklifCari, where the selection lives until
                // TeklifKaydet copies it into a_cari_id. The message is still attached to
                // a_cari_id so it shows on that field.
                if (TeklifCari.id == 0 || TeklifCari.id == null)
                {
                    var fieldIdentifier = new FieldIdentifier(Teklif, nameof(Teklif.a_cari_id));
                    messageStore.Add(fieldIdentifier, "Cari boş olamaz.");
                }

                // Depot and branch count as empty when null or 0; a new quote starts on the user's
                // ids or 0, so a user with no depot fails here until one is picked.
                if (Teklif.a_ambar_id == 0 || Teklif.a_ambar_id == null)
                {
                    var fieldIdentifier = new FieldIdentifier(Teklif, nameof(Teklif.a_ambar_id));
                    messageStore.Add(fieldIdentifier, "Depo boş olamaz.");
                }

                if (Teklif.a_sube_id == 0 || Teklif.a_sube_id == null)
                {
                    var fieldIdentifier = new FieldIdentifier(Teklif, nameof(Teklif.a_sube_id));
                    messageStore.Add(fieldIdentifier, "Şube boş olamaz.");
                }

                // Rebuilt on each pass, so a tab leaves the list as soon as its fields are filled.
                InvalidTabs.Clear();

                ZorunluAlanlarData.ForEach(item =>
                {

                    // A rule whose input name maps to no property, or to a name Teklif lacks, is
                    // skipped; Item1 of the mapping is the property name and Item3 the tab index
                    // recorded on failure.
                    if (item.deger == true)
                    {

                        var propInfoForModel = ZorunluAlanlar_R1InputToModelProp(item.obje);

                        if (propInfoForModel != null)
                        {
                            var propName = propInfoForModel.Value.Item1;
                            var propInfo = Teklif.GetType().GetProperty(propName);
                            if (propInfo != null)
                            {
                                var propValue = propInfo.GetValue(Teklif)?.ToString();

                                // A value whose string form is "0" also counts as missing, so a
                                // numeric id left at 0 is reported just like an empty text.
                                if (string.IsNullOrWhiteSpace(propValue) || propValue == "0")
                                {
                                    var fieldIdentifier = new FieldIdentifier(Teklif, propInfo.Name);
                                    messageStore.Add(fieldIdentifier, item.metin + " boş olamaz!");

                                    InvalidTabs.Add(propInfoForModel.Value.Item3);
                                }
                            }
                        }
                    }
                });

            };
            // Every field change revalidates the whole form and refreshes the tab layout through
            // ValidateForm.
            editContext.OnFieldChanged += async (sender, args) =>
            {
                await ValidateForm();
            };
            await base.OnInitializedAsync();
        }

        private async Task ValidateForm()
        {
            // Validate raises OnValidationRequested, so this runs the handler above and returns
            // true only when no messages remain.
            isFormValid = editContext.Validate();
            StateHasChanged();
            await ChangeState();
        }

        public virtual async Task ChangeState()
        {
            // When no tab layout is found, only this component re-renders.
            var page = TabPageManager.GetTabLayout();
            if (page != null)
            {
                await page.RefreshPage(this);
            }
            StateHasChanged();
        }


        protected override void OnAfterRender(bool firstRender)
        {
            base.OnAfterRender(firstRender);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Only the missing-status case closes the page and opens the status page; a quote
                // locked elsewhere shows the error toast and stays open, with BelgeKilit reading
                // true.
                if (BelgeKapat)
                {
                    Toast?.ShowError(BelgeKapatMesaj);
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                        if (BelgeKapatMesaj == Localizer["teklifdurumtanimlariyapilmamislutfenteklifdurumlarinitanimlayin"])
                        {
                            await layout.OpenPage<TeklifDurum>();
                            // Returning here skips the shortcut subscription and validation, so a
                            // closed page never subscribes to ShortcutManager.
                            await layout.ClosePage(this, false);
                            return;
                        }
                }

                if (!keyPressedInitalized)
                {
                    ShortcutManager.Pressed += PressedKey;
                    keyPressedInitalized = true;
                }
                // Validates once after the first render so required-field messages show before any
                // edit.
                await ValidateForm();
            }
            else
            {
                // Later renders build the title from the numbering name and number, e.g. Adi
                // "Teklif" and a_bno "T001" give "Teklif [ T001 ]"; the layout is refreshed only
                // when this text changes, so a re-render does not set off another refresh.
                var title = this.MaxId.Adi + " [ " + this.Teklif.a_bno + " ]";
                if (this.Title != title)
                {
                    this.Title = title;
                    var page = TabPageManager.GetTabLayout();
                    if (page != null)
                    {
                        await page.RefreshPage(this);
                    }
                }
            }
            await base.OnAfterRenderAsync(firstRender);
        }


        /// <summary>
        /// Reads id, tur and cari from the page parameters. A missing or unparsable value stays 0.
        /// A non-zero id opens an existing quote; otherwise a new one is prepared.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            long tur;
            long id;

            // An empty dictionary replaces null parameters so the lookups and ContainsKey below
            // can run.
            e.Parameters ??= new();

            var user = ((CustomAuthStateProvider)authProvider).UserFrm;

            // A missing key yields a default pair whose Value is null, so TryParse fails and the
            // variable stays 0.
            long.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out id);
            long.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out tur);
            long.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "cari").Value?.ToString(), out long cari);

            // Locking applies only to a stored quote, which needs both id and tur. A "lock"
            // parameter is consumed and removed, and every lock check is skipped for this opening.
            if (id != 0 && tur != 0)
            {
                if (e.Parameters.ContainsKey("lock"))
                    e.Parameters.Remove("lock");
                else
                {
                    // Without edit permission the quote opens read-only: _belgeKullanimda makes
                    // BelgeKilit read true from then on.
                    if (!permissionManager.HasPermission("SatinAlma.AlinanTeklifler.Duzenle"))
                    {
                        BelgeKilit = true;
                        _belgeKullanimda = true;
                    }
                    else
                    {
                        var kilitRequest = Api.Send<BelgeKilitModel>(EndPoints.KilitGet, ("tur", tur.ToString()), ("id", id.ToString()));
                        // Any returned lock record means the quote is already locked, so the page
                        // reports it on the first render and stays read-only.
                        if (kilitRequest.Status == HttpStatusCode.OK && kilitRequest.Response != null && kilitRequest.Response.ICERIK != null)
                        {
                            BelgeKapat = true;

                            _belgeKullanimda = true;
                        }
                        else
                        {
                            // Otherwise the lock is taken in the background with the quote type,
                            // id and this page's Id, and the page does not wait for it.
                            Task.Run(delegate
                            {
                                ApiManager.BelgeKilitle(Api, "TEKLIFLER", Convert.ToInt32(tur), Convert.ToInt32(id), this.Id, 0);
                            });
                        }
                    }
                }
            }

            // The setting is a numeric format string such as "N4"; removing the N leaves "4", so
            // both BASAMAK and BRF_BASAMAK become 4. Anything other than digits left after the N
            // makes Convert.ToInt32 throw.
            var basamak = parametreler.GetBirimFiyatKurusHassasiyet().Replace("N", "");
            BASAMAK = Convert.ToInt32(basamak);
            BRF_BASAMAK = Convert.ToInt32(basamak);

            // Not awaited: the numbering name may arrive after the page is shown, and the title
            // catches up on a later render.
            Task.Run(delegate
            {
                var maxIdRequest = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", tur.ToString()), ("fp", "P"));
                if (maxIdRequest.Status == HttpStatusCode.OK)
                {
                    if (maxIdRequest.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS) && maxIdRequest.Response.ICERIK != null)
                    {
                        this.MaxId = maxIdRequest.Response.ICERIK;
                        InvokeAsync(this.StateHasChanged);
                        return;
                    }
                }
                Toast?.ShowError(Localizer["teklifturbilgisineerisilemedi"]);
            });


            // Kept in a variable because a stored quote awaits it before looking up its tevkifat
            // entry; a new quote never waits for it.
            Task tevkifatYukleme = Task.Run(delegate
            {
                var vergiTevkifat = Api.Send<List<TevkifatModel>>(EndPoints.AzureTevkifatGetList);
                if (vergiTevkifat.Status == HttpStatusCode.OK)
                {
                    if (vergiTevkifat.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS) && vergiTevkifat.Response.ICERIK != null)
                    {
                        this.TevkifatList = vergiTevkifat.Response.ICERIK;
                        InvokeAsync(this.StateHasChanged);
                        return;
                    }
                }
                Toast?.ShowError(Localizer["tevkifatbilgilerineerisilemedi"]);
            });

            if (id != 0)
            {
                var Faturalar = new List<TeklifBilgiRequestModel>
                {
                    new ()
                    {
                        teklif_id = id,
                        teklif_tur=tur
                    }
                };
                // The request carries a list holding one id and type pair.
                var teklifRequest = Api.Send<TeklifBilgiModel>(EndPoints.GetTeklifBilgi, Faturalar);
                if (teklifRequest.Status == HttpStatusCode.OK)
                {
                    if (teklifRequest.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS) && teklifRequest.Response.ICERIK != null)
                    {
                        if (teklifRequest.Response.ICERIK.teklifList.Count > 0)
                        {
                            // Only the first quote returned is used. The branch is copied only
                            // when it is set and non-zero, so TeklifSube otherwise keeps its
                            // current id.
                            this.Teklif = teklifRequest.Response.ICERIK.teklifList.First();
                            TeklifCari.id = Teklif.a_cari_id;
                            this.TeklifAmbar.id = this.Teklif.a_ambar_id ?? 0;
                            if (this.Teklif.a_sube_id != null && this.Teklif.a_sube_id != 0)
                                this.TeklifSube.id = this.Teklif.a_sube_id.Value;

                            this.StateHasChanged();

                            // Also sets BelgeKilit, so an approved quote (a_kesin 1) opens
                            // locked.
                            this.BelgeOnay = (this.Teklif.a_kesin == 1);
                            // Lines load in the background; each line's KalemHesapla call is sent
                            // to the render thread through InvokeAsync, one call per line.
                            Task.Run(delegate
                            {
                                var teklifDetRequest = Api.Send<List<VerilenTeklifDetayResultModel>>(EndPoints.GetVerilenTeklifDetay, new {teklifId = Teklif.a_id, teklifTur = Teklif.a_tur });
                                if (teklifDetRequest.Status == HttpStatusCode.OK)
                                {
                                    if (teklifDetRequest.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS) && teklifDetRequest.Response.ICERIK != null)
                                    {
                                        this.TeklifDetDataSource = teklifDetRequest.Response.ICERIK;
                            
                                        this.TeklifDetDataSource.ForEach((item) => 
                                        {
                                            InvokeAsync(() => KalemHesapla(item));
                                        });
                                        return;
                                    }
                                }
                                Toast?.ShowError(Localizer["teklifdetaybilgilerineerisilemedi"]);
                            });

                            // The tevkifat lookup needs TevkifatList, so the load started above is
                            // awaited here; if it failed, the list is empty and Tevkifat becomes
                            // an empty model.
                            await tevkifatYukleme;
                            Tevkifat = TevkifatList.Find(l => l.id == this.Teklif.a_tevtur) ?? new();

                            // Reapplies the approval lock; for an unapproved quote BelgeKilit
                            // still reads true while _belgeKullanimda is set.
                            if (this.Teklif.a_kesin != 1)
                            {
                                this.BelgeKilit = false;
                            }
                            else
                            {
                                this.BelgeKilit = true;
                            }
                            InvokeAsync(this.StateHasChanged);
                            return;
                        }
                    }
                }
                // Reached when the request fails, reports no success, or returns no quote.
                Toast?.ShowError(Localizer["boylebirkayitbulunamadi"]);
            }
            else
            {
                // A new quote starts on the user's depot and branch (0 when unknown), with
                // currency id 0 at rate 1, today's dates, status 1, zero totals and empty address
                // texts.
                Teklif.a_ambar_id = user?.DepoId ?? 0;
                Teklif.a_sube_id = user?.SubeId ?? 0;
                Teklif.a_did = 0;
                Teklif.a_dkur = 1;
                Teklif.a_tarih = DateTime.Now;
                Teklif.a_teslim = DateTime.Now;
                Teklif.a_bloke = 0;
                Teklif.a_kesin = 0;
                Teklif.a_tevtur = 0;
                Teklif.a_durum = 1;
                Teklif.a_personel = 0;
                Teklif.a_giskonto = 0;
                Teklif.a_isktop = 0;
                Teklif.a_kdvtop = 0;
                Teklif.a_tuttop = 0;

                Teklif.a_ustyazi = "";
                Teklif.a_is_odesek = "";
                Teklif.a_is_sevsek = "";
                Teklif.a_is_ambsek = "";
                Teklif.a_is_naksek = "";

                Teklif.a_asfcari = "";
                Teklif.a_asftelefon = "";
                Teklif.a_asfadres1 = "";
                Teklif.a_asfadres2 = "";
                Teklif.a_asfvno = "";
                Teklif.a_asfvda = "";

                Teklif.a_arfcari = "";
                Teklif.a_arftelefon = "";
                Teklif.a_arfadres1 = "";
                Teklif.a_arfadres2 = "";
                Teklif.a_arfvno = "";
                Teklif.a_arfvda = "";

                // tur comes from the parameters and is 0 when absent; the same value goes to
                // GetFaturaKod and to the numbering request.
                Teklif.a_tur = Convert.ToInt32(tur);
                Teklif.a_fl_id = 0;

                Teklif.a_kod = ApiManager.GetFaturaKod(Api, Teklif.a_tur);

                if (cari != 0)
                {
                    bool cariBulundu = false;
                    // The supplier counts as found only when a positive id comes back, so a
                    // returned id of 0 or null leaves a_cari_id and TeklifCari unchanged.
                    var cariRequest = Api.Send<CariModel>(EndPoints.CariGet, new { id = cari });
                    if (cariRequest.Status == HttpStatusCode.OK)
                    {
                        if (cariRequest.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS) && cariRequest.Response.ICERIK != null)
                        {
                            if ((cariRequest.Response.ICERIK.id ?? 0) > 0)
                            {
                                Teklif.a_cari_id = cariRequest.Response.ICERIK.id;
                                this.TeklifCari = cariRequest.Response.ICERIK;
                                cariBulundu = true;
                            }
                        }
                    }
                    // CariBilgisiDoldur still runs when the supplier could not be loaded.
                    if (!cariBulundu)
                        Toast?.ShowError(Localizer["caribilgilerineerisilemedi"]);
                    CariBilgisiDoldur();
                }

                // A new quote starts editable; _belgeKullanimda is set only for stored quotes, so
                // nothing overrides this.
                BelgeKilit = false;

                // Called after the supplier, branch and depot are set because all three are sent
                // to the numbering service.
                BelgeNoGetir();

                InvokeAsync(this.StateHasChanged);
            }
        }

        private async void PressedKey(object sender, ShortcutEventArgs e)
        {
        }

        /// <summary>
        /// Requests the next document number for the type, supplier, branch and depot. It stores
        /// the number and the template id, then notifies the a_bno change so the "Belge No" message
        /// clears.
        /// </summary>
        protected virtual async Task BelgeNoGetir()
        {
            // The ids come from TeklifCari, TeklifSube and TeklifAmbar rather than from the
            // matching Teklif fields.
            var numaratorRequest = Api.Send<NumaratorGetModel>(EndPoints.NumaratorGetNo, [("tur", Teklif.a_tur.ToString()), ("fp", "p"), ("cari", TeklifCari.id.ToString()), ("sube", TeklifSube.id.ToString()), ("depo", TeklifAmbar.id.ToString())]);
            if (numaratorRequest.Status == HttpStatusCode.OK)
            {
                if (numaratorRequest.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS))
                {
                    Teklif.a_bno = numaratorRequest.Response?.ICERIK.numara;
                    NumSablon = numaratorRequest.Response?.ICERIK.id ?? 0;
                    // NotifyFieldChanged also fires OnFieldChanged, which runs ValidateForm, and
                    // the Validate call refreshes the messages at once on the render thread.
                    await InvokeAsync(() =>
                    {
                        StateHasChanged();
                        editContext.NotifyFieldChanged(FieldIdentifier.Create(() => Teklif.a_bno));
                        editContext.Validate();
                    });
                }
            }
        }

        protected virtual void DeleteTeklifDet(int index)
        {
            // GetDataItem takes a grid row index, so the line is found by its grid position; if
            // the grid is null or the item is not in the list, Remove finds nothing and the list
            // stays as it was.
            this.TeklifDetDataSource.Remove((VerilenTeklifDetayResultModel)this.TeklifGrid?.GetDataItem(index));
        }

        /// <summary>
        /// Fills the line the grid edits from the picked stock, with the fields the purchase grid
        /// shows (as the purchase request does): code, name, unit, quantity, purchase price and VAT
        /// rate, the currency of the quote; a stock stopped or passive is refused.
        /// </summary>
        protected virtual void KalemEkle(VerilenTeklifDetayResultModel row, StokModel stok, double Miktar)
        {
            // A missing stock, or one with id 0, leaves the row untouched.
            if (stok is null || stok.id == 0)
                return;
            // The row keeps its other values, but its sid is cleared and its amounts are
            // recomputed.
            if (stok.a_akpas == "0")
            {
                Toast?.ShowError(Localizer["stokpasiftir"]);
                row.sid = 0;
                KalemHesapla(row);
                return;
            }
            row.sid = stok.id;
            row.skod = stok.kod;
            row.sadi = stok.adi;
            row.smik = Miktar;
            row.sbrm = stok.a_birim;
            row.sabirim = stok.a_birim;
            row.sbrmmik = Miktar;
            // A multiplier of 1 makes the unit quantity equal the base quantity, e.g. Miktar 5
            // gives smik 5 and sbrmmik 5, with both prices set to the stock's purchase price.
            row.sbrmcarp = 1;
            row.sfiyat = stok.a_afiyat;
            row.sbrmfiy = stok.a_afiyat;
            row.skdvo = stok.a_alkdvor ?? 0;
            // The line takes the quote's currency, falling back to id 0 at rate 1 when the header
            // has none.
            row.sdovtur = Teklif.a_did ?? 0;
            row.sdovkur = Teklif.a_dkur ?? 1;
            row.sdovadi = Doviz.adi;
            // The save sends the line under its stored names.
            row.a_stok_id = stok.id;
            row.a_stok_kod = stok.kod;
            // TeklifSiraDuzelt runs before KalemHesapla, and the re-render is queued last so the
            // grid shows the finished row.
            TeklifSiraDuzelt(row);
            KalemHesapla(row);
            InvokeAsync(StateHasChanged);
        }




    }



}
