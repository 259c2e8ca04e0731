/*
 * Integration tests that drive the program's own client against a freshly started API server and
 * check the route rules the jobs depend on. Each test starts a Harness, logs in through Giris, and
 * can seed a table with Yaz before calling the API. Calls go through ApiService.Send,
 * SendWithQuestion, the numbering helpers or GridHelper, and results are checked both in the reply
 * and in h.Stored. The stored files in the harness data folder are the state the server reads and
 * writes.
 */
using System.Net;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Providers;
using Client.Providers.Models;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Xunit;

namespace Client.Tests;

/// <summary>The route rules the jobs rest on, through the program's own client (ApiService, ApiManager, GridHelper).</summary>
public class ApiTests
{
    /// <summary>
    /// Logs in and waits until the shared ApiService holds a non-empty token, because every later
    /// call sends that token.
    /// </summary>
    private static ApiService Giris(Harness h)
    {
        var login = h.Login();
        login.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(h.Get<ApiService>().UserToken)));
        return h.Get<ApiService>();
    }

    /// <summary>
    /// Overwrites a table's file in the data folder. Slashes in the name become underscores, so
    /// "kasa" lands in kasa.json.
    /// </summary>
    private static void Yaz(Harness h, string tablo, JArray kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo.Replace('/', '_') + ".json"), kayitlar.ToString());

    /// <summary>
    /// Needs both HTTP 200 and the success message in DURUM. A null Response fails through the
    /// null-conditional and never throws.
    /// </summary>
    private static bool Basarili<T>(Client.Models.Results.RequestResultModel<T> r)
        => r.Status == HttpStatusCode.OK && r.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili);

    [Fact]
    public async Task A_record_is_inserted_listed_updated_deleted_and_comes_back_after_a_restart()
    {
        await using var h = await Harness.Start();
        var api = Giris(h);

        // The Send calls here return results directly, so each insert has finished before the next
        // line runs.
        var ekle = api.Send<int>(EndPoints.BankaInsert, new BankaKartModel { kod = "B1", adi = "Ziraat" });
        var ikinci = api.Send<int>(EndPoints.BankaInsert, new BankaKartModel { kod = "B2", adi = "Halk" });
        Assert.True(Basarili(ekle));
        // A zero id would mean the insert assigned none. The next line requires the two inserts to
        // get different ids.
        Assert.NotEqual(0, ekle.Response.ICERIK);
        Assert.NotEqual(ekle.Response.ICERIK, ikinci.Response.ICERIK);
        // The list comes back in insert order, so a reorder or a missing record fails this check.
        Assert.Equal(["Ziraat", "Halk"], api.Send<List<BankaKartModel>>(EndPoints.BankaGetList).Response.ICERIK.Select(b => b.adi));

        Assert.True(Basarili(api.Send<bool>(EndPoints.BankaUpdate, new BankaKartModel { id = ekle.Response.ICERIK, kod = "B1", adi = "Ziraat Bankası" })));
        // The delete takes its id as a query pair and reports success in ICERIK.
        Assert.True(api.Send<bool>(EndPoints.BankaDelete, ("id", ikinci.Response.ICERIK.ToString())).Response.ICERIK);
        // Single proves the delete took effect and the update's new name was saved.
        Assert.Equal("Ziraat Bankası", Assert.Single(api.Send<List<BankaKartModel>>(EndPoints.BankaGetList).Response.ICERIK).adi);

        // A second start of the stand-in on the same data folder answers with what the first stored.
        var yeniden = ApiServer.Program.Build(new[] { "--Urls=http://127.0.0.1:0", "--DataFolder=" + h.DataFolder, "--RequestLog=false" });
        // Port 0 in the URL lets the OS choose a free port, so both servers can run at once.
        await yeniden.StartAsync();
        try
        {
            // Pointing the client's configured address at the new server makes the same ApiService
            // talk to it without logging in again.
            h.Get<IConfiguration>()["Custom:ApiAddress"] = yeniden.Urls.First();
            var liste = api.Send<List<BankaKartModel>>(EndPoints.BankaGetList);
            Assert.True(Basarili(liste));
            Assert.Equal("Ziraat Bankası", Assert.Single(liste.Response.ICERIK).adi);
        }
        finally
        {
            // Stopping and disposing in finally keeps the second server from outliving a failed
            // assertion.
            await yeniden.StopAsync();
            await yeniden.DisposeAsync();
        }
    }

    [Fact]
    public async Task Pagerlist_applies_the_posted_filters_then_skip_and_take_and_counts_every_match()
    {
        await using var h = await Harness.Start();
        var api = Giris(h);
        // Seeds five rows; the odd ids 1, 3 and 5 are the "Merkez" rows.
        Yaz(h, "kasa", new JArray(Enumerable.Range(1, 5).Select(i => new JObject { ["id"] = i, ["kod"] = "K" + i, ["adi"] = (i % 2 == 0 ? "Şube Kasa " : "Merkez Kasa ") + i })));
        var adres = ApiHelper.BaseAddress + "/kasa/pagerlist?skip=1&take=1";

        // The search filter matches the three odd rows. skip=1, take=1 then returns only the
        // second match, row 3, while the total still counts all three.
        var (akis, toplam) = await GridHelper.ExecuteDataSourceHttpRequest(adres, CancellationToken.None, api.GetHttpClient(api.UserToken),
            [new Filtre { FilterName = "search_text", FilterValue1 = "merkez", FilterActive = true }]);
        var cevap = JObject.Parse(new StreamReader(akis).ReadToEnd());
        Assert.Equal(3, toplam);
        Assert.Equal("Merkez Kasa 3", (string)Assert.Single((JArray)cevap["data"]!)["adi"]);

        (_, toplam) = await GridHelper.ExecuteDataSourceHttpRequest(adres, CancellationToken.None, api.GetHttpClient(api.UserToken),
            [new Filtre { FilterName = "kod", FilterValue1 = "K2,K4", FilterActive = true }]);
        // A comma-separated value matches either code, K2 or K4, giving a total of 2.
        Assert.Equal(2, toplam);
        Assert.True(GridHelper.CheckRequestLoadingState(adres));
    }

    [Fact]
    public async Task Numbers_count_on_from_the_stored_records()
    {
        await using var h = await Harness.Start();
        var api = Giris(h);
        // Branch 1 holds two type-1 invoices; the third record has another type, branch and year.
        Yaz(h, "fatura", new JArray
        {
            new JObject { ["a_id"] = 1, ["a_tur"] = 1, ["a_kod"] = "F000007", ["a_bno"] = "SAT000041", ["a_sube_id"] = 1, ["a_tarih"] = "2026-03-01T00:00:00" },
            new JObject { ["a_id"] = 2, ["a_tur"] = 1, ["a_kod"] = "F000009", ["a_bno"] = "SAT000039", ["a_sube_id"] = 1, ["a_tarih"] = "2026-04-01T00:00:00" },
            new JObject { ["a_id"] = 3, ["a_tur"] = 2, ["a_kod"] = "F000120", ["a_bno"] = "ALS000900", ["a_sube_id"] = 2, ["a_tarih"] = "2025-12-30T00:00:00" }
        });
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 4, ["kod"] = "C000012" }, new JObject { ["id"] = 9, ["kod"] = "C000003" } });

        // The highest type-1 code is F000009, so the next is F000010.
        Assert.Equal("F000010", api.GetFaturaKod(1));
        // The highest document number among the branch-1 records is SAT000041, so the next is
        // SAT000042. Changing only the second argument matches no record, and the number then
        // starts at 000001 without a prefix.
        Assert.Equal("SAT000042", api.GetFaturaBno("1", "1"));
        Assert.Equal("000001", api.GetFaturaBno("1", "2"));
        // The highest cari id is 9, so the next is 10.
        Assert.Equal("10", api.GetMaxSayiTablo("cari", "id"));
        // Numbering template 1 (seed numarator.json): the account codes, prefix C, six digits.
        Assert.Equal("C000013", api.Numarator("1", "F"));
        // The purchase invoice's document number: the next one of its code in the branch, and the highest id of the year.
        Assert.Equal("SAT000042", api.Send<string>(EndPoints.MaxIdGetirGet, ("tablo", "SysIslemKod"), ("d_kod", "F000007"), ("subeId", "1")).Response.ICERIK);
        // Only records 1 and 2 fall in the requested year, so the highest id is 2.
        Assert.Equal(2, api.Send<int>(EndPoints.MaxIdGetirGet, ("tablo", "SysIslemKod"), ("kod", "max"), ("year", "2026")).Response.ICERIK);
    }

    [Fact]
    public async Task A_token_the_server_did_not_issue_ends_the_session_and_sends_the_user_to_login()
    {
        await using var h = await Harness.Start();
        var api = Giris(h);
        var kutu = h.Ctx.Render<MessageBoxModal>();
        var oturum = h.Get<AuthenticationStateProvider>() as CustomAuthStateProvider;
        // Replacing the token's last four characters keeps its shape, but the server never issued
        // it.
        await oturum!.UpdateAuthenticationState(new UserSession { token = api.UserToken[..^4] + "AAAA", userId = 1 });

        var sonuc = api.Send<List<BankaKartModel>>(EndPoints.BankaGetList);
        // A rejected session gives no status (the enum default, 0) and no response body.
        Assert.Equal(default, sonuc.Status);
        Assert.Null(sonuc.Response);
        kutu.WaitForAssertion(() => Assert.Contains("başka bir platformda giriş yapılmıştır", kutu.Find(".quavinex-messagebox").TextContent));
        await kutu.InvokeAsync(() => kutu.Find(".messagebox-ok").Click());
        // Polls for up to 5 seconds (50 × 100 ms) until the OK click clears the token.
        for (var i = 0; i < 50 && oturum.UserToken != ""; i++)
            await Task.Delay(100);
        Assert.Equal("", oturum.UserToken);

        // The reloaded program's layout sends a session without a token to the login page.
        var nav = h.Get<NavigationManager>();
        h.Ctx.Render<Client.Shared.MainLayout>();
        kutu.WaitForAssertion(() => Assert.EndsWith("auth/login", nav.Uri));

        // A list's data source answered 401 sends the user to login too.
        nav.NavigateTo("/");
        // "yok" as a token gets a 401, which surfaces as an HttpRequestException carrying that
        // status.
        var hata = await Assert.ThrowsAsync<HttpRequestException>(() => GridHelper.ExecuteDataSourceHttpRequest(ApiHelper.BaseAddress + "/kasa/pagerlist", CancellationToken.None, api.GetHttpClient("yok")));
        Assert.Equal(HttpStatusCode.Unauthorized, hata.StatusCode);
        var args = new DevExpress.Blazor.GridCustomDataSourceExceptionHandlerArgs(hata);
        // GridException marks the error handled and navigates to login.
        GridHelper.GridException(nav, args);
        Assert.True(args.Handled);
        Assert.EndsWith("auth/login", nav.Uri);
    }

    [Fact]
    public async Task A_question_answered_no_leaves_the_record_and_yes_resends_with_the_approved_question()
    {
        await using var h = await Harness.Start();
        var api = Giris(h);
        // The order starts unapproved, so a change to a_onay shows whether the approval ran.
        Yaz(h, "siparis", new JArray { new JObject { ["a_id"] = 5, ["a_tur"] = 1, ["a_bno"] = "SIP000005", ["a_onay"] = false } });
        var kutu = h.Ctx.Render<MessageBox>();
        api.MessageBox = kutu.Instance;
        var soru = "SIP000005 numaralı belge onaylanacak. Devam edilsin mi?";

        // Runs on the renderer's dispatcher, because the call waits for a click in the rendered
        // message box.
        var hayir = kutu.InvokeAsync(async () => await api.SendWithQuestion<bool>(EndPoints.SiparisOnay, ("id", "5"), ("tur", "1")));
        kutu.WaitForAssertion(() => Assert.Contains(soru, kutu.Markup));
        await kutu.InvokeAsync(() => kutu.Find(".messagebox-no").Click());
        var cevap = await hayir;
        // Answering no returns the SORU status and never resends, so the stored flag stays false.
        Assert.Equal(EnumsHelper.GetMessage(NUMARATOR.SORU), cevap.Response.DURUM);
        Assert.False((bool)h.Stored("siparis")[0]["a_onay"]!);

        var evet = kutu.InvokeAsync(async () => await api.SendWithQuestion<bool>(EndPoints.SiparisOnay, ("id", "5"), ("tur", "1")));
        kutu.WaitForAssertion(() => Assert.Contains(soru, kutu.Markup));
        await kutu.InvokeAsync(() => kutu.Find(".messagebox-yes").Click());
        cevap = await evet;
        // After yes, the request is resent carrying the approved question, and the server approves
        // the order and replies with its own message.
        Assert.Equal(BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.Siparis_No), cevap.Response.DURUM);
        Assert.True(cevap.Response.ICERIK);
        Assert.True((bool)h.Stored("siparis")[0]["a_onay"]!);

        // The invoice screens send the invoice as a body: the approved question goes back in its ApprovedQuestions.
        FaturaModel Fatura() => new() { faturaBaslik = new FaturaMasterModel { a_tur = 1, a_bno = "SAT000041" } };
        // The invoice table starts empty, so the first insert raises no question.
        Assert.NotEqual(0, (await kutu.InvokeAsync(() => api.SendWithQuestion<int>(EndPoints.InsertFatura, Fatura()))).Response.ICERIK);
        var ikinci = kutu.InvokeAsync(async () => await api.SendWithQuestion<int>(EndPoints.InsertFatura, Fatura()));
        // A second invoice with the same document number triggers a duplicate question.
        kutu.WaitForAssertion(() => Assert.Contains("SAT000041 belge numarası ile kayıtlı başka bir fatura var", kutu.Markup));
        await kutu.InvokeAsync(() => kutu.Find(".messagebox-yes").Click());
        Assert.NotEqual(0, (await ikinci).Response.ICERIK);
        // Approving the duplicate stores both invoices.
        Assert.Equal(2, h.Stored("fatura").Count);
    }
}
