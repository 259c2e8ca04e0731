/*
 * Fills a sales invoice detail row from a chosen stock item and a quantity. A missing stock offers
 * to open a new stock card carrying its code, and a stopped or passive stock shows an error and
 * leaves the row unchanged. Price data comes from the stock's own xf_fiyat when set, otherwise
 * from an Api.Send call built from invoice, customer and branch fields. The row then gets
 * currency, VAT, discount, unit, tax and header fields, and FaturaSiraDuzelt and KalemHesapla run
 * last on the filled row.
 */
using QUAVINEXModels.Models.Api;
using Client.Models;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Linq;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Services;

namespace Client.Pages.SatisDagitim.Fatura;

public partial class SatisFaturasiYeni : ComponentBase, ITabLayoutPage, IDisposable
{
   /// <summary>
   /// Fatura kaleminde stok bilgisi güncellendiği zaman tetiklenir.
   /// </summary>
   /// <param name="row">SatisFaturasiDetayModel</param>
   /// <param name="Miktar">Girilen Miktar</param>
   /// <param name="stok">Stok bilgisi</param>
   protected virtual async void KalemEkle(SatisFaturasiDetayModel? row, StokModel? stok, double Miktar)
   {
      // A stock with id 0 is handled the same as a null stock.
      if (stok is null || stok.id == 0)
      {
         var cevap = await MessageBox?.ShowQuestion(Localizer["stokbulunamadiyenibirtaneacilsinmi"], "Soru");
         if (cevap == DialogResult.Yes)
         {
            var tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is not null)
            {
               // The new stock card gets only the code, which is null when the stock itself was
               // null.
               await tabLayout.OpenPage<Client.Pages.Stok.StokKart.Stok>(
                  ("ModelObject", (object)new StokModel { kod = stok?.kod }));
            }
         }
         // Returns whatever the answer is, so the row is not filled here.
         return;
      }
      
      if (stok.a_sadur == 1)
      {
         Toast?.ShowError(Localizer["stoksatisidurdurulmustur"]);
         return;
      }

      // a_akpas is a string, so only the text "0" blocks the stock here.
      if (stok.a_akpas == "0")
      {
         Toast?.ShowError(Localizer["stokpasiftir"]);
         return;
      }
      

         // A null or empty stock code skips all filling without any message.
         if ((stok.kod is not null) && (stok.kod != ""))
         {
            FaturaKalemFiyatGetirModel? satir = null;
            // A price already attached to the stock avoids the server request.
            if (stok.xf_fiyat is not null)
            {
               satir = stok.xf_fiyat;
            }
            else
            {
               // The invoice date is sent as dd.MM.yyyy text; a null date sends null.
               var send = Api.Send<FaturaKalemFiyatGetirModel>(EndPoints.GetBelgeKalemFiyat,
                  ("sid", stok.id.ToString()),
                  ("skod", stok.kod.ToString()),
                  ("alSat", "SAT"),
                  ("tur", SFat.a_tur.ToString()),
                  ("flistId", SFat.a_fl_id.ToString()),
                  ("cariId", SFatCari.id.ToString()),
                  ("cariKod", SFatCari.kod),
                  ("subeId", SFat.a_sube_id.ToString()),
                  ("islTarih", SFat.a_tarih?.ToString("dd.MM.yyyy"))
               );

               if (send.Response is null || send.Response.ICERIK is null)
               {
                  Toast?.ShowError(Localizer["stokkalemfiyatbilgisigetirilirkenbirhataolustu"]);
                  return;
               }

               satir = send.Response.ICERIK;
            }

            if (satir is null)
            {
               Toast?.ShowError(Localizer["stokkalemfiyatbilgisigetirilirkenbirhataolustu"]);
               return;
            }

            

            row.sabirim = satir.sabirim ?? "";
            row.sfiyat = satir.RET_Fiyat;
            
            // Called once the unit and price are set, before currency, VAT and the other fields
            // are filled.
            await ChangeRowField(row, "sabirim" );
            
            // With "0" the currency comes from the price result and its code is looked up in
            // DovizList, empty when no match; with "1" the invoice header currency is used,
            // defaulting to type 0 and rate 1. Any other value leaves the currency fields as they
            // were.
            switch (parametreler.GetFaturaParaBirimi())
            {
               case "0":
                  row.sdovtur = satir.RET_DovizID;
                  row.sdovkur = satir.RET_DovizKur;
                  row.sdovadi = DovizList.Where(x => x.id == satir.RET_DovizID).FirstOrDefault()?.kod ?? "";
                  break;
               case "1":
                  row.sdovtur = SFat.a_did ?? 0;
                  row.sdovkur = SFat.a_dkur ?? 1; ;
                  row.sdovadi = Doviz.kod;
                  break;
            }

            row.sid = stok.id;
            row.skod = stok.kod;
            row.sadi = stok.adi;
            // Parameter "0" copies the stock name into the line description; any other value
            // clears it.
            if (parametreler.GetFaturaSatirAciklamasi() == "0"){row.sack = stok.adi; }else{row.sack = "";}
            row.smik = Miktar;
            row.sbrm = stok.a_birim;
            row.sstur = satir.stur;
            row.a_barkod = satir.sbarkod;
            row.a_gtip = satir.sgtipno;

            // Invoices marked abroad (a_yurtdisi 1) get a VAT rate of 0 whatever their type.
            if (SFat.a_yurtdisi == 1)
            {
               row.skdvo = 0;
            }
            else
            {
               // Types 11, 13 and 12 each read their own stock rate; type 10 and any other type
               // use a_sakdvor, and a null rate becomes 0.
               switch (SFat.a_tur)
               {
                  case 11:
                     row.skdvo = stok.a_tpsakdvor ?? 0;
                     break;
                  case 13:
                     row.skdvo = stok.a_itpsakdvor ?? 0;
                     break;
                  case 10:
                     row.skdvo = stok.a_sakdvor ?? 0;
                     break;
                  case 12:
                     row.skdvo = stok.a_isakdvor ?? 0;
                     break;
                  default:
                     row.skdvo = stok.a_sakdvor ?? 0;
                     break;
               }
            }



            // The customer discount is applied only when it is nonzero and the row has no discount
            // yet, so an existing row discount is kept.
            if ((SFatCari.iskoran ?? 0) != 0 && row.sisko == 0)
               row.sisko = SFatCari.iskoran ?? 0;

            // Line total starts as the unit price; KalemHesapla runs afterwards on the row.
            row.stutar = row.sfiyat;
            row.sbrmmik = Miktar;
            row.sbrmfiy = row.sfiyat;
            row.sbrmcarp = satir.sbrmcarp;
            row.a_selo = satir.selo;
            row.sopsgun = satir.opsgun;
            row._serino = "";
            row.a_sipbno = "";
            row.a_otvturu = "";

            row.oivy = stok.a_oivy ?? 0;
            // Tax amount per unit: price 200 with rate 5 gives 200 / 100 * 5 = 10; a null rate
            // gives 0.
            row.oivt = (row.sfiyat / 100 * stok.a_oivy) ?? 0;
            
            
            
            row.per_id = Personel.a_id;
            row.per_ad = Personel.a_adi ?? "";
            row.itur = SFat.a_tur;
            row.ino = SFat.a_id;
            row.a_tur = SFat.a_tur;
            row.a_id = SFat.a_id;
            row.a_ambar_id = SFatAmbar.id;
            row.a_ambar_adi = SFatAmbar.adi;
            row.a_reftip = stok.a_reftip;
            row.a_aadi = stok.a_aadi;
            row.a_acik = stok.a_acik;
            row.a_grup1 = stok.a_grup1;
            row.a_grup2 = stok.a_grup2;
            row.a_grup3 = stok.a_grup3;
            row.a_grup4 = stok.a_grup4;
            row.a_grup5 = stok.a_grup5;
            row.a_grup6 = stok.a_grup6;
            row.a_ekverid = stok.a_ekverid ?? 0;
            row.a_ekvertut = 0;

            // The withholding lookup runs only for stocks with a_tevsataktif 1; otherwise Tevkifat
            // keeps its previous value.
            if (stok.a_tevsataktif == 1)
            {
               row.a_kdvtevora = Convert.ToInt32(stok.a_tevora);

               // Matches a non-reverse entry on the stock and customer withholding rates, falling
               // back to an empty TevkifatModel when none matches.
               Tevkifat = TevkifatList.Find(x => x.Ters == 0
                                   && x.Kod3 == Convert.ToInt32(stok.a_tevora)
                                   && x.Kod4 == Convert.ToInt32(SFatCari.a_tevora))
                          ?? new TevkifatModel();
            }

            
            // Runs after every field is set, ordering the rows before the line is calculated.
            FaturaSiraDuzelt(row);
            KalemHesapla(row);
         }
   }
}
