/*
 * Builds a Blazor tab page in code that creates or edits a stock price list: a master record bound
 * to input fields, plus a grid of detail rows, one per stock item. OnCreatingPage reads the "id"
 * tab parameter. A nonzero id checks and takes the "FIYAT_LISTESI" document lock, then loads the
 * master and detail rows; zero starts a blank record with defaults. Choosing a stock in a row
 * calls KalemEkle, which fetches the stock by code and copies its unit, prices, costs and currency
 * ids into that row. FiyatListesiKaydet and FiyatListesiKopyala commit any pending grid edit,
 * renumber the rows, drop rows without a stock and send a rebuilt payload to the save or copy
 * endpoint. The shared lock state (BelgeKilit, driven by BelgeOnay and _belgeKullanimda) makes the
 * grid read-only, stops the grid key and click handlers, and hides the save button.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Models.BaseModels;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Components.Grid;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.SatisDagitim.Components;
using Client.Services;
using Client.Providers;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using DevExpress.XtraReports.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net;
using static DevExpress.Data.Filtering.CriteriaOperator;

namespace Client.Pages.Stok;

public class FiyatListesiKayitlariYeniKayit : ComponentBase, IDisposable, ITabLayoutPage
{
    [Inject] private IStringLocalizer<Resource> Localizer { get;set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] ShortcutManager ShortcutManager { get; set; }
    /// <summary>
    /// Api.Send returns its reply object directly rather than a Task, so every call in this page
    /// blocks until the reply arrives and then reads Status and Response at once.
    /// </summary>
    [Inject] ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Recomputed from the localizer on every render in OnAfterRenderAsync, so this literal shows
    /// only until the first render finishes.
    /// </summary>
    public string Title { get; set; } = "Fiyat Listesi Yeni Kayıt";
    public string Id { get; set; } = "stok_fiyatlistesiyenikayit";
    /// <summary>
    /// Set to Custom; the footer content is supplied through FooterFragment, which SetFooterButtons
    /// fills.
    /// </summary>
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

    /// <summary>
    /// Assigned by reference capture in BuildRenderTree, so it is null until the first render;
    /// callers go through ?. for that reason.
    /// </summary>
    protected MessageBox MessageBox;
    /// <summary>
    /// Captured in BuildRenderTree like MessageBox; any Toast?.ShowError that runs while this is
    /// still null shows nothing.
    /// </summary>
    protected ToastProvider Toast;
    protected FiyatListesiPopup FiyatListesiPopup;
    protected DovizBilgisiPopup DovizBilgisiPopup;
    protected DepoSubeBazindaStokMiktariPopup DepoSubeBazindaStokMiktariPopup;
    protected StokHareketKayitlariPopup StokHareketKayitlariPopup;
    protected KayitBilgisi KayitBilgisi;
    protected Pages.SatisDagitim.Teklifler.StokBazliFaturaList StokBazliFaturaList;
    private QuavinexPageSelectBox<CariModel, CariAra> cariSecimi;
    private QuavinexPageSelectBox<StokModel, StokAra> stokSecimi;
    protected bool keyPressedInitalized;

    /// <summary>
    /// Master record bound two-way to the header inputs. A new record replaces the whole instance,
    /// while loading an existing one copies the fields into the current instance one by one.
    /// </summary>
    protected StokFiyatListeKayitlariMasterModel StokFiyatListesi = new();
    /// <summary>
    /// Detail rows shown by the grid. Load, save and copy each assign a new list here instead of
    /// changing the old one, so the grid only sees the change on the next render.
    /// </summary>
    protected List<StokFiyatListeKayitlariDetayModel> FiyatListeKayitlariDetDataSource = new();
    /// <summary>
    /// Callbacks waiting for a popup selection. The account select box and the grid config both
    /// receive this same list; OnPopupItemSelected runs and clears it.
    /// </summary>
    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

    /// <summary>
    /// Set by reference capture in BuildRenderTree; null before the first render.
    /// </summary>
    protected YGrid<StokFiyatListeKayitlariDetayModel> FiyatListesiGrid;

    /// <summary>
    /// Account, depot and personnel data sources are created once in OnInitializedAsync; only the
    /// account one is passed to a component in BuildRenderTree.
    /// </summary>
    private QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari> _cariDataSource;
    private QuavinexSelectBoxGridDataSource<AmbarModel, Pages.Stok.Depo.Depo> _ambarDataSource;
    private QuavinexSelectBoxGridDataSource<PersonelModel, Pages.FinansYonetimi.Personel.PersonelAra> _personelDataSource;

    /// <summary>
    /// Account currently chosen in the select box. Grid_KeyUp refuses to add rows while its id is
    /// null unless TumCariHesaplariKullan is set, and the F5 handler passes its id (or 0) to the
    /// movement popup.
    /// </summary>
    protected CariModel FiyatListesiCari = new();
    protected SubeModel FiyatListesiSube = new();
    protected CariAdresModel FiyatListesiCariAdres = new();
    /// <summary>
    /// Filled from a background task in OnCreatingPage, so it may still hold its empty default
    /// during the first renders.
    /// </summary>
    protected MaxIdModel MaxId = new();

    protected int NumSablon;

    /// <summary>
    /// Setting this also sets BelgeKilit to the same value, so approving locks the page and
    /// clearing approval unlocks it, unless _belgeKullanimda overrides the getter.
    /// </summary>
    protected bool BelgeOnay
    {
        get => _belgeOnay;
        set
        {
            _belgeOnay = value;
            BelgeKilit = value;
        }
    }
    private bool _belgeOnay;
    /// <summary>
    /// The getter returns true whenever _belgeKullanimda is set, whatever was last stored. Example:
    /// with _belgeKullanimda true, assigning false still reads back true. The setter queues a
    /// re-render through InvokeAsync, so it can be assigned from a non-render thread.
    /// </summary>
    protected bool BelgeKilit 
    {
        get
        {
            if (_belgeKullanimda)
            {
                return true;
            }
            return _belgeKilit;
        }
        set 
        {
            _belgeKilit = value;
            InvokeAsync(StateHasChanged);
        }
    }
    private bool _belgeKilit;
    /// <summary>
    /// Set only in OnCreatingPage when the lock endpoint returns an existing lock. It forces
    /// BelgeKilit, hides the footer save button and skips the close confirmation in OnClosingPage.
    /// </summary>
    protected bool _belgeKullanimda;

    /// <summary>
    /// Setting a value keeps at most its first 10 characters, the same limit as the code input's
    /// maxlength. Example: "ABCDEFGHIJKL" is stored as "ABCDEFGHIJ"; null stays null.
    /// </summary>
    public string FiyatListeKodu 
    {
        get => _fiyatListeKodu; 
        set => _fiyatListeKodu = value?.Length > 10 ? value.Substring(0, 10): value;
    }
    private string _fiyatListeKodu;

    protected DovizResultModel Doviz = new();

    /// <summary>
    /// Starts as a localized in-use message, is replaced with a literal when another user holds the
    /// lock, and is compared against one localized key in OnAfterRenderAsync to decide whether to
    /// redirect.
    /// </summary>
    protected string BelgeKapatMesaj { get; set; } = "";

    /// <summary>
    /// When true, the first render shows BelgeKapatMesaj as an error toast.
    /// </summary>
    protected bool BelgeKapat { get; set; }

    /// <summary>
    /// Currency list loaded once at start-up. KalemEkle looks up currency ids here to fill the
    /// AlisDovizAd and SatisDovizAd text; the list stays empty if the request fails.
    /// </summary>
    protected List<DovizResultModel> DovizList = new();

    private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;

    /// <summary>
    /// When true, the account select box is read-only, cari_id is 0, and Grid_KeyUp lets rows be
    /// added without a chosen account.
    /// </summary>
    private bool TumCariHesaplariKullan {get;set;}

    public ITabLayoutPage Parent { get; set; }

    public Guid GUID { get; set; }

    public bool SinglePage => true;

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    public Dictionary<string, object> PageParameters { get; set; }

    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    public bool FromPopup { get; set; }


    #region Sayfa Olayları
    /// <summary>
    /// Runs the start-up steps in order: grid columns, select-box data sources, default lock
    /// message, footer, then the synchronous currency request.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // Runs before the first render so GridColumns is populated when the grid is first built.
        InitializeColumnConfigs();

        _cariDataSource = modernSelectBoxGridDataSources.Cari();
        _ambarDataSource = modernSelectBoxGridDataSources.Ambar();
        _personelDataSource = modernSelectBoxGridDataSources.Personel();

        BelgeKapatMesaj = Localizer["belgebaskakullanicitarafindankullanilmakta"];

        // SetFooterButtons is async void, so initialization does not wait for its layout refresh
        // to finish.
        SetFooterButtons();

        var dovizSonuc = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);

        // DovizList changes only when all three checks pass: HTTP OK, a success DURUM, and
        // non-null content. Any other reply leaves it empty.
        if (dovizSonuc.Status == HttpStatusCode.OK)
        {
            if (dovizSonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
            {
                if (dovizSonuc.Response.ICERIK != null)
                {
                    DovizList = dovizSonuc.Response.ICERIK;
                }
            }
        }

        await base.OnInitializedAsync();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);

    }

    /// <summary>
    /// Runs after every render. A record without an id gets the new-record title; otherwise the
    /// list name is appended in brackets, e.g. fiyat_liste_adi "Perakende" gives the "fiyatlistesi"
    /// text followed by " [Perakende]".
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!StokFiyatListesi.id.HasValue)
        {
            Title = Localizer["fiyatlistesiyenikayit"];
        }
        else
        {
            Title = Localizer["fiyatlistesi"] + " [" + StokFiyatListesi.fiyat_liste_adi + "]";
        }

        // Only on the first render: when BelgeKapat is set, the toast is shown. Navigation happens
        // only if the message equals the "teklifdurumtanimlari..." localized text. The lock
        // message set in OnCreatingPage is a literal, so in that case the page stays open with
        // just the toast.
        if (firstRender)
        {
            if (BelgeKapat)
            {
                Toast?.ShowError(BelgeKapatMesaj);
                var layout = TabPageManager.GetTabLayout();

                if (layout is not null)
                {
                    if (BelgeKapatMesaj == Localizer["teklifdurumtanimlariyapilmamislutfenteklifdurumlarinitanimlayin"])
                    {
                        // Opens the status definition page, closes this tab and returns early,
                        // which skips the base call.
                        await layout.OpenPage<Pages.SatinAlma.Teklifler.TeklifDurum>();
                        await layout.ClosePage(this, false);
                        return;
                    }
                }
            }
        }

        await base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Sets the page up when the tab is created. It reads "id" from the tab parameters, and
    /// long.TryParse turns a missing or non-numeric value into 0 (e.g. "abc" gives 0), which means
    /// a new record. A nonzero id runs the lock check and the synchronous load; the max-id fetch
    /// always runs in the background.
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        // The cast assumes the registered provider is CustomAuthStateProvider; its UserFrm
        // supplies the default branch for a new record.
        var user = ((CustomAuthStateProvider)authProvider).UserFrm;

        var id = e.Parameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();

        long.TryParse(id, out long Id);

        //Belge id'si boş geliyor ise belge açılıyordur ve belge database kaydedilmeden yollanan id'leri kilitlememe lazım.
        if (Id != 0)
        {
            // Any non-null ICERIK from the lock lookup counts as the list being open elsewhere.
            var belgeKilitResult = Api.Send<BelgeKilitModel>(EndPoints.KilitGet, ("tur", "FIYAT_LISTESI"), ("id", Id.ToString()));

            if (belgeKilitResult.Status == System.Net.HttpStatusCode.OK && belgeKilitResult.Response is not null && belgeKilitResult.Response.ICERIK is not null)
            {
                // These three flags together show the error toast on first render, pin BelgeKilit
                // to true, and hide the save button.
                BelgeKapat = true;
                BelgeKapatMesaj = "Bu fiyat listesi başka bir kullanıcı tarafından düzenleniyor.";
                _belgeKullanimda = true;
            }
            else
            {
                // The lock is taken in a fire-and-forget task; its result is never observed, so
                // loading carries on without waiting.
                _ = Task.Run(() =>
                {
                    Api.BelgeKilitle("FIYAT_LISTESI", 0, (int)Id, Id.ToString(), 0);
                });
            }
        }

        // Runs for new and existing records alike. Because it runs off the render context, the
        // result is applied and re-rendered through InvokeAsync.
        _ = Task.Run(() =>
        {
            var sonuc = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", "FIYAT_LISTESI"), ("fp", "P"));

            if (sonuc.Status == HttpStatusCode.OK)
            {
                if (sonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    if (sonuc.Response.ICERIK is not null)
                    {
                        MaxId = sonuc.Response.ICERIK;
                        InvokeAsync(StateHasChanged);
                    }
                }
            }
        });

        if (Id != 0)
        {
            // Convert.ToInt32 throws OverflowException for ids outside the int range, and nothing
            // in this method catches it.
            var fiyatListesiResult = Api.Send<StokFiyatListesiModel>(EndPoints.GetStokFiyatListesiByID, ("id", Convert.ToInt32(Id).ToString()));

            if (fiyatListesiResult.Status == HttpStatusCode.OK)
            {
                if (fiyatListesiResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    if (fiyatListesiResult.Response.ICERIK is not null)
                    {
                        var fiyatListesiData = fiyatListesiResult.Response.ICERIK;

                        if (fiyatListesiData.StokFiyatMaster is not null)
                        {
                            var masterData = fiyatListesiData.StokFiyatMaster;

                            // The fields are copied into the existing instance, audit fields
                            // included, so the footer's record-info button can show a_cuser and
                            // the dates.
                            StokFiyatListesi.id = masterData.id;
                            StokFiyatListesi.fiyat_liste_kodu = masterData.fiyat_liste_kodu;
                            StokFiyatListesi.fiyat_liste_adi = masterData.fiyat_liste_adi;
                            StokFiyatListesi.liste_notu = masterData.liste_notu;
                            StokFiyatListesi.sube_id = masterData.sube_id;
                            StokFiyatListesi.sube_adi = masterData.sube_adi;
                            StokFiyatListesi.cari_hesap_grubu = masterData.cari_hesap_grubu;
                            StokFiyatListesi.acik_kapali = masterData.acik_kapali;
                            StokFiyatListesi.cari_kodu = masterData.cari_kodu;
                            StokFiyatListesi.cari_adi = masterData.cari_adi;
                            StokFiyatListesi.cari_id = masterData.cari_id;
                            StokFiyatListesi.cari_sinif = masterData.cari_sinif;
                            StokFiyatListesi.kdv_DH = masterData.kdv_DH;
                            StokFiyatListesi.baslangic_tarih = masterData.baslangic_tarih;
                            StokFiyatListesi.bitis_tarih = masterData.bitis_tarih;
                            StokFiyatListesi.durum = masterData.durum;
                            StokFiyatListesi.a_cdate = masterData.a_cdate;
                            StokFiyatListesi.a_mdate = masterData.a_mdate;
                            StokFiyatListesi.a_ctime = masterData.a_ctime;
                            StokFiyatListesi.a_mtime = masterData.a_mtime;
                            StokFiyatListesi.a_cuser = masterData.a_cuser;
                            StokFiyatListesi.a_muser = masterData.a_muser;

                            // cari_id above 0 fills the account select box. Exactly 0 turns on
                            // all-accounts mode, the value TumCariHesaplariKullanChanged writes.
                            // Null leaves both untouched.
                            if (masterData.cari_id is not null && masterData.cari_id > 0)
                            {
                                FiyatListesiCari.id = masterData.cari_id;
                                FiyatListesiCari.kod = masterData.cari_kodu;
                                FiyatListesiCari.adi = masterData.cari_adi;
                            }
                            else if (masterData.cari_id is not null && masterData.cari_id == 0)
                            {
                                TumCariHesaplariKullan = true;
                            }
                            if (masterData.sube_id is not null && masterData.sube_id > 0)
                            {
                                FiyatListesiSube.id = (int)masterData.sube_id;
                                FiyatListesiSube.adi = masterData.sube_adi;
                            }

                            // durum 0, the entry the status combo labels "pasif", approves the
                            // record through the BelgeOnay setter and so locks the page; durum 1
                            // leaves it editable.
                            BelgeOnay = masterData.durum == 0;
                            if (BelgeOnay)
                            {
                                BelgeKilit = true;
                            }

                            InvokeAsync(StateHasChanged);

                            if (fiyatListesiData.StokFiyatDetay?.Count > 0)
                            {
                                // Detail rows are prepared on a background thread. The list is
                                // swapped in first and then patched, so a render during the loop
                                // may show rows before their defaults are set.
                                _ = Task.Run(() =>
                                {
                                    try
                                    {
                                        FiyatListeKayitlariDetDataSource = fiyatListesiData.StokFiyatDetay.ToList();
                                        FiyatListeKayitlariDetDataSource.ForEach(item =>
                                        {
                                            // Missing or zero sira gets the row's position plus
                                            // one. Example: rows with sira 5, null and 0 become 5,
                                            // 2 and 3.
                                            if (item.sira == null || item.sira == 0)
                                                item.sira = FiyatListeKayitlariDetDataSource.IndexOf(item) + 1;

                                            // Missing currency ids default to 1, the same fallback
                                            // the save and copy payloads use.
                                            if(item.SatisDovizi == null)
                                                item.SatisDovizi = 1;

                                            if(item.AlisDovizi == null)
                                                item.AlisDovizi = 1;
                                        });
                                        InvokeAsync(StateHasChanged);

                                    }
                                    catch (Exception ex)
                                    {
                                        // The exception text is shown through InvokeAsync because
                                        // this catch runs on the background thread.
                                        InvokeAsync(() =>
                                            Toast?.ShowError("Detay verileri yüklenirken hata: " + ex.Message));
                                    }
                                });
                            }
                        }
                        else
                        {
                            // The reply succeeded but carried no master record.
                            Toast?.ShowError(Localizer["fiyatlistesineerisilemedi"]);
                        }
                    }
                    else
                    {
                        // A success reply without content is reported as record not found.
                        Toast?.ShowError(Localizer["boylebirkayitbulunamadi"]);
                    }
                }
                else
                {
                    // A non-success DURUM shows the server's MESAJ, which may be null.
                    Toast?.ShowError(fiyatListesiResult.Response?.MESAJ);
                }
            }
            else
            {
                Toast?.ShowError(fiyatListesiResult.Response?.MESAJ);
            }
        }
        else
        {
            //bu post işlemi değilse yeni kayıt

            StokFiyatListesi = new StokFiyatListeKayitlariMasterModel()
            {
                id = null,
                fiyat_liste_kodu = "",
                fiyat_liste_adi = "",
                liste_notu = "",
                sube_id = user?.SubeId ?? 0,
                sube_adi = "",
                cari_hesap_grubu = "",
                acik_kapali = "A",
                cari_kodu = "",
                cari_adi = "",
                cari_id = null,
                cari_sinif = "",
                kdv_DH ="D",
                baslangic_tarih = DateTime.Now,
                bitis_tarih = DateTime.Now,
                durum = 1,
            };
            // The fresh master above takes its branch from the user, uses kdv_DH "D" (the combo's
            // first entry), durum 1 and today for both dates. The branch model takes the user's
            // branch only when it is positive.
            if (user != null)
                if (user.SubeId > 0)
                    FiyatListesiSube.id = user.SubeId.GetValueOrDefault();

            FiyatListeKayitlariDetDataSource = new List<StokFiyatListeKayitlariDetayModel>();

            // Both are cleared; the BelgeOnay setter writes BelgeKilit false again. The getter
            // still returns false here, since _belgeKullanimda is only set for nonzero ids.
            BelgeKilit = false;
            BelgeOnay = false;

            InvokeAsync(StateHasChanged);
        }
    }
    #endregion

    #region Genel Metodlar

    /// <summary>
    /// Takes no event argument and reads FiyatListesiCari, so it uses whatever account
    /// SelectedItemChanged last stored. It copies id, code, name and group into the master only
    /// when that id is positive. cari_sinif is not touched.
    /// </summary>
    protected async Task CariSelected()
    {
        if(FiyatListesiCari?.id > 0)
        {
            StokFiyatListesi.cari_id = FiyatListesiCari.id;
            StokFiyatListesi.cari_kodu = FiyatListesiCari.kod;
            StokFiyatListesi.cari_adi = FiyatListesiCari.adi;
            StokFiyatListesi.cari_hesap_grubu = FiyatListesiCari.hgrp;
        }

        StateHasChanged();
    }

    /// <summary>
    /// Checking the box writes cari_id 0 and the localized "tumu" name, and clears the chosen
    /// account. Unchecking only flips the flag, so cari_id stays 0 until another account is picked.
    /// </summary>
    private async Task TumCariHesaplariKullanChanged(bool value)
    {
        TumCariHesaplariKullan = value;

        if(TumCariHesaplariKullan)
        {
            StokFiyatListesi.cari_id = 0;
            StokFiyatListesi.cari_adi = Localizer["tumu"];
            FiyatListesiCari = new CariModel();
        }

        StateHasChanged();
    }
    #endregion

    #region Grid Metodları
    #region Genel
    /// <summary>
    /// Removes the item the grid reports at that visible index. If the grid is not yet captured or
    /// returns no item, Remove(null) finds nothing and the list is unchanged.
    /// </summary>
    protected virtual void DeleteTeklifDet(int index)
    {
        FiyatListeKayitlariDetDataSource.Remove((StokFiyatListeKayitlariDetayModel)FiyatListesiGrid?.GetDataItem(index));
    }

    /// <summary>
    /// Copies the selection into its own list before removing, then re-renders. sirano is not
    /// renumbered here; that happens on the next save or stock change.
    /// </summary>
    protected virtual async Task Delete_GridRow()
    {
        if(FiyatListesiGrid?.SelectedDataItems is not null)
        {
            var list = FiyatListesiGrid.SelectedDataItems.OfType<StokFiyatListeKayitlariDetayModel>()
            .ToList();

            foreach (var item in list)
            {
                FiyatListeKayitlariDetDataSource.Remove(item);
            }
            StateHasChanged();
        }
    }

    /// <summary>
    /// Being async void, it returns to the caller at its first await. Only the unknown-stock branch
    /// awaits, so for a known stock the row is fully filled before the call returns, which
    /// StokSelected's loop relies on.
    /// </summary>
    protected virtual async void KalemEkle(StokFiyatListeKayitlariDetayModel row, StokModel stok)
    {
        // An unknown or id-0 stock asks whether to open a new stock card prefilled with the typed
        // code; the row itself is left as is.
        if (stok is null || stok.id == 0)
        {
            var onay = await MessageBox?.ShowQuestion(Localizer["stokbulunamadiyenibirtaneacilsinmi"], "Soru");

            if (onay == DialogResult.Yes)
            {
                var layout = TabPageManager.GetTabLayout();

                if (layout is not null)
                {
                    await layout.OpenPage<Stok.StokKart.Stok>(("ModelObject", new StokModel() { kod = stok?.kod }));
                }
            }

            return;
        }

        // A stock with a_sadur 1 or a_akpas "0" is rejected and the row's StokId is set to 0. That
        // marks the row as empty, so save, copy and the grid key and click handlers drop it.
        if (stok.a_sadur == 1)
        {
            Toast?.ShowError(Localizer["stoksatisidurdurulmustur"]);
            row.StokId = 0;
            return;
        }

        if (stok.a_akpas == "0")
        {
            Toast?.ShowError(Localizer["stokpasiftir"]);
            row.StokId = 0;
            return;
        }
        
        // Prices come from a fresh lookup by code rather than from the picked model. If the lookup
        // fails, the row keeps its old values and its old StokId.
        var kalem = Api.Send<StokModel>(EndPoints.StokGetFromKod, ("kod", stok.kod));
        
        if (kalem.Response == null || kalem.Response.ICERIK == null)
        {
            Toast?.ShowError(Localizer["stokkalemfiyatbilgisigetirilirkenbirhatadusdu"]);
            return;
        }

        row.StokId = stok.id;
        row.StokKodu = stok.kod;
        row.StokAdi = stok.adi;

        row.Birim = kalem.Response.ICERIK.a_birim;
        row.BrSatFiyat = kalem.Response.ICERIK.a_sfiyat;
        row.SatisDovizi = kalem.Response.ICERIK.a_sfkurid;
        row.BrAlFiyat = kalem.Response.ICERIK.a_afiyat;
        row.AlisDovizi = kalem.Response.ICERIK.a_afkurid;
        row.OrtalamaMaliyet = kalem.Response.ICERIK.a_mayuragort;
        row.SonMaliyet = kalem.Response.ICERIK.a_sonmaliyet;
        row.Ofiyat1 = kalem.Response.ICERIK.a_ofiyat1;
        row.Ofiyat2 = kalem.Response.ICERIK.a_ofiyat2;
        row.Ofiyat3 = kalem.Response.ICERIK.a_ofiyat3;
        row.Ofiyat4 = kalem.Response.ICERIK.a_ofiyat4;
        row.Ofiyat5 = kalem.Response.ICERIK.a_ofiyat5;
        row.Ofiyat6 = kalem.Response.ICERIK.a_ofiyat6;
        row.DipFiyat = kalem.Response.ICERIK.a_dipfiyat;

        // Currency ids are resolved against DovizList; an id with no match gives "". Example:
        // AlisDovizi 2 with a DovizList entry {id 2, kod "EUR"} sets AlisDovizAd to "EUR".
        row.AlisDovizAd = DovizList.Where(l => l.id == row.AlisDovizi).FirstOrDefault()?.kod ?? "";
        row.SatisDovizAd = DovizList.Where(l => l.id == row.SatisDovizi).FirstOrDefault()?.kod ?? "";

        // Renumbers sirano for the whole list and gives this row the next number after it.
        TeklifSiraDuzelt(row);
    }

    /// <summary>
    /// Handles the stock picker's result. One stock fills the given row. With several, the first
    /// fills the given model and each later one is appended as a new row before it is filled.
    /// </summary>
    protected virtual void StokSelected(List<StokModel> list, StokFiyatListeKayitlariDetayModel model)
    {
        if (list.Count == 1)
        {
            KalemEkle(model, list.First());
        }
        else
        {
            // sira and sirano are recomputed from the list on each pass, so each appended row
            // counts the ones added before it. Example: with a highest sira of 3 and three stocks
            // picked, the two appended rows get sira 4 and 5. The values computed on the first
            // pass are dropped when row is replaced by model.
            for (int i = 0; i < list.Count; i++)
            {
                var row = new StokFiyatListeKayitlariDetayModel();

                int sirano = 0;
                int sira = 0;

                if (FiyatListeKayitlariDetDataSource.Count > 0)
                    sirano = FiyatListeKayitlariDetDataSource.Select(p1 => p1.sirano ?? 0).Max();

                sirano++;

                if (FiyatListeKayitlariDetDataSource.Count > 0)
                    sira = FiyatListeKayitlariDetDataSource.Max(p => p.sira ?? 0);

                sira++;

                row.sira = sira;

                row.sirano = sirano;

                if (i == 0)
                    row = model;
                else
                    FiyatListeKayitlariDetDataSource.Add(row);

                KalemEkle(row, list[i]);
            }

            // After the loop, sirano is renumbered 1..n in list order and the grid is reloaded so
            // the appended rows appear.
            TeklifSiraDuzelt(null);

            FiyatListesiGrid?.Reload();
            FiyatListesiGrid?.RefreshGrid();
        }
    }

    /// <summary>
    /// Never returns null. A null id, a non-OK status, a failed DURUM or missing content all give
    /// an empty list. Each call makes a synchronous request, and the Birim column's data source
    /// calls it for every row it loads.
    /// </summary>
    protected virtual List<StoklotNewModel> GetBirimler(int? stokId)
    {
        if (stokId != null)
        {
            var sonuc = Api.Send<List<StoklotNewModel>>(EndPoints.StokLotGetListNew, ("stokId", stokId.ToString()));

            if (sonuc.Status == HttpStatusCode.OK)
            {
                if (sonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    return sonuc.Response?.ICERIK?.ToList() ?? new List<StoklotNewModel>();
                }
            }
        }

        return new List<StoklotNewModel>();
    }

    /// <summary>
    /// Reacts only to "Birim". When the row has a stock and the chosen unit matches an a_1birim,
    /// the row's sale and purchase prices are replaced with that unit's prices. An unmatched unit
    /// changes nothing.
    /// </summary>
    protected virtual async Task ChangeRowField(StokFiyatListeKayitlariDetayModel row, string fieldName)
    {
        if (fieldName == "Birim")
        {
            if (row.StokId == null)
            {
                return;
            }

            var lotlar = GetBirimler(row.StokId).ToList();

            if (lotlar.Any(l => l.a_1birim == row.Birim))
            {
                var lot = lotlar.First(l => l.a_1birim == row.Birim);

                row.Birim = lot.a_1birim ?? "";
                row.BrSatFiyat = lot.a_sfiyat;
                row.sbrmmik = row.sbrmmik;
                row.BrAlFiyat = lot.a_afiyat;

                StateHasChanged();
            }
        }
    }


    #endregion

    #region Teklif
    /// <summary>
    /// Saves the list, then either closes the tab (the default) or stays open. Emptiness is checked
    /// before any pending grid edit is committed, so a row still being typed into an empty list is
    /// not counted.
    /// </summary>
    protected virtual async Task FiyatListesiKaydet(bool ekraniKapat = true)
    {
        if (FiyatListeKayitlariDetDataSource == null || !FiyatListeKayitlariDetDataSource.Any())
        {
            Toast?.ShowError(Localizer["fiyatlistesibosolamaz"]);
            return;
        }

        try
        {
            // Commits the row being edited so its values are in the data source before the payload
            // is built.
            if (FiyatListesiGrid.IsEditingNewRow() || FiyatListesiGrid.IsEditing())
            {
                await FiyatListesiGrid.SaveChangesAsync();
            }

            // sirano is renumbered before empty rows are dropped, so the payload's sirano can have
            // gaps while sira is contiguous. Example: rows A, empty, B get sirano 1, 2, 3; after
            // filtering, A is sent with sira 1 / sirano 1 and B with sira 2 / sirano 3.
            TeklifSiraDuzelt(null);

            FiyatListeKayitlariDetDataSource = FiyatListeKayitlariDetDataSource.Where(x => x.StokId != null && x.StokId != 0).ToList();

            var data = new StokFiyatListesiModel
            {
                StokFiyatMaster = new StokFiyatListeKayitlariMasterModel()
                {
                    id = StokFiyatListesi.id,
                    fiyat_liste_kodu = StokFiyatListesi.fiyat_liste_kodu,
                    fiyat_liste_adi = StokFiyatListesi.fiyat_liste_adi,
                    liste_notu = StokFiyatListesi.liste_notu,
                    sube_id = StokFiyatListesi.sube_id,
                    sube_adi = StokFiyatListesi.sube_adi,
                    cari_hesap_grubu = StokFiyatListesi.cari_hesap_grubu,
                    acik_kapali = StokFiyatListesi.acik_kapali,
                    cari_kodu = StokFiyatListesi.cari_kodu,
                    cari_adi = StokFiyatListesi.cari_adi,
                    cari_id = StokFiyatListesi.cari_id,
                    cari_sinif = StokFiyatListesi.cari_sinif,
                    kdv_DH = StokFiyatListesi.kdv_DH,
                    baslangic_tarih = StokFiyatListesi.baslangic_tarih,
                    bitis_tarih = StokFiyatListesi.bitis_tarih,
                    durum = StokFiyatListesi.durum,
                },
                StokFiyatDetay = FiyatListeKayitlariDetDataSource.Select((item, index) => new StokFiyatListeKayitlariDetayModel()
                {
                    sira = index + 1,
                    sirano = item.sirano,
                    StokId = item.StokId,
                    StokKodu = item.StokKodu,
                    StokAdi = item.StokAdi,
                    Birim = item.Birim,
                    BrSatFiyat = item.BrSatFiyat,
                    SatisDovizi = item.SatisDovizi ?? 1,
                    BrAlFiyat = item.BrAlFiyat,
                    AlisDovizi = item.AlisDovizi ?? 1,
                    OrtalamaMaliyet = item.OrtalamaMaliyet,
                    SonMaliyet = item.SonMaliyet,
                    Ofiyat1 = item.Ofiyat1,
                    Ofiyat2 = item.Ofiyat2,
                    Ofiyat3 = item.Ofiyat3,
                    Ofiyat4 = item.Ofiyat4,
                    Ofiyat5 = item.Ofiyat5,
                    Ofiyat6 = item.Ofiyat6,
                    DipFiyat = item.DipFiyat,
                    ESatisFiyat = item.ESatisFiyat,
                    EAlisFiyat = item.EAlisFiyat,
                    EDipFiyat = item.EDipFiyat,
                    sbrmmik = item.sbrmmik,
                }).ToList()
            };

            var result = Api.Send<StokFiyatListesiModel>(EndPoints.SaveStokFiyatListesi, data);

            // Success needs both HTTP OK and a success DURUM. A success reply with null ICERIK is
            // still reported as a failure below.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.Success))
            {
                if (result.Response.ICERIK == null)
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                    return;
                }

                // Prefers the server's MESAJ. Otherwise the fallback text depends on whether the
                // record had an id before this save.
                Toast?.ShowSuccess(result.Response.MESAJ ?? (StokFiyatListesi.id == null ? "Fiyat listesi başarıyla eklendi." : "Fiyat listesi başarıyla güncellendi."));

                // Opens the price list page before closing this tab.
                if (ekraniKapat)
                {
                    var layout = TabPageManager.GetTabLayout();

                    if (layout is not null)
                    {
                        await layout.OpenPage<FiyatListeKayitlari>();
                        await layout.ClosePage(this, false);
                    }
                }
                else
                {
                    // When staying open, a new record adopts the returned id, so the next save
                    // sends that id and the title switches to the named form on the next render.
                    if (StokFiyatListesi.id == null)
                    {
                        if (result.Response.ICERIK?.StokFiyatMaster != null)
                        {
                            var response = result.Response.ICERIK.StokFiyatMaster;

                            StokFiyatListesi.id = response.id;

                            StateHasChanged();
                        }

                    }
                }
            }
            else
            {
                // Falls back to the generic localized error when the server sent no MESAJ.
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonradeneyiniz"]);
            }
        }
        catch (Exception ex)
        {
            // Covers exceptions from the grid commit, the payload build and the request alike.
            Toast?.ShowError("Hata oluştu: " + ex.Message);
        }
    }

    /// <summary>
    ///  Kopyalama için
    /// </summary>
    /// <param name="ekraniKapat"></param>
    /// <returns></returns>
    protected virtual async Task FiyatListesiKopyala(bool ekraniKapat = true)
    {
        // Builds the same payload as FiyatListesiKaydet, current id included, but sends it to the
        // copy endpoint. It has no empty-list check, and it re-renders at the end.
        try
        {
            if (FiyatListesiGrid.IsEditingNewRow() || FiyatListesiGrid.IsEditing())
            {
                await FiyatListesiGrid.SaveChangesAsync();
            }

            TeklifSiraDuzelt(null);
            FiyatListeKayitlariDetDataSource = FiyatListeKayitlariDetDataSource.Where(x => x.StokId != null && x.StokId != 0).ToList();

            var data = new StokFiyatListesiModel()
            {
                StokFiyatMaster = new StokFiyatListeKayitlariMasterModel()
                {
                    id = StokFiyatListesi.id,
                    fiyat_liste_kodu = StokFiyatListesi.fiyat_liste_kodu,
                    fiyat_liste_adi = StokFiyatListesi.fiyat_liste_adi,
                    liste_notu = StokFiyatListesi.liste_notu,
                    sube_id = StokFiyatListesi.sube_id,
                    sube_adi = StokFiyatListesi.sube_adi,
                    cari_hesap_grubu = StokFiyatListesi.cari_hesap_grubu,
                    acik_kapali = StokFiyatListesi.acik_kapali,
                    cari_kodu = StokFiyatListesi.cari_kodu,
                    cari_adi = StokFiyatListesi.cari_adi,
                    cari_id = StokFiyatListesi.cari_id,
                    cari_sinif = StokFiyatListesi.cari_sinif,
                    kdv_DH = StokFiyatListesi.kdv_DH,
                    baslangic_tarih = StokFiyatListesi.baslangic_tarih,
                    bitis_tarih = StokFiyatListesi.bitis_tarih,
                    durum = StokFiyatListesi.durum,
                },
                StokFiyatDetay = FiyatListeKayitlariDetDataSource.Select((item, index) => new StokFiyatListeKayitlariDetayModel()
                {
                    sira = index + 1,
                    sirano = item.sirano,
                    StokId = item.StokId,
                    StokKodu = item.StokKodu,
                    StokAdi = item.StokAdi,
                    Birim = item.Birim,
                    BrSatFiyat = item.BrSatFiyat,
                    SatisDovizi = item.SatisDovizi ?? 1,
                    BrAlFiyat = item.BrAlFiyat,
                    AlisDovizi = item.AlisDovizi ?? 1,
                    OrtalamaMaliyet = item.OrtalamaMaliyet,
                    SonMaliyet = item.SonMaliyet,
                    Ofiyat1 = item.Ofiyat1,
                    Ofiyat2 = item.Ofiyat2,
                    Ofiyat3 = item.Ofiyat3,
                    Ofiyat4 = item.Ofiyat4,
                    Ofiyat5 = item.Ofiyat5,
                    Ofiyat6 = item.Ofiyat6,
                    DipFiyat = item.DipFiyat,
                    ESatisFiyat = item.ESatisFiyat,
                    EAlisFiyat = item.EAlisFiyat,
                    EDipFiyat = item.EDipFiyat,
                    sbrmmik = item.sbrmmik,
                }).ToList()
            };

            // The copy reply is checked and handled the same way as the save reply.
            var result = Api.Send<StokFiyatListesiModel>(EndPoints.CopyStokFiyatListesi, data);

            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.Success))
            {
                if(result.Response.ICERIK == null)
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                    return;
                }
                // The fallback text is chosen by whether the current record has an id, as in the
                // save path.
                Toast?.ShowSuccess(result.Response.MESAJ ?? (StokFiyatListesi.id == null ? "Fiyat listesi başarıyla eklendi." : "Fiyat listesi başarıyla güncellendi."));

                if (ekraniKapat)
                {
                    var layout = TabPageManager.GetTabLayout();

                    if (layout is not null)
                    {
                        await layout.OpenPage<FiyatListeKayitlari>();
                        await layout.ClosePage(this, false);
                    }
                }
                else
                {
                    // When staying open, a record without an id adopts the id returned by the
                    // copy.
                    if (StokFiyatListesi.id == null)
                    {
                        if (result.Response.ICERIK?.StokFiyatMaster != null)
                        {
                            var response = result.Response.ICERIK.StokFiyatMaster;

                            StokFiyatListesi.id = response.id;

                            StateHasChanged();
                        }

                    }
                }
            }
            else
            {
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonradeneyiniz"]);
            }
        }
        catch (Exception ex)
        {
            Toast?.ShowError("Hata oluştu: " + ex.Message);
        }

        // Reached after every path except the early return for null content, which leaves the
        // method first.
        StateHasChanged();
    }

    /// <summary>
    /// F3 opens the account picker when its reference has been captured.
    /// </summary>
    protected virtual async Task Cari_OnKeyUp(KeyboardEventArgs key)
    {
        if (key.Key == "F3")
        {
            cariSecimi?.TriggerButtonClick();
        }
    }

    /// <summary>
    /// Gives a new grid row sira and sirano one above the current highest. Example: existing sira
    /// 1, 2, 5 gives 6. With an empty list the row's own values are used, so null becomes 1. Max
    /// over nullable sirano skips nulls, and all-null falls back to 0.
    /// </summary>
    protected virtual void Grid_CustomizeEditModel(GridCustomizeEditModelEventArgs e)
    {
        if (e.IsNew)
        {
            var model = (StokFiyatListeKayitlariDetayModel)e.EditModel;

            int sirano = model.sirano ?? 0;
            int sira = model.sira ?? 0;

            if (FiyatListeKayitlariDetDataSource.Count > 0)
                sirano = FiyatListeKayitlariDetDataSource.Select(a => a.sirano).Max() ?? 0;

            sirano++;

            if (FiyatListeKayitlariDetDataSource.Count > 0)
                sira = FiyatListeKayitlariDetDataSource.Max(p => p.sira ?? 0);

            sira++;

            model.sira = sira;

            model.sirano = sirano;
        }
    }

    protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
    {
    }

    protected virtual async Task Grid_ContextMenu_StokKartDuzenleClick(int visibleIndex)
    {

    }

    /// <summary>
    /// Does nothing while the page is locked. Shift+Enter or Insert adds a row: &amp;&amp; binds
    /// tighter than ||, so Insert alone is enough. An account must be chosen first unless
    /// all-accounts mode is on.
    /// </summary>
    protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, GridView grid, string idPropertyName, Type type)
    {
        if(BelgeKilit)
        {
            return;
        }

        await Task.Delay(1);

        if (e.Key == "Enter" && e.ShiftKey || e.Key == "Insert")
        {
            if (grid != null)
            {
                if (!TumCariHesaplariKullan)
                {
                    if (FiyatListesiCari == null || FiyatListesiCari.id == null)
                    {
                        Toast?.ShowError(Localizer["carisecilmedenkalemeklenemez"]);
                        return;
                    }
                }

                // BeginUpdate batches the commit, cleanup and new row into one grid update; the
                // finally block always pairs it with EndUpdate, even if the commit throws.
                grid.BeginUpdate();

                try
                {
                    if (grid.IsEditingNewRow() || grid.IsEditing())
                    {
                        await grid.SaveChangesAsync();
                    }

                    // Rows whose id property is null or equal to a boxed int 0 are removed. That
                    // comparison matches int and int? properties. If the property name is not
                    // found, nothing is removed but a new row is still started.
                    var idProperty = typeof(TList).GetProperty(idPropertyName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                    if (idProperty != null)
                    {
                        var productsToRemove = dataSource
                            .Where(p1 => idProperty.GetValue(p1) == null || (idProperty.GetValue(p1)?.Equals(0) ?? false))
                            .ToArray();

                        foreach (var item in productsToRemove)
                        {
                            dataSource.Remove(item);
                        }
                    }

                    await grid.StartEditNewRowAsync(null);
                }
                finally
                {
                    grid.EndUpdate();
                }
            }
        }
    }

    /// <summary>
    /// Prepares a clicked cell for editing when the page is unlocked. Rows with a null id, or with
    /// an id whose runtime type equals type and converts to 0, are removed first. For an int?
    /// StokId the boxed value is int, so the caller must pass typeof(int). Editing starts only for
    /// a column whose row editor is visible.
    /// </summary>
    protected virtual async Task Grid_OnClickItem<TList>(List<TList> dataSource, GridView grid, string idPropertyName, Type type, int visibleIndex, string fieldName)
    {
        try
        {
            if (grid != null)
            {
                if (BelgeKilit)
                {
                    return;
                }

                var idProperty = typeof(TList).GetProperty(idPropertyName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (idProperty != null)
                {
                    var productsToRemove = dataSource
                        .Where(p1 =>
                        {
                            var value = idProperty.GetValue(p1);
                            if (value == null) return true;
                            if (value.GetType() != type) return false;
                            var intValue = Convert.ToInt32(value);
                            return intValue == 0;
                        })
                        .ToList();

                    foreach (var item in productsToRemove)
                    {
                        dataSource.Remove(item);
                    }

                    var column = grid.GetDataColumns()
                                  .Where(l => l.FieldName == fieldName)
                                  .FirstOrDefault();

                    if (column != null && column.DataRowEditorVisible)
                    {
                        await grid.StartEditRowAsync(visibleIndex, fieldName);
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Errors are written only to the console, so a failed click shows nothing to the user.
            Console.WriteLine("An error occurred: " + e.Message);
        }
    }

    /// <summary>
    /// Rewrites only sirano, 1..n in list order, and leaves sira untouched. A row passed in gets
    /// the next number. Example: three list rows plus the grid's new edit row give 1, 2, 3 and 4.
    /// </summary>
    protected virtual void TeklifSiraDuzelt(StokFiyatListeKayitlariDetayModel row)
    {
        int sira = 1;

        foreach (var item in FiyatListeKayitlariDetDataSource)
        {
            item.sirano = sira++;
        }

        if (row is not null)
        {
            row.sirano = sira++;
        }
    }

    /// <summary>
    /// Acts on the row being edited. F7 opens the depot and branch quantity popup, F3 the stock
    /// picker, and F5 the movement popup with the account id or 0. F7 and F5 do nothing without an
    /// edit model or a StokId.
    /// </summary>
    protected virtual async Task Grid_Stok_OnKeyUp(KeyboardEventArgs key)
    {
        var item = FiyatListesiGrid?.GetEditContext();

        var model = item?.Model as StokFiyatListeKayitlariDetayModel;

        if(key.Key == "F7")
        {
            if (model == null || model.StokId == null)
                return;

            await DepoSubeBazindaStokMiktariPopup?.SetStok(model.StokId.Value);
        }
        else if(key.Key == "F3")
        {
            stokSecimi?.TriggerButtonClick();
        }
        else if (key.Key == "F5")
        {
            if (model == null || model.StokId == null)
                return;

            StokHareketKayitlariPopup?.Init(model.StokId, FiyatListesiCari.id??0, 0);
        }
    }
    #endregion

    #endregion


    private async void PressedKey(object sender, ShortcutEventArgs e)
    {
    }

    protected virtual async Task OnGridEditModelSaving(GridEditModelSavingEventArgs args)
    {
        await Grid_EditModelSaving(args);
    }

    /// <summary>
    /// Deletes only when the event's item is a detail row, then removes it by visible index.
    /// </summary>
    protected virtual void OnRowDelete(GridRowDeleteEventArgs args)
    {
        var a = args.DataItem as StokFiyatListeKayitlariDetayModel;
        if (a is not null)
        {
            DeleteTeklifDet(args.VisibleIndex);
        }
    }

    protected virtual void OnGridCustomizeEditModel(GridCustomizeEditModelEventArgs args)
    {
        Grid_CustomizeEditModel(args);
    }


    /// <summary>
    /// Clears the selection and selects the right-clicked row, so the selection matches the row the
    /// menu was opened on, then adds the edit-stock-card entry.
    /// </summary>
    protected virtual async Task OnGridContextMenu(RowContextMenuArgs e)
    {
        await FiyatListesiGrid?.DeselectAllAsync();
        FiyatListesiGrid?.SelectRow(e.VisibleIndex, true);

        GridHelper.AddCustomItem(
            e,
            Localizer["stokkartduzenle"],
            async () => await Grid_ContextMenu_StokKartDuzenleClick(e.VisibleIndex),
            "fas fa-edit",
            true
        );
    }

    /// <summary>
    /// Writes the render tree by hand: a header card of inputs, the detail grid, then helper
    /// components whose references are captured. Blazor diffing relies on each sequence number
    /// staying constant and unique for its call site, so renumbering or reusing them changes how
    /// updates are matched.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "scroll-y");
        builder.AddAttribute(2, "style", "height: 78vh;");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "card mb-2 mt-2");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "row mt-4 mx-2");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "d-flex flex-column-fluid flex-md-nowrap flex-wrap gap-0 gap-md-5");

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "w-100");

        builder.OpenComponent<QUAVINEXInput<string>>(11);
        builder.AddComponentParameter(12, "InputType", InputGroupType.Text);
        builder.AddComponentParameter(13, "Label", (string)Localizer["fiyatlistekodu"]);
        builder.AddComponentParameter(14, "InfoTooltip", (string)Localizer["tooltip_fiyatlistesi_fiyatlistekodu"]);
        builder.AddComponentParameter(15, "ShortcutKeys", new List<string>() { "F5" });
        // Pressing F5 in the code field fills it from Api.Numarator and cuts the result to 10
        // characters, matching the input's maxlength.
        builder.AddComponentParameter(16, "ShortcutKeyPressed", EventCallback.Factory.Create<KeyboardEventArgs>(this, e =>
        {
            StokFiyatListesi.fiyat_liste_kodu = Api.Numarator("2", "F", null, null, null);
            if (StokFiyatListesi.fiyat_liste_kodu?.Length > 10)
            {
                StokFiyatListesi.fiyat_liste_kodu = StokFiyatListesi.fiyat_liste_kodu.Substring(0, 10);
            }
        }));
        builder.AddComponentParameter(17, "InputAttributes", new Dictionary<string, object>() { { "maxlength", "10" } });
        builder.AddComponentParameter(18, "Value", StokFiyatListesi.fiyat_liste_kodu);
        builder.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<string>(this, value => StokFiyatListesi.fiyat_liste_kodu = value));
        builder.AddComponentParameter(20, "ValueExpression", (Expression<Func<string>>)(() => StokFiyatListesi.fiyat_liste_kodu));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXInput<string>>(22);
        builder.AddComponentParameter(23, "InfoTooltip", (string)Localizer["tooltip_fiyatlistesi_fiyatlisteadi"]);
        builder.AddComponentParameter(24, "InputType", InputGroupType.Text);
        builder.AddComponentParameter(25, "Label", (string)Localizer["fiyatlisteadi"]);
        builder.AddComponentParameter(26, "Value", StokFiyatListesi.fiyat_liste_adi);
        builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => StokFiyatListesi.fiyat_liste_adi = value));
        builder.AddComponentParameter(28, "ValueExpression", (Expression<Func<string>>)(() => StokFiyatListesi.fiyat_liste_adi));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXInput<string>>(30);
        builder.AddComponentParameter(31, "InfoTooltip", (string)Localizer["tooltip_fiyatlistesi_notlar"]);
        builder.AddComponentParameter(32, "InputType", InputGroupType.Text);
        builder.AddComponentParameter(33, "Label", (string)Localizer["notlar"]);
        builder.AddComponentParameter(34, "Value", StokFiyatListesi.liste_notu);
        builder.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<string>(this, value => StokFiyatListesi.liste_notu = value));
        builder.AddComponentParameter(36, "ValueExpression", (Expression<Func<string>>)(() => StokFiyatListesi.liste_notu));
        builder.CloseComponent();

        builder.CloseElement();

        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "class", "w-100");

        builder.OpenComponent<QUAVINEXSelectBoxInput<SubeModel>>(40);
        builder.AddComponentParameter(41, "InfoTooltip", (string)Localizer["tooltip_fiyatlistesi_islemsubesi"]);
        builder.AddComponentParameter(42, "Label", (string)Localizer["islemsubesi"]);
        // A cleared selection stores an empty branch model and a null sube_id.
        builder.AddComponentParameter(43, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<SubeModel>>(this, sube =>
        {
            FiyatListesiSube = sube.Model ?? new SubeModel();
            StokFiyatListesi.sube_id = sube.Model?.id;
        }));
        builder.AddComponentParameter(44, "DivCssClass", "align-items-center col-12 d-flex p-2");
        builder.AddComponentParameter(45, "Value", StokFiyatListesi.sube_id);
        builder.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => StokFiyatListesi.sube_id = value));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXModernPageSelectBoxInput_1<CariModel, CariListModel, Cari>>(48);
        builder.AddComponentParameter(49, "PageFunctions", PageSelectBox_PopupSelectFunctions);
        // Read-only in all-accounts mode, so the chosen account cannot be changed while cari_id is
        // 0.
        builder.AddComponentParameter(50, "IsReadOnly", TumCariHesaplariKullan);
        builder.AddComponentParameter(51, "Label", (string)Localizer["cari"]);
        builder.AddComponentParameter(52, "InfoTooltip", (string)Localizer["tooltip_fiyatlistesi_cari"]);
        builder.AddComponentParameter(53, "HeaderText", (string)Localizer["cari"]);
        builder.AddComponentParameter(54, "NullText", (string)Localizer["cariseciniz"]);
        builder.AddComponentParameter(55, "PopupModelIsTModel", false);
        // Selecting copies the account into the master through CariSelected, which reads
        // FiyatListesiCari rather than the event argument.
        builder.AddComponentParameter(56, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariModel>>(this, CariSelected));
        builder.AddComponentParameter(57, "SelectedItemChanged", EventCallback.Factory.Create<CariModel>(this, cari =>
        {
            // A cleared selection leaves an empty model, whose null id makes Grid_KeyUp refuse new
            // rows.
            FiyatListesiCari = cari ?? new CariModel();
        }));
        builder.AddComponentParameter(58, "GridColumns", ModernSelectBoxGridColumns.Cari());
        builder.AddComponentParameter(59, "DevExtremeDataSource", _cariDataSource);
        builder.AddComponentParameter(60, "Value", StokFiyatListesi.cari_id);
        builder.AddComponentParameter(61, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => StokFiyatListesi.cari_id = value));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXCheckboxInput>(63);
        builder.AddComponentParameter(64, "Label", (string)Localizer["tumcarihesapkartlarinikullan"]);
        builder.AddComponentParameter(65, "CheckboxValue", TumCariHesaplariKullan);
        builder.AddComponentParameter(66, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, async value => await TumCariHesaplariKullanChanged(value)));
        builder.CloseComponent();

        builder.CloseElement();

        builder.OpenElement(68, "div");
        builder.AddAttribute(69, "class", "w-100");

        builder.OpenElement(70, "div");
        builder.AddAttribute(71, "class", "align-items-center col-12 d-flex p-2");
        builder.OpenComponent<QUAVINEXInput<DateTime>>(72);
        builder.AddComponentParameter(73, "InputType", InputGroupType.Date);
        builder.AddComponentParameter(74, "Mask", DateTimeMask.ShortDate);
        builder.AddComponentParameter(75, "Label", (string)Localizer["baslangictarihi"]);
        builder.AddComponentParameter(76, "Value", StokFiyatListesi.baslangic_tarih);
        builder.AddComponentParameter(77, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => StokFiyatListesi.baslangic_tarih = value));
        builder.AddComponentParameter(78, "ValueExpression", (Expression<Func<DateTime>>)(() => StokFiyatListesi.baslangic_tarih));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(80, "div");
        builder.AddAttribute(81, "class", "align-items-center col-12 d-flex p-2");
        builder.OpenComponent<QUAVINEXInput<DateTime>>(82);
        builder.AddComponentParameter(83, "InputType", InputGroupType.Date);
        builder.AddComponentParameter(84, "Mask", DateTimeMask.ShortDate);
        builder.AddComponentParameter(85, "Label", (string)Localizer["bitistarihi"]);
        builder.AddComponentParameter(86, "Value", StokFiyatListesi.bitis_tarih);
        builder.AddComponentParameter(87, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => StokFiyatListesi.bitis_tarih = value));
        builder.AddComponentParameter(88, "ValueExpression", (Expression<Func<DateTime>>)(() => StokFiyatListesi.bitis_tarih));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<Client.Components.ComboBoxInput<KeyValuePair<int, string>, int?>>(90);
        builder.AddComponentParameter(91, "Label", (string)Localizer["durum"]);
        builder.AddComponentParameter(92, "InfoTooltip", (string)Localizer["tooltip_fiyatlistesi_durum"]);
        builder.AddComponentParameter(93, "ValueFieldName", "Key");
        builder.AddComponentParameter(94, "TextFieldName", "Value");
        builder.AddComponentParameter(95, "AllowSearch", false);
        // Status choices 1 and 0. A record saved with 0 reloads approved and locked through
        // BelgeOnay.
        builder.AddComponentParameter(96, "Data", new Dictionary<int, string>()
        {
            { 1, Localizer["aktif"] },
            { 0, Localizer["pasif"] }
        });
        builder.AddComponentParameter(97, "Value", StokFiyatListesi.durum);
        builder.AddComponentParameter(98, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => StokFiyatListesi.durum = value));
        builder.AddComponentParameter(99, "ValueExpression", (Expression<Func<int?>>)(() => StokFiyatListesi.durum));
        builder.CloseComponent();

        builder.OpenComponent<Client.Components.ComboBoxInput<KeyValuePair<string, string>, string>>(101);
        builder.AddComponentParameter(102, "Label", (string)Localizer["KDV"]);
        builder.AddComponentParameter(103, "InfoTooltip", (string)Localizer["tooltip_fiyatlistesi_kdv"]);
        builder.AddComponentParameter(104, "ValueFieldName", "Key");
        builder.AddComponentParameter(105, "TextFieldName", "Value");
        builder.AddComponentParameter(106, "AllowSearch", false);
        // kdv_DH takes "D" or "H"; a new record starts with "D".
        builder.AddComponentParameter(107, "Data", new Dictionary<string, string>()
        {
            { "D", Localizer["dahil"] },
            { "H", Localizer["haric"] }
        });
        builder.AddComponentParameter(108, "Value", StokFiyatListesi.kdv_DH);
        builder.AddComponentParameter(109, "ValueChanged", EventCallback.Factory.Create<string>(this, value => StokFiyatListesi.kdv_DH = value));
        builder.AddComponentParameter(110, "ValueExpression", (Expression<Func<string>>)(() => StokFiyatListesi.kdv_DH));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(112, "div");
        builder.AddAttribute(113, "class", "border-light flex-row h-100 mx-0 p-3");
        builder.AddAttribute(114, "style", "border-start-start-radius: 0px;");
        builder.OpenElement(115, "div");
        builder.AddAttribute(116, "class", "w-100 overflow-hidden");
        builder.OpenElement(117, "div");
        builder.AddAttribute(118, "class", "row mx-0");
        builder.OpenElement(119, "div");
        builder.AddAttribute(120, "class", "col-12");

        builder.OpenComponent<YGrid<StokFiyatListeKayitlariDetayModel>>(121);
        builder.AddComponentParameter(122, "Config", FaturaGridConfig);
        builder.AddComponentParameter(123, "Columns", GridColumns);
        builder.AddComponentParameter(124, "DataSource", FiyatListeKayitlariDetDataSource);
        // BelgeKilit makes the grid read-only, including when another user holds the lock.
        builder.AddComponentParameter(125, "IsReadOnly", BelgeKilit);
        builder.AddComponentParameter(126, "RowDelete", EventCallback.Factory.Create<GridRowDeleteEventArgs>(this, OnRowDelete));
        builder.AddComponentParameter(127, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, OnGridEditModelSaving));
        builder.AddComponentParameter(128, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, OnGridCustomizeEditModel));
        builder.AddComponentParameter(129, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, OnGridContextMenu));
        // Reference capture is the only place FiyatListesiGrid is set.
        builder.AddComponentReferenceCapture(130, value => FiyatListesiGrid = (YGrid<StokFiyatListeKayitlariDetayModel>)value);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // These captures assign MessageBox, Toast and the two popups that the handlers reach
        // through ?., plus the record-info component.
        builder.OpenComponent<MessageBox>(132);
        builder.AddComponentReferenceCapture(133, value => MessageBox = (MessageBox)value);
        builder.CloseComponent();

        builder.OpenComponent<ToastProvider>(135);
        builder.AddComponentReferenceCapture(136, value => Toast = (ToastProvider)value);
        builder.CloseComponent();

        builder.OpenComponent<DepoSubeBazindaStokMiktariPopup>(138);
        builder.AddComponentReferenceCapture(139, value => DepoSubeBazindaStokMiktariPopup = (DepoSubeBazindaStokMiktariPopup)value);
        builder.CloseComponent();

        builder.OpenComponent<StokHareketKayitlariPopup>(141);
        builder.AddComponentReferenceCapture(142, value => StokHareketKayitlariPopup = (StokHareketKayitlariPopup)value);
        builder.CloseComponent();

        builder.OpenComponent<KayitBilgisi>(144);
        builder.AddComponentReferenceCapture(145, value => KayitBilgisi = (KayitBilgisi)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the grid columns in display order, with colIndex counting from 0. Both stock columns
    /// bind to StokId and call KalemEkle when a stock is picked; one shows the stock's kod and the
    /// other its adi.
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        var builder = new GridColumnsBuilder();
        var colIndex = 0;

        builder.AddReadOnlyColumn(Localizer["sira"], "sira", colIndex++)
            .MinWidth(60)
            .Width("60px");

        builder.AddPageSelectBoxColumn<StokModel, StokAra>(Localizer["stokkodu"], "StokKodu", colIndex++)
            .MinWidth(120)
            .OnSelected((objRow, objModel) =>
            {
                if (objRow is StokFiyatListeKayitlariDetayModel row && objModel is StokModel selectedModel)
                {
                     KalemEkle(row, selectedModel);
                }
            })
            .ModernPageSelectBoxTextField<StokModel>(val => val.kod)
            .ValueField("StokId")
            .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
            .ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Stok())
            ;

        builder.AddPageSelectBoxColumn<StokModel, StokAra>(Localizer["stokadi"], "StokAdi", colIndex++)
            .MinWidth(120)
            .OnSelected((objRow, objModel) =>
            {
                if (objRow is StokFiyatListeKayitlariDetayModel row && objModel is StokModel selectedModel)
                {
                    KalemEkle(row, selectedModel);
                }
            })
            .ModernPageSelectBoxTextField<StokModel>(val => val.adi)
            .ValueField("StokId")
            .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
            .ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Stok())
            ;

        // Units are loaded per row from GetBirimler only when the row has a positive StokId;
        // changing the unit reprices the row through ChangeRowField.
        builder.AddComboBoxColumn(Localizer["ibirim"], "Birim", colIndex++)
            .MinWidth(80)
            .DataSourceAsync(async t =>
            {
                var (cancellationToken, e) = t;

                if (e is StokFiyatListeKayitlariDetayModel row)
                {
                    if (row is not null && row.StokId > 0)
                    {
                        return GetBirimler(row.StokId).Select(l => l.a_1birim).Cast<object>().ToList();
                    }
                }

                return new List<object>();
            })
            .OnChange(async objRow =>
            {
                if (objRow is StokFiyatListeKayitlariDetayModel row)
                {
                    if (row == null) return;
                    await ChangeRowField(row, "Birim");
                }
            })
            ;

        // Price and cost columns are shown with two decimals.
        builder.AddDoubleColumn(Localizer["birimsatisfiyat"], "BrSatFiyat", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["satisdovizi"], "SatisDovizAd", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["birimalisfiyat"], "BrAlFiyat", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["alisdovizi"], "AlisDovizAd", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["ortalamamaliyet"], "OrtalamaMaliyet", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["sonmaliyet"], "SonMaliyet", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["ozelfiyat"] + " 1", "Ofiyat1", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["ozelfiyat"] + " 2", "Ofiyat2", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["ozelfiyat"] + " 3", "Ofiyat3", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["ozelfiyat"] + " 4", "Ofiyat4", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["ozelfiyat"] + " 5", "Ofiyat5", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["ozelfiyat"] + " 6", "Ofiyat6", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        builder.AddDoubleColumn(Localizer["dipfiyat"], "DipFiyat", colIndex++)
            .MinWidth(100)
            .NumberFormat(2)
            ;

        GridColumns = builder.Build();
    }
    /// <summary>
    /// Expression-bodied, so each read builds a new GridConfig; every render passes a fresh
    /// instance. Multiple selection is what lets Delete_GridRow remove several rows at once.
    /// </summary>
    private GridConfig FaturaGridConfig => new GridConfig
    {
        Id = "grid-fiyatlistesi-fisi",
        Height = "45vh",
        EnablePaging = false,
        EnableSorting = false,
        ShowCommandColumn = true,
        ShowSelectionColumn = true,
        ShowRowContextMenu = true,
        EditNewColumnName = "StokKodu",
        SelectBoxPageFunctions = PageSelectBox_PopupSelectFunctions,
        Page = this,
        InsertKey = false,
        SelectionMode = GridSelectionMode.Multiple,
    };

    protected DxContextMenu FooterExtraContextMenu { get; set; }

    /// <summary>
    /// Stores the footer as a lambda, so the _belgeKullanimda and a_cuser checks run each time the
    /// footer renders, not when this method runs. It then asks the layout to refresh the page so
    /// the new footer appears.
    /// </summary>
    protected virtual async void SetFooterButtons()
    {
        _footerFragment = context => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            // The save button is left out when another user holds the lock.
            if (!_belgeKullanimda)
            {
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", (string)Localizer["kaydet"]);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                // Calls FiyatListesiKaydet with its default, so a successful save from the footer
                // always closes the tab.
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await FiyatListesiKaydet()));
                builder.CloseComponent();
            }

            // The record-info button appears only once a_cuser is set, which happens when an
            // existing record is loaded.
            if (StokFiyatListesi.a_cuser != null)
            {
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(17);
                builder.AddComponentParameter(18, "TooltipText", (string)Localizer["kayitbilgisi"]);
                builder.AddComponentParameter(19, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(20, "IconCssClass", "fas fa-circle-info fs-4");
                builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    KayitBilgisi?.Init(StokFiyatListesi.a_cuser, StokFiyatListesi.a_muser, StokFiyatListesi.a_cdate,
                        StokFiyatListesi.a_ctime, StokFiyatListesi.a_mdate, StokFiyatListesi.a_mtime);
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(27);
            builder.AddComponentParameter(28, "TooltipText", (string)Localizer["sil"]);
            builder.AddComponentParameter(29, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
            builder.AddComponentParameter(30, "IconCssClass", "fas fa-trash-alt fs-4");
            // Removes the grid's selected rows from the data source.
            builder.AddComponentParameter(31, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Delete_GridRow()));
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(37);
            builder.AddComponentParameter(38, "TooltipText", (string)Localizer["kapat"]);
            builder.AddComponentParameter(39, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
            builder.AddComponentParameter(40, "IconCssClass", "fas fa-times fs-4");
            builder.AddComponentParameter(41, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                var layout = TabPageManager.GetTabLayout();

                if (layout is not null)
                {
                    // Uses ClosePage's default second argument, unlike the false passed after a
                    // save or a redirect.
                    await layout.ClosePage(this);
                }
            }));
            builder.CloseComponent();

            builder.CloseElement();
        };

        var layout = TabPageManager.GetTabLayout();

        if (layout is not null)
        {
            await layout.RefreshPage(this);
        }
    }


    /// <summary>
    /// Filled by InitializeColumnConfigs during initialization.
    /// </summary>
    private List<GridColumnConfig> GridColumns { get; set; } = new();

    public void Dispose()
    {
    }

    public Task ClearPopupSelectedFunctions()
    {
        PageSelectBox_PopupSelectFunctions.Clear();

        return Task.CompletedTask;
    }

    /// <summary>
    /// Awaits each queued callback in order, then clears the list so each runs for one selection
    /// only. If a callback throws, the rest are skipped and the list is not cleared.
    /// </summary>
    public async Task OnPopupItemSelected<TData>(TData data)
    {
        foreach (var func in PageSelectBox_PopupSelectFunctions)
        {
            await func(data);
        }

        PageSelectBox_PopupSelectFunctions.Clear();
    }

    /// <summary>
    /// Asks for confirmation only when the close event requests it, MessageBox has been captured
    /// and no other user holds the lock. Any answer other than Yes cancels the close.
    /// </summary>
    public async Task OnClosingPage(TabLayoutClosingPageEventArgs e)
    {
        if (e.AskQuesiton && MessageBox != null && _belgeKullanimda == false)
        {
            var answer = await MessageBox?.ShowQuestion(Client.Utilities.Constants.PageCloseWarningMessage, "Soru");
            if (answer != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }
            else
            {
                e.Cancel = false;
            }
        }
    }
}
