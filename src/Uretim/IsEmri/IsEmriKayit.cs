/*
 * Work-order page logic that totals consumption rows into ModelObject, spreads the resulting grand
 * total over the output product rows, fills product rows from stock picks with currency rates,
 * adds grid rows from the keyboard and loads the product tree. ModelObject, UretimDetayDataSource,
 * UretimMamulDataSource and grid are shared across these methods. CalcMamulMaliyet reads the
 * genel_toplam that CalcUretimMamul writes, so the totals must be recomputed first.
 */
using QUAVINEXModels.Attributes.Notifications;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Extensions;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Net;
using System.Text.Json;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Rebuilds the totals from zero on every call, so repeated calls do not accumulate.
        /// Nothing here sets hizmet_toplam or uretim_toplam, so both stay at zero.
        /// </summary>
        protected virtual void CalcUretimMamul()
        {
            ModelObject.genel_toplam = ModelObject.doviz_tutar = ModelObject.masraf_toplam = ModelObject.uretim_toplam = ModelObject.hizmet_toplam = ModelObject.malzeme_toplam = ModelObject.doviz_tutar = ModelObject.doviz2_tutar = 0;
            foreach (var item in UretimDetayDataSource)
            {
                // Null amounts and foreign unit prices are written back to the row as 0, so the
                // sums below and later readers see numbers.
                if (item.tutar == null)
                {
                    var deger = item.tutar = 0;
                }
                if (item.doviz_birim_fiyati == null)
                {
                    var deger = item.doviz_birim_fiyati = 0;
                }

                // Rows whose tur matches the key of the first entry in Constants.SarfTurleri count
                // as material; every other type counts as expense.
                if ((int?)item.tur == Constants.SarfTurleri.First().Key)
                {
                    ModelObject.malzeme_toplam = ModelObject.malzeme_toplam + item.tutar;
                }
                else
                {
                    ModelObject.masraf_toplam = ModelObject.masraf_toplam + item.tutar;
                }

                // Foreign-currency sums only take rows that have a nonzero rate, and only currency
                // ids 1 and 2; rows with other ids still count in the local totals.
                if (item.doviz_kur != null && item.doviz_kur != 0)
                {
                    if (item.doviz_id == 1)
                    {
                        ModelObject.doviz_tutar = ModelObject.doviz_tutar + (item.doviz_birim_fiyati * item.miktar);
                    }
                    else
                    if (item.doviz_id == 2)
                    {
                        ModelObject.doviz2_tutar = ModelObject.doviz2_tutar + (item.doviz_birim_fiyati * item.miktar);

                    }
                }
            }

            // toplam keeps materials plus expenses, while genel_toplam also adds each product's
            // extra price, with null counted as 0; for example 100 + 50 with one ek_fiyat of 20
            // gives toplam 150 and genel_toplam 170.
            ModelObject.toplam = ModelObject.genel_toplam = ModelObject.malzeme_toplam + ModelObject.masraf_toplam;

            foreach (var item in UretimMamulDataSource)
            {
                ModelObject.genel_toplam = ModelObject.genel_toplam + (item.ek_fiyat == null ? 0 : item.ek_fiyat);
            }
        }

        /// <summary>
        /// Products with no distribution rate or a rate of 0 are left unchanged.
        /// </summary>
        protected virtual void CalcMamulMaliyet()
        {
            foreach (var item in UretimMamulDataSource)
            {
                if (item.maliyet_dagilim_orani.GetValueOrDefault() != 0)
                {
                    var oran = item.maliyet_dagilim_orani / 100;

                    // The product's share of genel_toplam, divided by its unit quantity, gives the
                    // unit price; a share of 85 over 2 units gives 42.5.
                    item.birim_fiyati=((ModelObject.genel_toplam * oran) / item.stok_birim_miktari);
                    item.tutar = ModelObject.genel_toplam * oran;

                    if(item.doviz_kur == null || item.doviz_kur == 0)
                    {
                        // A missing or zero rate becomes 1, so the divisions below do not divide
                        // by zero.
                        item.doviz_kur = 1;
                    }
                    item.doviz_tutar = item.tutar * item.doviz_kur;
                    item.doviz_birim_fiyati = item.doviz_tutar / item.stok_birim_miktari;

                    // Because doviz_tutar is tutar times the rate, dividing back by the rate makes
                    // fiyat equal to tutar.
                    item.fiyat = item.doviz_tutar / item.doviz_kur;
                }
            }
        }

        protected virtual async Task KeyUpMamulInputs(KeyboardEventArgs e)
        {
            // Shift+Enter or Insert adds a row; preview mode ignores it.
            if (e.Key == "Enter" && e.ShiftKey || e.Key == "Insert")
            {
                if (PreviewMode) return;

                if (grid != null)
                {
                    grid.BeginUpdate();

                    // A pending edit is saved first so that starting a new row does not drop it.
                    if (grid.IsEditingNewRow() == true || grid.IsEditing() == true)
                    {
                        await grid.SaveChangesAsync();
                    }

                    // Rows with no stock chosen are left-over blank rows; they are removed so only
                    // the fresh row is empty.
                    var newRow = UretimMamulDataSource.Where(p1 => p1.stok_id.GetValueOrDefault() == 0).ToArray();
                    foreach (var item in newRow)
                    {
                        UretimMamulDataSource.Remove(item);
                    }
                    await grid.StartEditNewRowAsync("stok_kod");
                    grid.EndUpdate();
                }
            }
        }

        protected virtual async Task MamulSelectboxSelected(UretimEmriMamulModel model, StokMamulResultModel e)
        {
            model.stok_id = e.id;
            model.stok_kod = e.kod;
            model.stok_adi = e.adi;
            model.stok_birim = e.birim;
            model.doviz_id = e.alis_fiyat_kur_id.GetValueOrDefault();
            model.stok_birim_miktari = 1;
            model.doviz_kur = 1;
            model.ambar_id = ModelObject.uretim_ambar;
            // With a currency set, alis_fiyat becomes the foreign unit price and the unit price is
            // converted at the currency's rate below; without one it becomes the unit price.
            if (model.doviz_id != 0)
            {
                model.doviz_birim_fiyati = e.alis_fiyat;
                model.birim_fiyati = e.alis_fiyat;
            }
            else
            {
                model.birim_fiyati = e.alis_fiyat;
            }

            // The currency is requested even when doviz_id is 0. On any failure the rate stays 1
            // and the unit price stays alis_fiyat.
            var response = Api.Send<DovizResultModel>(EndPoints.DovizGet,("id", model.doviz_id.ToString()));

            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                {
                    model.doviz_adi = response.Response.ICERIK?.kod ?? "";
                    if (model.doviz_id != 0 && (response.Response.ICERIK?.mbsatis ?? 0) != 0)
                    {
                        model.doviz_kur = response.Response.ICERIK?.mbsatis;
                        // Converts the purchase price at the selling rate: 10 at a rate of 30
                        // gives a unit price of 300.
                        model.birim_fiyati = e.alis_fiyat * model.doviz_kur;
                    }
                }
            }
            await MamulKalemHesapla(model, "stok_birim");
        }
        protected virtual async Task MamulSelectboxListSelected(List<StokMamulResultModel> list, UretimEmriMamulModel model)
        {
            if (list.Count == 1)
            {
                await MamulSelectboxSelected(model, list.First());
            }
            else
            {
                // With several picks, the first fills the row being edited and each further pick
                // gets a new appended row.
                for (var i = 0; i < list.Count; i++)
                {
                    var row = new UretimEmriMamulModel();

                    var islemsira = 0;
                    var siraNo = 0;
                    if (UretimMamulDataSource.Count > 0)
                    {
                        // Null numbers count as 1 and an empty grid gives 1 for both values.
                        // Because rows are appended inside the loop, each new row is numbered one
                        // past the previous one.
                        islemsira = UretimMamulDataSource.Select(p1 => p1.sira_no ?? 1).Max();
                    }
                    islemsira++;

                    if (UretimMamulDataSource.Count > 0)
                    {
                        siraNo = UretimMamulDataSource.Select(p1 => p1.islem_sirasi ?? 1).Max();
                    }
                    siraNo++;

                    row.sira_no = siraNo;
                    row.islem_sirasi = islemsira;

                    // The first pick replaces the new row with the edited model, so the numbers
                    // computed for it are not used.
                    if (i == 0)
                    {
                        row = model;
                    }
                    else
                    {
                        UretimMamulDataSource.Add(row);
                    }

                    await MamulSelectboxSelected(row, list[i]);
                }

                grid?.Reload();
                grid?.RefreshGrid();
            }
        }


        protected UrunAgaci UrunAgaci { get; set; }
        protected bool FromUrunAgaci { get; set; }
        protected async Task GetUrunAgaci(int id)
        {
            // While FromUrunAgaci is true, nothing is loaded.
            if (FromUrunAgaci) return;
            var urunAgaci = new List<UretimEmriUrunAgaciModel>();
            var response = Api.Send<List<UretimEmriUrunAgaciModel>>(EndPoints.UretimEmriGetUrunAgaci,("uretimid",id.ToString()));

            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                {
                    urunAgaci = response.Response?.ICERIK?? [];
                }
            }

            // An empty tree, from a failed request or from an empty list, is treated as finished:
            // a success message is shown, the management page opens and this tab closes.
            if (!urunAgaci.Any())
            {
                Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    await layout.OpenPage<IsEmriYonetim>();
                    await layout.ClosePage(this,true);
                }
                return;
            }

            await UrunAgaci?.Init(urunAgaci, ModelObject.sube_id, ModelObject.fire_ambar, ModelObject.uretim_ambar);
        }
    }
}
