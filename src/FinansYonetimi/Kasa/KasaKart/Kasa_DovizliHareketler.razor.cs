/*
 * Shows one cash box's movements in a chosen currency and opens the record behind a movement. The
 * currency dropdown list is fetched once and cached. GetDovizHareket asks the server for the
 * movements of Kasa in the selected currency, stores them as the grid data and derives the totals
 * and the balance side from them. HareketRowDoubleClick reads the clicked row's yer_tur and either
 * calls Init on one of the two operation components or opens a document page in the tab layout.
 * Kasa must be set before GetDovizHareket runs. gridHareketDoviz, Toast and the two operation
 * components are not assigned in this code.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Banka;
using Client.Pages.SatinAlma.Fatura;
using Client.Pages.SatinAlma.Siparis;
using Client.Pages.SatisDagitim.Fatura;
using Client.Pages.SatisDagitim.Siparis;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;
using System.Net.Http;

namespace Client.Pages.FinansYonetimi.Kasa.KasaKart;

public partial class Kasa_DovizliHareketler:ComponentBase
{
    [Parameter] public KasaModel Kasa { get; set; }
    [Parameter] public ITabLayoutPage page { get; set; }
    [Parameter] public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; }

    [Inject] IStringLocalizer<Resource> Localizer { get; set; }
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
    [Inject] IKTTheme KTTheme { get; set; }

    protected Client.Pages.FinansYonetimi.Banka.BankaHesapIslemi BankaHesapIslemi { get; set; }
    protected Client.Pages.FinansYonetimi.Kasa.KasaIslemi KasaIslemi { get; set; }

    protected ToastProvider Toast { get; set; }
    protected GridView gridHareketDoviz { get; set; }

    /// <summary>
    /// Replaced on each successful GetDovizHareket. It starts empty so the grid has a list to bind
    /// to before the first load.
    /// </summary>
    protected List<KasaHareketResultModel> DovizHareketDataSource = new List<KasaHareketResultModel>();
    protected double DovizliKasaHareketBorc { get; set; }
    protected double DovizliKasaHareketAlacak { get; set; }
    /// <summary>
    /// Never negative after a load. The direction is kept separately in
    /// DovizliKasaHareketBakiyeTur.
    /// </summary>
    protected double DovizliKasaHareketBakiye { get; set; }
    protected string DovizliKasaHareketBakiyeTur { get; set; } = "";
    private List<DovizResultModel> _DovizliHareketFilter_DovizDropdownValues;
    /// <summary>
    /// Loaded on first read and then cached. Later reads return the cached list and make no
    /// request.
    /// </summary>
    protected virtual List<DovizResultModel> DovizliHareketFilter_DovizDropdownValues
    {
        get
        {
            if (_DovizliHareketFilter_DovizDropdownValues != null) return _DovizliHareketFilter_DovizDropdownValues;
            {
                // The request goes out without parameters. The list is filled only when both the
                // HTTP status and DURUM report success.
                var requestResult = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos, null);
                if (requestResult.Status == HttpStatusCode.OK)
                {
                    if (requestResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        _DovizliHareketFilter_DovizDropdownValues = requestResult.Response?.ICERIK ?? new List<DovizResultModel>();
                    }
                }
            }
            // Entries with id 0 are dropped. On a failed request the field is still null here, so
            // this line leaves it null.
            _DovizliHareketFilter_DovizDropdownValues = _DovizliHareketFilter_DovizDropdownValues?.Where(l => l.id != 0).ToList();
            // After a failed request an empty list is cached. Later reads therefore return it
            // without retrying.
            return _DovizliHareketFilter_DovizDropdownValues ?? (_DovizliHareketFilter_DovizDropdownValues = new List<DovizResultModel>());

        }
    }

    /// <summary>
    /// Stays 0 until a currency is chosen. It is sent unchanged as DovizID.
    /// </summary>
    protected int DovizliHareketFilter_DovizDropdownSelectedValue { get; set; }

    protected virtual async Task GetDovizHareket()
    {
        // Both filters are sent as strings. Kasa must not be null here.
        var requestResult = Api.Send<List<KasaHareketResultModel>>(EndPoints.GetDovizHareket, new[] { ("KasaID", Kasa.id.ToString()), ("DovizID", DovizliHareketFilter_DovizDropdownSelectedValue.ToString()) });
        if (requestResult.Status == HttpStatusCode.OK)
        {
            if (requestResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                DovizHareketDataSource = requestResult.Response.ICERIK ?? new List<KasaHareketResultModel>();
                DovizliKasaHareketBorc = DovizHareketDataSource.Sum(l => l.borc);
                DovizliKasaHareketAlacak = DovizHareketDataSource.Sum(l => l.alacak);
                // Example: borc summing to 150 and alacak summing to 200 gives -50. The branch
                // below turns that into 50 with "A". Sums of 200 and 150 would give 50 with "B".
                DovizliKasaHareketBakiye = DovizliKasaHareketBorc - DovizliKasaHareketAlacak;
                if (DovizliKasaHareketBakiye == 0)
                {
                    DovizliKasaHareketBakiyeTur = "";
                }
                else if (DovizliKasaHareketBakiye > 0)
                {
                    DovizliKasaHareketBakiyeTur = "B";
                }
                else if (DovizliKasaHareketBakiye < 0)
                {
                    // Flips the sign so the stored balance is a magnitude. The side is recorded in
                    // the letter instead.
                    DovizliKasaHareketBakiye = DovizliKasaHareketBakiye * -1;
                    DovizliKasaHareketBakiyeTur = "A";
                }
                // Called only on success, since the fetch is not tied to a UI event that would
                // rerender by itself.
                StateHasChanged();
            }
            else
            {
                // Reached when the server answers but DURUM is not success. The data source and
                // totals keep their previous values.
                _ = Toast?.ShowError(Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
        }
        else
        {
            _ = Toast?.ShowError(Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
        }
    }
    protected virtual async Task HareketRowDoubleClick(DevExpress.Blazor.GridRowClickEventArgs context)
    {
        // Maps the clicked visible row back to its data item. The method stops if the grid
        // reference is missing or the item has another type.
        if (gridHareketDoviz?.GetDataItem(context.VisibleIndex) is not KasaHareketResultModel selectedItem) return;
        var hareketTuru = selectedItem.yer_tur;
        var y_id = selectedItem.yer_id;
        // Routes by yer_tur. Each listed value either reopens the operation through Init with
        // yer_id, or opens a page with id and tur parameters. Values not listed here do nothing.
        switch (hareketTuru)
        {
            case 25:
            case 26:
            case 27:
            case 28:
            case 65:
            case 66:
            case 73:
                await BankaHesapIslemi?.Init(hareketTuru, y_id);

                break;
            case 29:
            case 30:
            case 114:
            case 115:
                await KasaIslemi?.Init(hareketTuru, y_id);

                break;
            case 33:
                // Pages open only when the current tab layout is a TabPageLayout. Otherwise the
                // double click has no effect.
                if (TabPageManager.GetTabLayout() is Client.Components.General.TabPageLayout tabLayout1)
                {
                    await tabLayout1.OpenPage<AlinanSiparislerYeni>([("id", y_id), ("tur", hareketTuru)]);
                }
                break;
            case 34:
                if (TabPageManager.GetTabLayout() is Client.Components.General.TabPageLayout tabLayout2)
                {
                    await tabLayout2.OpenPage<VerilenSiparislerYeni>([("id", y_id), ("tur", hareketTuru)]);
                }
                break;
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 75:
                if (TabPageManager.GetTabLayout() is Client.Components.General.TabPageLayout tabLayout3)
                {
                    await tabLayout3.OpenPage<SatisFaturasiYeni>([("id", y_id), ("tur", hareketTuru)]);
                }
                break;
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 54:
            case 87:
                if (TabPageManager.GetTabLayout() is Client.Components.General.TabPageLayout tabLayout4)
                {
                    await tabLayout4.OpenPage<AlisFaturasiKayit>([("id", y_id), ("tur", hareketTuru)]);
                }
                break;
        }
    }
}
