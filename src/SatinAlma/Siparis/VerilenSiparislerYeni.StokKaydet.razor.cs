/*
 * Handles stock actions on the detail rows of an order-entry page. StokKaydet checks a chosen
 * stock card, asks the server for the line price, and copies stock, price, currency, discount and
 * order-header values onto the grid row before renumbering and recalculating it. StokKartiniGor
 * opens the stock card of the selected or focused row in a tab. BosSatirlariSilVeDuzenle drops
 * rows whose id still holds a default value, reopens the editor on a column and recalculates
 * totals.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Interfaces;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.Stok.StokKart;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace Client.Pages.SatinAlma.Siparis
{
    public partial class VerilenSiparislerYeni : ComponentBase, ITabLayoutPage, IDisposable
    {
        private async Task StokKartiniGor()
        {
            // Prefers the first selected row and falls back to the focused row when nothing is
            // selected.
            var row = SiparisGrid?.GetSelectedDatas<AlinanSiparisDetayResultModel>()?.FirstOrDefault() ?? SiparisGrid?.GetFocusedDataItem() as AlinanSiparisDetayResultModel;
            // A row with StokId of 0 or less has no stock card to open.
            if (row is null || !(row.StokId > 0)) return;

            var tabPage = TabPageManager.GetTabLayout();
            if (tabPage is null) return;

            await tabPage.OpenPage<Stok.StokKart.Stok>(("id", row.StokId));
        }

        /// <summary>
        /// Removes each item whose idPropertyName value equals the default of type, which is 0 for
        /// typeof(int) and null for reference types. So with int ids, items with id 0 go and items
        /// with id 5 stay.
        /// </summary>
        private async Task BosSatirlariSilVeDuzenle<TList>(Type type, string fieldName, GridView grid, string idPropertyName, List<TList> dataSource, int visibleIndex)
        {
            if (grid is null) return;
            // A locked document is left as it is.
            if (BelgeKilit) return;

            try
            {
                var idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Instance | BindingFlags.Public);
                // If TList has no public instance property with that name, nothing is removed.
                if (idProperty is null) return;

                // Matches are copied to a list first, because removing from dataSource while the
                // Where query is still enumerating it would throw.
                var silinecekler = dataSource.Where(x => Equals(idProperty.GetValue(x), type.IsValueType ? Activator.CreateInstance(type) : null)).ToList();
                foreach (var item in silinecekler)
                {
                    dataSource.Remove(item);
                }

                var kolon = grid.GetDataColumns().Where(c => c.FieldName == fieldName).FirstOrDefault();
                // Editing resumes only when the column exists and shows a row editor.
                if (kolon != null && kolon.DataRowEditorVisible)
                {
                    await grid.StartEditRowAsync(visibleIndex, fieldName);
                }
                ToplamHesapla(null);
            }
            catch (Exception ex)
            {
                // Failures are only written to the console, so the page shows no error.
                Console.WriteLine("An error occurred: " + ex.Message);
            }
        }

        /// <summary>
        /// Fills row from stok with quantity Miktar. As an async void method, callers cannot await
        /// it or catch its exceptions.
        /// </summary>
        async void StokKaydet(StokModel stok, double Miktar, AlinanSiparisDetayResultModel row)
        {
            if (stok == null || stok.id == 0)
            {
                // With no stock found, the user is asked whether to open a new stock card
                // prefilled with the entered code.
                if (await MessageBox!.ShowQuestion(Localizer["stokbulunamadiyenibirtaneacilsinmi"], "Soru") is DialogResult.Yes)
                {
                    var tabPage = TabPageManager.GetTabLayout();
                    if (tabPage is null) return;
                    // stok may be null here, hence the null-conditional access.
                    await tabPage.OpenPage<Stok.StokKart.Stok>(("ModelObject", new StokModel { kod = stok?.kod }));
                }
                return;
            }
            else if (stok.a_sadur == 1)
            {
                Toast?.ShowError(Localizer["stoksatisidurdurulmustur"]);
                // A stock with sales stopped, or a passive one, clears StokId so KalemHesapla
                // recalculates the row without it.
                row.StokId = 0;
                KalemHesapla(row);
                return;
            }
            else if (stok.a_akpas == "0")
            {
                Toast?.ShowError(Localizer["stokpasiftir"]);
                row.StokId = 0;
                KalemHesapla(row);
                return;
            }

            // The price query uses the order's type, price list, customer, branch and date
            // formatted as dd.MM.yyyy.
            var Stoklar = Api.Send<FaturaKalemFiyatGetirModel>(EndPoints.GetBelgeKalemFiyat, new[]
            {
                    ("sid",stok.id.ToString()),
                    ("skod",stok.kod.ToString()),
                    ("alSat","SAT"),
                    ("tur",$@"{Siparis.a_tur}"),
                    ("flistId",$@"{Siparis.a_fl_id}"),
                    ("cariId", $@"{SiparisCari.id}"),
                    ("cariKod", SiparisCari.kod),
                    ("subeId", $@"{Siparis.a_sube_id}"),
                    ("islTarih",$@"{Siparis.a_tarih.ToString("dd.MM.yyyy")}")
            });

            // When the price response is empty the row keeps its earlier values.
            if (Stoklar.Response is null || Stoklar.Response.ICERIK is null)
            {
                Toast?.ShowError(Localizer["stokkalemfiyatbilgisigetirilirkenbirhataolustu"]);
                return;
            }
            row.StokId = stok.id;
            row.SKod = stok.kod;
            row.StokAdi = stok.adi;
            // A parameter of "0" copies the stock name into the line description; any other value
            // clears it.
            if (parametreler.GetSiparisSatirAciklamasi() == "0")
            {
                row.SatirAciklama = stok.adi;
            }
            else
            {
                row.SatirAciklama = "";
            }
            row.Mik = Miktar;
            row.SatirBirim = stok.a_birim;
            row.BrmFiy = Stoklar.Response.ICERIK.RET_Fiyat;
            row.Kdv = stok.a_sakdvor ?? 0;
            row.Isk = stok.a_sisk ?? 0;
            row.Barkod = stok.a_barkod;
            row.GonderimTip = stok.a_gtipno;
            // Amount starts at the unit price with multiplier 1, before KalemHesapla runs at the
            // end.
            row.Tutar = row.BrmFiy;
            row.RefTip = stok.a_reftip;
            row.SatirBirimMiktar = Miktar;
            row.AnaBirim = stok.a_birim;
            row.SatirBirimFiyat = row.BrmFiy;
            row.SatirBirimCarpan = 1;
            row.Atar = Siparis.a_tarih;

            string paraBirimi = parametreler.GetSiparisParaBirimi();
            // "0" takes currency and rate from the price response and looks up the code in
            // DovizList, using an empty code if none matches. "1" uses the order header, falling
            // back to id 0 and rate 1. Other values leave the currency fields unchanged.
            switch (paraBirimi)
            {
                case "0":
                    row.DovTur = Stoklar.Response.ICERIK.RET_DovizID;
                    row.DovKur = Stoklar.Response.ICERIK.RET_DovizKur;
                    var doviz = DovizList.Where(e=> e.id == Stoklar.Response.ICERIK.RET_DovizID).FirstOrDefault();
                    row.DovAdi = doviz?.kod ?? "";
                    break;
                case "1":
                    row.DovTur = Siparis.a_did ?? 0;
                    row.DovKur = Siparis.a_dkur ?? 1;
                    row.DovAdi = Doviz!.kod;
                    break;
            }
            // The customer's discount applies only when the stock has none. A stock a_sisk of null
            // gives 0, so customer iskoran 5 makes Isk 5, while a stock discount of 10 stays 10.
            if (SiparisCari.iskoran != null && SiparisCari.iskoran != 0 && row.Isk == 0)
            {
                row.Isk = SiparisCari.iskoran ?? 0;
            }
            row.Isk1 = Stoklar.Response.ICERIK.RET_Isk1;
            row.Isk2 = Stoklar.Response.ICERIK.RET_Isk2;
            row.Isk3 = Stoklar.Response.ICERIK.RET_Isk3;
            row.Isk4 = Stoklar.Response.ICERIK.RET_Isk4;
            row.Isk5 = Stoklar.Response.ICERIK.RET_Isk5;

            row.Tur = Siparis.a_tur;
            row.Id = Siparis.a_id;
            row.Itur = Siparis.a_tur;
            row.Ino = Siparis.a_id;
            row.PersonelId = Siparis.a_personel ?? 0;
            row.DepoId = Siparis.a_ambar_id ?? 0;

            row.Grup1 = stok.a_grup1;
            row.Grup2 = stok.a_grup2;
            row.Grup3 = stok.a_grup3;
            row.Grup4 = stok.a_grup4;
            row.Grup5 = stok.a_grup5;
            row.Grup6 = stok.a_grup6;
            row.AAadi = stok.a_aadi;
            row.AAcik = stok.a_acik;
            row.GonderimTip = stok.a_gtipno;

            if (stok.a_tevsataktif != null)
            {
                // The withholding rate is set only when the flag is non-null and nonzero;
                // otherwise KdvTevora keeps its previous value.
                if ((stok.a_tevsataktif ?? 0) != 0)
                {
                   row.KdvTevora = Convert.ToInt32(stok.a_tevora);
                }
            }

            row.Statu = "0";

            // The row is renumbered before its amounts are recalculated.
            SiparisSiraDuzelt(row);
            KalemHesapla(row);
        }
    }
}
