/*
 * Backs a tab page that opens an existing Talep document with its detail rows, or starts a new one
 * with default values and a fresh number. OnCreatingPage reads the "id" and "tur" tab parameters
 * and checks or takes the document lock. It then starts background loads and, for an existing id,
 * replaces Talep and fills TalepDetDataSource. OnInitializedAsync wires an EditContext with header
 * validation, and every field change re-validates and refreshes the tab. Stock picks flow from
 * StokSelected to KalemEkle, which fills a row and then calls TalepSiraDuzelt and KalemHesapla.
 * The lock fields decide whether the page is read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Components;
using Client.Providers;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;

namespace Client.Pages.SatinAlma.Talep;

public partial class TalepKayit : ComponentBase, ITabLayoutPage, IDisposable
{
    /// <summary>
    /// References to child components used by this page; calls on them go through ?. so a missing
    /// instance skips the call.
    /// </summary>
    protected MessageBox MessageBox;
    protected ToastProvider Toast;
    protected GridView TalepGrid;
    protected Popup BelgeOlusturPopup;
    protected DovizBilgisiPopup DovizBilgisiPopup;
    protected DepoSubeBazindaStokMiktariPopup DepoSubeBazindaStokMiktariPopup;
    protected KayitBilgisi KayitBilgisi;

    private QuavinexPageSelectBox<StokModel, Pages.Stok.StokAra>? stokSecimi;

    /// <summary>
    /// Guards the ShortcutManager subscription so PressedKey is attached once per instance.
    /// </summary>
    protected bool keyPressedInitalized;
    /// <summary>
    /// Id of the numbering template that the last successful BelgeNoGetir call returned; it stays 0
    /// until then.
    /// </summary>
    protected int NumSablon;
    /// <summary>
    /// Confirming a document also locks it, so setting this to true, as the F2 shortcut does, makes
    /// the page read-only.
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
    /// The setter queues a rerender through InvokeAsync, so it can be assigned from the background
    /// tasks in OnCreatingPage.
    /// </summary>
    protected bool BelgeKilit
    {
        get
        {
            // Belge kullanımda ise her zaman true dön
            if (_belgeKullanimda)
                return true;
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
    /// Set only when the lock lookup reports that the document is held elsewhere; nothing here
    /// clears it, so BelgeKilit stays true for this instance.
    /// </summary>
    protected bool _belgeKullanimda;
    /// <summary>
    /// When true, the first render shows BelgeKapatMesaj as an error toast.
    /// </summary>
    protected bool BelgeKapat { get; set; }

    protected bool LoadingPanelVisible { get; set; }

    protected double kiskontotoplam { get; set; }
    protected double kdvtoplami { get; set; }
    protected double geneltoplam { get; set; }
    protected double aratoplam { get; set; }
    protected double toplam { get; set; }
    protected double giskontotoplam { get; set; }
    protected double doviztop { get; set; }
    protected double tevkifattutari { get; set; }

    [Inject]
    private IJSRuntime JS { get; set; }

    /// <summary>
    /// Validation state for Talep; messageStore holds the custom header messages and isFormValid
    /// keeps the result of the latest Validate call.
    /// </summary>
    private EditContext editContext;
    private ValidationMessageStore messageStore;
    private bool isFormValid;
    private QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Pages.FinansYonetimi.Cari.CariKart.Cari> _cariDataSource;
    private IJSObjectReference _jsModule;
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

    protected override async Task OnInitializedAsync()
    {
        _cariDataSource = modernSelectBoxGridDataSources.Cari();

        Title = Localizer["talepfisikayit"];
        BelgeKapatMesaj = Localizer["belgebaskakullanicitarafindankullanilmakta"];
        SetFooterButtons();

        // Api.Send is called synchronously; DovizList is replaced only when the status is OK,
        // DURUM matches the success message and ICERIK is not null.
        RequestResultModel<List<DovizResultModel>> dovizBilgiResult = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
        if (dovizBilgiResult.Status == HttpStatusCode.OK)
        {
            if (dovizBilgiResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                if (dovizBilgiResult.Response.ICERIK is not null)
                {
                    DovizList = dovizBilgiResult.Response.ICERIK;
                }
            }
        }

        // The context is bound to the Talep instance that exists at this point.
        editContext = new(Talep);
        messageStore = new(editContext);
        editContext.SetFieldCssClassProvider(new CustomFieldCssClassProvider());
        editContext.OnValidationRequested += (sender, args) =>
        {
            // Clearing first makes each validation run report only the current problems instead of
            // piling up old messages.
            messageStore.Clear();

            if (string.IsNullOrWhiteSpace(Talep.a_kod))
            {
                FieldIdentifier flid = new(Talep, nameof(Talep.a_kod));
                messageStore.Add(flid, "Kod boş olamaz.");
            }
            if (string.IsNullOrWhiteSpace(Talep.a_bno))
            {
                FieldIdentifier flid = new(Talep, nameof(Talep.a_bno));
                messageStore.Add(flid, "Belge No boş olamaz.");
            }
            // The message appears only when the date's string form is empty or whitespace.
            if (string.IsNullOrWhiteSpace(Talep.a_tarih.ToString()))
            {
                FieldIdentifier flid = new(Talep, nameof(Talep.a_tarih));
                messageStore.Add(flid, "Tarih boş olamaz.");
            }
            // A depot or branch id of 0 counts as empty, the same as null.
            if ((Talep.a_ambar_id == 0) || (Talep.a_ambar_id == null))
            {
                FieldIdentifier flid = new(Talep, nameof(Talep.a_ambar_id));
                messageStore.Add(flid, "Depo boş olamaz.");
            }
            if ((Talep.a_sube_id == 0) || (Talep.a_sube_id == null))
            {
                FieldIdentifier flid = new(Talep, nameof(Talep.a_sube_id));
                messageStore.Add(flid, "Şube boş olamaz.");
            }
            InvalidTabs.Clear();
        };

        // The async lambda runs as a fire-and-forget event handler, so any edit triggers a full
        // re-validation and a tab refresh without the caller waiting.
        editContext.OnFieldChanged += async (sender, args) =>
        {
            await ValidateForm();
        };

        await base.OnInitializedAsync();
    }

    private async Task ValidateForm()
    {
        // Validate raises OnValidationRequested above, so the result reflects the custom rules
        // stored in messageStore.
        isFormValid = editContext.Validate();
        StateHasChanged();
        await ChangeState();
    }

    /// <summary>
    /// Asks the tab layout to redraw this page, for example after the title or validity changes,
    /// and then rerenders the component itself.
    /// </summary>
    public async virtual Task ChangeState()
    {
        var tabLayout = TabPageManager.GetTabLayout();
        if (tabLayout != null)
            await tabLayout.RefreshPage(this);

        StateHasChanged();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The lock toast, the shortcut subscription and the first validation happen only once,
        // after the first render, when the child component references are available.
        if (firstRender)
        {
            if (BelgeKapat)
            {
                Toast?.ShowError(BelgeKapatMesaj);
            }

            if (!keyPressedInitalized)
            {
                ShortcutManager.Pressed += PressedKey;
                keyPressedInitalized = true;
            }
            await ValidateForm();
        }
        else
        {
            // On later renders the tab title is rebuilt, for example "Name [ K001  ]", and the tab
            // is refreshed only when the text differs; this stops every render from triggering
            // another refresh.
            string title = $"{MaxId.Adi} [ {Talep.a_kod}  ]";

            if (Title != title)
            {
                Title = title;
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout != null)
                {
                    await tabLayout.RefreshPage(this);
                }
            }
        }
        await base.OnAfterRenderAsync(firstRender);
    }

    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        // A missing or non-numeric "id" or "tur" parameter leaves the value at 0 after TryParse,
        // which takes the new-document path.
        e.Parameters ??= new Dictionary<string, object>();
        CustomAuthStateProvider customAuthStateProvider = (CustomAuthStateProvider)authProvider;
        UserFrmModel UserFrm = customAuthStateProvider.UserFrm;
        long.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out long id);
        long.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out long tur);

        // Kilit kontrolü
        if (id != 0 && tur != 0)
        {
            // Kilit sayfasından gönderilen tetikleme kontrolü
            if (e.Parameters.ContainsKey("lock"))
            {
                // The key is removed so the bypass applies to this one opening only.
                e.Parameters.Remove("lock");
            }

            else
            {
                // Any content returned for this tur and id means another session holds the
                // document, so the page opens locked; otherwise a lock is taken in a background
                // task that is not awaited.
                RequestResultModel<BelgeKilitModel> kilitValue = Api.Send<BelgeKilitModel>(EndPoints.KilitGet,
                [
                    ("tur", tur.ToString()),
                    ("id", id.ToString())
                ]);

                if (kilitValue.Status == HttpStatusCode.OK && kilitValue.Response?.ICERIK != null)
                {
                    BelgeKapat = true;
                    _belgeKullanimda = true; // Belge kullanımda ise kilit açılmayacak
                }
                else
                {
                    _ = Task.Run(() =>
                    {
                        ApiManager.BelgeKilitle(Api, "TALEP", Convert.ToInt32(tur), Convert.ToInt32(id), Id); //Belgeyi kilitle
                    });
                }
            }
        }


        // The precision format string loses its "N" before parsing, so "N2" becomes 2 for both
        // BASAMAK and BRF_BASAMAK; any other non-numeric remainder makes Convert.ToInt32 throw.
        string basamak = parametreler.GetBirimFiyatKurusHassasiyet().Replace("N", "");
        BASAMAK = Convert.ToInt32(basamak);
        BRF_BASAMAK = Convert.ToInt32(basamak);

        // MaxId, whose Adi builds the tab title, is loaded without being awaited; any failed check
        // falls through to the error toast.
        _ = Task.Run(() =>
        {
            RequestResultModel<MaxIdModel> maxIdResult = Api.Send<MaxIdModel>(EndPoints.GetMaxId,
            [
            ("id", tur.ToString()),
            ("fp", "P")
            ]);

            if (maxIdResult.Status == HttpStatusCode.OK)
            {
                if (maxIdResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    if (maxIdResult.Response.ICERIK is not null)
                    {
                        MaxId = maxIdResult.Response.ICERIK;
                        InvokeAsync(StateHasChanged);
                        return;
                    }
                }
            }
            Toast?.ShowError(Localizer["turbilgisineerisilemedi"]);
        });

        // This task is kept so the existing-document path can await the list before it looks up
        // the document's Tevkifat.
        Task tevkifatYukleme = Task.Run(() => 
        {
            RequestResultModel<List<TevkifatModel>> tevkifatResult = Api.Send<List<TevkifatModel>>(EndPoints.AzureTevkifatGetList);
            if (tevkifatResult.Status == HttpStatusCode.OK)
            {
                if (tevkifatResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    if (tevkifatResult.Response.ICERIK is not null)
                    {
                        TevkifatList = tevkifatResult.Response.ICERIK;
                        InvokeAsync(StateHasChanged);
                        return;
                    }
                }
            }
            Toast?.ShowError(Localizer["tevkifatbilgilerineerisilemedi"]);
        });

        if (id != 0)
        {
            List<TalepBilgiRequestModel> models = new() { new TalepBilgiRequestModel() { talep_id = id, talep_tur = tur } };
            // The request carries a single id and tur pair, and only the first returned record is
            // used.
            RequestResultModel<TalepBilgiModel> masterResult = Api.Send<TalepBilgiModel>(EndPoints.GetTalepBilgi, models);
            if (masterResult.Status == HttpStatusCode.OK)
            {
                if (masterResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    if (masterResult.Response.ICERIK is not null && masterResult.Response.ICERIK.talepList.Count > 0)
                    {
                        Talep = masterResult.Response.ICERIK.talepList.First();
                        // The depot and branch selectors mirror the loaded record, with null
                        // mapped to 0.
                        TalepAmbar.id = Talep.a_ambar_id ?? 0;
                        TalepSube.id = Talep.a_sube_id ?? 0;
                        // A value of 1 marks the document as confirmed, and through the BelgeOnay
                        // setter it also locks the page.
                        BelgeOnay = Talep.a_kesin == 1;
                        _ = InvokeAsync(StateHasChanged);

                        // Detail rows load in the background; each row's KalemHesapla call is
                        // queued on the renderer through InvokeAsync instead of running on the
                        // worker thread.
                        _ = Task.Run(() =>
                        {
                            RequestResultModel<List<TalepDetayModel>> detaySonucu = Api.Send<List<TalepDetayModel>>(EndPoints.GetTalepDetay, new { Talep.a_id, Talep.a_tur });
                            if (detaySonucu.Status == HttpStatusCode.OK)
                            {
                                if (detaySonucu.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                                {
                                    if (detaySonucu.Response.ICERIK is not null)
                                    {
                                        TalepDetDataSource = detaySonucu.Response.ICERIK;
                                        TalepDetDataSource.ForEach(item => 
                                        {
                                            _ = InvokeAsync(() =>
                                            {
                                                KalemHesapla(item);
                                            });
                                        });
                                        return;
                                    }
                                }
                            }
                            Toast?.ShowError(Localizer["detaybilgilerineerisilemedi"]);
                        });

                        await tevkifatYukleme;
                        // Falls back to an empty TevkifatModel when the list never loaded or has
                        // no entry with the document's a_tevtur.
                        Tevkifat = TevkifatList?.Find(l => l.id == Talep.a_tevtur) ?? new();
                        // The lock is applied again from a_kesin after the await; while
                        // _belgeKullanimda is set, the getter still reports the page as locked.
                        if (Talep.a_kesin != 1)
                        {
                            BelgeKilit = false;
                        }
                        else
                        {
                            BelgeKilit = true;
                        }
                        _ = InvokeAsync(StateHasChanged);
                        return;
                    }
                }
            }
            // Reached when any status, DURUM, ICERIK or empty-list check fails for the requested
            // id.
            Toast?.ShowError(Localizer["boylebirkayitbulunamadi"]);
        }
        else
        {
            // New document defaults: the user's depot and branch (or 0), currency id 0 with rate
            // 1, today's date for both dates, not confirmed, and all totals at zero.
            Talep.a_ambar_id = UserFrm?.DepoId ?? 0;
            Talep.a_sube_id = UserFrm?.SubeId ?? 0;
            Talep.a_did = 0;
            Talep.a_dkur = 1;
            Talep.a_tarih = DateTime.Now.GetDate();
            Talep.a_ihtiyactarihi = DateTime.Now.GetDate();
            Talep.a_kesin = 0;
            Talep.a_tevtur = 0;
            Talep.a_giskonto = 0;
            Talep.a_isktop = 0;
            Talep.a_kdvtop = 0;
            Talep.a_tuttop = 0;
            Talep.a_tur = Convert.ToInt32(tur);
            Talep.a_kod = ApiManager.GetFaturaKod(Api, Talep.a_tur);
            // a_sube_id was assigned just above, so .Value does not meet a null here.
            Talep.a_bno = ApiManager.GetFaturaBno(Api, Talep.a_tur.ToString(), Talep.a_sube_id.Value.ToString());
            BelgeKilit = false;
            // Not awaited; when the numbering call succeeds, a_bno is overwritten with its number
            // after the page has already rendered.
            _ = BelgeNoGetir();
            _ = InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// F2 confirms, and so locks, the document and then saves it; async void is needed to match the
    /// event signature.
    /// </summary>
    private async void PressedKey(object sender, ShortcutEventArgs e)
    {
        if (e.Key == "F2")
        {
            BelgeOnay = true;
            await TalepKaydet(false);
        }
    }

    /// <summary>
    /// Removes the row at the given grid index from the data source; sirano values of the remaining
    /// rows are not renumbered here.
    /// </summary>
    protected virtual void DeleteTalepDet(int index)
    {
        TalepDetayModel detay = (TalepDetayModel)TalepGrid?.GetDataItem(index);
        TalepDetDataSource.Remove(detay);
    }

    protected async virtual void KalemEkle(TalepDetayModel row, StokModel stok, double Miktar)
    {
        // With no matching stock, the user can open a new stock card prefilled with the typed
        // code; the row is left unchanged either way.
        if (stok is null || stok.id == 0)
        {
            DialogResult result = await MessageBox?.ShowQuestion(Localizer["stokbulunamadiyenibirtaneacilsinmi"], "Soru");
            if (result == DialogResult.Yes)
            {
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout != null)
                {
                    await tabLayout.OpenPage<Pages.Stok.StokKart.Stok>(
                    ("ModelObject", new StokModel { kod = stok?.kod })
                    );
                }
            }
            return;
        }

        // Stock with sales stopped (a_sadur 1) or a_akpas "0" is rejected; the row's stock id is
        // reset to 0 and its amounts are recalculated.
        if (stok.a_sadur == 1)
        {
            Toast?.ShowError(Localizer["stoksatisidurdurulmustur"]);
            row.sid = 0;
            KalemHesapla(row);
            return;
        }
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
        // The unit price also seeds stutar, the unit multiplier starts at 1, and currency id and
        // rate come from the header with defaults 0 and 1.
        row.sfiyat = stok.a_sfiyat;
        row.skdvo = stok.a_sakdvor ?? 0;
        row.stutar = stok.a_sfiyat;
        row.sdovtur = Talep.a_did ?? 0;
        row.sdovkur = Talep.a_dkur ?? 1;
        row.sdovadi = Doviz.adi;
        row.sbrmmik = Miktar;
        row.sabirim = stok.a_birim;
        row.sbrmfiy = stok.a_sfiyat;
        row.sbrmcarp = 1;
        row.a_tur = Talep.a_tur;
        row.a_id = Talep.a_id;
        row.a_grup1 = stok.a_grup1;
        row.a_grup2 = stok.a_grup2;
        row.a_grup3 = stok.a_grup3;
        row.a_grup4 = stok.a_grup4;
        row.a_grup5 = stok.a_grup5;
        row.a_grup6 = stok.a_grup6;
        row.a_aadi = stok.a_aadi;
        row.a_acik = stok.a_acik;

        // When the stock has withholding enabled, the row takes its rate and the page-wide
        // Tevkifat switches to the stock's type, so the last such stock added decides it.
        if (stok.a_tevsataktif is not null && stok.a_tevsataktif != 0)
        {
            row.a_kdvtevora = Convert.ToInt32(stok.a_tevora);
            Tevkifat = TevkifatList.Find(l => l.id == Convert.ToInt32(stok.a_tevtur)) ?? new();
        }
        // With two rows already listed and the new row not among them, the listed rows become 1
        // and 2 and the new row becomes 3.
        TalepSiraDuzelt(row);
        KalemHesapla(row);
    }

    protected virtual void StokSelected(List<StokModel> list, TalepDetayModel model)
    {
        if (list.Count == 1)
        {
            // The quantity falls back to 1 when it is zero, negative or null; for example 0 gives
            // 1 and 5 stays 5.
            KalemEkle(model, list.First(), model.sbrmmik <= 0 ? 1 : model.sbrmmik ?? 1);
        }
        else
        {
            // Each extra selection gets a new row whose sira and sirano are one above the current
            // maximums. The first selection reuses the passed row, so the numbers computed for it
            // are dropped. Rows are added to the list before KalemEkle, so the next iteration's
            // maximum already includes them.
            for (int i = 0; i < list.Count; i++)
            {
                TalepDetayModel row = new();
                int sirano_ = 0;
                int sira_ = 0;
                if (TalepDetDataSource.Count > 0)
                {
                    sirano_ = TalepDetDataSource.Select(p1 => p1.sirano ?? 0).Max();
                }
                sirano_ += 1;
                if (TalepDetDataSource.Count > 0)
                {
                    sira_ = TalepDetDataSource.Select(p1 => p1.sira).Max();
                }
                sira_ += 1;
                row.sira = sira_;
                row.sirano = sirano_;
                if (i == 0)
                {
                    row = model;
                }
                else
                {
                    TalepDetDataSource.Add(row);
                }
                KalemEkle(row, list[i], (model.sbrmmik <= 0 ? 1 : model.sbrmmik ?? 1));
            }
            // After all picks, sirano is renumbered from 1 and the grid is reloaded so the added
            // rows appear.
            TalepSiraDuzelt(null);
            TalepGrid?.Reload();
            TalepGrid?.RefreshGrid();
        }
    }

    /// <summary>
    /// Assigns sirano 1..n in list order and leaves sira untouched; a row passed in gets the number
    /// after the last list entry.
    /// </summary>
    protected virtual void TalepSiraDuzelt(TalepDetayModel? row = null)
    {
        int sirano_ = 1;
        foreach (var value in TalepDetDataSource)
        {
            value.sirano = sirano_++;
        }
        if (row is not null)
        {
            row.sirano = sirano_++;
        }
    }

    protected async virtual Task BelgeNoGetir()
    {
        // The request uses the TalepSube and TalepAmbar selector ids, not the ids stored on Talep.
        RequestResultModel<NumaratorGetModel> sonuc = Api.Send<NumaratorGetModel>(EndPoints.NumaratorGetNo,
        [
            ("tur", Talep.a_tur.ToString()),
            ("fp", "p"),
            ("sube", TalepSube.id.ToString()),
            ("depo", TalepAmbar.id.ToString())
        ]);
        if (sonuc.Status == HttpStatusCode.OK)
        {
            if (sonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                // On success the number and template id are replaced. NotifyFieldChanged then runs
                // the OnFieldChanged handler, and the explicit Validate clears any "Belge No"
                // message.
                Talep.a_bno = sonuc.Response?.ICERIK.numara;
                NumSablon = sonuc.Response?.ICERIK.id ?? 0;
                await InvokeAsync(() =>
                {
                    StateHasChanged();
                    editContext.NotifyFieldChanged(FieldIdentifier.Create(() => Talep.a_bno));
                    editContext.Validate();
                });
            }
        }
    }
}
