using System.Net;
using System.Text;
using Client.Components.Models;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using Newtonsoft.Json.Linq;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Results;
using Xunit;

namespace Client.Tests;

public class GridHelperTests
{
    private sealed class Handler : HttpMessageHandler
    {
        private readonly Func<HttpRequestMessage, Task<HttpResponseMessage>> cevap;
        public HttpRequestMessage Istek;
        public string Govde;

        public Handler(Func<HttpRequestMessage, Task<HttpResponseMessage>> cevap) => this.cevap = cevap;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Istek = request;
            Govde = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
            return await cevap(request);
        }
    }

    private static HttpResponseMessage Json(string json, HttpStatusCode durum = HttpStatusCode.OK)
        => new(durum) { Content = new StringContent(json, Encoding.UTF8, "application/json") };

    [Fact]
    public async Task Posts_the_filters_and_returns_the_answer_with_its_total()
    {
        var handler = new Handler(_ => Task.FromResult(Json("{\"data\":[{\"a_id\":1},{\"a_id\":2}],\"totalCount\":7}")));
        var client = new HttpClient(handler);
        var filtreler = new List<Filtre> { new Filtre { FilterName = "a_tur", FilterValue1 = "39", FilterActive = true } };

        var (stream, totalCount) = await GridHelper.ExecuteDataSourceHttpRequest("http://127.0.0.1/kasa/pagerlist?skip=0&take=2", CancellationToken.None, client, filtreler);

        Assert.Equal(HttpMethod.Post, handler.Istek.Method);
        Assert.Equal("/kasa/pagerlist", handler.Istek.RequestUri!.AbsolutePath);
        Assert.Equal("?skip=0&take=2", handler.Istek.RequestUri.Query);
        var gonderilen = JArray.Parse(handler.Govde);
        Assert.Equal("a_tur", (string)gonderilen[0]["FilterName"]);
        Assert.Equal("39", (string)gonderilen[0]["FilterValue1"]);
        Assert.Equal(7, totalCount);
        var okunan = JObject.Parse(new StreamReader(stream).ReadToEnd());
        Assert.Equal(2, ((JArray)okunan["data"]).Count);
    }

    [Fact]
    public async Task No_filters_go_as_an_empty_list_and_a_missing_total_is_minus_one()
    {
        var handler = new Handler(_ => Task.FromResult(Json("{\"data\":[]}")));
        var (_, totalCount) = await GridHelper.ExecuteDataSourceHttpRequest("http://127.0.0.1/stok/pagerlist", CancellationToken.None, new HttpClient(handler));

        Assert.Equal("[]", handler.Govde);
        Assert.Equal(-1, totalCount);
    }

    [Fact]
    public async Task A_failed_answer_throws_with_its_status()
    {
        var handler = new Handler(_ => Task.FromResult(Json("{}", HttpStatusCode.Unauthorized)));
        var hata = await Assert.ThrowsAsync<HttpRequestException>(() =>
            GridHelper.ExecuteDataSourceHttpRequest("http://127.0.0.1/cari/pagerlist", CancellationToken.None, new HttpClient(handler), new List<Filtre>()));
        Assert.Equal(HttpStatusCode.Unauthorized, hata.StatusCode);
    }

    [Fact]
    public async Task Loading_state_is_done_only_when_no_request_to_the_list_is_running()
    {
        var bekle = new TaskCompletionSource<HttpResponseMessage>();
        var handler = new Handler(_ => bekle.Task);
        string url = "http://127.0.0.1/banka/pagerlist?skip=20&take=20";

        var istek = GridHelper.ExecuteDataSourceHttpRequest(url, CancellationToken.None, new HttpClient(handler));
        Assert.False(GridHelper.CheckRequestLoadingState("http://127.0.0.1/banka/pagerlist?skip=0&take=20"));
        Assert.True(GridHelper.CheckRequestLoadingState("http://127.0.0.1/kasa/pagerlist?skip=0&take=20"));

        bekle.SetResult(Json("{\"data\":[],\"totalCount\":0}"));
        await istek;
        Assert.True(GridHelper.CheckRequestLoadingState(url));
    }

    [Fact]
    public void Menu_items_sub_items_and_hidden_items()
    {
        var e = new RowContextMenuArgs();
        int tiklanan = 0;

        GridHelper.AddCustomItem(e, "yenile", () => tiklanan++, "fas fa-arrows-rotate");
        IContextMenuItem kopyala = GridHelper.AddCustomItem(e, "kopyala", "fas fa-copy", true, false, "", null);
        GridHelper.AddCustomItem(kopyala, "siparis", () => { }, "", true, false, "", null);
        GridHelper.AddCustomItem(kopyala, "fatura", () => { }, "", true, false, "", null);
        GridHelper.AddCustomItem(e, "sil", () => { }, "fas fa-x", false, false, "", null);
        GridHelper.AddCustomItem(e, "kayitsayisi", () => { }, "fas fa-flag", true, true, "", null);

        Assert.Equal(new[] { "yenile", "kopyala", "siparis", "fatura", "kayitsayisi" }, e.Items.Select(i => i.Text.Trim('\u2003')).ToArray());
        Assert.StartsWith("\u2003", e.Items[2].Text);
        Assert.True(e.Items[4].BeginGroup);
        Assert.Equal("fas fa-copy", kopyala.IconCssClass);

        e.Items[0].Click();
        Assert.Equal(1, tiklanan);
    }

    [Fact]
    public void Row_css_class_is_added_once()
    {
        var e = new GridCustomizeElementEventArgs { CssClass = "dxbl-grid-row" };
        GridHelper.ApplyCssClass(e, "success");
        GridHelper.ApplyCssClass(e, "success");
        Assert.Equal("dxbl-grid-row table-success", e.CssClass);
    }
}

public class ConstantsTests
{
    [Fact]
    public void Date_ranges_are_counted_from_today()
    {
        var bugun = DateTime.Today;
        var tarihler = Constants.GetDateSelectionDates();

        var buYil = tarihler.First(x => x.Key == 14).Value;
        Assert.Equal(new DateTime(bugun.Year, 1, 1), buYil.Item2);
        Assert.Equal(new DateTime(bugun.Year, 12, 31), buYil.Item3);
        Assert.Equal((int)DateSelectionFilterEnum.ThisYear, 14);

        var buAy = tarihler.First(x => x.Key == (int)DateSelectionFilterEnum.ThisMonth).Value;
        Assert.Equal(new DateTime(bugun.Year, bugun.Month, 1), buAy.Item2);
        Assert.Equal(bugun.Month, buAy.Item3.Month);
        Assert.Equal(1, buAy.Item3.AddDays(1).Day);

        Assert.Equal(tarihler.First(x => x.Key == 14), Constants.GetDefaultSelectedDate());
        Assert.All(tarihler, x => Assert.True(x.Value.Item2 <= x.Value.Item3));
    }

    [Fact]
    public void Lists_the_cards_read()
    {
        Assert.Equal("Malzeme", Constants.SarfTurleri.First().Value);
        Assert.Equal((short)1, Constants.MamulTurleri.First().Key);
        Assert.Equal(new[] { 1, 2 }, Constants.MaliyetTurleri.Keys.ToArray());
        Assert.True(Constants.PlanlanmaDurumlari.ContainsKey(0) && Constants.PlanlanmaDurumlari.ContainsKey(1));
        Assert.False(string.IsNullOrWhiteSpace(Constants.PageCloseWarningMessage));
    }
}

public class DynamicTypeBuilderTests
{
    public class RaporTabani
    {
        public string siparis_no { get; set; }
    }

    [Fact]
    public void Builds_a_type_with_the_given_properties_on_the_base()
    {
        var tip = DynamicTypeBuilder.CreateDynamicType("KaliteKontrol", new Dictionary<string, Type>
        {
            ["olcu"] = typeof(double?),
            ["aciklama"] = typeof(string),
            ["siparis_no"] = typeof(string)
        }, typeof(RaporTabani));

        Assert.True(typeof(RaporTabani).IsAssignableFrom(tip));
        var nesne = Activator.CreateInstance(tip);
        tip.GetProperty("olcu")!.SetValue(nesne, 1.5);
        tip.GetProperty("aciklama")!.SetValue(nesne, "uygun");
        ((RaporTabani)nesne).siparis_no = "S1";

        Assert.Equal(1.5, tip.GetProperty("olcu")!.GetValue(nesne));
        Assert.Equal("uygun", tip.GetProperty("aciklama")!.GetValue(nesne));
        Assert.Single(tip.GetProperties(), p => p.Name == "siparis_no");
        Assert.NotEqual(tip, DynamicTypeBuilder.CreateDynamicType("KaliteKontrol", new Dictionary<string, Type>(), typeof(RaporTabani)));
    }
}

public class RequestResultModelTests
{
    [Fact]
    public void Error_result_falls_back_to_the_servers_message()
    {
        var sonuc = new RequestResultModel<int>
        {
            Status = HttpStatusCode.BadRequest,
            Response = new ResultsModel<int> { MESAJ = "Belge no alınamadı" }
        };
        Assert.Equal("Belge no alınamadı", sonuc.ErrorResult.Title);
        Assert.Equal(400, sonuc.ErrorResult.Status);

        var bos = new RequestResultModel<int> { Status = HttpStatusCode.InternalServerError };
        Assert.Equal("500 InternalServerError", bos.ErrorResult.Title);
    }
}

public class SmallHelperTests
{
    public class Satir
    {
        public string adi { get; set; }
        public int? vade { get; set; }
        public double oran { get; set; }
    }

    [Fact]
    public void Property_helper_reads_and_writes_by_name()
    {
        var satir = new Satir { adi = "Deneme", vade = 30 };
        var vade = new Client.Utilities.Export.DynamicPropertyHelper<Satir>(satir, "vade");
        Assert.Equal("30", vade.GetValue());
        Assert.True(vade.SetValue("45"));
        Assert.Equal(45, satir.vade);
        Assert.True(vade.SetValue(""));
        Assert.Null(satir.vade);
        Assert.False(vade.SetValue("kırk"));

        var oran = new Client.Utilities.Export.DynamicPropertyHelper<Satir>(satir, "oran");
        Assert.False(oran.SetValue(""));
        Assert.Equal("", new Client.Utilities.Export.DynamicPropertyHelper<Satir>(satir, "yok").GetValue());
    }

    [Fact]
    public void Card_initials_and_colours()
    {
        Assert.Equal("AK", FirsatUiHelper.Kisalt("ayşe nur kaya"));
        Assert.Equal("İ", FirsatUiHelper.Kisalt(" ismail "));
        Assert.Equal("", FirsatUiHelper.Kisalt(null));
        Assert.Equal(FirsatUiHelper.AvatarRenkUret("Ali Veli"), FirsatUiHelper.AvatarRenkUret("ali veli"));
        Assert.StartsWith("#", FirsatUiHelper.AvatarRenkUret(""));
    }
}
