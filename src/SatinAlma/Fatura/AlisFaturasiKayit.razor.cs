/*
 * Drives the purchase invoice entry page: it loads or prepares an invoice, locks it for editing,
 * validates it, and sets its e-document fields. On init it loads currencies and the server-side
 * required-field list for form "ALFATURA". It then builds an EditContext over AFat whose
 * validation combines fixed checks with those configured fields, which are read through
 * reflection. OnCreatingPage reads the id and tur tab parameters and decides the lock state. It
 * then starts background loads, and either loads an existing invoice or fills defaults for a new
 * one. After the invoice is known, MukellefSorgula checks the supplier tax number and
 * EFaturaInputGuncelle derives the EBelge fields from the result. AFat, AFatCari, EBelge and
 * BelgeKilit are shared by all these steps.
 */
using BYMModels.Enums;
using BYMModels.Models.Api;
using BYMModels.Models.BaseBussinesModels;
using BYMModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.FinansYonetimi.Personel;
using Client.Pages.SatisDagitim;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.SatisDagitim.Siparis;
using Client.Pages.Stok;
using Client.Pages.Stok.Depo;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using System.Net;
using System.Reflection;
using static Client.Utilities.EndPoints;
using static Client.Utilities.ApiManager;

namespace Client.Pages.SatinAlma.Fatura;

public partial class AlisFaturasiKayit : ComponentBase, ITabLayoutPage, IDisposable
{
    protected MessageBox MessageBox;
    protected ToastProvider Toast;
    protected FiyatListesiPopup FiyatListesiPopup;
    protected DovizBilgisiPopup DovizBilgisiPopup;
    protected DepoSubeBazindaStokMiktariPopup DepoSubeBazindaStokMiktariPopup;
    protected StokHareketKayitlariPopup StokHareketKayitlariPopup;
    protected YGrid<AlisFaturasiDetayModel> FaturaGrid;
    protected GridView TahsilatGrid;
    protected GridView IrsaliyeGrid;
    protected FaturaIrsaliyeBag FaturaIrsaliyeBag;
    protected KayitBilgisi KayitBilgisi;
    protected EkNotlar EkNotlar;

    protected Client.Comps.FiyatGuncelle FiyatGuncelle;

    protected FaturaIrsaliyeBagla FaturaIrsaliyeBagla;
    BymPageSelectBox<CariModel, CariAra> cariSecimi;
    BymPageSelectBox<StokModel, StokAra> stokSecimi;
    protected FaturaKapat FaturaKapat;
    /// <summary>
    /// Guards the ShortcutManager.Pressed subscription in OnAfterRenderAsync so PressedKey is
    /// attached only once.
    /// </summary>
    protected bool keyPressedInitalized = false;
    BymSelectBoxGridDataSource<CariModel, CariListModel, Cari> _cariDataSource;
    BymSelectBoxGridDataSource<AmbarModel, Depo> _ambarDataSource;
    BymSelectBoxGridDataSource<PersonelModel, PersonelAra> _personelDataSource;
    protected bool LoadingPanelVisible { get; set; }
    protected int NumSablon = 0;
    bool _belgeOnay = false;
    bool _belgeKilit = false;
    /// <summary>
    /// Set when the user lacks edit permission or another user holds the lock record; while true,
    /// BelgeKilit reads true whatever _belgeKilit holds.
    /// </summary>
    protected bool _belgeKullanimda = false;
    EditContext editContext;
    ValidationMessageStore messageStore;
    /// <summary>
    /// Approval drives the lock: setting BelgeOnay to true locks the form and setting it to false
    /// unlocks it, unless _belgeKullanimda overrides.
    /// </summary>
    protected bool BelgeOnay { get { return _belgeOnay; } set { _belgeOnay = value; BelgeKilit = value; } }
    /// <summary>
    /// The setter queues a re-render through InvokeAsync, so it can be assigned from the background
    /// tasks started in OnCreatingPage.
    /// </summary>
    protected bool BelgeKilit { get { if(_belgeKullanimda == true) return true; return _belgeKilit; } set { _belgeKilit = value; InvokeAsync(StateHasChanged); } }
    protected bool EBelgeDurum { get; set; }
    protected bool EFaturaDurum { get; set; }
    protected bool MuafiyetDurum { get; set; }
    /// <summary>
    /// Set in OnCreatingPage when a lock record for this invoice already exists; the first render
    /// then shows an error toast.
    /// </summary>
    protected bool BelgeKapat { get; set; }
    bool isFormValid = false;
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    private bool shouldPreventDefault = false;

    protected double kiskontotoplam { get; set; } = 0;
    protected double kdvtoplami { get; set; } = 0;
    protected double geneltoplam { get; set; } = 0;
    protected double aratoplam { get; set; } = 0;
    protected double otvtoplami { get; set; } = 0;
    protected double oivtoplami { get; set; } = 0;
    protected double toplam { get; set; } = 0;
    protected double giskontotoplam { get; set; } = 0;
    protected double doviztop { get; set; } = 0;
    protected double tevkifattutari { get; set; } = 0;
    protected double genelvergitoplam { get; set; } = 0;
    protected double stopajtoplami { get; set; } = 0;

    protected override async Task OnInitializedAsync()
    {
        _cariDataSource = modernSelectBoxGridDataSources.Cari();
        _ambarDataSource = modernSelectBoxGridDataSources.Ambar();
        _personelDataSource = modernSelectBoxGridDataSources.Personel();
        InitializeColumnConfigs();
        Title = Localizer["alisfaturasiyenikayit"];
        SetFooterButtons();
        // Api.Send is called synchronously here. Each result is kept only when the HTTP status is
        // OK, DURUM equals the success message and ICERIK is non-null; otherwise DovizList and
        // ZorunluAlanlarData keep their previous values.
        var resDov = Api.Send<List<DovizResultModel>>(DovizGetInfos, null);
        if(resDov.Status == HttpStatusCode.OK)
        {
            if(resDov.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                if (resDov.Response?.ICERIK != null)
                {
                    DovizList = resDov.Response.ICERIK;
                }
            }
        }
        var res = Api.Send<List<ZorunluAlanlarModel>>(ZorunluAlanlarGetList, ("form", "ALFATURA"));
        if(res.Status == HttpStatusCode.OK)
        {
            if(res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                if(res.Response?.ICERIK != null)
                {
                    ZorunluAlanlarData = res.Response.ICERIK;
                }
            }
        }

        editContext = new EditContext(AFat);
        messageStore = new ValidationMessageStore(editContext);
        editContext.SetFieldCssClassProvider(new CustomFieldCssClassProvider());
        // Runs on every Validate call: the message store is cleared first, so only the errors of
        // the current pass remain and Validate returns true only when none were added.
        editContext.OnValidationRequested += (sender, args) =>
        {
            messageStore.Clear();
            if (string.IsNullOrWhiteSpace(AFat.a_kod))
            {
                var fieldIdentifier = new FieldIdentifier(AFat, nameof(AFat.a_kod));
                messageStore.Add(fieldIdentifier, "Kod boş olamaz.");
            }
            if (string.IsNullOrWhiteSpace(AFat.a_bno))
            {
                var fieldIdentifier = new FieldIdentifier(AFat, nameof(AFat.a_bno));
                messageStore.Add(fieldIdentifier, "Belge No boş olamaz.");
            }
            if (string.IsNullOrWhiteSpace(AFat.a_tarih.ToString()))
            {
                var fieldIdentifier = new FieldIdentifier(AFat, nameof(AFat.a_tarih));
                messageStore.Add(fieldIdentifier, "Tarih boş olamaz.");
            }
            // The check reads the selected supplier in AFatCari but attaches the message to
            // AFat.a_cari_id, so the error is shown at that input.
            if (AFatCari.id == 0 || AFatCari.id == null)
            {
                var fieldIdentifier = new FieldIdentifier(AFat, nameof(AFat.a_cari_id));
                messageStore.Add(fieldIdentifier, "Cari boş olamaz.");
            }
            if (AFat.a_ambar_id == 0 || AFat.a_ambar_id == null)
            {
                var fieldIdentifier = new FieldIdentifier(AFat, nameof(AFat.a_ambar_id));
                messageStore.Add(fieldIdentifier, "Depo boş olamaz.");
            }
            if (AFat.a_sube_id == 0 || AFat.a_sube_id == null)
            {
                var fieldIdentifier = new FieldIdentifier(AFat, nameof(AFat.a_sube_id));
                messageStore.Add(fieldIdentifier, "Şube boş olamaz.");
            }
            // Refilled on each pass, so a tab is marked only while one of its configured required
            // fields is still empty.
            InvalidTabs.Clear();
            ZorunluAlanlarData.ForEach(item =>
            {
                if (item.deger == true)
                {
                    // Entries with no mapping, or whose ModelProp is not a property of AFat, are
                    // skipped silently and never block saving.
                    var propInfo = ZorunluAlanlar_R1InputToModelProp(item.obje);
                    if (propInfo != null)
                    {
                        var propertyInfo = AFat.GetType().GetProperty(propInfo.Value.ModelProp);
                        if (propertyInfo != null)
                        {
                            // A value counts as missing when it is null, whitespace or the text
                            // "0". An unselected id left at 0, for example a_fl_id = 0, therefore
                            // fails a required check.
                            if (string.IsNullOrWhiteSpace(propertyInfo.GetValue(AFat)?.ToString()) || propertyInfo.GetValue(AFat)?.ToString() == "0")
                            {
                                var fieldIdentifier = new FieldIdentifier(AFat, propertyInfo.Name);
                                messageStore.Add(fieldIdentifier, item.metin + " boş olamaz!");
                                InvalidTabs.Add(propInfo.Value.Tab);
                            }
                        }
                    }
                }
            });	
        };
        // Each field edit re-runs the full validation and refreshes the tab page.
        editContext.OnFieldChanged += async (sender, args) =>
        {
            await ValidateForm();
        };
        await base.OnInitializedAsync();
    }
    /// <summary>
    /// The handler ignores keys while the document is locked. It acts only when this page is the
    /// active tab, because the shortcut event itself is not tied to one page. Ctrl+B, in either
    /// case, calls SatirBirlestir.
    /// </summary>
    private async void PressedKey(object sender, ShortcutEventArgs e)
    {
        if (BelgeKilit == true) return;
        TabPageLayout tabPageLayout = TabPageManager.GetTabLayout();
        if (tabPageLayout != null)
        {
            ITabLayoutPage GetActivePage = tabPageLayout.GetActivePage();
            if (GetActivePage == this)
            {
                if (e.Key.ToUpper() == "B" && e.CtrlKey == true)
                {
                    SatirBirlestir();
                }
            }
        }
    }
    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);
    }
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Component references such as FaturaKapat are only assigned once the markup has rendered,
        // so its initialisation waits for the first render and is null-checked.
        if (firstRender)
        {
            if (BelgeKapat == true)
            {
                Toast?.ShowError(Localizer["belgebaskakullanicitarafindankullanilmaktaduzenlenemez"]);
            }
            if (keyPressedInitalized == false)
            {
                ShortcutManager.Pressed += PressedKey!;
                keyPressedInitalized = true;
            }
            if (FaturaKapat != null)
            {
                FaturaKapat.bno = AFat.a_bno;
                FaturaKapat.maxid_adi = MaxId.Adi;
                FaturaKapat.Init(AFat.a_id, AFat.a_tur);
            }
            await ValidateForm();
        }
        else
        {
            // On later renders the tab title becomes MaxId.Adi plus the document number, for
            // example "X [ 42 ]" for bno "42". The tab is refreshed only when the title changes,
            // not on every render.
            string containerTitle = MaxId.Adi + " [ " +AFat.a_bno + " ]";
            if (Title != containerTitle)
            {
                Title = containerTitle;
                TabPageLayout TabLayoutPage = TabPageManager.GetTabLayout();
                if (TabLayoutPage != null)
                {
                    await TabLayoutPage.RefreshPage(this);
                }
            }
        }
        await base.OnAfterRenderAsync(firstRender);
    }
    /// <summary>
    /// Validate raises OnValidationRequested above. The result is stored in isFormValid before the
    /// page and its tab are re-rendered.
    /// </summary>
    async Task ValidateForm()
    {
        isFormValid = editContext.Validate();
        StateHasChanged();
        await ChangeState();
    }
    public virtual async Task ChangeState()
    {
        var tabLayout = TabPageManager.GetTabLayout();
        if (tabLayout != null)
        {
            await tabLayout.RefreshPage(this);
        }
        StateHasChanged();
    }
    /// <summary>
    /// Missing or non-numeric id and tur parameters parse to 0. A page opened with neither becomes
    /// a new invoice of type 17.
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        long id = 0;
        long tur = 0;
        Dictionary<string, object> parameters = e.Parameters;
        if (parameters == null)
        {
            // An empty dictionary is created so the later e.Parameters lookups have a dictionary
            // to work on.
            parameters = e.Parameters = new Dictionary<string, object>();
        }
        var userFrm = ((CustomAuthStateProvider)authProvider).UserFrm;
        long.TryParse(e.Parameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out id);
        long.TryParse(e.Parameters?.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out tur);
        // Opened from the menu without a type: a new purchase invoice (17, the first purchase type
        // the cash and bank movements open this page with).
        if (id == 0 && tur == 0)
            tur = 17;
        this.id = (int)id;
        this.tur = (int)tur;
        // Locking applies only to existing records. A "lock" parameter skips it entirely, both the
        // permission check and the lock record, and is removed so it does not apply again.
        if (id != 0 && tur != 0)
        {
            if (e.Parameters.ContainsKey("lock"))
            {
                e.Parameters.Remove("lock");
            }
            else
            {
                if (!permissionManager.HasPermission("SatinAlma.AlisFaturasi.Duzenle"))
                {
                    BelgeKilit = true;
                    _belgeKullanimda = true;
                }
                else
                {
                    // A non-null ICERIK means another user holds the document. The page then opens
                    // read-only with an error toast.
                    var resKilit = Api.Send<BelgeKilitModel>(KilitGet, ("tur", tur.ToString()), ("id", id.ToString()));
                    if (resKilit.Status == HttpStatusCode.OK && resKilit.Response != null && resKilit.Response.ICERIK != null)
                    {
                        BelgeKapat = true;
                        _belgeKullanimda = true;
                    }
                    else
                    {
                        // Otherwise this user takes the lock. The price-update button is enabled
                        // and a lock record naming the user and this form is inserted on the
                        // renderer's context. The send is not awaited, so its result is never
                        // checked.
                        Task.Run(() =>
                        {
                            _ = InvokeAsync(() =>
                            {
                                FiyatGunceleButton.Visible = true;
                                FiyatGunceleButton.Enabled = true;
                                Api.Send<BelgeKilitModel>(KilitInsert, new BelgeKilitModel
                                {
                                    kul_adi = userFrm.KullaniciAdi,
                                    kul_kod = userFrm.KullaniciKodu,
                                    frm_adi = Id,
                                    frm_acan_kod = userFrm.KullaniciKodu,
                                    tur_evrak_id = tur.ToString(),
                                    id = id,
                                    tur = (long)NUMARATOR.BelgeKilit
                                });
                            });
                        });
                    }
                }
            }
        }
        Task.Run(async () =>
        {
            // The footer buttons are set first for a new invoice. For an existing one they are set
            // again once the invoice status is known.
            await InvokeAsync(SetFooterButtons);
        });
        // The unit price precision is a numeric format string such as "N2". Dropping the "N"
        // leaves 2, which is used for both BASAMAK and BRF_BASAMAK. Any other leftover text makes
        // Convert.ToInt32 throw.
        var basamak = parametreler.GetBirimFiyatKurusHassasiyet();
        var div = basamak.Replace("N","");
        BASAMAK = Convert.ToInt32(div);
        BRF_BASAMAK = Convert.ToInt32(div);
        // The personnel, supplier and depot sources load in parallel, and none of these loads is
        // awaited.
        Task.Run(() =>
        {
            PersonelGridDatasourceLoad();
        });
        Task.Run(() =>
        {
            CariAraGridDatasourceLoad();
        });
        Task.Run(() =>
        {
            AmbarGridDatasourceLoad();
        });
        // Existing invoice: only the first entry of faturaList is used. Any failed check falls
        // through to the not-found toast below.
        if (id != 0)
        {
            List<FaturaBilgiRequestModel> faturaBilgiRequestModels = new List<FaturaBilgiRequestModel> { new FaturaBilgiRequestModel 
                { fatura_id = id, fatura_tur = tur }
            };
            var response = Api.Send<FaturaBilgiModel>(GetFaturaBilgi, faturaBilgiRequestModels);
            if(response.Status == HttpStatusCode.OK)
            {
                if(response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    if(response.Response.ICERIK != null && response.Response.ICERIK.faturaList.Count > 0)
                    {
                        AFat = response.Response.ICERIK.faturaList.First();
                        // Null depot and price list ids become 0 in the selection models, which
                        // the required checks treat as missing.
                        AFatCari.id = AFat.a_cari_id;
                        AFatAmbar.id = AFat.a_ambar_id ?? 0;
                        AFatFiyatListesi.id = AFat.a_fl_id ?? 0;
                        CariVeAmbarYukle();
                        await OnBaslik();
                        GetFaturaDetay();
                        BelgeOnay = AFat.a_kesin == 1;
                        StateHasChanged();
                        // Runs after the invoice is known because the footer depends on its approval
                        // and the query on its supplier tax number.
                        Task.Run(async () =>
                        {
                            await InvokeAsync(SetFooterButtons);
                            await MukellefSorgula();
                        });
                        // If no withholding entry matches a_tevkifat_id1, an empty model is used
                        // so later reads do not meet null.
                        Tevkifat = TevkifatList.Find(p => p.id == AFat.a_tevkifat_id1) ?? new TevkifatModel();
                        if(AFat.a_kesin == 1)
                        {
                            BelgeKilit = true;
                        }
                        InvokeAsync(StateHasChanged);
                        // Returning here is what keeps the not-found toast for failed loads only.
                        return;
                    }
                }
            }
            Toast?.ShowError(Localizer["boylebirkayitbulunamadi"]);
        }
        else
        {
            // New invoice: depot and branch come from the logged-in user, or 0 when unknown. Date
            // and time are now, and the code is fetched for the invoice type before BelgeNoGetir
            // numbers it.
            AFat.a_ambar_id = userFrm?.DepoId ?? 0;
            AFat.a_sube_id = userFrm?.SubeId ?? 0;
            CariVeAmbarYukle();
            AFat.a_did = 0;
            AFat.a_tarih = DateTime.Now;
            AFat.a_saat = DateTime.Now;
            AFat.a_tur = Convert.ToInt32(tur);
            AFat.a_fl_id = 0;
            AFat.a_kod = ApiManager.GetFaturaKod(Api, AFat.a_tur);
            BelgeKilit = false;
            BelgeNoGetir();
            await OnBaslik();
            InvokeAsync(StateHasChanged);
        }
    }
    /// <summary>
    /// The work runs on a background thread, and every UI change goes back through InvokeAsync. A
    /// true answer for the tax number sets efat to 1 and offers EFATURA templates; a failed or
    /// false answer sets efat to 0 and offers EARSIV ones. An empty tax number only sets efat to 0
    /// and leaves XsltList as it was.
    /// </summary>
    protected virtual async Task MukellefSorgula(bool inputguncelle = true)
    {
        await Task.Run(async () =>
        {
            if (AFat.a_fvno != null && !string.IsNullOrEmpty(AFat.a_fvno))
            {
                var res = Api.Send<bool>(GetMukellefSorgula, ("vkntc", AFat.a_fvno));
                if(res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && res.Response.ICERIK == true)
                {
                    await InvokeAsync(() =>
                    {
                        AFatCari.efat = 1;
                        XsltList = _XsltList.Where(l => l.documentType == "EFATURA").ToList();
                        if (inputguncelle == true)
                        {
                            // The template chosen is the default one if present, "GENERAL" when
                            // the list is empty, and otherwise the first. For templates A, not
                            // default, and B, default, the choice is B.
                            EBelge.xslt = XsltList.Count > 0 && XsltList.Any(l => l.isDefault == true) ? XsltList.First(l => l.isDefault == true).xsltId : !XsltList.Any() ? "GENERAL" : XsltList?.First().xsltId;
                        }
                        StateHasChanged();
                    });
                }
                else
                {
                    await InvokeAsync(() =>
                    {
                        AFatCari.efat = 0;
                        XsltList = _XsltList.Where(l => l.documentType == "EARSIV").ToList();
                        if (inputguncelle == true)
                        {
                            EBelge.xslt = XsltList.Count > 0 && XsltList.Any(l => l.isDefault == true) ? XsltList.First(l => l.isDefault == true).xsltId : !XsltList.Any() ? "GENERAL" : XsltList?.First().xsltId;
                        }
                        StateHasChanged();
                    });
                }
            }
            else
            {
                await InvokeAsync(() =>
                {
                    AFatCari.efat = 0;
                });
                
            }
            // When inputguncelle is false, only efat and XsltList change; EBelge fields and totals
            // are left alone.
            if (inputguncelle == true)
            {
                await InvokeAsync(() =>
                {
                    EFaturaInputGuncelle();
                });
                await InvokeAsync(() => {
                    ToplamHesapla();
                });
            }
            await InvokeAsync(() =>
            {
                StateHasChanged();
            });
        });
    }
    /// <summary>
    /// Sets the e-document flags and EBelge fields from the company settings, the invoice type and
    /// the supplier's efat value. A company without e-invoice turns both flags off and leaves
    /// EBelge unchanged.
    /// </summary>
    protected virtual void EFaturaInputGuncelle()
    {
        if (Firma == null || Firma.efatura != 1)
        {
            EBelgeDurum = false;
            EFaturaDurum = false;
            return;
        }
        // With no supplier selected, the method returns before the final re-render and leaves
        // every flag and EBelge field as it was.
        if (AFatCari == null || AFatCari.id == null) return;
        switch (AFat.a_tur)
        {
            // These invoice types never carry an e-document, whatever the supplier status.
            case (int)FATURATUR.PERAKENDEYEIADE:
            case (int)FATURATUR.PERAKENDEYEITKNFTSIZ:
            case (int)FATURATUR.PERAKENDEYEITKNFTLI:
            case (int)FATURATUR.HIZMETALISIYADA:
            case (int)FATURATUR.HIZMETALISIYDAIADE:
            case (int)FATURATUR.HIZMETALISIYDAOTVLI:
            case (int)FATURATUR.YOLVIYOS:
                EBelgeDurum = false;
                EFaturaDurum = false;
                break;
            default:
                if (Firma.earsiv != 1)
                {
                    if (AFatCari.efat == 1)
                    {
                        EBelgeDurum = true;
                        EFaturaDurum = true;
                        EBelge.ebelge = 1;
                        // The scenario is the supplier's efatkontrol when set and non-zero,
                        // otherwise 1. A null or 0 gives 1, and 2 gives 2.
                        EBelge.ebelge_senaryo = AFatCari.efatkontrol != null && AFatCari.efatkontrol != 0 ? AFatCari.efatkontrol ?? 1 : 1;
                        EBelge.ebelge_tip = 4;
                        EBelge.ebelge_sekli = 1;
                    }
                    else
                    {
                        // Without e-archive, a supplier that does not receive e-invoices gets no
                        // e-document, so all EBelge fields are zeroed.
                        EBelgeDurum = false;
                        EFaturaDurum = false;
                        EBelge.ebelge = 0;
                        EBelge.ebelge_senaryo = 0;
                        EBelge.ebelge_tip = 0;
                        EBelge.ebelge_sekli = 0;
                    }
                }
                else
                {
                    if (AFatCari.efat == 1)
                    {
                        EBelgeDurum = true;
                        EFaturaDurum = true;
                        EBelge.ebelge = 1;
                        EBelge.ebelge_senaryo = AFatCari.efatkontrol != null && AFatCari.efatkontrol != 0 ? AFatCari.efatkontrol ?? 1 : 1;
                        EBelge.ebelge_tip = 4;
                        EBelge.ebelge_sekli = 1;
                    }
                    else
                    {
                        // With e-archive enabled, a supplier that does not receive e-invoices gets
                        // an e-archive document: ebelge 2, scenario 5, type 14.
                        EBelgeDurum = true;
                        EFaturaDurum = false;
                        EBelge.ebelge = 2;
                        EBelge.ebelge_senaryo = 5;
                        EBelge.ebelge_tip = 14;
                        EBelge.ebelge_sekli = 1;
                        InvokeAsync(StateHasChanged);
                    }
                }
                break;
        }
        StateHasChanged();
    }
}
