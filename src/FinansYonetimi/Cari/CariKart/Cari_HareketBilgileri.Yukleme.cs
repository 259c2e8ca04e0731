/*
 * Loads the movement tabs of the account card. Each loader sends the shared filter (account id,
 * tarihDevir, date range, selected branches) plus any extra pairs to its endpoint. On success it
 * replaces that tab's list and asks for a re-render. A failed call or a missing account leaves the
 * previous list in place. The part also prints the page, opens a double-clicked row and turns a
 * type number into a label.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Pages.FinansYonetimi.Banka;
using Client.Pages.FinansYonetimi.CekSenet;
using Client.Pages.FinansYonetimi.Kasa;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Net;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_HareketBilgileri
    {
        private GridView gridHareket;
        private GridView gridFatura;
        private GridView gridİrsaliye;
        private GridView gridSiparis;
        private GridView gridTeklifler;
        private GridView gridCekSenet;

        private Client.Pages.FinansYonetimi.Cari.CariHesapIslemi CariHesapIslemi { get; set; }
        private KasaIslemi KasaIslemi { get; set; }
        private BankaHesapIslemi BankaHesapIslemi { get; set; }
        private CekSenetKart CekSenetKart { get; set; }

        private void OnCheckedChanged(bool value)
        {
            tarihDevir = value;
        }

        /// <summary>
        /// Both dates are formatted with a fixed 00:00:00 time. Branches are sent as comma-joined
        /// ids, e.g. ids 2 and 5 give "2,5", and no branches give an empty string.
        /// </summary>
        private (string, string)[] HareketParametreleri() =>
        [
            ("id", Cari?.id.ToString()),
            ("devir", tarihDevir.ToString()),
            ("basTarih", DateHareket1.ToString("yyyy-MM-dd 00:00:00")),
            ("bitTar", DateHareket2.ToString("yyyy-MM-dd 00:00:00")),
            ("subeler", string.Join(",", seciliSubeler.Select(s => s.id)))
        ];

        /// <summary>
        /// Returns null for a missing account, a non-OK status or a DURUM other than BASARILI, and
        /// callers then keep their old data through ??. A successful reply with no ICERIK becomes
        /// an empty list, which does clear the grid. Extra pairs are appended after the shared
        /// filter.
        /// </summary>
        private List<T> HareketListesi<T>(ApiRequestOption option, params (string, string)[] ekler)
        {
            if (Cari == null)
                return null;
            var response = Api.Send<List<T>>(option, HareketParametreleri().Concat(ekler).ToArray());
            if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                return response.Response.ICERIK ?? new List<T>();
            return null;
        }

        private async Task HareketGetir()
        {
            CariHareketData = HareketListesi<CariHareketResultModels>(EndPoints.CariHareketGet) ?? CariHareketData;
            await InvokeAsync(StateHasChanged);
        }

        private async Task HareketFaturaGetir()
        {
            CariFaturaData = HareketListesi<CariHareketFaturaModel>(EndPoints.GetListFaturaHareket) ?? CariFaturaData;
            await InvokeAsync(StateHasChanged);
        }

        private async Task HareketİrsaliyeGetir()
        {
            // Uses the invoice endpoint with ("irsaliye", "True") appended, and stores the result
            // in its own list apart from the invoices.
            CariİrsaliyeData = HareketListesi<CariHareketFaturaModel>(EndPoints.GetListFaturaHareket, ("irsaliye", true.ToString())) ?? CariİrsaliyeData;
            await InvokeAsync(StateHasChanged);
        }

        private async Task HareketSiparisGetir()
        {
            CariSiparisDataSource = HareketListesi<CariHareketSiparisModel>(EndPoints.GetListSiparisHareket) ?? CariSiparisDataSource;
            await InvokeAsync(StateHasChanged);
        }

        private async Task HareketTeklifGetir()
        {
            CariTeklifData = HareketListesi<CariHareketTeklifModel>(EndPoints.GetListTeklifHareket) ?? CariTeklifData;
            await InvokeAsync(StateHasChanged);
        }

        private async Task HareketCekSenetGetir()
        {
            CariCekSenetData = HareketListesi<CariHareketCekSenetModel>(EndPoints.GetListCekSenetHareket) ?? CariCekSenetData;
            await InvokeAsync(StateHasChanged);
        }

        private async Task RaporGoster()
        {
            // Calls the browser's global print function through JS interop.
            await JS.InvokeVoidAsync("print");
        }

        private async Task HareketRowDoubleClick(GridRowClickEventArgs e, GridView grid)
        {
            // The row is read only when the grid is a DxGrid; for any other grid nothing opens.
            var item = (grid as DxGrid)?.GetDataItem(e.VisibleIndex);
            if (item != null)
                await HareketAc(item);
        }

        /// <summary>
        /// Takes the description from the first offer row with that a_tur. With no match it falls
        /// back to the number itself, e.g. 7 gives "7".
        /// </summary>
        private string GetIslemTuruAdi(int tur) => CariTeklifData.FirstOrDefault(t => t.a_tur == tur)?.EvrakTipAciklama ?? tur.ToString();
    }
}
