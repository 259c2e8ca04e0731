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
using Client.Pages.SatinAlma.Teklifler;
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

namespace Client.Pages.SatisDagitim.Teklifler
{
    public partial class VerilenTeklifYeni : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Fields

        /// <summary>
        /// Component references used for dialogs, toasts and grids. `Toast` is called with `?.` in
        /// most places, so a message raised while it is still null is skipped instead of throwing.
        /// </summary>
        protected MessageBox MessageBox;
        protected ToastProvider Toast;
        protected YGrid<VerilenTeklifDetayResultModel> TeklifGrid;
        protected GridView RevizyonGrid;
        protected FiyatListesiPopup FiyatListesiPopup;
        protected DovizBilgisiPopup DovizBilgisiPopup;
        protected DepoSubeBazindaStokMiktariPopup DepoSubeBazindaStokMiktariPopup;
        protected StokHareketKayitlariPopup StokHareketKayitlariPopup;
        protected KayitBilgisi KayitBilgisi;
        protected StokBazliFaturaList StokBazliFaturaList;
        protected RevizyonDialog TeklifRevizyonDialog;

        /// <summary>
        /// Select box sources for customer, depot and staff, created once in `OnInitializedAsync`.
        /// </summary>
        private BymPageSelectBox<CariModel, CariAra> cariSecimi;
        private BymPageSelectBox<StokModel, StokAra> stokSecimi;
        private BymSelectBoxGridDataSource<CariModel, CariListModel, Cari> _cariDataSource;
        private BymSelectBoxGridDataSource<AmbarModel, Depo> _ambarDataSource;
        private BymSelectBoxGridDataSource<PersonelModel, PersonelAra> _personelDataSource;
        /// <summary>
        /// Guards the subscription of `PressedKey` to `ShortcutManager.Pressed`, so repeated
        /// first-render handling adds the handler only once.
        /// </summary>
        protected bool keyPressedInitalized;
        /// <summary>
        /// Holds the id returned by the numbering request in `BelgeNoGetir`; `KalemEkle` adds a
        /// line only while the detail count is below this value.
        /// </summary>
        protected int NumSablon = 0;
        private bool _belgeOnay = false;
        private bool _belgeKilit = false;
        /// <summary>
        /// Set when the user lacks edit permission or another lock record exists; while true,
        /// `BelgeKilit` reads as true whatever `_belgeKilit` holds.
        /// </summary>
        protected bool _belgeKullanimda = false;
        /// <summary>
        /// The edit context is bound to `Teklif` in `OnInitializedAsync`; `isFormValid` keeps the
        /// result of the latest `Validate` call made by `ValidateForm`.
        /// </summary>
        private EditContext editContext;
        private ValidationMessageStore messageStore;
        private bool isFormValid = false;
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        private bool shouldPreventDefault;

        /// <summary>
        /// Approval and lock move together: setting `BelgeOnay` to true also locks the form through
        /// the `BelgeKilit` setter, and setting it to false unlocks it.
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

        /// <summary>
        /// Effective lock state. For example, `OnCreatingPage` sets `BelgeKilit = false` for an
        /// unapproved quote, but if `_belgeKullanimda` was set earlier the getter still returns
        /// true, so the form stays read-only.
        /// </summary>
        protected bool BelgeKilit
        {
            get
            {
                if (_belgeKullanimda)
                    return true;
                else
                    return _belgeKilit;
            }
            set
            {
                _belgeKilit = value;
                // Re-render is queued through `InvokeAsync` so the setter also works when called
                // from code running off the renderer's context.
                InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// When true, the first render shows `BelgeKapatMesaj` as an error. It is set when another
        /// lock record exists for the document or when no quote statuses are defined.
        /// </summary>
        protected bool BelgeKapat { get; set; } = false;

        protected bool LoadingPanelVisible { get; set; } = false;

        /// <summary>
        /// Totals consumed by `TeklifKaydet`: `giskontotoplam`, `kdvtoplami` and `geneltoplam` are
        /// saved as `a_isktop`, `a_kdvtop` and `a_tuttop`. `kiskontotoplam` is saved as `a_gtutar`
        /// and is also the base used to share totals across rows for the two special quote types.
        /// </summary>
        protected double kiskontotoplam { get; set; }

        protected double kdvtoplami { get; set; }

        protected double geneltoplam { get; set; }

        protected double aratoplam { get; set; }

        protected double toplam { get; set; }

        protected double giskontotoplam { get; set; }

        protected double doviztop { get; set; }

        protected double tevkifattutari { get; set; }

        #endregion

        /// <summary>
        /// Prepares lookups, labels, footer, reference data and validation before the page is used;
        /// each lookup request is synchronous and leaves its target unchanged on any failure.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            _cariDataSource = modernSelectBoxGridDataSources.Cari();
            _ambarDataSource = modernSelectBoxGridDataSources.Ambar();
            _personelDataSource = modernSelectBoxGridDataSources.Personel();

            InitializeColumnConfigs();

            // Initial tab title; once the form is rendered, later renders replace it with the
            // numbering type name plus the document number.
            Title = Localizer["verlenteklifyenikayit"];
            // The default close message is the one for a document already held by another user; it
            // is overwritten when no quote statuses exist.
            BelgeKapatMesaj = Localizer["belgebaskakullanicitarafindankullanilmaktaduzenlenemez"];
            // Labels for linked-document types, keyed by the integer value of `NUMTURU`.
            BagliBelgeler_BelgeListesi = new Dictionary<int, string>()
            {
              {(int)NUMTURU.SATINALMAFATURASI, Localizer["satisfaturasi"]},
              {(int)NUMTURU.TEKLIFSATIS, Localizer["satisfisi"]},
              {(int)NUMTURU.SATINALMASIPARIS, Localizer["alinansiparisler"]},
              {(int)NUMTURU.SATINALMAIRSALIYESI, Localizer["satisirsaliyesi"] }
            };


            SetFooterButtons();

            // The currency list is needed later by `TeklifKaydet`, which looks up the currency
            // code by `a_did`.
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
                // An empty status list makes the page unusable: the first render sees this
                // message, opens the status definition page and closes this tab.
                if (teklifDurumlari.Response.ICERIK.Count == 0)
                {
                    BelgeKapat = true;
                    BelgeKapatMesaj = Localizer["teklifdurumtanimlariyapilmamislutfenteklifdurumlarinitanimlayin"];
                }
            }

            // Mandatory-field rules are requested for the form key "VERSIPARIS"; the validation
            // handler below and the unit check in `TeklifKaydet` read them.
            var zorAlanlar = Api.Send<List<ZorunluAlanlarModel>>(EndPoints.ZorunluAlanlarGetList, ("form", "VERSIPARIS"));

            if (zorAlanlar.Status == HttpStatusCode.OK &&
    zorAlanlar.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS) &&
    zorAlanlar.Response.ICERIK != null)
            {
                ZorunluAlanlarData = zorAlanlar.Response.ICERIK;

            }

            editContext = new EditContext(Teklif);
            messageStore = new ValidationMessageStore(editContext);
            editContext.SetFieldCssClassProvider(new CustomFieldCssClassProvider());
            // Every `Validate` call clears all messages and rebuilds them from current values, so
            // a fixed field no longer shows a stale error.
            editContext.OnValidationRequested += (sender, args) =>
            {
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


                if (string.IsNullOrWhiteSpace(Teklif.a_tarih.ToString()))
                {
                    var fieldIdentifier = new FieldIdentifier(Teklif, nameof(Teklif.a_tarih));
                    messageStore.Add(fieldIdentifier, "Tarih boş olamaz.");
                }


                // The customer check reads `TeklifCari.id`, the selected customer, while the
                // message is attached to the `a_cari_id` field so it shows beside that input.
                if (TeklifCari.id == 0 || TeklifCari.id == null)
                {
                    var fieldIdentifier = new FieldIdentifier(Teklif, nameof(Teklif.a_cari_id));
                    messageStore.Add(fieldIdentifier, "Cari boş olamaz.");
                }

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

                // `InvalidTabs` is rebuilt on each validation and receives the tab index of each
                // failing mandatory field.
                InvalidTabs.Clear();

                // For each rule with `deger` true, `obje` is mapped to a tuple whose `Item1` is a
                // `Teklif` property name and `Item3` a tab index. A value counts as missing when
                // it is null, whitespace or "0", so for example `a_personel = 0` fails a mandatory
                // staff rule. Rules without a mapping or without a matching property are skipped.
                ZorunluAlanlarData.ForEach(item =>
                {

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
            // Any field edit re-runs full validation and refreshes the tab layout.
            editContext.OnFieldChanged += async (sender, args) =>
            {
                await ValidateForm();
            };
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Runs the validation handler, re-renders, then asks the tab layout to refresh so its
        /// validity markers follow the form state.
        /// </summary>
        private async Task ValidateForm()
        {
            isFormValid = editContext.Validate();
            StateHasChanged();
            await ChangeState();
        }

        /// <summary>
        /// Refreshes this page inside the tab layout when one exists, then re-renders; with no
        /// layout only the re-render happens.
        /// </summary>
        public virtual async Task ChangeState()
        {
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

        /// <summary>
        /// The first render handles a closed document, subscribes the shortcut handler once and
        /// validates. Later renders keep the tab title in step with the document number.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                if (BelgeKapat)
                {
                    Toast?.ShowError(BelgeKapatMesaj);
                    var layout = TabPageManager.GetTabLayout();
                    // Only the missing-status case opens `TeklifDurum` and closes this tab. For
                    // the lock case only the error toast is shown, and the page stays open
                    // read-only.
                    if (layout != null)
                        if (BelgeKapatMesaj == Localizer["teklifdurumtanimlariyapilmamislutfenteklifdurumlarinitanimlayin"])
                        {
                            await layout.OpenPage<TeklifDurum>();
                            await layout.ClosePage(this, false);
                            // Returning here skips the shortcut subscription and the initial
                            // validation for a tab that is being closed.
                            return;
                        }
                }

                if (!keyPressedInitalized)
                {
                    ShortcutManager.Pressed += PressedKey;
                    keyPressedInitalized = true;
                }
                // The initial validation marks empty required fields as soon as the form appears.
                await ValidateForm();
            }
            else
            {
                // The title is `MaxId.Adi` followed by the number in brackets, for example name
                // "X" and number "A1" give "X [ A1 ]". The layout refreshes only when the text
                // changed, so a render does not start a refresh each time.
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
        /// Called by the tab layout with the page parameters. `id`, `tur` and `cari` become 0 when
        /// absent or not numeric, and `id` 0 means a new quote of type `tur`.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            long tur;
            long id;

            // The parameter dictionary is created when null so the lookups below never see null.
            e.Parameters ??= new();

            var user = ((CustomAuthStateProvider)authProvider).UserFrm;

            long.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out id);
            long.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out tur);
            long.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "cari").Value?.ToString(), out long cari);

            // Locking applies only to existing documents. A "lock" parameter skips the lock check
            // and is removed from the dictionary.
            if (id != 0 && tur != 0)
            {
                if (e.Parameters.ContainsKey("lock"))
                    e.Parameters.Remove("lock");
                else
                {
                    // Without the edit permission the document opens read-only through
                    // `_belgeKullanimda`.
                    if (!permissionManager.HasPermission("SatisDagitim.VerilenTeklifler.Duzenle"))
                    {
                        BelgeKilit = true;
                        _belgeKullanimda = true;
                    }
                    else
                    {
                        // A lock record returned for this type and id closes editing: the first
                        // render shows the in-use message and the form stays locked. Otherwise the
                        // lock is taken on a background task tagged with this tab's `Id`, and the
                        // method does not wait for it.
                        var kilitRequest = Api.Send<BelgeKilitModel>(EndPoints.KilitGet, ("tur", tur.ToString()), ("id", id.ToString()));
                        if (kilitRequest.Status == HttpStatusCode.OK && kilitRequest.Response != null && kilitRequest.Response.ICERIK != null)
                        {
                            BelgeKapat = true;

                            _belgeKullanimda = true;
                        }
                        else
                        {
                            Task.Run(delegate
                            {
                                ApiManager.BelgeKilitle(Api, "TEKLIFLER", Convert.ToInt32(tur), Convert.ToInt32(id), this.Id, 0);
                            });
                        }
                    }
                }
            }

            // The unit price precision format, such as "N2", loses its "N" and is parsed, giving 2
            // decimal places for both `BASAMAK` and `BRF_BASAMAK`.
            var basamak = parametreler.GetBirimFiyatKurusHassasiyet().Replace("N", "");
            BASAMAK = Convert.ToInt32(basamak);
            BRF_BASAMAK = Convert.ToInt32(basamak);

            // The numbering type info used in the title loads in the background; `StateHasChanged`
            // goes through `InvokeAsync` because this runs on a thread-pool thread.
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


            // The withholding list loads in the background in the same way; a failure only shows a
            // toast.
            Task.Run(delegate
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
                // The quote info request takes a list of id and type pairs; a single pair is sent
                // and only the first returned quote is used.
                var Faturalar = new List<TeklifBilgiRequestModel>
                {
                    new ()
                    {
                        teklif_id = id,
                        teklif_tur=tur
                    }
                };
                var teklifRequest = Api.Send<TeklifBilgiModel>(EndPoints.GetTeklifBilgi, Faturalar);
                if (teklifRequest.Status == HttpStatusCode.OK)
                {
                    if (teklifRequest.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS) && teklifRequest.Response.ICERIK != null)
                    {
                        if (teklifRequest.Response.ICERIK.teklifList.Count > 0)
                        {
                            // The loaded master replaces `Teklif`, and its customer, depot and
                            // branch ids are copied into the selection objects. A branch is copied
                            // only when nonzero, so 0 keeps the current branch selection.
                            this.Teklif = teklifRequest.Response.ICERIK.teklifList.First();
                            TeklifCari.id = Teklif.a_cari_id;
                            this.TeklifAmbar.id = this.Teklif.a_ambar_id ?? 0;
                            if (this.Teklif.a_sube_id != null && this.Teklif.a_sube_id != 0)
                                this.TeklifSube.id = this.Teklif.a_sube_id.Value;

                            this.StateHasChanged();

                            // Approval comes from `a_kesin == 1`, and the same value also sets the
                            // lock through `BelgeOnay`.
                            this.BelgeOnay = (this.Teklif.a_kesin == 1);
                            // Detail rows load in the background; each row is then recalculated by
                            // `KalemHesapla` on the renderer's context.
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

                            // The withholding entry is looked up in the list as it is at this
                            // moment, with an empty model when no entry matches `a_tevtur`.
                            Tevkifat = TevkifatList.Find(l => l.id == this.Teklif.a_tevtur) ?? new();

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
                // Reached when the request fails, the reply is not a success or the list is empty.
                Toast?.ShowError(Localizer["boylebirkayitbulunamadi"]);
            }
            else
            {
                // A new quote takes the user's depot and branch, or 0 when no user is present.
                Teklif.a_ambar_id = user?.DepoId ?? 0;
                Teklif.a_sube_id = user?.SubeId ?? 0;
                TeklifAmbar.id = Teklif.a_ambar_id ?? 0;
                TeklifSube.id = Teklif.a_sube_id ?? 0;
                Teklif.a_did = 0;
                // New quotes start with a currency rate of 1, today's dates, status 1, zero totals
                // and empty text fields.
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

                // The type comes from the `tur` parameter, and the code is requested for that
                // type.
                Teklif.a_tur = Convert.ToInt32(tur);
                Teklif.a_fl_id = 0;

                Teklif.a_kod = ApiManager.GetFaturaKod(Api, Teklif.a_tur);

                // A `cari` parameter preselects the customer, accepted only when the returned id
                // is above 0. `CariBilgisiDoldur` runs whether or not the customer was found.
                if (cari != 0)
                {
                    bool cariBulundu = false;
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
                    if (!cariBulundu)
                        Toast?.ShowError(Localizer["caribilgilerineerisilemedi"]);
                    CariBilgisiDoldur();
                }

                // A new quote is editable; `_belgeKullanimda` is only set in the existing-document
                // branch.
                BelgeKilit = false;

                // The number request is not awaited. It uses the current customer, branch and
                // depot, so it should follow the selections made above.
                BelgeNoGetir();

                InvokeAsync(this.StateHasChanged);
            }
        }

        private async void PressedKey(object sender, ShortcutEventArgs e)
        {
        }

        /// <summary>
        /// Returns true only when the server confirms the save and a tab layout is found; with
        /// `ekraniKapat` the tab is then closed. Any exception gives an error toast and false, and
        /// `finally` always hides the loading panel.
        /// </summary>
        protected virtual async Task<bool> TeklifKaydet(bool ekraniKapat = true)
        {

            LoadingPanelVisible = true;
            try
            {
                // The current selections are copied into the master before saving; a null
                // selection gives 0.
                Teklif.a_cari_id = TeklifCari?.id ?? 0;
                Teklif.a_sube_id = TeklifSube?.id ?? 0;
                Teklif.a_ambar_id = TeklifAmbar?.id ?? 0;

                // `First` throws when `a_did` matches no loaded currency; the catch below turns
                // that into a save error. Currency id 0 or code "TRY" forces a rate of 1.
                Teklif.a_t_doviz = DovizList.First(f => f.id == Teklif.a_did).kisaAdi;

                if (Teklif.a_did == 0 || Teklif.a_t_doviz == "TRY")
                {
                    Teklif.a_dkur = 1;
                }

                Teklif.a_isktop = giskontotoplam;
                Teklif.a_kdvtop = kdvtoplami;
                Teklif.a_tuttop = geneltoplam;
                Teklif.a_bloke = 0;

                Teklif.a_did ??= 0;

                Teklif.a_fl_id = 0;

                // The detail list is rebuilt from the grid rows on each save, so removed rows are
                // not sent.
                Teklif.detaylar = new List<TeklifDetayMasterModel>();
                Teklif.detaylar.Clear();

                // For types other than the two special quote types, each row only gets its
                // discounts adjusted by `IskDuzenle` with "F" before it is added.
                if ((Teklif.a_tur != (int)NUMTURU.TEKLIFVERILENFIYAT && Teklif.a_tur != (int)NUMTURU.TEKLIFVERILENIADE))
                {
                    TeklifDetDataSource.ForEach((f) =>
                    {
                        IskDuzenle(f, "F");

                        TeklifDetayMasterModel obj = new();

                        obj = (TeklifDetayMasterModel)f;

                        Teklif.detaylar.Add(obj);
                    });
                }
                else
                {
                    // For the two special types, the totals are shared across rows by each row's
                    // weight. The last row receives what is left, so the row amounts add up to the
                    // totals.
                    var tum2 = kiskontotoplam;
                    var kdv2 = kdvtoplami;
                    var ktm2 = aratoplam - kiskontotoplam;

                    var kalanTutar = tum2;

                    var kalanKDV = kdv2;

                    var kalanAratop = ktm2;

                    double ktm = 0;
                    double isk = 0;
                    double tut = 0;
                    double kdv = 0;

                    // With no rows this is -1 and the loop below does not run.
                    int sonSatirIndex = TeklifDetDataSource.Count - 1;

                    foreach (var (row, index) in TeklifDetDataSource.Select((row, index) => (row, index)))
                    {
                        // Example with two rows and totals `tum2` = 400, `kdv2` = 60: row 1 (80 +
                        // 20) gives share 0.25, amount 100 and VAT 15, leaving 300 and 45. Row 2,
                        // the last, takes amount 300 and VAT 45.
                        double satirSonTutar = (double)row.d_tutar;
                        double satirSonKDV = (double)row.d_kdv;

                        if (index == sonSatirIndex)
                        {
                            row.d_kdv = Convert.ToDouble(kalanKDV);
                            // The last row's discount total is derived from the totals:
                            // `geneltoplam` − `kdvtoplami` − `aratoplam`.
                            row.d_isktoplam = geneltoplam - kdvtoplami - aratoplam;

                            row.d_tutar = Convert.ToDouble(kalanTutar);
                            row.d_iskonto1 = giskontotoplam;
                        }
                        else
                        {
                            // Each line's share is (line amount + line VAT) / kiskontotoplam. For
                            // example, a line of 80 + 20 VAT against a total of 400 gives 0.25, so
                            // its amount becomes 0.25 × 400 = 100. A zero total gives a zero share.
                            // A zero share is replaced by 1, so that line keeps its own values.
                            var oran = tum2 == 0 ? 0 : ((double)row.d_tutar + (double)row.d_kdv) / tum2;
                            var katsayi = Convert.ToDouble(oran == 0 ? 1 : oran);

                            // Discounts are adjusted before the share is applied, so `isk` scales
                            // the adjusted `d_isktoplam`.
                            IskDuzenle(row, "F");

                            ktm = Convert.ToDouble(katsayi) * (oran == 0 ? (double)row.d_tutar : ktm2);
                            isk = Convert.ToDouble(katsayi) * (double)row.d_isktoplam;
                            tut = Convert.ToDouble(katsayi) * (oran == 0 ? (double)row.d_tutar : tum2);
                            kdv = Convert.ToDouble(katsayi) * (oran == 0 ? (double)row.d_kdv : kdv2);

                            row.d_kdv = Convert.ToDouble(kdv);
                            row.d_isktoplam = isk;

                            row.d_tutar = Convert.ToDouble(tut);

                            kalanTutar -= row.d_tutar;
                            kalanKDV -= kdv;
                            kalanAratop -= tut;

                            satirSonTutar = tut;
                            satirSonKDV = kdv;

                            // Every row carries the overall discount total in `d_iskonto1`.
                            row.d_iskonto1 = giskontotoplam;
                        }

                        TeklifDetayMasterModel obj = new();

                        obj = (TeklifDetayMasterModel)row;
                        Teklif.detaylar.Add(obj);

                    }
                }

                Teklif.a_gtutar = kiskontotoplam;

                // When the unit rule "BirimAdi" is mandatory, any detail whose unit is an empty
                // string stops the save. Its tab is marked invalid, a toast is shown and the
                // method returns false.
                var columnnControl = ZorunluAlanlarData.FirstOrDefault(c => c.obje == "BirimAdi");
                if (columnnControl != null && ((bool)columnnControl?.deger))
                {
                    var a_birim = Teklif.detaylar.FirstOrDefault(w => w.d_birim == "");
                    if (a_birim != null)
                    {
                        var propObj = ZorunluAlanlar_R1InputToModelProp(columnnControl.obje);
                        if (propObj != null)
                        {
                            Tabs[propObj.Value.Item3].isNonValid = true;
                            Toast.ShowError(columnnControl.metin + " " + Localizer["bos"]);
                            LoadingPanelVisible = false;
                            InvokeAsync(StateHasChanged);
                            return false;
                        }
                    }
                }

                // The tab layout's own validation must pass. On failure the tab showing
                // `VerilenTeklifler` is marked invalid and the save stops.
                var page = TabPageManager.GetTabLayout();

                if (page != null)
                {
                    var result = await page.TabLayoutValidate();
                    if (!result.IsValid)
                    {
                        if (Tabs.Find(p => p.page == VerilenTeklifler) != null)
                            Tabs.Find(p => p.page == VerilenTeklifler).isNonValid = true;

                        Toast.ShowError(Localizer["eksikbilgiler"]);
                        LoadingPanelVisible = false;
                        InvokeAsync(StateHasChanged);
                        return false;
                    }
                }

                // The save succeeds only when the reply is a success and `ICERIK` is true; every
                // other reply falls through to the error toast.
                var request = Api.Send<bool>(EndPoints.VerilenTeklifSave, new { teklif_master = Teklif });
                if (request.Status == HttpStatusCode.OK)
                {
                    if (request.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS) && request.Response.ICERIK == true)
                    {
                        Toast?.ShowSuccess(Localizer["basarilasekaydedildi"]);

                        var layout = TabPageManager.GetTabLayout();

                        if (layout is null)
                            return false;

                        if (ekraniKapat) 
                            await layout.ClosePage(this, false);
                        return true;
                    }
                }
                Toast?.ShowError(Localizer["teklifkaydedilemedi"]);
                return false;
            }
            catch
            {
                Toast?.ShowError(Localizer["teklifkaydedilemedi"]);
                return false;
            }
            finally
            {
                LoadingPanelVisible = false;
            }


        }

        /// <summary>
        /// Requests the next document number for the type, customer, branch and depot, then stores
        /// the number and the returned id. On the renderer's context it re-renders, reports `a_bno`
        /// as changed, which re-runs `ValidateForm`, and validates again. A failed request leaves
        /// both values unchanged.
        /// </summary>
        protected virtual async Task BelgeNoGetir()
        {
            var numaratorRequest = Api.Send<NumaratorGetModel>(EndPoints.NumaratorGetNo, [("tur", Teklif.a_tur.ToString()), ("fp", "p"), ("cari", TeklifCari.id.ToString()), ("sube", TeklifSube.id.ToString()), ("depo", TeklifAmbar.id.ToString())]);
            if (numaratorRequest.Status == HttpStatusCode.OK)
            {
                if (numaratorRequest.Response?.DURUM == EnumsHelper.GetMessage(RESPONSEFLAGS.SUCCESS))
                {
                    Teklif.a_bno = numaratorRequest.Response?.ICERIK.numara;
                    NumSablon = numaratorRequest.Response?.ICERIK.id ?? 0;
                    await InvokeAsync(() =>
                    {
                        StateHasChanged();
                        editContext.NotifyFieldChanged(FieldIdentifier.Create(() => Teklif.a_bno));
                        editContext.Validate();
                    });
                }
            }
        }

        /// <summary>
        /// Asks a yes or no question on a background task. The title and text depend on whether
        /// `tur` is the price quote type, and "Yes" opens a fresh quote tab with that `tur`. The
        /// method returns before the user answers.
        /// </summary>
        protected virtual async Task YeniBelgeOlustur(int tur)
        {

            Task.Run(async delegate
            {
                var id = await MessageBox.ShowYesNoDialog(tur == (int)NUMTURU.TEKLIFVERILENFIYAT ? Localizer["vfsilbaslik"] : Localizer["visilbaslik"], tur == (int)NUMTURU.TEKLIFVERILENFIYAT ? Localizer["vfsilmesaj"] : Localizer["visilmesaj"], MessageBox.MessageBoxButtons.Yes_No);

                switch (id)
                {
                    case MessageBoxResult.Yes:
                        await TabPageManager.OpenPage<VerilenTeklifYeni>(new Dictionary<string, dynamic> { { "tur", tur } });
                        break;
                    case MessageBoxResult.No:
                        break;
                    default:
                        break;
                }

            });

            InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Removes the grid item at `index` from the data source; a null grid gives `Remove(null)`,
        /// which removes nothing.
        /// </summary>
        protected virtual void DeleteTeklifDet(int index)
        {
            this.TeklifDetDataSource.Remove((VerilenTeklifDetayResultModel)this.TeklifGrid?.GetDataItem(index));
        }

        /// <summary>
        /// Resets `row` for a newly picked stock item. Unit, VAT rate, type and producer code come
        /// from `stok`, the quantity is `Miktar`, and discounts, amounts and most auxiliary fields
        /// are cleared. Attributes are rebuilt from the stock item's list.
        /// </summary>
        protected virtual async void KalemEkle(VerilenTeklifDetayResultModel row, StokModel stok, double Miktar)
        {
            // A re-render is requested first, before the row is changed.
            await InvokeAsync(() =>
            {
                StateHasChanged();
            });

            VerilenTeklifDetayResultModel JsonCopy = new VerilenTeklifDetayResultModel();

            // Each stored attribute string becomes a list of entries whose id is the item's
            // position, for example the first value gets id 0.
            var atr1 = row.atr1_2.StringValuesToList().Select((atr, i) => new StokAtr1Combogenel_2Model(i, atr)).ToList();
            var atr2 = row.atr2_2.StringValuesToList().Select((atr, i) => new StokAtr2Combogenel_2Model(i, atr)).ToList();
            var atr3 = row.atr3_2.StringValuesToList().Select((atr, i) => new StokAtr3Combogenel_2Model(i, atr)).ToList();
            var atr4 = row.atr4_2.StringValuesToList().Select((atr, i) => new StokAtr4Combogenel_2Model(i, atr)).ToList();
            var atr5 = row.atr5_2.StringValuesToList().Select((atr, i) => new StokAtr5Combogenel_2Model(i, atr)).ToList();
            var atr6 = row.atr6_2.StringValuesToList().Select((atr, i) => new StokAtr6Combogenel_2Model(i, atr)).ToList();
            var atr7 = row.atr7_2.StringValuesToList().Select((atr, i) => new StokAtr7Combogenel_2Model(i, atr)).ToList();
            var atr8 = row.atr8_2.StringValuesToList().Select((atr, i) => new StokAtr8Combogenel_2Model(i, atr)).ToList();
            var atr9 = row.atr9_2.StringValuesToList().Select((atr, i) => new StokAtr9Combogenel_2Model(i, atr)).ToList();
            var atr10 = row.atr10_2.StringValuesToList().Select((atr, i) => new StokAtr10Combogenel_2Model(i, atr)).ToList();

            // A selected attribute is matched by the text "[id]" inside the stored attribute
            // string; with no stored string none is selected.
            var jsonAtr1 = JsonCopy.atr1_2 != null ? atr1.Where(i => JsonCopy.atr1_2.Contains($"[{i.id}]")).ToList() : new();
            var jsonAtr2 = JsonCopy.atr2_2 != null ? atr2.Where(i => JsonCopy.atr2_2.Contains($"[{i.id}]")).ToList() : new();
            var jsonAtr3 = JsonCopy.atr3_2 != null ? atr3.Where(i => JsonCopy.atr3_2.Contains($"[{i.id}]")).ToList() : new();
            var jsonAtr4 = JsonCopy.atr4_2 != null ? atr4.Where(i => JsonCopy.atr4_2.Contains($"[{i.id}]")).ToList() : new();
            var jsonAtr5 = JsonCopy.atr5_2 != null ? atr5.Where(i => JsonCopy.atr5_2.Contains($"[{i.id}]")).ToList() : new();
            var jsonAtr6 = JsonCopy.atr6_2 != null ? atr6.Where(i => JsonCopy.atr6_2.Contains($"[{i.id}]")).ToList() : new();
            var jsonAtr7 = JsonCopy.atr7_2 != null ? atr7.Where(i => JsonCopy.atr7_2.Contains($"[{i.id}]")).ToList() : new();
            var jsonAtr8 = JsonCopy.atr8_2 != null ? atr8.Where(i => JsonCopy.atr8_2.Contains($"[{i.id}]")).ToList() : new();
            var jsonAtr9 = JsonCopy.atr9_2 != null ? atr9.Where(i => JsonCopy.atr9_2.Contains($"[{i.id}]")).ToList() : new();
            var jsonAtr10 = JsonCopy.atr10_2 != null ? atr10.Where(i => JsonCopy.atr10_2.Contains($"[{i.id}]")).ToList() : new();

            row.is_edited = false;
            row.d_is_tut_den = false;
            row.d_tur = this.Teklif.a_tur;
            row.d_kapat = false;

            row.d_sil = false;
            row.d_stok_kod = row.d_stok_kod;
            row.d_stok_ad = row.d_stok_ad;
            row.d_stok_id = row.d_stok_id;
            row.d_tip = stok.tip;
            row.d_birim = stok.birim.adi;
            row.d_birim_id = stok.birim_id;
            row.d_birim_pntr = stok.birim.pntr;
            row.d_miktar = Miktar;
            row.d_iskonto1 = 0;
            row.d_iskonto2 = 0;
            row.d_iskonto3 = 0;
            row.d_iskonto4 = 0;
            row.d_iskonto5 = 0;
            row.d_fiyat = row.d_fiyat;
            row.d_kur = row.d_kur;
            row.d_kdv_oran = stok.stok_kdv;
            row.d_uretici_kod = stok.prgkodu;
            row.d_kar_oran = 0;
            row.d_dno = row.d_dno;
            row.d_stok_aciklama = row.d_stok_aciklama;
            row.d_promosyon = row.d_promosyon;
            row.d_varyanttipi = row.d_varyanttipi;
            row.d_varyantkodu = row.d_varyantkodu;
            row.d_varyantadi = row.d_varyantadi;
            row.d_ver_miktar = 0;
            row.d_ver1 = row.d_ver1;
            row.d_ver2 = row.d_ver2;
            row.d_ver3 = row.d_ver3;
            row.d_ver4 = row.d_ver4;
            row.d_ver5 = row.d_ver5;
            row.d_aciklama = "";
            row.d_aciklama2 = "";
            row.d_eirsaliyeid = 0;
            row.d_mustahsil = false;
            row.d_stok_cins = row.d_stok_cins;
            row.d_harekettipi = 0;
            row.d_hizmetform = false;
            row.d_turt1 = 0;
            row.d_turt2 = 0;
            row.d_tutar = 0;
            row.d_kdv = 0;
            row.d_isktoplam = 0;
            row.d_karkod = "";
            row.d_kardurum = 1;
            row.d_stok_sira1 = 0;
            row.d_sevkiyatno = 0;
            row.d_sevkiyat = false;
            row.d_sevkadet = 0;
            row.d_sevktermin = DateTime.Now;
            row.d_tevkicra = false;
            row.d_garanti = 0;
            row.d_takassonuc = 0;
            row.d_takasislem = 0;
            row.d_takassevk = 0;
            row.d_eirstarih = DateTime.Now;
            row.d_stok_r1 = 0;
            row.d_degisen1 = 0;
            row.d_iade = false;
            row.d_bomunsur = 0;
            row.d_stok_ek1 = "";
            row.d_stok_ek2 = "";
            row.d_stok_ek3 = "";
            row.d_stok_ek4 = "";
            row.d_efor1 = 0;
            row.d_efor2 = 0;
            row.d_efor3 = 0;
            row.d_efor4 = 0;
            row.d_efor5 = 0;
            // The line currency follows the master currency code, or "TRY" when it is not set.
            row.d_doviz = this.Teklif.a_t_doviz ?? "TRY";
            row.d_tl_fiyat = 0;
            row.d_do_fiyat = 0;
            row.d_is_bitis = DateTime.Now;
            row.d_is_tarih = DateTime.Now;
            row.d_ak_tarihi = DateTime.Now;
            row.d_ozelalan1 = "";
            row.d_ozelalan2 = "";
            row.d_ozelalan3 = "";
            row.d_ozelalan4 = "";
            row.d_ozelalan5 = "";
            row.d_toplanan = 0;
            row.d_sinif1 = "";
            row.d_sinif2 = "";
            row.d_sinif3 = "";
            row.d_sinif4 = "";
            row.d_sinif5 = "";
            row.barkod = "";
            // The stock item's comma list is indexed by position, and only positions among the
            // selected ids are kept. For example "S,M,L" with selected id 2 leaves "L". A stock
            // item without attributes gives null.
            row.atr1_2 = stok.atr1_2?.Split(',').Select((atr, i) => new StokAtr1Combogenel_2Model(i, atr)).Where(w => jsonAtr1.Select(i => i.id).Contains(w.id)).Select(x => x.adi).ToList().ListToStringValues();
            row.atr2_2 = stok.atr2_2?.Split(',').Select((atr, i) => new StokAtr2Combogenel_2Model(i, atr)).Where(w => jsonAtr2.Select(i => i.id).Contains(w.id)).Select(x => x.adi).ToList().ListToStringValues();
            row.atr3_2 = stok.atr3_2?.Split(',').Select((atr, i) => new StokAtr3Combogenel_2Model(i, atr)).Where(w => jsonAtr3.Select(i => i.id).Contains(w.id)).Select(x => x.adi).ToList().ListToStringValues();
            row.atr4_2 = stok.atr4_2?.Split(',').Select((atr, i) => new StokAtr4Combogenel_2Model(i, atr)).Where(w => jsonAtr4.Select(i => i.id).Contains(w.id)).Select(x => x.adi).ToList().ListToStringValues();
            row.atr5_2 = stok.atr5_2?.Split(',').Select((atr, i) => new StokAtr5Combogenel_2Model(i, atr)).Where(w => jsonAtr5.Select(i => i.id).Contains(w.id)).Select(x => x.adi).ToList().ListToStringValues();
            row.atr6_2 = stok.atr6_2?.Split(',').Select((atr, i) => new StokAtr6Combogenel_2Model(i, atr)).Where(w => jsonAtr6.Select(i => i.id).Contains(w.id)).Select(x => x.adi).ToList().ListToStringValues();
            row.atr7_2 = stok.atr7_2?.Split(',').Select((atr, i) => new StokAtr7Combogenel_2Model(i, atr)).Where(w => jsonAtr7.Select(i => i.id).Contains(w.id)).Select(x => x.adi).ToList().ListToStringValues();
            row.atr8_2 = stok.atr8_2?.Split(',').Select((atr, i) => new StokAtr8Combogenel_2Model(i, atr)).Where(w => jsonAtr8.Select(i => i.id).Contains(w.id)).Select(x => x.adi).ToList().ListToStringValues();
            row.atr9_2 = stok.atr9_2?.Split(',').Select((atr, i) => new StokAtr9Combogenel_2Model(i, atr)).Where(w => jsonAtr9.Select(i => i.id).Contains(w.id)).Select(x => x.adi).ToList().ListToStringValues();
            row.atr10_2 = stok.atr10_2?.Split(',').Select((atr, i) => new StokAtr10Combogenel_2Model(i, atr)).Where(w => jsonAtr10.Select(i => i.id).Contains(w.id)).Select(x => x.adi).ToList().ListToStringValues();

            // The unit is checked after the unit fields above are set from the stock item.
            BirimKontrol(row);

            TeklifDetayMasterModel obj = new();

            obj = (TeklifDetayMasterModel)row;

            // The line is added only while the detail count is below `NumSablon`; otherwise a
            // warning is shown and no re-render is requested.
            if (Teklif.detaylar.Count < NumSablon)
                Teklif.detaylar.Add(obj);
            else
            {
                Toast.ShowWarning(Localizer["belgesatirlimitiasildi"]);
                return;
            }

            InvokeAsync(StateHasChanged);
        }




    }



}
