/*
 * Runs a popup for one cheque or note card. In one mode it edits a card model through grouped
 * inputs: dates, serial and identity numbers, bank details and amounts in two currencies. In the
 * other mode it lists cards from a server-paged grid and hands the chosen rows back to the caller.
 * One of the two Init overloads decides the mode (ISLEM) and fills `item`. BuildRenderTree and its
 * Render helpers then draw either the form or the list, and Submit validates and saves, or
 * forwards the card or the selected rows. When the popup raises Closed, the private Dispose resets
 * item, mode, lock and grid flag, so the next Init starts from a clean state.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Common;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Components;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http.Json;

namespace Client.Pages.FinansYonetimi.CekSenet
{
    /// <summary>
    /// Çek senet kart sınıfı
    /// </summary>
    public class CekSenetKart:ComponentBase
    {
        /// <summary>
        /// Arayüz çevirileri
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        /// <summary>
        /// Yetki yöneticisi
        /// </summary>
        [Inject]
        private PermissionManager permissionManager { get; set; }
        /// <summary>
        /// Seçim kutusu veri kaynakları
        /// </summary>
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        /// <summary>
        /// Mesajlaşma yöneticisi
        /// </summary>
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        /// <summary>
        /// Kullanıcı oturum durumunu belirleyen state
        /// </summary>
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        /// <summary>
        /// Http istemcisi
        /// </summary>
        [Inject]
        private HttpClient HttpClient { get; set; }
        /// <summary>
        /// Sekme yöneticisi
        /// </summary>
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
        /// <summary>
        /// Enum servisi
        /// </summary>
        [Inject]
        private EnumService EnumService { get; set; }
        /// <summary>
        /// Tarih Servisi
        /// </summary>
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        /// <summary>
        /// Javascript çalıştırıcı
        /// </summary>
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Oturum monitörlenmesi
        /// </summary>
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        /// <summary>
        /// Parametreler
        /// </summary>
        [Inject]
        private ParametreService parametreler { get; set; }
        /// <summary>
        /// Sayfa yönlendirici
        /// </summary>
        [Inject]
        private NavigationManager Navigation { get; set; }
        /// <summary>
        /// Kısayol yöneticisi
        /// </summary>
        [Inject]
        private ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Api servisi
        /// </summary>
        [Inject]
        private ApiService Api { get; set; }
        /// <summary>
        /// Loading Manager
        /// </summary>
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        /// <summary>
        /// KT Teması
        /// </summary>
        [Inject]
        private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Bildirim gösterici
        /// </summary>
        protected ToastProvider Toast;

        /// <summary>
        /// Kartın bordro üzerinden açılıp açılmadığı
        /// </summary>
        [Parameter]
        public bool bordro { get; set; } = true;

        /// <summary>
        /// Popup kapandığında çağırılan callback
        /// </summary>
        [Parameter]
        public EventCallback onClose { get; set; }
        /// <summary>
        /// Seçili verilerin gönderileceği callback
        /// </summary>
        [Parameter]
        public EventCallback<CekSenetKartListModel> onItemSelected { get; set; }
        /// <summary>
        /// Onaylanan kartın gönderileceği callback
        /// </summary>
        [Parameter]
        public EventCallback<CekSenetKartModel> onItemSubmit { get; set; }

        /// <summary>
        /// Popup referansı
        /// </summary>
        protected Popup popup { get; set; }

        /// <summary>
        /// Modal for çek senet kart modeli
        /// </summary>
        protected CekSenetKartModel item { get; set; } = new();

        /// <summary>
        /// Show grid
        /// </summary>
        protected bool showGrid = true;

        /// <summary>
        /// Grid referansı
        /// </summary>
        protected GridView CekSenetKartGrid { get; set; }

        /// <summary>
        /// Ödeme yeri listesi
        /// </summary>
        protected List<string> odemeYeriDataSource { get; set; }


        /// <summary>
        /// Banka Listesi
        /// </summary>
        protected List<AzureBankaModel> bankaList { get; set; } = new();

        /// <summary>
        /// Banka Sube Listesi
        /// </summary>
        protected List<AzureBankaSubeModel> bankaSubeList { get; set; } = new();

        /// <summary>
        /// İşlem modu
        /// SEC = Seçim Modu
        /// EKLE = Ekleme Modu
        /// </summary>
        private string ISLEM = "EKLE";

        #region Datasource

        /// <summary>
        /// Çek senet detay data source
        /// </summary>
        protected List<CekSenetKartDetayModel> cekSenetDataSource { get; set; }


        /// <summary>
        /// Data source gridin
        /// </summary>
        protected GridDevExtremeDataSource<CekSenetKartListModel> cekSenetKartDataSource { get; set; }
        #endregion

        #region Gridcolumns

        /// <summary>
        /// Grid columns kolonları
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        /// <summary>
        /// Grid list kolonları
        /// </summary>
        protected List<GridColumnConfig> GridListColumns { get; set; } = new();
        #endregion

        #region Gridconfig


        /// <summary>
        /// Parametre grid configi
        /// </summary> 
        protected GridConfig GridConfig => new()
        {
            Id = "grid-ceksenetkartlari-detay",
            Height = "40vh",
            EnablePaging = false,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            EnableVirtualScrolling = true
        };
        #endregion

        /// <summary>
        /// Page initialized
        /// </summary>
        /// <returns>A Task</returns>
        protected async override Task OnInitializedAsync()
        {
            // Columns are built first, so GridColumns and GridListColumns exist for the first
            // render even if either lookup below fails.
            InitializeColumnConfigs();

            // Api.Send is used without await and its result is read at once, so this lookup has
            // finished before the next line runs. If Response or ICERIK is null,
            // odemeYeriDataSource stays null and the payment-place combo box has no list, though
            // typing is still allowed there.
            var resultListOdemeYeri = Api.Send<List<string>>(EndPoints.GetOdemeYeriList, null);

            // Only a non-null response with non-null content replaces the list; an HTTP or DURUM
            // failure is not checked here.
            if (resultListOdemeYeri.Response is not null && resultListOdemeYeri.Response.ICERIK is not null)
            {
                odemeYeriDataSource = resultListOdemeYeri.Response.ICERIK;
            }

            // Loads the banks shown in the bank combo box of the details section.
            var resultBankaList = Api.Send<List<AzureBankaModel>>(EndPoints.AzureBankaGetList, null);

            // On failure bankaList keeps its initial empty list, so the bank combo box opens empty
            // instead of null.
            if (resultBankaList.Response is not null && resultBankaList.Response.ICERIK is not null)
            {
                bankaList = resultBankaList.Response.ICERIK;
            }

            // The base call comes after the component's own loading.
            await base.OnInitializedAsync();
        }

        #region SE

        /// <summary>
        /// Init method accepting an id
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>A Task</returns>
        public async Task Init(int? id)
        {
            // Loads an existing card by id. This overload never sets ISLEM, so the layout is
            // whatever mode is current, which Dispose puts back to EKLE after every close.
            if (id.HasValue)
            {
                // The id travels as an anonymous object { id }; the detail call below sends the
                // same parameter shape.
                var resultCek = Api.Send<CekSenetKartModel>(EndPoints.GetCekSenetKart, new { id });

                // A load counts as successful only when all three hold: HTTP 200, DURUM equal to
                // the message of NUMARATOR.OK, and non-null ICERIK.
                if (resultCek.Status is HttpStatusCode.OK && resultCek.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && resultCek.Response.ICERIK is not null)
                {
                    // Replaces the whole bound model, so every input shows the loaded values on
                    // the next render.
                    item = resultCek.Response.ICERIK;

                    // Detail rows are requested only after the card itself loaded; they feed the
                    // read-only grid under the form.
                    var resultCekDetay = Api.Send<List<CekSenetKartDetayModel>>(EndPoints.GetCekSenetKartDetay, new { id });

                    if (resultCekDetay.Status is HttpStatusCode.OK && resultCekDetay.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && resultCekDetay.Response.ICERIK is not null)
                    {
                        // Lock rule: more than one detail row means the card already has later
                        // movements. For example, 2 rows set BelgeKilit true and make most inputs
                        // read-only, while 0 or 1 row leaves the card editable.
                        if (resultCekDetay.Response.ICERIK.Count() > 1)
                        {
                            BelgeKilit = true;
                        }
                        else
                        {
                            BelgeKilit = false;
                        }
                        // The plain list is handed to the detail YGrid through its DataSource
                        // parameter.
                        cekSenetDataSource = resultCekDetay.Response.ICERIK;
                        // Makes RenderBody add the detail grid below the form sections.
                        showGrid = true;
                        // Re-renders now so the grid and lock state show before the popup is
                        // opened below.
                        StateHasChanged();
                    }
                    else
                    {
                        // A failed detail load only shows an error toast; the card still opens
                        // below with the grid flag and lock left as they were.
                        Toast?.ShowError(resultCek.Response?.MESAJ ?? Localizer["ceksenetkartdetaybilgilerineeriseilemedi"]);
                    }

                    // Re-render first so the popup body is built from the freshly loaded item when
                    // it appears.
                    StateHasChanged();
                    // The popup opens only on this path, after a successful card load.
                    await popup?.Show();
                }
                else
                {
                    // If the card itself cannot be read, an error is shown and no popup is opened.
                    Toast?.ShowError(resultCek.Response?.MESAJ ?? Localizer["ceksenetkartbilgilerineeriseilemedi"]);
                }
            }

            // Without an id the current item only receives currency defaults; this branch does not
            // open the popup.
            if (!id.HasValue)
            {
                // A rate of 1 keeps the two amounts equal in DovizHesabi until a currency is
                // chosen: a foreign amount of 100 then gives a TL amount of 100.
                item.doviz_id = 0;
                item.doviz_kur = 1.00000;
                item.doviz_tutari = Convert.ToDouble(0.00);
                item.tutar = Convert.ToDouble(0.00);
            }

        }
        #endregion

        #region MO EK

        /// <summary>
        /// Init method with parameters
        /// </summary>
        /// <param name="model">Çek senet kart modeli</param>
        /// <param name="tur">İşlem türü</param>
        /// <returns>A Task</returns>
        public async Task Init(CekSenetKartModel model, int tur)
        {
            // Maps the operation type to a mode. 1–4 and 37–40 open the edit form (EKLE). 5–36 and
            // 41–43 open the selection list (SEC). For example, tur 2 edits the given model, while
            // tur 12 lists cards filtered for the model's current account.
            switch (tur)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 37:
                case 38:
                case 39:
                case 40:
                    ISLEM = "EKLE";
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                case 36:
                case 41:
                case 42:
                case 43:
                    ISLEM = "SEC";
                    break;
                // Any other value, including 0 or a negative number, falls back to the edit form.
                default:
                    ISLEM = "EKLE";
                    break;

            }


            // Edit mode: the passed model becomes the card being edited.
            if (ISLEM == "EKLE")
            {
                // item and model are the same object, so the null defaults written to model just
                // below also apply to item and to the caller's instance.
                item = model;

                // Null currency fields get the same defaults as a new card in Init(int?): currency
                // 0, rate 1.0, both amounts 0.
                if (model.doviz_id is null)
                {
                    model.doviz_id = 0;
                }
                if (model.doviz_kur is null)
                {
                    model.doviz_kur = 1.0;
                }
                if (model.doviz_tutari is null)
                {
                    model.doviz_tutari = 0.00;
                }
                if (model.tutar is null)
                {
                    model.tutar = 0.00;
                }
                // The detail grid stays hidden unless the detail rows below load.
                showGrid = false;

                // A non-zero id means a saved card whose movements can be shown; id 0 is treated
                // as a new card.
                if (item.id != 0)
                {
                    var resultCekDetay = Api.Send<List<CekSenetKartDetayModel>>(EndPoints.GetCekSenetKartDetay, new { item.id });

                    // A detail lookup that fails at any level leaves showGrid false and BelgeKilit
                    // unchanged, and shows no message.
                    if (resultCekDetay.Status is HttpStatusCode.OK)
                    {
                        if (resultCekDetay.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && resultCekDetay.Response.ICERIK is not null)
                        {
                            // Same lock rule as the id overload: more than one detail row makes
                            // the form read-only.
                            if (resultCekDetay.Response.ICERIK.Count() > 1)
                            {
                                BelgeKilit = true;
                            }
                            else
                            {
                                BelgeKilit = false;
                            }
                            cekSenetDataSource = resultCekDetay.Response.ICERIK;
                            showGrid = true;
                        }
                    }
                }
                else
                {
                    // The portfolio number is filled only when it is null. An empty string is kept
                    // and is later rejected by Submit's portfolio check.
                    if (item.portfoy_numarasi is null)
                    {
                        // Gets the value from ApiManager.GetMaxSayiTablo for table "cskart" and
                        // column "a_portno".
                        item.portfoy_numarasi = ApiManager.GetMaxSayiTablo(Api, "cskart", "a_portno");
                    }

                }

                // Re-render before showing, so the popup opens with the model and grid flag set
                // above.
                StateHasChanged();
                await popup?.Show();
            }
            else if (ISLEM == "SEC")
            {
                // Selection mode keeps the model because the grid filters read item.cari_id.
                item = model;

                // showGrid only affects the edit layout; selection mode always renders the list
                // grid.
                showGrid = false;

                // Only builds the data source; the grid fetches its rows later through the loader
                // callback.
                LoadGridData(tur);

                StateHasChanged();
                // Opens the popup in list layout; rows are loaded when the grid asks for them.
                await popup?.Show();

            }
        }

        /// <summary>
        /// Belge kilit
        /// </summary>
        protected bool BelgeKilit = false;

        /// <summary>
        /// Kayıt bilgisi bilgisi
        /// </summary>
        protected KayitBilgisi? KayitBilgisi;

        /// <summary>
        /// Grid'i yükler
        /// </summary>
        /// <param name="tur">İşlem türü</param> 
        protected virtual void LoadGridData(int tur)
        {
            // Store the JWT token from authentication state
            string token = ((CustomAuthStateProvider)authProvider).UserToken;

            // Absolute URI of the paged card list endpoint, built from ApiHelper.BaseAddress.
            var uri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/ceksenet/kartpagerlist");
            var httpClient = Api.GetHttpClient(token);

            // The grid calls this loader once for each page or filter request, passing its own URL
            // and a cancellation token.
            cekSenetKartDataSource = new GridDevExtremeDataSource<CekSenetKartListModel>(
            async (string url, CancellationToken cancellationToken) =>
            {
                // The token is read again inside each request, so every page uses the UserToken
                // current at that moment.
                string lToken = ((CustomAuthStateProvider)authProvider).UserToken;
                var client = Api.GetHttpClient(lToken);

                // The filter list is rebuilt on every request. Every tur that Init maps to SEC has
                // a case below, so it is never sent empty for those values.
                var filtres = new List<Filtre>();

                // The switch uses the tur captured when LoadGridData was called, not a later one.
                switch (tur)
                {
                    case 5:
                    case 7:
                    case 9:
                    case 41:
                        //Müşteri Çeki Tüm Hareketler
                        //MUSTERI_CEK_HAREKETLERI
                        filtres.Add(new Filtre { FilterName = "grupid", FilterValue1 = "1" });
                        filtres.Add(new Filtre { FilterName = "durum", FilterValue1 = "1" });
                        break;
                    case 6:
                    case 8:
                    case 10:
                    case 21:
                    case 22:
                    case 24:
                    case 42:
                        //Müşteri Senedi Tüm Hareketler
                        //MUSTERI_SENET_HAREKETLERI
                        filtres.Add(new Filtre { FilterName = "grupid", FilterValue1 = "2" });
                        filtres.Add(new Filtre { FilterName = "durum", FilterValue1 = "1" });
                        break;
                    case 11:
                    case 12:
                    case 14:
                        //Firmaya Ödenecek Çekler
                        //FIRMAYA_VERILEN_CEKLER
                        filtres.Add(new Filtre { FilterName = "cariid", FilterValue1 = item.cari_id.ToString() });
                        filtres.Add(new Filtre { FilterName = "grupid", FilterValue1 = "1" });
                        filtres.Add(new Filtre { FilterName = "durum", FilterValue1 = "1" });
                        break;
                    case 13:
                    case 15:
                    case 17:
                        //Firmaya Verilip Ödenmemiş Çekler
                        //FIRMAYA_VERILEN_CEKLER O
                        filtres.Add(new Filtre { FilterName = "cariid", FilterValue1 = item.cari_id.ToString() });
                        filtres.Add(new Filtre { FilterName = "grupid", FilterValue1 = "1" });
                        // A comma-separated value such as "5,6" sends two durum codes in a single
                        // filter.
                        filtres.Add(new Filtre { FilterName = "durum", FilterValue1 = "5,6" });
                        break;
                    case 16:
                    case 18:
                    case 19:
                        //Müşteriye Ciro Edilen Çekler
                        //MUSTERIYE_CIRO_CEK C
                        filtres.Add(new Filtre { FilterName = "musteriyecirolucekler", FilterValue1 = "1" });
                        break;
                    case 20:
                    case 43:
                        //Firmaya Ödenecek Senetler
                        //FIRMAYA_ODENECEK_SENETLER
                        filtres.Add(new Filtre { FilterName = "cariid", FilterValue1 = item.cari_id.ToString() });
                        filtres.Add(new Filtre { FilterName = "grupid", FilterValue1 = "2" });
                        filtres.Add(new Filtre { FilterName = "durum", FilterValue1 = "8" });
                        break;
                    case 23:
                    case 25:
                    case 27:
                        //Firmaya Verilip Ödenmemiş Senetler
                        //FIRMAYA_VERILEN_SENETLERO
                        filtres.Add(new Filtre { FilterName = "cariid", FilterValue1 = item.cari_id.ToString() });
                        filtres.Add(new Filtre { FilterName = "grupid", FilterValue1 = "2" });
                        filtres.Add(new Filtre { FilterName = "durum", FilterValue1 = "5,6" });
                        break;
                    case 26:
                    case 28:
                    case 29:
                        //Müşteriye Ciro Edilen Senetler
                        //MUSTERIYE_CIRO_SENET C
                        filtres.Add(new Filtre { FilterName = "musteriyecirolusenetler", FilterValue1 = "1" });
                        break;
                    case 30:
                        //Genel Senet İşlemleri
                        //GENEL_SENET_ISLEMLERI
                        filtres.Add(new Filtre { FilterName = "cariid", FilterValue1 = item.cari_id.ToString() });
                        filtres.Add(new Filtre { FilterName = "grupid", FilterValue1 = "2" });
                        // Here durum carries the two codes "9,8" together with the account and
                        // grupid "2".
                        filtres.Add(new Filtre { FilterName = "durum", FilterValue1 = "9,8" });
                        break;
                    case 31:
                    case 32:
                        //Firmaya Ödenecek Çekler O
                        //FIRMAYA_VERILEN_CEKLER
                        filtres.Add(new Filtre { FilterName = "cariid", FilterValue1 = item.cari_id.ToString() });
                        filtres.Add(new Filtre { FilterName = "grupid", FilterValue1 = "3" });
                        filtres.Add(new Filtre { FilterName = "durum", FilterValue1 = "2" });
                        break;
                    case 33:
                    case 34:
                    case 35:
                        //Firmadan Alınan Ödenmiş Çekler O
                        //FIRMAYA_VERILEN_CEKLER O
                        filtres.Add(new Filtre { FilterName = "cariid", FilterValue1 = item.cari_id.ToString() });
                        filtres.Add(new Filtre { FilterName = "grupid", FilterValue1 = "3" });
                        filtres.Add(new Filtre { FilterName = "durum", FilterValue1 = "2" });
                        break;
                    case 36:
                        //Firmadan Alınıp Ciro Edilen Çekler
                        //FIRMADAN_ALINIP_CIRO_EDILEN_CEKLER
                        filtres.Add(new Filtre { FilterName = "cariid", FilterValue1 = item.cari_id.ToString() });
                        filtres.Add(new Filtre { FilterName = "grupid", FilterValue1 = "4" });
                        filtres.Add(new Filtre { FilterName = "durum", FilterValue1 = "9" });
                        break;
                }


                // GridHelper.ExecuteDataSourceHttpRequest runs the request with the filters; only
                // the data part of its result tuple is returned to the grid.
                var (data, _) = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, client, filtres);
                return data;
            },
            uri);

            // Exceptions raised while the grid loads are passed to GridHelper.GridException
            // together with the NavigationManager.
            if (cekSenetKartDataSource is not null)
            {
                cekSenetKartDataSource.ExceptionHandler = e => GridHelper.GridException(Navigation, e);
            }


        }
        #endregion

        /// <summary>
        /// Banka hesap Item seçilen verileri gönderme
        /// </summary>
        protected virtual void SelectedBankaHesap(BankaHesapModel e)
        {
            // Picking one of the firm's own bank accounts copies its name and id into the card
            // before the branch lookup.
            item.banka_adi = e.adi;
            item.banka_id = e.id;

            // The bank branch is looked up by the account's banka_sube_id (sube_id is the firm's
            // branch). If the lookup fails, bankasi and subesi keep their previous values, while
            // account number and IBAN below are still overwritten.
            var resultBankaSube = Api.Send<BankaSubeModel>(EndPoints.BankaSubeGet, ("id", e.banka_sube_id.ToString()));

            if (resultBankaSube.Response is not null && resultBankaSube.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && resultBankaSube.Response.ICERIK is not null)
            {
                item.bankasi = resultBankaSube.Response.ICERIK.banka_adi;
                item.subesi = resultBankaSube.Response.ICERIK.adi;
            }

            // The account text joins number and name with a space: hesap_nosu "12345" and
            // hesap_adi "Ana" give "12345 Ana".
            item.hesap_numarasi = e.hesap_nosu + " " + e.hesap_adi;
            item.iban = e.iban;
        }

        /// <summary>
        /// Azure Banka listesi onbanka değiştiğinde
        /// </summary>
        /// <param name="bid">Bid</param>
        protected virtual void OnBankaChanged(int? bid)
        {
            // Clearing the bank selection empties the branch combo box.
            if (!bid.HasValue)
            {
                bankaSubeList = new();
            }
            else
            {

                // Fetches the branches of the chosen bank, passing the bank id as the "id"
                // parameter.
                var resultBankaSube = Api.Send<List<AzureBankaSubeModel>>(EndPoints.AzureBankaSubeGet, ("id", bid.ToString()));

                // If the lookup fails, the previous branch list is kept.
                if (resultBankaSube.Response is not null && resultBankaSube.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && resultBankaSube.Response.ICERIK is not null)
                {
                    bankaSubeList = resultBankaSube.Response.ICERIK;
                }
            }
        }

        /// <summary>
        /// Submits the çek senet kart
        /// </summary>
        /// <returns>A Task</returns>
        protected async Task Submit()
        {
            // Edit mode validates and saves or forwards the card; selection mode returns grid rows
            // instead.
            if (ISLEM == "EKLE")
            {
                // The checks form one else-if chain: only the first failing rule shows a toast,
                // and nothing is saved or sent.
                if (item.vade_tarihi is null)
                {
                    Toast?.ShowError(Localizer["vadetarihibosolamaz"]);
                }
                else if (item.seri_numarasi is null || item.seri_numarasi.Length == 0)
                {
                    Toast?.ShowError(Localizer["serinumarasibosolamaz"]);
                }
                else if (item.tanzim_tarihi is null)
                {
                    Toast?.ShowError(Localizer["tanzimtarihibosolamaz"]);
                }
                else if (item.portfoy_numarasi is null || item.portfoy_numarasi?.Trim().Length <= 0)
                {
                    Toast?.ShowError(Localizer["portfoynumarasibosolamaz"]);
                }
                else if (item.tutar == 0.00 || item.tutar == null)
                {
                    Toast?.ShowError(Localizer["tutari0olamaz"]);
                }
                else if (item.doviz_kur == 0.00 || item.doviz_kur == null)
                {
                    Toast?.ShowError(Localizer["dovizkuru0olamaz"]);
                }
                else if ((string.IsNullOrEmpty(item.tc_no)) && (string.IsNullOrEmpty(item.vergi_numarasi)))
                {
                    Toast?.ShowError(Localizer["tutarsiztcnosu"]);
                }
                else if (item.tc_no?.Trim().Length > 0 && !item.tc_no.Trim().TCKimlikDogrulama())
                {
                    Toast?.ShowError(Localizer["tutarsiztcnosu"]);
                }
                else if (item.vergi_numarasi is not null && (item.vergi_numarasi.Trim().Length < 10 || item.vergi_numarasi.Trim().Length > 11))
                {
                    Toast?.ShowError(Localizer["tutarsizvergikimliknosu"]);
                }
                else if (DateTime.Compare(item.vade_tarihi.Value.GetDate(), item.tanzim_tarihi.Value.GetDate()) < 0)
                {
                    Toast?.ShowError(Localizer["vadetarihitanzimtarihindeneskiolamaz"]);
                }
                else if (new List<int>() { 3, 39 }.Contains(item.kart_grup_id ?? 0) && (item.banka_id ?? 0) == 0)
                {
                    Toast?.ShowError(Localizer["bankabosolamaz"]);
                }
                else
                {
                    // For group 1 the bank fields are required only when the parameter service
                    // returns 1.
                    if (item.kart_grup_id == 1)
                    {
                        // The parameter is read at every submit, so a change takes effect without
                        // reopening the card.
                        int cek_giris_banka_zorunlulugu = parametreler.GetCekGirisiBankaZorunlulugu();

                        if (cek_giris_banka_zorunlulugu == 1)
                        {
                            // Bank name, branch and account number must each be non-blank after
                            // trimming; each failure shows its own message and stops Submit.
                            if (item.bankasi is null || item.bankasi.Trim().Length <= 0)
                            {
                                Toast?.ShowError(Localizer["bankabilgisibosgecilemez"]);
                                return;
                            }
                            else if (item.subesi == null || item.subesi.Trim().Length <= 0)
                            {
                                Toast?.ShowError(Localizer["bankasubebilgisibosgecilemez"]);
                                return;
                            }
                            else if (item.hesap_numarasi == null || item.hesap_numarasi.Trim().Length <= 0)
                            {
                                Toast?.ShowError(Localizer["bankahesapbilgisibosgecilemez"]);
                                return;
                            }
                        }
                    }

                    // With bordro (true by default) the card is not saved here; the caller
                    // receives it through onItemSubmit.
                    if (bordro)
                    {
                        // Without a submit handler nothing happens in bordro mode and the popup
                        // stays open.
                        if (onItemSubmit.HasDelegate)
                        {                                
                            // The popup is closed before the callback runs.
                            popup?.Close();
                            await onItemSubmit.InvokeAsync(item);                               
                        }
                    }
                    else
                    {
                        // Outside bordro mode the card is saved directly with UpdateCekSenetKart.
                        var resultKartUpdate = Api.Send<bool>(EndPoints.UpdateCekSenetKart, item);

                        // Success needs HTTP 200, an OK DURUM and a true ICERIK; only then does
                        // the popup close, a success toast appear and onItemSubmit run.
                        if (resultKartUpdate.Status is HttpStatusCode.OK && resultKartUpdate.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && resultKartUpdate.Response.ICERIK is true)
                        {
                            popup?.Close();
                            Toast?.ShowSuccess(Localizer["islembasariylaguncellendi"]);

                            if (onItemSubmit.HasDelegate)
                            {
                                await onItemSubmit.InvokeAsync(item);
                            }

                        }
                    }
                }
            }
            else if (ISLEM == "SEC")
            {
                // Multi-selected rows come first.
                var data = CekSenetKartGrid?.SelectedDataItems.Cast<CekSenetKartListModel>().ToList() ?? null;

                // With no selection the focused row is used. If there is no focused row either, a
                // new empty list model is sent as the only item.
                if (data is null || data.Count == 0)
                {
                    var d = (CekSenetKartListModel?)CekSenetKartGrid?.GetFocusedDataItem();
                    data = new List<CekSenetKartListModel>() { d ?? new() }.ToList() ?? new();

                }

                if (onItemSelected.HasDelegate)
                {
                    // Each row raises its own onItemSelected call. SecilenKaydiGonder is async void, so ForEach
                    // does not wait, and the popup closes while handlers may still be running.
                    data.ForEach(SecilenKaydiGonder);
                }


                // In selection mode the popup closes whether or not a handler is attached.
                popup?.Close();
            }
            
        }

        /// <summary>
        /// Seçilen kaydı callback'e gönderir
        /// </summary>
        /// <param name="data">Seçilen kayıt</param>
        private async void SecilenKaydiGonder(CekSenetKartListModel data)
        {
            // Forwards one row to the parent's onItemSelected handler.
            await onItemSelected.InvokeAsync(data); 
        }

        /// <summary>
        /// Bir işlem yapıldıktan sonra işlemler için çağırılan method
        /// Metoda daha önceden girip daha önceden dolu olan özellikleri sıfırlamak için
        /// </summary>
        private void Dispose()
        {
            // Resets the shared state so the next Init does not inherit the previous card, grid
            // flag, lock or mode.
            item = new();
            showGrid = true;
            BelgeKilit = false;
            // Back to EKLE, so a later Init(int?) call renders the edit layout.
            ISLEM = "EKLE";

            if (onClose.HasDelegate)
            {
                // onClose is started without being awaited.
                onClose.InvokeAsync();
            }
        }

        /// <summary>
        /// Döviz hesabı
        /// </summary>
        /// <param name="yer">Yer</param>
        private void DovizHesabi(string yer)
        {

            // A missing or zero rate becomes 1 before any calculation, so the TL branch never
            // divides by zero.
            if (item.doviz_kur == 0.00 || item.doviz_kur is null)
            {
                item.doviz_kur = 1.0;
            }

            // yer names the field the user changed: KUR and DOV recompute the TL amount, TL
            // recomputes the foreign amount.
            switch (yer)
            {
                //Doviz Kuru
                case "KUR":
                    // TL amount = foreign amount × rate, passed through Kurus(2). For example, 100
                    // × 32.5 = 3250. A null foreign amount gives 0 through GetValueOrDefault.
                    item.tutar = (item.doviz_tutari * item.doviz_kur).GetValueOrDefault().Kurus(2);
                    break;
                //Döviz tutarı çarpma
                case "DOV":
                    // Same formula as KUR: editing the foreign amount also refreshes the TL
                    // amount.
                    item.tutar = (item.doviz_tutari * item.doviz_kur).GetValueOrDefault().Kurus(2);
                    break;
                //Tl Tutarı Bölme
                case "TL":
                    // Foreign amount = TL amount ÷ rate, passed through Kurus(2). For example,
                    // 3250 ÷ 32.5 = 100.
                    item.doviz_tutari = (item.tutar / item.doviz_kur).GetValueOrDefault().Kurus(2);
                    break;
                // An unknown yer value only applies the rate reset above.
                default:
                    break;

            }

        }

        /// <summary>
        /// Initializes the column configs
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            // ix keeps counting across both builders, so column indices never repeat between the
            // list grid and the detail grid.
            int ix = 0;

            // Liste içindeki kolonlar
            var gridColumn = new GridColumnsBuilder();
            //__0
            gridColumn.AddReadOnlyColumn(Localizer["vadetarihi"], "vade_tarihi", ix++).Width("auto").MinWidth(100);
            //__1
            gridColumn.AddReadOnlyColumn(Localizer["tanzimtarihi"], "tanzim_tarihi", ix++).Width("auto").MinWidth(100);
            //__2
            gridColumn.AddReadOnlyColumn(Localizer["portfoyno"], "portfoy_numarasi", ix++).Width("auto").MinWidth(100);
            //__3
            gridColumn.AddReadOnlyColumn(Localizer["serinosu"], "seri_numarasi", ix++).Width("auto").MinWidth(100);
            //__4
            gridColumn.AddReadOnlyColumn(Localizer["cariadi"], "cari_adi", ix++).Width("auto").MinWidth(100);
            //__5
            gridColumn.AddReadOnlyColumn(Localizer["borclusu"], "borclusu", ix++).Width("auto").MinWidth(100);
            //__6
            gridColumn.AddReadOnlyColumn(Localizer["tutari"], "tutar", ix++).Width("auto").MinWidth(100).AlignRight().Format("N2");
            //__7
            gridColumn.AddReadOnlyColumn(Localizer["bankasi"], "bankasi", ix++).Width("auto").MinWidth(100);
            //__8
            gridColumn.AddReadOnlyColumn(Localizer["subesi"], "subesi", ix++).Width("auto").MinWidth(100);
            //__9
            gridColumn.AddReadOnlyColumn(Localizer["durumu"], "durum", ix++).Width("auto").MinWidth(100);
            //__10
            gridColumn.AddReadOnlyColumn(Localizer["dovizkodu"], "doviz_kodu", ix++).Width("auto").MinWidth(100).Hidden();
            //__11
            gridColumn.AddReadOnlyColumn(Localizer["doviztutar"], "doviz_tutari", ix++).Width("auto").MinWidth(100).Hidden();
            //__12
            gridColumn.AddReadOnlyColumn(Localizer["dovizkuru"], "doviz_kur", ix++).Width("auto").MinWidth(100).Hidden();
            //__13;
            gridColumn.AddReadOnlyColumn(Localizer["kefil"] + " 2", "kefil1", ix++).Width("auto").MinWidth(100).Hidden();
            //__14
            gridColumn.AddReadOnlyColumn(Localizer["kefil"] + " 1", "kefil2", ix++).Width("auto").MinWidth(100).Hidden();
            //__15
            gridColumn.AddReadOnlyColumn(Localizer["bankaadi"], "banka_adi", ix++).Width("auto").MinWidth(100).Hidden();
            //__16
            gridColumn.AddReadOnlyColumn(Localizer["bankaid"], "banka_id", ix++).Width("auto").MinWidth(100).Hidden();
            //__17
            gridColumn.AddReadOnlyColumn(Localizer["cariid"], "cari_id", ix++).Width("auto").MinWidth(100).Hidden();
            //__18
            gridColumn.AddReadOnlyColumn(Localizer["carikodu"], "cari_kod", ix++).Width("auto").MinWidth(100).Hidden();
            //__19
            gridColumn.AddReadOnlyColumn(Localizer["cirocariadi"], "ciro_cari_adi", ix++).Width("auto").MinWidth(100).Hidden();
            //__20
            gridColumn.AddReadOnlyColumn(Localizer["cirocarikodu"], "ciro_cari_kodu", ix++).Width("auto").MinWidth(100).Hidden();
            //__21
            gridColumn.AddReadOnlyColumn(Localizer["devir"], "devir", ix++).Width("auto").MinWidth(100).Hidden();
            //__22
            gridColumn.AddReadOnlyColumn(Localizer["dovizcinsi"], "doviz_id", ix++).Width("auto").MinWidth(100).Hidden();
            //__23
            gridColumn.AddReadOnlyColumn(Localizer["durumid"], "durum", ix++).Width("auto").MinWidth(100).Hidden();
            //__24
            gridColumn.AddReadOnlyColumn(Localizer["eklemetarihi"], "kayit_tarihi", ix++).Width("auto").MinWidth(100).Hidden();
            //__25
            gridColumn.AddReadOnlyColumn(Localizer["ekleyenid"], "kayit_kullanici", ix++).Width("auto").MinWidth(100).Hidden().SortIndex(0).SortOrder(GridColumnSortOrder.Descending);
            //__26
            gridColumn.AddReadOnlyColumn(Localizer["guncellemetarihi"], "degistirilme_tarihi", ix++).Width("auto").MinWidth(100).Hidden();
            //__27
            gridColumn.AddReadOnlyColumn(Localizer["guncelleyenid"], "degistiren_kullanici", ix++).Width("auto").MinWidth(100).Hidden();
            //__28
            gridColumn.AddReadOnlyColumn(Localizer["hesapnosu"], "hesap_numarasi", ix++).Width("auto").MinWidth(100).Hidden();
            //__29
            gridColumn.AddReadOnlyColumn(Localizer["ibannosu"], "iban", ix++).Width("auto").MinWidth(100).Hidden();
            //__30
            gridColumn.AddReadOnlyColumn(Localizer["ilsube"], "il_sube", ix++).Width("auto").MinWidth(100).Hidden();
            //__31
            gridColumn.AddReadOnlyColumn(Localizer["kartgrpadi"], "kart_grup_adi", ix++).Width("auto").MinWidth(100).Hidden();
            //__32
            gridColumn.AddReadOnlyColumn(Localizer["kartgrpid"], "kart_grup_id", ix++).Width("auto").MinWidth(100).Hidden();
            //__33
            gridColumn.AddReadOnlyColumn(Localizer["odemeyeri"], "odeme_yeri", ix++).Width("auto").MinWidth(100).Hidden();
            //__34
            gridColumn.AddReadOnlyColumn(Localizer["parcalitahsilat"], "parcali_tahsilat", ix++).Width("auto").MinWidth(100).Hidden();
            //__35
            gridColumn.AddReadOnlyColumn(Localizer["puladeti"], "pul_adeti", ix++).Width("auto").MinWidth(100).Hidden();
            //__36
            gridColumn.AddReadOnlyColumn(Localizer["takasbankaadi"], "takas_banka_adi", ix++).Width("auto").MinWidth(100).Hidden();
            //__37
            gridColumn.AddReadOnlyColumn(Localizer["tcnosu"], "takas_banka_kodu", ix++).Width("auto").MinWidth(100).Hidden();
            //__38
            gridColumn.AddReadOnlyColumn(Localizer["turu"], "tc_no", ix++).Width("auto").MinWidth(100).Hidden();
            //__39
            gridColumn.AddReadOnlyColumn(Localizer["vergidairesi"], "tur", ix++).Width("auto").MinWidth(100).Hidden();
            //__40
            gridColumn.AddReadOnlyColumn(Localizer["vergidairesi"], "vergi_dairesi", ix++).Width("auto").MinWidth(100).Hidden();
            //__41
            gridColumn.AddReadOnlyColumn(Localizer["verginosu"], "vergi_numarasi", ix++).Width("auto").MinWidth(100).Hidden();




            // The list grid gets columns 0–41. Only the first ten are visible, and the hidden
            // kayit_kullanici column gives the default descending sort at sort index 0.
            GridListColumns = gridColumn.Build();



            // Detay kısmındaki grid için kolonlar
            var gridColumn2 = new GridColumnsBuilder();
            // The detail grid's columns continue from ix 42, so they take indices 42–54.
            gridColumn2.AddReadOnlyColumn(Localizer["islemadi"], "islemi", ix++).Width("auto").MinWidth(90);
            gridColumn2.AddReadOnlyColumn(Localizer["durumu"], "durumu", ix++).Width("auto").MinWidth(90);
            gridColumn2.AddReadOnlyColumn(Localizer["bordrono"], "bordro_numarasi", ix++).Width("auto").MinWidth(100);
            gridColumn2.AddReadOnlyColumn(Localizer["bordroturu"], "bordro_adi", ix++).Width("auto").MinWidth(100);
            gridColumn2.AddReadOnlyColumn(Localizer["bordroaciklamasi"], "bordro_aciklamasi", ix++).Width("auto").MinWidth(100);
            gridColumn2.AddReadOnlyColumn(Localizer["carikodu"], "cari_kodu", ix++).Width("auto").MinWidth(100);
            gridColumn2.AddReadOnlyColumn(Localizer["cariadi"], "cari_adi", ix++).Width("auto").MinWidth(100);
            gridColumn2.AddReadOnlyColumn(Localizer["ekleyenkullanici"], "kayit_kullanici", ix++).Width("auto").MinWidth(100);
            gridColumn2.AddReadOnlyColumn(Localizer["eklemetarihi"], "kayit_tarihi", ix++).Width("auto").MinWidth(100);
            gridColumn2.AddReadOnlyColumn(Localizer["bordroid"], "bordro_id", ix++).Width("auto").MinWidth(100);
            gridColumn2.AddReadOnlyColumn(Localizer["bankakodu"], "banka_kodu", ix++).Width("auto").MinWidth(100);
            gridColumn2.AddReadOnlyColumn(Localizer["bankaid"], "banka_adi", ix++).Width("auto").MinWidth(100);
            gridColumn2.AddReadOnlyColumn(Localizer["islemaciklamasi"], "aciklama", ix++).Width("auto").MinWidth(100);
            // The movement columns for the grid that the edit layout shows under the form.
            GridColumns = gridColumn2.Build();
        }

        #region Arayuz

        /// <summary>
        /// Bileşen arayüzünü oluşturur
        /// </summary>
        /// <param name="builder">Render ağacı</param>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The popup is the root of the component; its body and footer templates are built from
            // the current fields on each render.
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "MinWidth", "70vw");
            builder.AddComponentParameter(2, "MinHeight", "40vh");
            // When the popup raises Closed, Dispose resets state and notifies onClose.
            builder.AddComponentParameter(3, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, e => Dispose()));
            // Both templates ignore the popup context and draw from component state.
            builder.AddAttribute(4, "Body", (RenderFragment<IPopupElementInfo>)(context => RenderBody));
            builder.AddAttribute(5, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => RenderFooter));
            // popup is set only after the first render, which is why every call on it uses ?.
            builder.AddComponentReferenceCapture(6, value => popup = (Popup)value);
            builder.CloseComponent();

            // The toast host is a sibling of the popup; Toast is null until it renders, hence
            // Toast?. throughout.
            builder.OpenComponent<ToastProvider>(7);
            builder.AddComponentReferenceCapture(8, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            // The record-info dialog opened from the footer's info button.
            builder.OpenComponent<KayitBilgisi>(9);
            builder.AddComponentReferenceCapture(10, value => KayitBilgisi = (KayitBilgisi)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Popup gövdesini oluşturur
        /// </summary>
        /// <param name="builder">Render ağacı</param>
        private void RenderBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden");

            // The edit layout shows the form sections and an optional detail grid; the selection
            // layout shows only the card list.
            if (ISLEM == "EKLE")
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "row mx-0");

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "col-12");
                builder.OpenElement(9, "span");
                builder.AddAttribute(10, "class", "bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100");
                builder.AddContent(11, Localizer["ceksenetkarti"].Value);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "col-12");
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "row mt-4 mx-2");
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "col-12 d-flex fs-7 mt-4");

                // AddTreeContent uses four sequence numbers per call (s to s+3), so sections start
                // at 18, 22, 26 and 30 and the grid starts at 34.
                AddTreeContent(builder, 18, Localizer["genelbilgiler"].Value, RenderGenelBilgiler);
                AddTreeContent(builder, 22, Localizer["genelbilgiler"].Value, RenderKimlikBilgileri);
                AddTreeContent(builder, 26, Localizer["detaylar"].Value, RenderDetaylar);
                AddTreeContent(builder, 30, Localizer["tutarbilgisi"].Value, RenderTutarBilgisi);

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // The detail grid appears only after detail rows were loaded for a saved card.
                if (showGrid)
                {
                    builder.OpenElement(34, "div");
                    builder.AddAttribute(35, "class", "col-12");
                    builder.OpenComponent<YGrid<CekSenetKartDetayModel>>(36);
                    builder.AddComponentParameter(37, "Config", GridConfig);
                    builder.AddComponentParameter(38, "Columns", GridColumns);
                    builder.AddComponentParameter(39, "IsReadOnly", true);
                    // Bound to the plain list loaded in Init, unlike the list grid, which pages
                    // from the server.
                    builder.AddComponentParameter(40, "DataSource", cekSenetDataSource);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }
            else
            {
                // Selection layout: a read-only grid over the paged card list.
                builder.OpenElement(41, "div");
                builder.AddAttribute(42, "class", "row mx-0");
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "class", "col-12");
                builder.OpenComponent<YGrid<CekSenetKartListModel>>(45);
                builder.AddComponentParameter(46, "Config", GridConfig);
                builder.AddComponentParameter(47, "Columns", GridListColumns);
                builder.AddComponentParameter(48, "IsReadOnly", true);
                // The DevExtreme data source built by LoadGridData; the grid pulls its rows
                // through it.
                builder.AddComponentParameter(49, "DevExtremeDataSource", cekSenetKartDataSource);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Kart türü, tarihler, portföy numarası ve ödeme yeri alanları
        /// </summary>
        /// <param name="builder">Render ağacı</param>
        private void RenderGenelBilgiler(RenderTreeBuilder builder)
        {
            // Each AddInput uses sequences s to s+8, so calls step by 10. The card type field is
            // always read-only; the others follow BelgeKilit.
            AddInput(builder, 0, "tooltip_finans_cari_ceksenetkart_kartturu", InputGroupType.Text, 50, Localizer["kartturu"].Value, true,
                item.kart_grup_adi, EventCallback.Factory.Create<string>(this, v => item.kart_grup_adi = v), () => item.kart_grup_adi);
            AddInput(builder, 10, "tooltip_finans_cari_ceksenetkart_tanzimtarihi", InputGroupType.Date, null, Localizer["tanzimtarihi"].Value, BelgeKilit,
                item.tanzim_tarihi, EventCallback.Factory.Create<DateTime?>(this, v => item.tanzim_tarihi = v), () => item.tanzim_tarihi);
            AddInput(builder, 20, "tooltip_finans_cari_ceksenetkart_vadetarihi", InputGroupType.Date, null, Localizer["vadetarihi"].Value, BelgeKilit,
                item.vade_tarihi, EventCallback.Factory.Create<DateTime?>(this, v => item.vade_tarihi = v), () => item.vade_tarihi);
            // The due-day input binds an int callback to vade_gunu.
            AddInput(builder, 30, "tooltip_finans_cari_ceksenetkart_vadegunu", InputGroupType.Number, null, Localizer["vadegunu"].Value, BelgeKilit,
                item.vade_gunu, EventCallback.Factory.Create<int>(this, v => item.vade_gunu = v), () => item.vade_gunu);
            // The portfolio number accepts at most 10 characters.
            AddInput(builder, 40, "tooltip_finans_cari_ceksenetkart_portfono", InputGroupType.Text, 10, Localizer["portfoyno"].Value, BelgeKilit,
                item.portfoy_numarasi, EventCallback.Factory.Create<string>(this, v => item.portfoy_numarasi = v), () => item.portfoy_numarasi);

            // Payment place accepts free text as well as values from odemeYeriDataSource, and
            // writes straight into odeme_yeri.
            builder.OpenComponent<ComboBoxInput<string, string>>(50);
            builder.AddComponentParameter(51, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkart_odemeyeri"].Value);
            builder.AddComponentParameter(52, "Label", Localizer["odemeyeri"].Value);
            builder.AddComponentParameter(53, "ReadOnly", BelgeKilit);
            builder.AddComponentParameter(54, "AllowUserInput", true);
            builder.AddComponentParameter(55, "Data", odemeYeriDataSource);
            builder.AddComponentParameter(56, "Text", item.odeme_yeri);
            builder.AddComponentParameter(57, "TextChanged", EventCallback.Factory.Create<string>(this, v => item.odeme_yeri = v));
            builder.AddComponentParameter(58, "TextExpression", (Expression<Func<string>>)(() => item.odeme_yeri));
            builder.CloseComponent();
        }

        /// <summary>
        /// Seri numarası, borçlu, kimlik ve kefil alanları
        /// </summary>
        /// <param name="builder">Render ağacı</param>
        private void RenderKimlikBilgileri(RenderTreeBuilder builder)
        {
            AddInput(builder, 0, "tooltip_finans_cari_ceksenetkart_serinosu", InputGroupType.Text, 50, Localizer["serinosu"].Value, BelgeKilit,
                item.seri_numarasi, EventCallback.Factory.Create<string>(this, v => item.seri_numarasi = v), () => item.seri_numarasi);
            AddInput(builder, 10, "tooltip_finans_cari_ceksenetkart_borclusu", InputGroupType.Text, 50, Localizer["borclusu"].Value, BelgeKilit,
                item.borclusu, EventCallback.Factory.Create<string>(this, v => item.borclusu = v), () => item.borclusu);
            AddInput(builder, 20, "tooltip_finans_cari_ceksenetkart_tcnosu", InputGroupType.Text, 11, Localizer["tcnosu"].Value, BelgeKilit,
                item.tc_no, EventCallback.Factory.Create<string>(this, v => item.tc_no = v), () => item.tc_no);
            AddInput(builder, 30, "tooltip_finans_cari_ceksenetkart_verginumarasi", InputGroupType.Text, 11, Localizer["verginumarasi"].Value, BelgeKilit,
                item.vergi_numarasi, EventCallback.Factory.Create<string>(this, v => item.vergi_numarasi = v), () => item.vergi_numarasi);
            AddInput(builder, 40, "tooltip_finans_cari_ceksenetkart_vergidairesi", InputGroupType.Text, 50, Localizer["vergidairesi"].Value, BelgeKilit,
                item.vergi_dairesi, EventCallback.Factory.Create<string>(this, v => item.vergi_dairesi = v), () => item.vergi_dairesi);

            // Guarantor and stamp-count fields are shown only for card groups 4, 40, 2 and 38.
            if (new[] { 4, 40, 2, 38 }.Contains(item.kart_grup_id ?? 0))
            {
                AddInput(builder, 50, "tooltip_finans_cari_ceksenetkart_kefil1", InputGroupType.Text, 50, Localizer["kefil"] + " 1", BelgeKilit,
                    item.kefil1, EventCallback.Factory.Create<string>(this, v => item.kefil1 = v), () => item.kefil1);
                AddInput(builder, 60, "tooltip_finans_cari_ceksenetkart_kefil2", InputGroupType.Text, 50, Localizer["kefil"] + " 2", BelgeKilit,
                    item.kefil2, EventCallback.Factory.Create<string>(this, v => item.kefil2 = v), () => item.kefil2);
                AddInput(builder, 70, "tooltip_finans_cari_ceksenetkart_puladedi", InputGroupType.Number, null, Localizer["puladeti"].Value, BelgeKilit,
                    item.pul_adeti, EventCallback.Factory.Create<int?>(this, v => item.pul_adeti = v), () => item.pul_adeti);
            }
        }

        /// <summary>
        /// Banka, şube, hesap, evrak türü ve durum alanları
        /// </summary>
        /// <param name="builder">Render ağacı</param>
        private void RenderDetaylar(RenderTreeBuilder builder)
        {
            // Groups 3 and 39 use the firm's own bank account, the same set Submit requires a
            // banka_id for.
            bool kendiBankasi = new[] { 3, 39 }.Contains(item.kart_grup_id ?? 0);

            if (kendiBankasi)
            {
                // The account picker appears only for these groups; its Selected event fills bank,
                // branch, account and IBAN.
                builder.OpenComponent<QUAVINEXSelectBoxInput<BankaHesapModel>>(0);
                builder.AddComponentParameter(1, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkart_kendibankahes"].Value);
                builder.AddComponentParameter(2, "Label", Localizer["kendibankahes"].Value);
                builder.AddComponentParameter(3, "ReadOnly", BelgeKilit);
                builder.AddComponentParameter(4, "DivCssClass", "align-items-center col-12 d-flex p-2");
                builder.AddComponentParameter(5, "Selected", EventCallback.Factory.Create<BankaHesapModel>(this, SelectedBankaHesap));
                builder.AddComponentParameter(6, "Value", item.banka_id);
                builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => item.banka_id = v));
                builder.CloseComponent();
            }

            // Changing the bank value reloads the branch list through OnBankaChanged. The text is
            // bound to item.bankasi, and the selected bank id is not stored on item.
            builder.OpenComponent<ComboBoxInput<AzureBankaModel, int?>>(10);
            builder.AddComponentParameter(11, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkart_banka"].Value);
            builder.AddComponentParameter(12, "Label", Localizer["bankasi"].Value);
            builder.AddComponentParameter(13, "TextFieldName", "adi");
            builder.AddComponentParameter(14, "ValueFieldName", "id");
            builder.AddComponentParameter(15, "Data", bankaList);
            builder.AddComponentParameter(16, "AllowUserInput", true);
            builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnBankaChanged));
            builder.AddComponentParameter(18, "Text", item.bankasi);
            builder.AddComponentParameter(19, "TextChanged", EventCallback.Factory.Create<string>(this, v => item.bankasi = v));
            builder.AddComponentParameter(20, "TextExpression", (Expression<Func<string>>)(() => item.bankasi));
            builder.CloseComponent();

            // The branch combo box lists bankaSubeList; only its text is stored on item.subesi.
            builder.OpenComponent<ComboBoxInput<AzureBankaSubeModel, int?>>(21);
            builder.AddComponentParameter(22, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkart_subesi"].Value);
            builder.AddComponentParameter(23, "Label", Localizer["subesi"].Value);
            builder.AddComponentParameter(24, "TextFieldName", "adi");
            builder.AddComponentParameter(25, "ValueFieldName", "id");
            builder.AddComponentParameter(26, "Data", bankaSubeList);
            builder.AddComponentParameter(27, "AllowUserInput", true);
            builder.AddComponentParameter(28, "Text", item.subesi);
            builder.AddComponentParameter(29, "TextChanged", EventCallback.Factory.Create<string>(this, v => item.subesi = v));
            builder.AddComponentParameter(30, "TextExpression", (Expression<Func<string>>)(() => item.subesi));
            builder.CloseComponent();

            // For own-bank groups the account and IBAN are read-only, because SelectedBankaHesap
            // fills them.
            AddInput(builder, 40, "tooltip_finans_cari_ceksenetkart_hesapnosu", InputGroupType.Text, 50, Localizer["hesapnosu"].Value, BelgeKilit || kendiBankasi,
                item.hesap_numarasi, EventCallback.Factory.Create<string>(this, v => item.hesap_numarasi = v), () => item.hesap_numarasi);
            AddInput(builder, 50, "tooltip_finans_cari_ceksenetkart_ibannosu", InputGroupType.Text, 50, Localizer["ibannosu"].Value, BelgeKilit || kendiBankasi,
                item.iban, EventCallback.Factory.Create<string>(this, v => item.iban = v), () => item.iban);
            // Document type and status are always read-only.
            AddInput(builder, 60, "tooltip_finans_cari_ceksenetkart_evraknosu", InputGroupType.Text, 50, Localizer["evrakturu"].Value, true,
                item.tur, EventCallback.Factory.Create<string>(this, v => item.tur = v), () => item.tur);
            AddInput(builder, 70, "tooltip_finans_cari_ceksenetkart_durumu", InputGroupType.Text, 50, Localizer["durumu"].Value, true,
                item.durum, EventCallback.Factory.Create<string>(this, v => item.durum = v), () => item.durum);
        }

        /// <summary>
        /// Döviz ve tutar alanları
        /// </summary>
        /// <param name="builder">Render ağacı</param>
        private void RenderTutarBilgisi(RenderTreeBuilder builder)
        {
            // Choosing a currency takes its mbsatis as the rate, or 1 when no model is given, then
            // recalculates the TL amount.
            builder.OpenComponent<QUAVINEXSelectBoxInput<DovizResultModel>>(0);
            builder.AddComponentParameter(1, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkart_dovizcinsi"].Value);
            builder.AddComponentParameter(2, "Label", Localizer["dovizcinsi"].Value);
            builder.AddComponentParameter(3, "ReadOnly", BelgeKilit);
            builder.AddComponentParameter(4, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<DovizResultModel>>(this, e =>
            {
                item.doviz_kur = e.Model?.mbsatis ?? 1;
                DovizHesabi("KUR");
            }));
            builder.AddComponentParameter(5, "Value", item.doviz_id);
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => item.doviz_id = v));
            builder.CloseComponent();

            // These decimal inputs pass no value expression, so AddInput leaves ValueExpression
            // out.
            AddInput(builder, 10, "tooltip_finans_cari_ceksenetkart_dovizcinsi", InputGroupType.Decimal, null, Localizer["dovizkuru"].Value, BelgeKilit,
                item.doviz_kur, EventCallback.Factory.Create<double?>(this, e =>
                {
                    // A cleared rate is stored as 0, which DovizHesabi turns into 1, making the TL
                    // amount equal to the foreign amount.
                    item.doviz_kur = e ?? 0;
                    DovizHesabi("KUR");
                }));
            AddInput(builder, 20, "tooltip_finans_cari_ceksenetkart_doviztutar", InputGroupType.Decimal, null, Localizer["doviztutar"].Value, BelgeKilit,
                item.doviz_tutari, EventCallback.Factory.Create<double?>(this, e =>
                {
                    // Editing the foreign amount recomputes the TL amount at the current rate.
                    item.doviz_tutari = e ?? 0;
                    DovizHesabi("DOV");
                }));
            AddInput(builder, 30, "tooltip_finans_cari_ceksenetkart_tltutari", InputGroupType.Decimal, null, Localizer["tltutari"].Value, BelgeKilit,
                item.tutar, EventCallback.Factory.Create<double?>(this, e =>
                {
                    // Editing the TL amount recomputes the foreign amount by dividing by the rate.
                    item.tutar = e ?? 0;
                    DovizHesabi("TL");
                }));
        }

        /// <summary>
        /// Popup alt kısmındaki butonları oluşturur
        /// </summary>
        /// <param name="builder">Render ağacı</param>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            // The record-info button appears only when the card has a creating user.
            if (item.kayit_kullanici.HasValue)
            {
                builder.OpenComponent<QuavinexTooltipButton>(0);
                builder.AddComponentParameter(1, "TooltipText", Localizer["kayitbilgisi"].Value);
                builder.AddComponentParameter(2, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(3, "IconCssClass", "fas fa-circle-info fs-4");
                builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    // Passes the creator and modifier ids and their dates to KayitBilgisi.Init,
                    // with DateTime.Now for the other two arguments.
                    KayitBilgisi?.Init(item.kayit_kullanici, item.degistiren_kullanici, item.kayit_tarihi, DateTime.Now, item.degistirilme_tarihi, DateTime.Now);
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<DxButton>(5);
            builder.AddComponentParameter(6, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(7, "CssClass", "btn btn-light-success btn-sm me-2");
            builder.AddComponentParameter(8, "Text", Localizer["onayla"].Value);
            // Confirm runs Submit, which validates and then saves or forwards depending on mode
            // and bordro.
            builder.AddComponentParameter(9, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Submit));
            builder.CloseComponent();

            builder.OpenComponent<DxButton>(10);
            builder.AddComponentParameter(11, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(12, "CssClass", "btn btn-light-danger btn-sm");
            builder.AddComponentParameter(13, "Text", Localizer["kapat"].Value);
            // Close shuts the popup without validating or saving.
            builder.AddComponentParameter(14, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => popup?.Close()));
            builder.CloseComponent();
        }

        /// <summary>
        /// Açılıp kapanabilen bir başlık altında içerik ekler
        /// </summary>
        /// <param name="builder">Render ağacı</param>
        /// <param name="sequence">Başlangıç sıra numarası</param>
        /// <param name="title">Başlık</param>
        /// <param name="content">İçerik</param>
        private static void AddTreeContent(RenderTreeBuilder builder, int sequence, string title, RenderFragment content)
        {
            // Wraps a section in a collapsible QuavinexTreeContent that starts open and takes four
            // sequence numbers from the given start.
            builder.OpenComponent<QuavinexTreeContent>(sequence);
            builder.AddComponentParameter(sequence + 1, "Title", title);
            builder.AddComponentParameter(sequence + 2, "TreeViewOpened", true);
            builder.AddAttribute(sequence + 3, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Etiketli bir giriş alanı ekler
        /// </summary>
        /// <typeparam name="T">Değer tipi</typeparam>
        /// <param name="builder">Render ağacı</param>
        /// <param name="sequence">Başlangıç sıra numarası</param>
        /// <param name="tooltipKey">Bilgi ipucu çeviri anahtarı</param>
        /// <param name="type">Giriş tipi</param>
        /// <param name="maxLength">Azami uzunluk</param>
        /// <param name="label">Etiket</param>
        /// <param name="readOnly">Salt okunur mu</param>
        /// <param name="value">Değer</param>
        /// <param name="valueChanged">Değer değiştiğinde</param>
        /// <param name="valueExpression">Değer ifadesi</param>
        private void AddInput<T>(RenderTreeBuilder builder, int sequence, string tooltipKey, InputGroupType type, int? maxLength, string label, bool readOnly,
            T value, EventCallback<T> valueChanged, Expression<Func<T>> valueExpression = null)
        {
            // Parameters use fixed offsets from s+1 to s+8 even when optional ones are skipped, so
            // sequence numbers stay stable from render to render.
            builder.OpenComponent<QUAVINEXInput<T>>(sequence);
            builder.AddComponentParameter(sequence + 1, "InfoTooltip", Localizer[tooltipKey].Value);
            builder.AddComponentParameter(sequence + 2, "Type", type);
            // MaxLength is passed only when a limit is given; number, date and decimal inputs pass
            // null.
            if (maxLength.HasValue)
            {
                builder.AddComponentParameter(sequence + 3, "MaxLength", maxLength);
            }
            builder.AddComponentParameter(sequence + 4, "Label", label);
            builder.AddComponentParameter(sequence + 5, "ReadOnly", readOnly);
            builder.AddComponentParameter(sequence + 6, "Value", value);
            builder.AddComponentParameter(sequence + 7, "ValueChanged", valueChanged);
            // ValueExpression is passed only when the caller supplies one.
            if (valueExpression is not null)
            {
                builder.AddComponentParameter(sequence + 8, "ValueExpression", valueExpression);
            }
            builder.CloseComponent();
        }

        #endregion
    }
}
