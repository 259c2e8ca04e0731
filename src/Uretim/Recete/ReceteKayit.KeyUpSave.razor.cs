/*
 * Saves the record being edited on this page and recalculates a single product row after one of
 * its fields changes. KeyUpSave first pushes pending input-row values into the grids and validates
 * them. It then copies the detail, product and route data sources onto ModelObject and sends
 * either an update or an insert depending on ModelObject.id. When the save succeeds and a tab
 * layout exists, it opens ReceteYonetim and closes this page. RecalculateRow reads
 * ModelObject.genel_toplam to derive the row's cost and amount, then calls StateHasChanged so the
 * grid shows the new values.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Web;
using System.Net;
using System.Runtime.CompilerServices;

namespace Client.Pages.Uretim.Recete
{
    public partial class ReceteKayit
    {
        private async Task KeyUpSave()
        {
            // Synthetic Insert key events commit any values still typed into the detail and
            // product input rows. Without them, the last entered row would be missing from the
            // count check and from the saved data.
            await KeyUpDetInputs(new KeyboardEventArgs { Key = "Insert" });
            await KeyUpMamulInputs(new KeyboardEventArgs { Key = "Insert" });
            // At least one product row is required to save; detail and route rows may be empty.
            if (ReceteMamulDataSource.Count == 0)
            {
                Toast?.ShowError(Localizer["receteicerisinesatirgirmedenkayitisllemiyapamazsiniz"]);
                return;
            }
            if (string.IsNullOrEmpty(ModelObject.kod))
            {
                Toast?.ShowError(Localizer["gecerlibirkodgiriniz"]);
                return;
            }
            ModelObject.recete_detay = ReceteDetDataSource;
            ModelObject.recete_mamul = ReceteMamulDataSource;
            ModelObject.recete_operasyon = RotaYonetimiDataSource;
            // A nonzero id means the record already exists and is updated; id 0 means it is
            // inserted as new.
            if (ModelObject.id != 0)
            {
                var updateResult = Api.Send<bool>(EndPoints.ReceteUpdate, ModelObject);
                if (updateResult.Status == HttpStatusCode.OK && updateResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                {
                    // An OK status whose ICERIK is false still counts as a failed update.
                    if (updateResult.Response.ICERIK)
                    {
                        Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
                        var tabLayout = TabPageManager.GetTabLayout();
                        if (tabLayout is not null)
                        {
                            await tabLayout.OpenPage<ReceteYonetim>();
                            await tabLayout.ClosePage(this, true);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfenTekrardeneiniz"]);
                    }
                }
                else
                {
                    // The server's MESAJ is shown when present; otherwise a localized generic
                    // error is shown.
                    Toast?.ShowError(updateResult.Response?.MESAJ ?? Localizer["birhatailenkarsilastimlutfendahasonratekrardeneyiniz"]);
                }
            }
            else
            {
                var insertResult = Api.Send<int>(EndPoints.ReceteInsert, ModelObject);
                if (insertResult.Status == HttpStatusCode.OK && insertResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                {
                    if (insertResult.Response.ICERIK != 0)
                    {
                        Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
                        // If no tab layout is found, the page stays open, and the stored id makes
                        // a second save an update instead of another insert.
                        ModelObject.id = insertResult.Response.ICERIK;
                        var tabLayout = TabPageManager.GetTabLayout();
                        if (tabLayout is not null)
                        {
                            await tabLayout.OpenPage<ReceteYonetim>();
                            await tabLayout.ClosePage(this, true);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardenediz"]);
                    }
                }
                else
                {
                    Toast?.ShowError(insertResult.Response?.MESAJ ?? Localizer["birhatailenkarşilaştimlütfendahasonradeneyiniz"]);
                }
            }
        }

        private async Task RecalculateRow(ReceteMamulModel row, string fieldName)
        {
            // A missing or zero multiplier becomes 1, so the division in the miktar branch never
            // divides by zero.
            if ((row.stok_birim_carpani ?? 0) == 0) row.stok_birim_carpani = 1;

            if (fieldName == "stok_birim")
            {
                if (row.stok_id is null) return;
                var bilgiResult = Api.Send<List<StoklotNewModel>>(EndPoints.StokLotGetListNew, ("stokId", row.stok_id.ToString()));
                if (bilgiResult.Status == HttpStatusCode.OK)
                {
                    if (bilgiResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                    {
                        // Takes the first lot entry whose a_1birim matches the row's unit, or
                        // simply the first entry when no unit is set yet.
                        var bilgi = bilgiResult.Response?.ICERIK?.FirstOrDefault(p1 => (string.IsNullOrEmpty(row.stok_birim) || p1.a_1birim == row.stok_birim));
                        if (bilgi is not null)
                        {
                            row.stok_birim = bilgi.a_1birim;
                            row.stok_birim_carpani = Convert.ToDouble(bilgi.a_1brmcar);
                            row.birim_maliyeti = bilgi.a_afiyat;
                            // Resets the unit quantity to 1, so the later miktar line gives 1 ×
                            // the new multiplier.
                            row.stok_birim_miktari = 1;
                        }
                    }
                }
            }
            else if (fieldName == "stok_birim_miktari")
            {
                // Example: a unit quantity of 3 with a multiplier of 12 gives miktar 36, and the
                // unit cost is genel_toplam / 36, so tutar comes back to genel_toplam.
                row.miktar = (row.stok_birim_miktari * row.stok_birim_carpani);
                row.birim_maliyeti = (ModelObject.genel_toplam / row.miktar);
                row.tutar = (row.birim_maliyeti * row.miktar);
            }
            else if (fieldName == "miktar")
            {
                // Example: miktar 36 with a multiplier of 12 gives a unit quantity of 3; the
                // recompute at the shared line below then returns 36 again.
                row.stok_birim_miktari = (row.miktar / row.stok_birim_carpani);
                row.tutar = (row.birim_maliyeti * row.miktar);
            }
            row.miktar_metrekare = (row.eni * row.boyu);
            row.miktar_metrekup = (row.eni * row.boyu * row.yukseklik);
            if (row.doviz_kuru == 0)
            {
                row.doviz_kuru = 1;
            }
            row.miktar = (row.stok_birim_miktari * row.stok_birim_carpani);
            // A nonzero distribution percentage overrides the cost set above. For example,
            // genel_toplam 1000 at 25 gives oran 0.25 and tutar 250; with 5 units the unit cost is
            // 50.
            if ((row.maliyet_dagilim_orani ?? 0) != 0)
            {
                var oran = (row.maliyet_dagilim_orani / 100);
                row.birim_maliyeti = ((ModelObject.genel_toplam * oran) / row.stok_birim_miktari);
                row.tutar = (ModelObject.genel_toplam * oran);
                if (!(row.doviz_kuru is not null && row.doviz_kuru != 0)) row.doviz_kuru = 1;
                row.doviz_tutari = (row.tutar * row.doviz_kuru);
                row.doviz_birim_fiyati = (row.stok_birim_miktari ?? 0) == 0 ? 0 : (decimal)((row.doviz_tutari ?? 0) / row.stok_birim_miktari);
                // Dividing by the same rate used for doviz_tutari makes fiyat equal tutar, for
                // example 250 × 1 / 1 = 250.
                row.fiyat = (row.doviz_tutari / row.doviz_kuru);
            }
            StateHasChanged();
        }
    }
}
