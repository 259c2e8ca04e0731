/*
 * Opens the document or operation behind a row chosen on a current-account card's tabbed lists,
 * and refreshes the cheque/note list. HareketAc reads a row's id and type code, then either calls
 * Init on an operation component (current account, bank or cash) or picks a page type and opens it
 * as a new tab through TabPageManager's layout, calling the generic OpenPage by reflection.
 * activeGuid is matched against the per-tab GUIDs to decide whether the row's own id and type, or
 * its origin (a_yerid, a_yertur), drive that choice. Grid double-click handlers for offers and
 * cheques/notes cast the clicked row and open the matching page or card.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.FinansYonetimi.Banka;
using Client.Pages.FinansYonetimi.CekSenet;
using Client.Pages.FinansYonetimi.Kasa;
using Client.Pages.SatinAlma.Fatura;
using Client.Pages.SatinAlma.İrsaliye;
using Client.Pages.SatinAlma.Siparis;
using Client.Pages.SatinAlma.Teklifler;
using Client.Pages.SatisDagitim.Fatura;
using Client.Pages.SatisDagitim.İrsaliye;
using Client.Pages.SatisDagitim.Siparis;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net.Http;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_HareketBilgileri
    {
        #region Inject Değişkenleri

        [Inject] private IJSRuntime JS { get; set; } = default!;

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;

        [Inject] private PermissionManager permissionManager { get; set; } = default!;

        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;

        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;

        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;

        [Inject] private HttpClient HttpClient { get; set; } = default!;

        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;

        [Inject] private EnumService EnumService { get; set; } = default!;

        [Inject] private DateTimeService DateTimeService { get; set; } = default!;

        [Inject] IJSRuntime JsRuntime { get; set; }

        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;

        [Inject] private ParametreService parametreler { get; set; } = default!;

        [Inject] private NavigationManager Navigation { get; set; } = default!;

        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;

        [Inject] private ApiService Api { get; set; } = default!;

        [Inject] private LoadingManager LoadingManager { get; set; } = default!;

        [Inject] private IKTTheme KTTheme { get; set; } = default!;

        #endregion

        #region Değişkenlerin Tanımlanması
        /// <summary>
        /// Row lists bound to the card's tabs; each starts empty rather than null, so a tab can
        /// render before its data arrives.
        /// </summary>
        protected List<CariHareketSiparisModel> CariSiparisDataSource = new List<CariHareketSiparisModel>();

        protected List<CariHareketResultModels> CariHareketData = new List<CariHareketResultModels>();

        protected List<CariHareketFaturaModel> CariİrsaliyeData = new List<CariHareketFaturaModel>();

        protected List<CariHareketTeklifModel> CariTeklifData = new List<CariHareketTeklifModel>();

        protected List<CariHareketCekSenetModel> CariCekSenetData = new List<CariHareketCekSenetModel>();

        /// <summary>
        /// Both ends of the movement date range default to the moment the component is created.
        /// </summary>
        protected DateTime DateHareket1 { get; set; } = DateTime.Now;
        protected List<CariHareketFaturaModel> CariFaturaData = new List<CariHareketFaturaModel>();
        protected DateTime DateHareket2 { get; set; } = DateTime.Now;
        /// <summary>
        /// Selected branches, kept both as models and as plain integer ids.
        /// </summary>
        public List<SubeModel> seciliSubeler { get; set; } = new List<SubeModel>();

        public List<int> seciliSubelerx { get; set; } = new List<int>();

        private string secsube = "";

        /// <summary>
        /// Each tab gets a GUID once, when the component is created; activeGuid holds the one
        /// currently shown and starts empty, so it matches no tab until it is set.
        /// </summary>
        private string TabGuid_Hareketler = Client.Utilities.Extensions.GenerateGuid();
        private string TabGuid_Faturalar = Client.Utilities.Extensions.GenerateGuid();
        private string TabGuid_Irsaliyeler = Client.Utilities.Extensions.GenerateGuid();
        private string TabGuid_Siparisler = Client.Utilities.Extensions.GenerateGuid();
        private string TabGuid_Teklifler = Client.Utilities.Extensions.GenerateGuid();
        private string TabGuid_CekSenet = Client.Utilities.Extensions.GenerateGuid();
        private string activeGuid = "";

        #endregion

        #region Methodlar

        /// <summary>
        /// item is dynamic, so a_id, a_tur, Islem_Yeri, a_yerid and a_yertur are bound at runtime,
        /// and a row lacking one of them throws when it is read.
        /// </summary>
        protected virtual async Task HareketAc(dynamic item)
        {
            Type a = null;
            var id = item.a_id;
            var tur = item.a_tur;

            // Only on the movements tab can a row come from another module. A "CARI" row opens the
            // account operation with its own type and id. Any other row swaps to its origin id and
            // type, which then select the case below and become the page parameters.
            if (activeGuid == TabGuid_Hareketler)
            {
                var yeri = item.Islem_Yeri;

                if (yeri is "CARI")
                {
                    CariHesapIslemi?.Init(tur, id);
                    return;
                }

                id = item.a_yerid;
                tur = item.a_yertur;
            }

            // Example: on the movements tab, a row whose Islem_Yeri is not "CARI" and whose
            // a_yertur is 17 reaches the AlisFaturasiKayit case, which opens that page with ("id",
            // a_yerid) and ("tur", 17).
            switch (tur)
            {
                case 25:
                case 26:
                case 27:
                case 28:
                case 65:
                case 66:
                case 74:
                    // The bank, cash and codes 23–24 cases pass the row's a_yertur and a_yerid
                    // directly rather than the local tur and id, then leave a null so that no page
                    // is opened.
                    BankaHesapIslemi?.Init(item.a_yertur, item.a_yerid);
                    break;
                case 29:
                case 30:
                    KasaIslemi?.Init(item.a_yertur, item.a_yerid);
                    break;
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 70:
                case 75:
                case 121:
                case 123:
                case 124:
                    a = typeof(SatisFaturasiYeni);
                    break;
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 54:
                case 71:
                case 87:
                case 88:
                case 122:
                    a = typeof(AlisFaturasiKayit);
                    break;
                case 33:
                    a = typeof(AlinanSiparislerYeni);

                    break;

                case 34:
                    a = typeof(VerilenSiparislerYeni);

                    break;
                case 40:
                case 41:
                case 42:
                case 94:
                case 95:
                case 96:
                    a = typeof(SatisIrsaliyesiYeni);

                    break;

                case 23:
                case 24:
                    CariHesapIslemi?.Init(item.a_yertur, item.a_yerid);
                    break;
                case 43:
                case 44:
                case 69:
                case 98:
                    a = typeof(AlisIrsaliyesiYeni);

                    break;
                default:
                    break;
            }

            // Codes handled by a component, and codes matching no case, end here.
            if (a == null)
                return;

            var layout = TabPageManager.GetTabLayout();

            if (layout != null)
            {
                // The page type is only known at runtime, so OpenPage<T> cannot be called
                // directly. The overload taking exactly one (string Key, object? Value)[]
                // parameter is chosen by reflection.
                var methodInfos = layout
                    .GetType()
                    .GetMethods()
                    .Where(m => m.Name == nameof(TabPageLayout.OpenPage));

                var openPageMethod = methodInfos.FirstOrDefault(l =>
                    l.GetParameters().Length == 1

                    && l.GetParameters()[0].ParameterType == typeof((string Key, object? Value)[]));

                if (openPageMethod != null)
                {
                    // Metodun generic versiyonu örn. OpenPage<SatisFaturasiYeni>
                    var genericOpenPage = openPageMethod.MakeGenericMethod(a);

                    // This local array hides the injected parametreler property inside this block.
                    var parametreler = new (string Key, object? Value)[]
                    {
                        ("id", id),
                        ("tur", tur)
                    };

                    // Invoke returns object, so the result is cast to Task before awaiting it.
                    await (Task)genericOpenPage.Invoke(layout, new object[] { parametreler });
                }
            }
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);

            // The as casts give null if the grid is not a DxGrid or the row is not an offer, and
            // the handler then does nothing.
            var selectedObj = (gridTeklifler as DxGrid)?.GetDataItem(e.VisibleIndex) as CariHareketTeklifModel;

            if (selectedObj != null)
            {
                await teklifAc(selectedObj.a_tur, selectedObj.a_id);
            }
        }

        /// <summary>
        /// Always opens AlinanTekliflerYeni and forwards the row's type and id as page parameters.
        /// </summary>
        private async Task teklifAc(int tur, int id)
        {
            var layout = TabPageManager.GetTabLayout();

            if (layout != null)
            {
                await layout.OpenPage<AlinanTekliflerYeni>(("id", id), ("tur", tur));
            }
        }

        protected virtual async Task gridDoubleClickedRowCekSenet(GridRowClickEventArgs e)
        {
            await Task.Delay(0);

            // Same pattern as the offer grid: a row that is not a CariHareketCekSenetModel is
            // ignored.
            var selectedObj = (gridCekSenet as DxGrid)?.GetDataItem(e.VisibleIndex) as CariHareketCekSenetModel;

            if (selectedObj != null)
            {
                // Opens the cheque/note card for the row's id.
                await CekSenetKart?.Init(selectedObj.id);
            }
        }

        /// <summary>
        /// Drops the cheque/note grid's selection before reloading it, so that no selection is left
        /// on rows from before the reload.
        /// </summary>
        protected void ItemSubmit()
        {
            (gridCekSenet as DxGrid)?.ClearSelection();
            (gridCekSenet as DxGrid)?.DeselectAllAsync();
            gridCekSenet?.Reload();
        }


        #endregion
    }
}
