/*
 * Handles the keyboard, double-click and stock-selection events of the quote detail grid. Keys
 * pressed in the price cell rewrite the line's unit price or open the price list and currency
 * popups, and KalemHesapla then recomputes the line. stok_func fills a line from a chosen stock
 * card and a server price lookup. Grid_BosSatirlariSil removes rows without an id and refreshes
 * the totals. All of them work on the grid's edit context, TeklifDetDataSource, the Teklif header
 * and TeklifCari.
 */
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.Stok.StokKart;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Grid;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Data;
using System.Reflection;
using BYMModels.Enums;
using BYMModels.Models.Api;
using BYMModels.Models.Custom;
using System.Threading.Tasks;

namespace Client.Pages.SatisDagitim.Teklifler;

public partial class VerilenTeklifYeni : ComponentBase, ITabLayoutPage, IDisposable
{
    /// <summary>
    /// Acts only when the grid's edit model is a quote line whose sid is set. Each key is checked
    /// on its own, and every key, handled or not, is passed on to Grid_KeyUp at the end.
    /// </summary>
    async Task Grid_BrFiyat_OnKeyUp(KeyboardEventArgs key)
    {
        var model = TeklifGrid?.GetEditContext().Model;
        if (model is VerilenTeklifDetayResultModel verilenTeklif)
        {
            if (verilenTeklif.sid != null)
            {
                if (key.Key.ToLower() == "h")
                {
                    // Sends an Enter key press through the page's window.pressKey script before
                    // the price is rewritten.
                    await JsRuntime.InvokeVoidAsync("window.pressKey", "enter");
                    // "H" strips tax from the entered price: with skdvo 18, kdv is 1.18 and a
                    // price of 118 becomes 100.
                    double kdv = 1 + ((double)verilenTeklif.skdvo / 100);
                    verilenTeklif.sbrmfiy = verilenTeklif.sbrmfiy / kdv;

                    StateHasChanged();
                    KalemHesapla(verilenTeklif);
                }
                if (key.Key == "F3")
                {
                    // Opens the price list for this stock and the quote customer; a customer
                    // without an id is sent as 0.
                    await FiyatListesiPopup?.SetStokFiyat((int)verilenTeklif.sid!, TeklifCari.id.GetValueOrDefault());
                }
                if (key.Key == "F4")
                {
                    DovizBilgisiPopup?.OpenPopup();
                }
                if (key.Key == "F6")
                {
                    await JsRuntime.InvokeVoidAsync("window.pressKey", "enter");
                    // F6 turns an entered total into a unit price: 500 with sbrmmik 4 becomes 125.
                    verilenTeklif.sbrmfiy = verilenTeklif.sbrmfiy / verilenTeklif.sbrmmik;
                    StateHasChanged();
                    KalemHesapla(verilenTeklif);
                }

                // The shared grid key handler receives sid as the id column, typed as int?.
                await Grid_KeyUp(key, TeklifDetDataSource, TeklifGrid!, "sid", typeof(int?));
            }
        }
    }

    /// <summary>
    /// Uses the first selected row, or the focused row if none is selected, and opens that line's
    /// stock card in a new tab only when sid is positive.
    /// </summary>
    private async Task Grid_StockDoubleClick()
    {
        var model = TeklifGrid?.GetSelectedDatas<VerilenTeklifDetayResultModel>()?.FirstOrDefault();
        if (model == null)
            model = TeklifGrid?.GetFocusedDataItem() as VerilenTeklifDetayResultModel;
        if (model != null)
        {
            if (model.sid > 0)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    await layout.OpenPage<Stok.StokKart.Stok>(("id", model.sid));
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when the grid is null or the document is locked; any exception is only written
    /// to the console.
    /// </summary>
    private async Task Grid_BosSatirlariSil<TList>(List<TList> dataSource, GridView grid, string idPropertyName, Type type, string fieldName, int visibleIndex)
    {
        if (grid == null)
            return;
        if (BelgeKilit)
            return;
        try
        {
            // If the name is not a public instance property of TList, no row is removed.
            var idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Instance | BindingFlags.Public);
            if (idProperty == null)
                return;

            var bosSatirlar = dataSource.Where(x =>
            {
                var deger = idProperty.GetValue(x);
                var hedefTip = Nullable.GetUnderlyingType(type) ?? type;
                // For a value type, Activator.CreateInstance gives its default, so an int? id of 0
                // counts as empty as well as null; for a reference type only null counts.
                return deger == null || (hedefTip.IsValueType && deger.Equals(Activator.CreateInstance(hedefTip)));
            }).ToList();
            // Empty rows are collected into a list first, because the source list cannot be
            // changed while Where is enumerating it.
            foreach (var satir in bosSatirlar)
            {
                dataSource.Remove(satir);
            }

            var kolon = grid?.GetDataColumns().Where(x => x.FieldName == fieldName).FirstOrDefault();
            if (kolon != null && kolon.DataRowEditorVisible)
            {
                // Editing resumes at the passed visible index and column only if that column
                // exists and is editable in data rows.
                await grid!.StartEditRowAsync(visibleIndex, fieldName);
            }
            ToplamHesapla(null);
        }
        catch (Exception ex)
        {
            Console.WriteLine("An error occurred: " + ex.Message);
        }
    }

    /// <summary>
    /// Stock that is not found (null model or id 0) prompts to open a new stock card carrying the
    /// typed code. Stock whose sales are stopped (a_sadur 1) or that is passive (a_akpas "0")
    /// clears the row's sid, and the line is recomputed. Callers do not wait for this async void
    /// method.
    /// </summary>
    private async void stok_func(StokModel guncellenenModel, VerilenTeklifDetayResultModel row, double Miktar)
    {
        if (guncellenenModel == null || guncellenenModel.id == 0)
        {
            var answer = await MessageBox!.ShowQuestion(Localizer["stokbulunamadiyenibirtaneacilsinmi"], "Soru");
            if (answer == DialogResult.Yes)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                    await layout.OpenPage<Stok.StokKart.Stok>(("ModelObject", new StokModel { kod = guncellenenModel?.kod }));
            }
            return;
        }
        else if (guncellenenModel.a_sadur == 1)
        {
            Toast?.ShowError(Localizer["stoksatisidurdurulmustur"]);
            row.sid = 0;
            KalemHesapla(row);
            return;
        }
        else if (guncellenenModel.a_akpas == "0")
        {
            Toast?.ShowError(Localizer["stokpasiftir"]);
            row.sid = 0;
            KalemHesapla(row);
            return;
        }
        long sstok_id = 0, scari_id = 0;

        // Synchronous request for the sale ("SAT") price of this stock, sent with the quote type,
        // price list, customer, branch and a date in dd.MM.yyyy form.
        var apiResponse = Api.Send<FaturaKalemFiyatGetirModel>(
       EndPoints.GetBelgeKalemFiyat,
       ("sid", $"{guncellenenModel.id}"),
       ("skod", $"{guncellenenModel.kod}"),
       ("alSat", "SAT"),
       ("tur", $"{Teklif.a_tur!}"),
       ("flistId", $"{Teklif.a_fl_id!}"),
       ("cariId", $"{TeklifCari.id!}"),
       ("cariKod", $"{TeklifCari.kod!}"),
       ("subeId", $"{Teklif.a_sube_id}"),
       ("islTarih", $"{Teklif.a_tarih?.ToString("dd.MM.yyyy")}")
       );
        // Without price content, the row is left unchanged.
        if (apiResponse.Response == null || apiResponse.Response.ICERIK == null)
        {
            Toast?.ShowError(Localizer["stokkalemfiyatbilgisigetirilirkenbirhataolustu"]);
            return;
        }
        row.sid = guncellenenModel.id;
        row.skod = guncellenenModel.kod;
        row.sadi = guncellenenModel.adi;
        // Parameter "0" copies the stock name into the line description; any other value leaves
        // the description empty.
        if (parametreler.GetTeklifSatirAciklamasi() == "0")
            row.sack = guncellenenModel.adi;
        else
            row.sack = "";
        row.smik = Miktar;
        row.sbrm = guncellenenModel.a_birim;
        row.sfiyat = apiResponse.Response.ICERIK.RET_Fiyat;
        row.skdvo = guncellenenModel.a_sakdvor.GetValueOrDefault();
        row.stutar = apiResponse.Response.ICERIK.RET_Fiyat;

        // "0" takes the currency and rate from the price lookup and finds the currency code by id
        // in DovizList. "1" takes the header's currency, with a rate of 1 when none is set. Other
        // values leave the currency fields unchanged.
        switch (parametreler.GetTeklifParaBirimi())
        {
            case "0":
                row.sdovtur = apiResponse.Response.ICERIK.RET_DovizID;
                row.sdovkur = apiResponse.Response.ICERIK.RET_DovizKur;
                row.sdovadi = DovizList.FirstOrDefault(x => x.did == apiResponse.Response.ICERIK.RET_DovizID)?.kod ?? "";
                break;
            case "1":
                row.sdovtur = Teklif.a_did.GetValueOrDefault();
                row.sdovkur = Teklif.a_dkur ?? 1;
                row.sdovadi = Doviz.kod;
                break;
            default:
                break;
        }

        // The same quantity goes into smik and sbrmmik, with a unit multiplier of 1.
        row.sbrmmik = Miktar;
        row.sabirim = guncellenenModel.a_birim;
        // The unit price comes from the fetched price, the same as sfiyat above.
        row.sbrmfiy = apiResponse.Response.ICERIK.RET_Fiyat;
        row.sbrmcarp = 1;
        row.a_tur = Teklif.a_tur;
        row.a_id = Teklif.a_id;
        row.perid = Teklif.a_personel;
        row.a_grup1 = guncellenenModel.a_grup1;
        row.a_grup2 = guncellenenModel.a_grup2;
        row.a_grup3 = guncellenenModel.a_grup3;
        row.a_grup4 = guncellenenModel.a_grup4;
        row.a_grup5 = guncellenenModel.a_grup5;
        row.a_grup6 = guncellenenModel.a_grup6;
        row.a_aadi = guncellenenModel.a_aadi;
        row.a_acik = guncellenenModel.a_acik;
        row.a_gtip = guncellenenModel.a_gtipno;
        // Withholding is copied only when a_tevsataktif is set and nonzero; the rate is converted
        // to a whole number. The page-level Tevkifat becomes the matching entry from TevkifatList,
        // or an empty model.
        if (guncellenenModel.a_tevsataktif != null && guncellenenModel.a_tevsataktif != 0)
        {
            double tevhsatham = Convert.ToInt32(guncellenenModel.a_tevora);
            row.a_kdvtevora = tevhsatham;
            Tevkifat = TevkifatList.Find(x => x.aid == guncellenenModel.a_tevsat_id) ?? new TevkifatModel();
        }

        // The sequence number is assigned before the line is recomputed.
        TeklifSiraDuzelt(row);
        KalemHesapla(row);
    }
}
