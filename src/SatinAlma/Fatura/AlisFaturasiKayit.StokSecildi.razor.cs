/*
 * Handles two steps in a purchase invoice's line-item grid. ShowNewRow drops rows whose id
 * property still holds its default value, reopens the editor on one cell and recomputes totals.
 * StokSecildiEvent fills one invoice line from a chosen stock record, taking price and discounts
 * from an API lookup and other settings from parametreler, then calls the page's row numbering and
 * line calculation. When no usable stock is passed, it offers to open a new stock card seeded with
 * the code. Both methods read and write shared page state such as AFat, AFatCari, AFatAmbar and
 * BelgeKilit.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using System.Linq.Expressions;
using System.Reflection;

namespace Client.Pages.SatinAlma.Fatura
{
    public partial class AlisFaturasiKayit : ComponentBase, ITabLayoutPage
    {
        /// <summary>
        /// TList is the row type of the grid's list, and idPropertyName names a public instance
        /// property of it that marks whether a row has been saved.
        /// </summary>
        private async Task ShowNewRow<TList>(System.Type type, string fieldName, GridView? grid, string idPropertyName, List<TList> dataSource, int visibleIndex)
        {
            // Nothing is done when there is no grid or when BelgeKilit is true.
            if (grid != null && !BelgeKilit)
            {
                // Fatura kalemlerini ID'ye göre sil
                try
                {
                    // If the named property is not found, the method does nothing at all, not even
                    // the total recalculation.
                    var idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Instance | BindingFlags.Public);
                    if (idProperty != null)
                    {
                        // The default value of a value-type id, for example 0 for an int, or null
                        // for a reference type, is what marks a row as unsaved.
                        var defaultId = idProperty.PropertyType.IsValueType ? Activator.CreateInstance(idProperty.PropertyType) : null;
                        // The matches are copied with ToList before removal, because removing
                        // items from dataSource while the Where query is still enumerating it
                        // would throw.
                        var newList = dataSource.Where(item => Equals(idProperty.GetValue(item), defaultId)).ToList();

                        foreach (var list in newList)
                            dataSource.Remove(list);

                        // The editor is started only if a column with this field name exists and
                        // its editor is shown in data rows.
                        var dataColumn = grid?.GetDataColumns().Where(c => c.FieldName == fieldName).FirstOrDefault();
                        if (dataColumn != null && dataColumn.DataRowEditorVisible)
                            await grid?.StartEditRowAsync(visibleIndex, fieldName);

                        ToplamHesapla();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only written to the console, so the caller gets no signal that
                    // removal or editing failed.
                    Console.WriteLine($"An error occurred: {ex.Message}");
                }
            }
        }

        private async void StokSecildiEvent(StokModel stok, AlisFaturasiDetayModel row, double Miktar)
        {
            // A null stock or one with id 0 goes to the else branch, which offers to create a new
            // stock card.
            if (stok != null && stok.id != 0)
            {
                // A stock with purchasing stopped (a_aldur 1) or marked passive (a_akpas "0") is
                // rejected with an error toast and the row is left unchanged.
                if (stok.a_aldur == 1)
                    Toast?.ShowError(Localizer["stokalisidurdurulmustu"]);
                else if (stok.a_akpas == "0")
                    Toast?.ShowError(Localizer["stokpasiftir"]);
                else
                {
                    RequestResultModel<FaturaKalemFiyatGetirModel> Response = new();
                    // Invoice type 88 requests the price with "SAT" instead of "AL", and every
                    // other parameter is the same; a null invoice date is sent as null, otherwise
                    // as dd.MM.yyyy.
                    if (AFat.a_tur != 88)
                    {
                        Response = Api.Send<FaturaKalemFiyatGetirModel>(EndPoints.GetBelgeKalemFiyat, ("sid", stok.id.ToString()), ("skod", stok.kod.ToString()), ("alSat", "AL"), ("tur", AFat.a_tur.ToString()), ("flistId", AFat.a_fl_id.ToString()), ("cariId", AFatCari.id.ToString()), ("cariKod", AFatCari.kod), ("subeId", AFat.a_sube_id.ToString()), ("islTarih", AFat.a_tarih?.ToString("dd.MM.yyyy")));
                    }
                    else
                    {
                        Response = Api.Send<FaturaKalemFiyatGetirModel>(EndPoints.GetBelgeKalemFiyat, ("sid", stok.id.ToString()), ("skod", stok.kod.ToString()), ("alSat", "SAT"), ("tur", AFat.a_tur.ToString()), ("flistId", AFat.a_fl_id.ToString()), ("cariId", AFatCari.id.ToString()), ("cariKod", AFatCari.kod), ("subeId", AFat.a_sube_id.ToString()), ("islTarih", AFat.a_tarih?.ToString("dd.MM.yyyy")));
                    }

                    // If the response or its content is missing, the row is left untouched.
                    if (Response.Response == null || Response.Response.ICERIK == null)
                        Toast?.ShowError(Localizer["stokkalemfiyatbilgisigetirilirkenbirhataolustu"]);
                    else
                    {
                        row.sfiyat = Response.Response.ICERIK.RET_Fiyat;

                        // Setting "0" takes the currency from the price response and setting "1"
                        // takes it from the invoice header, with id 0 and rate 1 when those are
                        // null; any other value leaves the row's currency fields as they were.
                        switch (parametreler.GetFaturaParaBirimi())
                        {
                            case "0":
                                row.sdovtur = Response.Response.ICERIK.RET_DovizID;
                                row.sdovkur = Response.Response.ICERIK.RET_DovizKur;
                                // The currency code is looked up in DovizList and becomes an empty
                                // string when no entry matches.
                                row.sdovadi = DovizList.Where(d => d.id == Response.Response.ICERIK.RET_DovizID).FirstOrDefault()?.kod ?? "";
                                break;
                            case "1":
                                row.sdovtur = AFat.a_did ?? 0;
                                row.sdovkur = AFat.a_dkur ?? 1;
                                row.sdovadi = Doviz.kod;
                                break;
                        }

                        row.sid = stok.id;
                        row.skod = stok.kod;
                        row.sadi = stok.adi;
                        if (parametreler.GetFaturaSatirAciklamasi() == "0")
                        {
                            row.sack = stok.adi;
                        }
                        else
                        {
                            row.sack = "";
                        }
                        row.smik = Miktar;

                        row.sbrm = stok.a_birim;

                        row.sopsgun = stok.a_opsgun;

                        row.a_selo = stok.a_selo;
                        row.a_barkod = stok.a_barkod;
                        row.a_gtip = stok.a_gtipno;
                        row.sstur = stok.a_tur;

                        // Foreign invoices (a_yurtdisi 1) get a VAT rate of 0; otherwise the
                        // stock's purchase VAT rate is used, or 0 when it is null.
                        if (AFat.a_yurtdisi == 1)
                            row.skdvo = 0;
                        else
                            row.skdvo = stok.a_alkdvor ?? 0;

                        if (AFatCari.iskoran != 0 && row.sisko == 0)
                            row.sisko = AFatCari.iskoran ?? 0;

                        // The six discount rates come from the price response and default to 0
                        // when missing; sisko is set here after the customer rate above, so this
                        // is the value the row keeps.
                        row.sisko = Response.Response?.ICERIK?.RET_Isk1 ?? 0;
                        row.sisko1 = Response.Response?.ICERIK?.RET_Isk2 ?? 0;
                        row.sisko2 = Response.Response?.ICERIK?.RET_Isk3 ?? 0;
                        row.sisko3 = Response.Response?.ICERIK?.RET_Isk4 ?? 0;
                        row.sisko4 = Response.Response?.ICERIK?.RET_Isk5 ?? 0;
                        row.sisko5 = Response.Response?.ICERIK?.RET_Isk6 ?? 0;

                        // A new line starts at a unit multiplier of 1, so the amount, unit price
                        // and alternate unit simply mirror the price and stock unit.
                        row.stutar = row.sfiyat;
                        row.sbrmmik = Miktar;
                        row.sbrmcarp = 1;
                        row.sabirim = stok.a_birim;
                        row.sbrmfiy = row.sfiyat;

                        row.oivy = stok.a_oivy ?? 0;
                        // For example, a price of 200 and a rate of 10 give 200 / 100 * 10 = 20; a
                        // null rate yields 0.
                        row.oivt = (row.sfiyat / 100) * stok.a_oivy ?? 0;

                        row.per_id = Personel.a_id;
                        row.per_ad = Personel.a_adi ?? "";

                        row.itur = AFat.a_tur;
                        row.ino = AFat.a_id;
                        row.a_tur = AFat.a_tur;
                        row.a_id = AFat.a_id;

                        row.a_gtip = stok.a_gtipno;
                        row.a_ambar_id = AFatAmbar.id;
                        row.a_ambar_adi = AFatAmbar.adi;
                        row.a_reftip = stok.a_reftip;

                        row.a_grup1 = stok.a_grup1;
                        row.a_grup2 = stok.a_grup2;
                        row.a_grup3 = stok.a_grup3;
                        row.a_grup4 = stok.a_grup4;
                        row.a_grup5 = stok.a_grup5;
                        row.a_grup6 = stok.a_grup6;

                        row.a_ekverid = stok.a_ekverid ?? 0;
                        row.a_ekvertut = 0;

                        // When withholding is active on the stock, its rate is converted to an int
                        // and the page-level Tevkifat becomes the matching list entry, or a new
                        // instance if none matches.
                        if (stok.a_tevsataktif == 1)
                        {
                            row.a_kdvtevora = Convert.ToInt32(stok.a_tevora);
                            Tevkifat = TevkifatList.Find(d => d.id == stok.a_tevkifatid) ?? new();
                        }
                        else
                            row.a_kdvtevora = 0;

                        row.a_aadi = stok.a_aadi;
                        row.a_acik = stok.a_acik;

                        // These run only after every field above is set, so both see the completed
                        // row.
                        FaturaSiraDuzelt(row);
                        KalemHesapla(row);
                    }
                }
            }
            else
            {
                // On Yes, and only if the current tab layout is a TabPageLayout, a stock card
                // opens with a new StokModel carrying the entered code, which is null when stok
                // itself was null.
                DialogResult result = await MessageBox?.ShowQuestion(Localizer["stokbulunamadiyenibirtaneacilsinmi"], "Soru");

                if (result == DialogResult.Yes)
                {
                    if (TabPageManager.GetTabLayout() is TabPageLayout tabPageLayout)
                    {
                        await tabPageLayout.OpenPage<Stok.StokKart.Stok>(("ModelObject", new StokModel
                        {
                            kod = stok?.kod
                        }));
                    }
                }
            }
        }
    }
}
