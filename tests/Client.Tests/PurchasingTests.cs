using Bunit;
using Client.Pages.SatinAlma.Siparis;
using Client.Pages.SatinAlma.Teklifler;
using Xunit;

namespace Client.Tests;

public class PurchasingTests
{
    [Fact]
    public async Task Supplier_quote_entry_opens_with_its_tabs()
    {
        await using var h = await Harness.Start();
        // The entry screen closes itself and opens the status definitions while no quote status is defined.
        File.WriteAllText(Path.Combine(h.DataFolder, "teklifdurum.json"), "[{\"id\":1,\"kod\":\"01\",\"adi\":\"Bekliyor\"}]");
        var tabs = h.Open<AlinanTekliflerYeni>();
        tabs.WaitForAssertion(() => Assert.Contains("islemno", tabs.Markup));
        Assert.Contains("belgeno", tabs.Markup);
    }

    [Fact]
    public async Task Supplier_quote_and_order_lists_open()
    {
        await using var h = await Harness.Start();
        var teklifler = h.Open<AlinanTeklifler>();
        teklifler.WaitForAssertion(() => Assert.NotEmpty(teklifler.Markup));
        var siparisler = h.Open<VerilenSiparisler>();
        siparisler.WaitForAssertion(() => Assert.NotEmpty(siparisler.Markup));
    }
}
