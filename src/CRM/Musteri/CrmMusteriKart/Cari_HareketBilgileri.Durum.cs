/*
 * Loads and shows a customer's movement lists on the card's movements tab: general movements,
 * invoices, dispatch notes, orders, quotes and cheques or notes, one list per tab. On start it
 * fetches the branch list, selects every branch, then loads the general movements. Each tab switch
 * goes through SekmeSec, which calls one loader. Every loader goes through HareketListesi, which
 * sends the shared filter (customer id, carry-over flag, date range, selected branches) plus any
 * extra pair. A loader replaces its list only when the request succeeds, so a failed call leaves
 * the rows already on screen.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Resources;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Globalization;
using System.Net;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    /// <summary>
    /// CRM müşteri kartının hareketler sekmesi: süzgeç durumu, listeler ve yükleyiciler (görünüm parçaları diğer dosyalarda).
    /// </summary>
    public partial class Cari_HareketBilgileri : IDisposable
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] IJSRuntime JS { get; set; }

        [Parameter] public CariModel Cari { get; set; }
        [Parameter] public CrmMusteriKart Page { get; set; }

        private bool tarihDevir { get; set; }
        private bool LoadingPanelVisible { get; set; }
        /// <summary>
        /// The range starts on January 1 of the current year and ends today. Both bounds are sent
        /// with the time forced to midnight, so the end date's own time of day plays no part.
        /// </summary>
        protected DateTime DateHareket1 { get; set; } = new DateTime(DateTime.Today.Year, 1, 1);
        protected DateTime DateHareket2 { get; set; } = DateTime.Today;
        protected List<SubeModel> Subeler { get; set; } = new();
        /// <summary>
        /// The first load selects every branch. After that the list is edited by the UI and read
        /// only when a request is built.
        /// </summary>
        public List<SubeModel> seciliSubeler { get; set; } = new();

        protected List<CariHareketResultModels> CariHareketData = new();
        protected List<CariHareketFaturaModel> CariFaturaData = new();
        protected List<CariHareketFaturaModel> CariİrsaliyeData = new();
        protected List<CariHareketSiparisModel> CariSiparisDataSource = new();
        protected List<CariHareketTeklifModel> CariTeklifData = new();
        protected List<CariHareketCekSenetModel> CariCekSenetData = new();

        private GridView gridHareket;
        private GridView gridFatura;
        private GridView gridİrsaliye;
        private GridView gridSiparis;
        private GridView gridTeklifler;
        private GridView gridCekSenet;

        private int aktifSekme;

        protected override async Task OnInitializedAsync()
        {
            var subeler = Api.Send<List<SubeModel>>(EndPoints.SubeGetList);
            // Both conditions must hold: an HTTP 200 and a DURUM equal to the success message. If
            // either fails, Subeler and seciliSubeler stay empty, and the branch parameter then
            // goes out as an empty string.
            if (subeler.Status == HttpStatusCode.OK && subeler.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                Subeler = subeler.Response.ICERIK ?? new();
                // ToList gives seciliSubeler its own list. Removing a branch from the selection
                // therefore does not remove it from Subeler.
                seciliSubeler = Subeler.ToList();
            }
            // This runs after the branch list is filled, so the first general-movement query
            // already carries every branch id.
            await HareketGetir();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
                Page?.CloseLoader();
        }

        private async Task SekmeSec(int sekme)
        {
            // aktifSekme is set before the load runs. A value outside 0 to 5 changes only
            // aktifSekme and loads nothing.
            aktifSekme = sekme;
            switch (sekme)
            {
                case 0: await HareketGetir(); break;
                case 1: await HareketFaturaGetir(); break;
                case 2: await HareketİrsaliyeGetir(); break;
                case 3: await HareketSiparisGetir(); break;
                case 4: await HareketTeklifGetir(); break;
                case 5: await HareketCekSenetGetir(); break;
            }
        }

        private void OnCheckedChanged(bool value)
        {
            tarihDevir = value;
        }

        /// <summary>
        /// Builds the shared query pairs. Dates use the literal format "yyyy-MM-dd 00:00:00", so
        /// the time part is always zeros. Branches are joined by commas: ids 3 and 7 give "3,7",
        /// and no selection gives "". The carry-over flag goes out as bool.ToString, that is "True"
        /// or "False".
        /// </summary>
        private (string, string)[] HareketParametreleri() =>
        [
            ("id", Cari?.id.ToString()),
            ("devir", tarihDevir.ToString()),
            ("basTarih", DateHareket1.ToString("yyyy-MM-dd 00:00:00")),
            ("bitTar", DateHareket2.ToString("yyyy-MM-dd 00:00:00")),
            ("subeler", string.Join(",", seciliSubeler.Select(s => s.id)))
        ];

        private List<T> HareketListesi<T>(ApiRequestOption option, params (string, string)[] ekler)
        {
            // A missing customer or an id of 0 returns null before any request is made. Callers
            // treat null as "keep the current list".
            if (Cari?.id is null or 0)
                return null;
            LoadingPanelVisible = true;
            // Extra pairs are appended after the shared ones. The dispatch-note call adds
            // ("irsaliye", "True") this way.
            var response = Api.Send<List<T>>(option, HareketParametreleri().Concat(ekler).ToArray());
            LoadingPanelVisible = false;
            if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                return response.Response.ICERIK ?? new List<T>();
            return null;
        }

        private async Task HareketGetir()
        {
            // If HareketListesi returns null, because the id is missing or the request failed, the
            // current list is kept. The ?? fallback also keeps the field from ever becoming null.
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
            // Uses the same endpoint and model as the invoice list. The only difference is the
            // extra irsaliye pair, and the result goes into its own list.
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
            await JS.InvokeVoidAsync("print");
        }

        private Task HareketRowDoubleClick(GridRowClickEventArgs e, GridView grid)
        {
            grid?.SelectRow(e.VisibleIndex, true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The quote grid's double-click is wired through here so it selects the row in
        /// gridTeklifler.
        /// </summary>
        private Task gridDoubleClickedRow(GridRowClickEventArgs e) => HareketRowDoubleClick(e, gridTeklifler);

        /// <summary>
        /// Looks up a type's description in the loaded quote rows. For example, if no row has a_tur
        /// 5, the number itself is returned as "5".
        /// </summary>
        private string GetIslemTuruAdi(int tur) => CariTeklifData.FirstOrDefault(t => t.a_tur == tur)?.EvrakTipAciklama ?? tur.ToString();

        private string GetTrendStyleFromRecord(object kayit)
        {
            // TLTutar is parsed with the invariant culture. "12.50" becomes 12.50 and gives
            // "text-success", and "-3" gives "text-danger". Zero, text that cannot be parsed, and
            // any record that is not a quote all give null, which adds no class.
            if (kayit is not CariHareketTeklifModel teklif || !decimal.TryParse(teklif.TLTutar, NumberStyles.Any, CultureInfo.InvariantCulture, out var tutar))
                return null;
            return tutar > 0 ? "text-success" : tutar < 0 ? "text-danger" : null;
        }

        public void Dispose()
        {
        }
    }
}

namespace __Blazor.Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_HareketBilgileri
{
    internal static partial class TypeInference
    {
        /// <summary>
        /// Forwards every argument unchanged to CreateQUAVINEXInput_8. T is therefore fixed at the
        /// call site by the value, the EventCallback&lt;T&gt; and the
        /// Expression&lt;Func&lt;T&gt;&gt; arguments together.
        /// </summary>
        public static void CreateQUAVINEXInput_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Boolean __arg0, int __seq1, global::System.Object __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateQUAVINEXInput_8(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same pass-through as the previous method, forwarding to CreateQUAVINEXInput_9 with the
        /// same argument list.
        /// </summary>
        public static void CreateQUAVINEXInput_5<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Boolean __arg0, int __seq1, global::System.Object __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateQUAVINEXInput_9(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);
    }
}
