/*
 * Fills the detail rows of this document page from stock and price data, and keeps them in step
 * with the header. StokBulCallBack handles a stock lookup result. It checks the stock's state,
 * then asks the price endpoint for price and discounts. It copies stock, header, account and
 * warehouse fields into the row, then renumbers and recalculates it. FiyatListesiChanged re-prices
 * every existing row the same way, StokKartIcerik opens the stock card for the selected row, and
 * NormalizeRowForEditing drops rows without an id before putting a grid cell into edit mode.
 */
using System.Linq.Expressions;
using System.Reflection;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Pages.Stok.StokKart;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Serilog;
using DialogResult = Client.Components.Utilities.DialogResult;

namespace Client.Pages.SatinAlma.İrsaliye;

public partial class AlisIrsaliyesiYeni : ITabLayoutPage
{
    /// <summary>
    /// Callback for a stock lookup. Until the price call succeeds, the row is left untouched, so an
    /// early return leaves the row as it was.
    /// </summary>
    private async void StokBulCallBack(StokModel stok, AlisIrsaliyesiDetayModel row, double Miktar)
    {
        // A null stock and a stock with id 0 are both treated as not found. When stok is non-null
        // with id 0, the new stock card opens with its kod filled in.
        if(stok == null || stok.id == 0)
        {
            var result = await MessageBox.ShowQuestion(Localizer["stokbulunamadiyenibirtaneacilsinmi"], "Soru");
            if(result == DialogResult.Yes)
            {
                TabPageLayout? tab =  TabPageManager.GetTabLayout();
                if(tab != null)
                    await tab.OpenPage<Pages.Stok.StokKart.Stok>(("ModelObject", new StokModel { kod = stok?.kod }));
            }
        }
        else
        {
            // A stopped or passive stock only shows a toast and returns before any row field is
            // written.
            if(stok.a_sadur == 1)
            {
                Toast?.ShowError(Localizer["stoksatisidurdurulmustur"]);
                return;
            }
            if(stok.a_akpas == "0")
            {
                Toast?.ShowError(Localizer["stokpasiftir"]);
                return;
            }

            var settings = EndPoints.GetBelgeKalemFiyat;

            #pragma warning disable CA1861
            // Api.Send is used synchronously. The request combines the stock, the header's type,
            // price list, branch and date (as dd.MM.yyyy, or null when there is no date) with the
            // header account.
            var res = Api.Send<FaturaKalemFiyatGetirModel>(settings, ("sid", stok.id.ToString()), ("skod", stok.kod.ToString()), ("alSat", "AL"), ("tur", Irsaliye.a_tur.ToString()), ("flistId", Irsaliye.a_fl_id.ToString()), ("cariId", IrsaliyeCari.id.ToString()), ("cariKod", IrsaliyeCari.kod), ("subeId", Irsaliye.a_sube_id.ToString()), ("islTarih", Irsaliye.a_tarih?.ToString("dd.MM.yyyy")));
            #pragma warning restore CA1861

            // If the response or its content is missing, the method shows an error and returns,
            // leaving the row unpriced.
            if(res.Response == null || res.Response.ICERIK == null)
            {
                Toast?.ShowError(Localizer["stokkalemfiyatbilgisigetirilirkenbirhataolustu"]);
                return;
            }
            row.sfiyat = res.Response?.ICERIK?.RET_Fiyat ?? 0;

            // With "0", the currency comes from the price response, and its code is looked up in
            // DovizList ("" if absent). With "1", it comes from the header, defaulting to id 0 and
            // rate 1. Any other value leaves the row's currency fields unchanged.
            var parabirimi = parametreler.GetIrsaliyeParaBirimi();
            switch(parabirimi)
            {
                case "0": //Stok bazında
                    row.sdovtur = res.Response.ICERIK.RET_DovizID;
                    row.sdovkur = res.Response.ICERIK.RET_DovizKur;
                    row.sdovadi = DovizList.Where(x => x.id == res.Response.ICERIK.RET_DovizID).FirstOrDefault()?.kod ?? "";
                    break;
                case "1": //Müşteri bazında
                    row.sdovtur = Irsaliye.a_did ?? 0;
                    row.sdovkur = Irsaliye.a_dkur ?? 1;
                    row.sdovadi = Doviz.kod;
                    break;
            }

            row.sid = stok.id;
            row.skod = stok.kod;
            row.sadi = stok.adi;

            // Parameter value "0" copies the stock name into the line description; any other value
            // clears it.
            if(parametreler.GetIrsaliyeSatirAciklamasi() == "0")
            {
                row.sack = stok.adi;
            }
            else
            {
                row.sack = "";
            }

            row.smik = Miktar;
            row.sbrm = stok.a_birim;
            // The VAT rate field depends on the document type: 41 and 95 use the a_tpsakdvor and
            // a_itpsakdvor fields, and 94 uses a_isakdvor. Type 40 and every other type use
            // a_sakdvor, and a null rate becomes 0.
            switch(Irsaliye.a_tur)
            {
                case 41: row.skdvo = stok.a_tpsakdvor ?? 0; break;
                case 95: row.skdvo = stok.a_itpsakdvor ?? 0; break;
                case 40: row.skdvo = stok.a_sakdvor ?? 0; break;
                case 94: row.skdvo = stok.a_isakdvor ?? 0; break;
                default: row.skdvo = stok.a_sakdvor ?? 0; break;
            }

            if(row.sisko == 0)
                row.sisko = stok.a_sisk ?? 0;
            if(IrsaliyeCari.iskoran != null && IrsaliyeCari.iskoran != 0 && row.sisko == 0)
                row.sisko = IrsaliyeCari.iskoran ?? 0;

            // The six discount rates are taken from the price response in order, Isk1 into sisko
            // through Isk6 into sisko5.
            row.sisko = res.Response.ICERIK.RET_Isk1;
            row.sisko1 = res.Response.ICERIK.RET_Isk2;
            row.sisko2 = res.Response.ICERIK.RET_Isk3;
            row.sisko3 = res.Response.ICERIK.RET_Isk4;
            row.sisko4 = res.Response.ICERIK.RET_Isk5;
            row.sisko5 = res.Response.ICERIK.RET_Isk6;

            // The row amount starts equal to the unit price before KalemHesapla runs.
            row.stutar = row.sfiyat;
            row.a_selo = stok.a_selo ?? 0;
            row.sbrmmik = Miktar;
            // sbrm keeps the raw stock unit, which may be null, while sabirim falls back to
            // "ADET".
            row.sabirim = stok.a_birim ?? "ADET";
            row.sbrmfiy = stok.a_sfiyat ?? 0;
            row.sbrmcarp = 1;
            row.a_ambar_adi = IrsaliyeAmbar.adi;
            row.a_ambar_id = IrsaliyeAmbar.id;
            row.a_indirim = 0;
            row.a_reftip = stok.a_reftip;
            // OTV amounts are zeroed only when the stock's a_otvid is 0; otherwise the row keeps
            // whatever values it already had.
            if(stok.a_otvid == 0)
            {
                row.otvt = 0;
                row.otvy = 0;
            }
            row.a_grup1 = stok.a_grup1;
            row.a_grup2 = stok.a_grup2;
            row.a_grup3 = stok.a_grup3;
            row.a_grup4 = stok.a_grup4;
            row.a_grup5 = stok.a_grup5;
            row.a_grup6 = stok.a_grup6;
            row.a_aadi = stok.a_aadi;
            row.a_acik = stok.a_acik;
            row.a_gtip = stok.a_gtipno;
            // The withholding ratio is copied only when a_tevsataktif is 1; otherwise it is set to
            // 0.
            if(stok.a_tevsataktif == 1)
            {
                row.a_kdvtevora = Convert.ToInt64(stok.a_tevora);
            }
            else
            {
                row.a_kdvtevora = 0;
            }

            // Numbering is corrected first, and then the line totals are calculated from the
            // fields set above.
            FaturaSiraDuzelt(row);
            KalemHesapla(row);
        }
    }

    /// <summary>
    /// The chosen list is stored even when the model is null (as an empty one). The question is
    /// asked only when rows already exist.
    /// </summary>
    private async Task FiyatListesiChanged(SelectBoxSelectingEventArgs<FListemModel> flistem)
    {
        IrsaliyeFiyatListesi = flistem.Model ?? new();
        if(IrsaliyeDetDataSource.Count > 0)
        {
            var result = await MessageBox.ShowQuestion("Satırlara seçilen fiyat bilgisi uygulansın mı?", "Soru");
            if(result == DialogResult.Yes)
            {
                // An open edit is saved first, so the row being edited is in the data source with
                // its current values before re-pricing.
                if(IrsaliyeGrid.IsEditingNewRow() || IrsaliyeGrid.IsEditing())
                    await IrsaliyeGrid.SaveChangesAsync();

                // One price request is made per row. A failure on any row stops the loop, but rows
                // already re-priced keep their new values.
                foreach(var row in IrsaliyeDetDataSource)
                {
                    var settings = EndPoints.GetBelgeKalemFiyat;
                    var res = Api.Send<FaturaKalemFiyatGetirModel>(settings, ("sid", row.sid.ToString()), ("skod", row.skod.ToString()), ("alSat", "AL"), ("tur", Irsaliye.a_tur.ToString()), ("flistId", Irsaliye.a_fl_id.ToString()), ("cariId", IrsaliyeCari.id.ToString()), ("cariKod", IrsaliyeCari.kod), ("subeId", Irsaliye.a_sube_id.ToString()), ("islTarih", Irsaliye.a_tarih?.ToString("dd.MM.yyyy")));
                    if(res.Response == null || res.Response.ICERIK == null)
                    {
                        Toast?.ShowError(Localizer["stokkalemfiyatbilgisigetirilirkenbirhataolustu"]);
                        return;
                    }
                    // Here the returned price goes to sbrmfiy and the discounts are refreshed,
                    // while sfiyat and the currency fields keep their existing values.
                    row.sbrmfiy = res.Response.ICERIK.RET_Fiyat;
                    row.sisko = res.Response.ICERIK.RET_Isk1;
                    row.sisko1 = res.Response.ICERIK.RET_Isk2;
                    row.sisko2 = res.Response.ICERIK.RET_Isk3;
                    row.sisko3 = res.Response.ICERIK.RET_Isk4;
                    row.sisko4 = res.Response.ICERIK.RET_Isk5;
                    row.sisko5 = res.Response.ICERIK.RET_Isk6;
                    KalemHesapla(row);
                }
                // The UI is refreshed once, after all rows are done.
                StateHasChanged();
            }
        }
    }

    private async Task StokKartIcerik()
    {
        // A selected row takes precedence over the focused row. The card opens by id only when
        // that row has a positive sid.
        var selecteds = IrsaliyeGrid?.GetSelectedDatas<AlisIrsaliyesiDetayModel>();

        AlisIrsaliyesiDetayModel? selected = selecteds?.FirstOrDefault();

        selected ??= IrsaliyeGrid?.GetFocusedDataItem() as AlisIrsaliyesiDetayModel;

        if(selected != null && selected.sid > 0)
        {
            TabPageLayout? tab = TabPageManager.GetTabLayout();

            if(tab != null)
                await tab.OpenPage<Pages.Stok.StokKart.Stok>(("id", selected.sid));
        }

    }

    /// <summary>
    /// Does nothing when there is no grid or the document is locked. If idPropertyName is not a
    /// public instance property of TList, it also does nothing. Errors are only written to the
    /// console.
    /// </summary>
    public async Task NormalizeRowForEditing<TList>(Type type, string fieldName, GridView? grid, List<TList> dataSource, int visibleIndex, string idPropertyName)
    {
        if(grid == null || BelgeKilit) return;
        try
        {
            PropertyInfo? idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Instance | BindingFlags.Public);
            if(idProperty != null)
            {
                // A row is removed when its id is null, or is 0 for int and long types. For
                // example, an int? id of 0 is removed, while a string id of "" is kept.
                List<TList> silinecekler = dataSource.Where(x =>
                idProperty.GetValue(x) == null ||
                ((idProperty.PropertyType == typeof(int?) || idProperty.PropertyType == typeof(int)) && (int?)idProperty.GetValue(x) == 0) ||
                ((idProperty.PropertyType == typeof(long?) || idProperty.PropertyType == typeof(long)) && (long?)idProperty.GetValue(x) == 0)
                ).ToList();

                foreach(var item in silinecekler)
                    dataSource.Remove(item);

                // Editing starts only if the named column is editable, exists and shows a row
                // editor. Totals are recalculated whether or not editing starts.
                var editor = grid?.GetDataColumns().Where(c => c.ReadOnly == false).FirstOrDefault(x => x.FieldName == fieldName);
                if(editor != null && editor.DataRowEditorVisible)
                    await grid?.StartEditRowAsync(visibleIndex, fieldName);

                ToplamHesapla(null);
            }
        }
        catch(Exception ex)
        {
            Console.WriteLine($"An error occurred: {ex.Message}");
        }
    }
}
