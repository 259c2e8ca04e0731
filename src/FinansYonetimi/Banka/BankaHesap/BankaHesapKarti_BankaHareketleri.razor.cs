/*
 * Shows the movements of one bank account in a grid, with total debit, total credit and a net
 * balance, and opens the record behind a row when it is double-clicked. BankaHareketButton sends
 * the account id and the filter fields to the movement-list endpoint off the UI thread, then fills
 * the grid data and the totals back on the renderer's context. OnAfterRenderAsync runs that load
 * once after the first render. HareketRowDoubleClick picks a dialog or a tab page from the row's
 * source type and id.
 */
using QUAVINEXModels.Filter.FilterTables;
using QUAVINEXModels.Models.Api;
using Client.Components.Utilities;
using Client.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Client.Pages.FinansYonetimi.Kasa;
using QUAVINEXModels.Models.Args;
using QUAVINEXModels.Filter.FilterTables.SatisDagitimFilter;
using QUAVINEXModels.Filter.SubFilters.FinansYonetimiFilter;
using QUAVINEXModels.Filter.FilterTables.FinansYonetimiFilter;
using QUAVINEXModels.Models.SubModels.FinansYonetimiModels;
using QUAVINEXModels.Filter.FilterTables.SatinAlmaFilter;
using QUAVINEXModels.Models;
using QUAVINEXModels.Filter.SubFilters.FinansYonetimiSubFilter;
using DevExpress.Blazor;
using Starterkit._keenthemes.libs;
using System.Net;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.Enums;

namespace Client.Pages.FinansYonetimi.Banka.BankaHesap;
public partial class BankaHesapKarti_BankaHareketleri
{
    [Parameter]
    public Client.Components.Interface.ITabLayoutPage page { get; set; }
    [Parameter]
    public BankaHesapModel BankaHesap { get; set; } = new BankaHesapModel();
    /// <summary>
    /// Dialog that opens bank-side records from a double-clicked row; the switch below skips those
    /// rows while this is null.
    /// </summary>
    protected BankaHesapIslemi BankaHesapIslemi { get; set; }
    protected Client.Pages.FinansYonetimi.Kasa.KasaIslemi KasaIslemi { get; set; }
    /// <summary>
    /// Filter fields are read only when BankaHareketButton runs, so changing them has no effect
    /// until the next load.
    /// </summary>
    protected virtual bool BankaHareketFilter_DevirCheckbox { get; set; } = false;
    protected virtual DateTime BankaHareketFilter_BaslangicTarihi { get; set; } = DateTime.Now;
    protected virtual DateTime BankaHareketFilter_BitisTarihi { get; set; } = DateTime.Now;
    protected double BankaHareketBorc { get; set; } = 0;
    protected double BankaHareketAlacak { get; set; } = 0;
    /// <summary>
    /// Always holds a non-negative magnitude after a load; its sign is moved into
    /// BankaHareketBakiyeTur.
    /// </summary>
    protected double BankaHareketBakiye { get; set; } = 0;
    protected string BankaHareketBakiyeTur { get; set; } = "";
    /// <summary>
    /// The -1 default is sent to the endpoint unchanged as the IslemTur value.
    /// </summary>
    protected virtual int BankaHareketFilter_IslemTur { get; set; } = -1;
    protected List<BankaHareketResultModel> BankaHareketDataSource = new List<BankaHareketResultModel>();
    protected Client.Components.General.ToastProvider Toast { get; set; } = null!;
    protected GridView BankaHareketGrid { get; set; } = null!;
    protected bool LoadingPanelVisible { get; set; } = false;
    [Parameter] public List<Func<object, Task>>? PageSelectBox_PopupSelectFunctions { get; set; }
    /// <summary>
    /// Does nothing when there is no account or its id is not positive, and in that case the
    /// loading panel is never shown.
    /// </summary>
    protected virtual async Task BankaHareketButton()
    {
        if (BankaHesap != null && BankaHesap.id > 0)
        {
            LoadingPanelVisible = true;
            // The call runs on a pool thread, so the result is handed back through InvokeAsync
            // before any component state or UI is touched.
            await Task.Run(() =>
            {

                // Dates are sent as yyyy-MM-dd, so their time part is dropped, and the bool goes
                // as its ToString text.
                var result = Api.Send<List<BankaHareketResultModel>>(EndPoints.GetBankaHareketList, new[]
                 {
            ("id", BankaHesap.id.ToString()),
            ("devir", BankaHareketFilter_DevirCheckbox.ToString()),
            ("baslangicTarihi", BankaHareketFilter_BaslangicTarihi.ToString("yyyy-MM-dd")),
            ("bitisTarihi", BankaHareketFilter_BitisTarihi.ToString("yyyy-MM-dd")),
            ("IslemTur", BankaHareketFilter_IslemTur.ToString())
                 });

                InvokeAsync(() =>
                {
                    // A list is accepted only when the HTTP status is OK and DURUM equals the
                    // success message; any other outcome shows the same localized error and leaves
                    // the previous data and totals in place.
                    if (result.Status == HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARI))
                        {
                            BankaHareketDataSource = result.Response.ICERIK ?? new List<BankaHareketResultModel>();
                            BankaHareketDataSource = result.Response.ICERIK ?? new List<BankaHareketResultModel>();

                            BankaHareketBorc = BankaHareketDataSource.Sum(l => l.borc);
                            BankaHareketAlacak = BankaHareketDataSource.Sum(l => l.alacak);
                            // Worked example: debit 150 and credit 200 give -50. The third branch
                            // then stores 50 with "A". A positive result keeps its value with "B",
                            // and exactly zero gives an empty marker.
                            BankaHareketBakiye = BankaHareketBorc - BankaHareketAlacak;

                            if (BankaHareketBakiye == 0)
                                BankaHareketBakiyeTur = "";
                            else if (BankaHareketBakiye > 0)
                                BankaHareketBakiyeTur = "B";
                            else if (BankaHareketBakiye < 0)
                            {
                                BankaHareketBakiye = BankaHareketBakiye * -1;
                                BankaHareketBakiyeTur = "A";
                            }

                            StateHasChanged();
                        }
                        else
                            Toast?.ShowError(Localizer["birhatailkarsilastimlutfendahasonratekrardeneyiniz"]);
                    }
                    else
                        Toast?.ShowError(Localizer["birhatailkarsilastimlutfendahasonratekrardeneyiniz"]);

                    // Runs on both success and error paths, so the panel is always hidden once a
                    // response is handled.
                    LoadingPanelVisible = false;
                    StateHasChanged();
                });
            });
        }
    }
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {

        // Loads only once, after the first render; later refreshes need BankaHareketButton to be
        // called again.
        if (firstRender)
        {

            await BankaHareketButton();
        }

        await base.OnAfterRenderAsync(firstRender);
    }
    protected virtual async Task HareketRowDoubleClick(BankaHareketResultModel item)
    {
        if (item != null)
        {
            // A null yer_tur becomes 0, which matches no case, so the double-click does nothing.
            int tur = item.yer_tur ?? 0;
            int id = item.yer_id;

            // Each group of source types opens one target: a bank or cash dialog through Init(tur,
            // id), or a tab page that gets id and tur as parameters. Any value not listed is
            // ignored.
            switch (tur)
            {
                case 25:
                case 26:
                case 27:
                case 28:
                case 65:
                case 66:
                case 67:
                case 68:
                case 74:
                    if (BankaHesapIslemi != null)
                        await BankaHesapIslemi.Init(tur, id);
                    break;
                case 29:
                case 30:
                    if (KasaIslemi != null)
                        await KasaIslemi.Init(tur, id);
                    break;
                case 33:
                    // A page opens only when the current tab layout is a TabPageLayout. Otherwise
                    // the click is ignored without a message, and the same holds for the later tab
                    // cases.
                    if (TabPageManager.GetTabLayout() is TabPageLayout tabPageLayout1)
                    {
                        await tabPageLayout1.OpenPage<Client.Pages.SatisDagitim.Siparis.AlinanSiparislerYeni>(("id", id), ("tur", tur));

                    }
                    break;
                case 34:
                    if (TabPageManager.GetTabLayout() is TabPageLayout tabPageLayout2)
                    {
                        await tabPageLayout2.OpenPage<Client.Pages.SatinAlma.Siparis.VerilenSiparislerYeni>(("id", id), ("tur", tur));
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
                    if (TabPageManager.GetTabLayout() is TabPageLayout tabPageLayout3)
                    {
                        await tabPageLayout3.OpenPage<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(("id", id), ("tur", tur));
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
                    if (TabPageManager.GetTabLayout() is TabPageLayout tabPageLayout4)
                    {
                        await tabPageLayout4.OpenPage<Client.Pages.SatinAlma.Fatura.AlisFaturasiKayit>(("id", id), ("tur", tur));
                    }
                    break;
            }
        }

    }
}
