/*
 * Saves a production order and recalculates its product rows. Save commits any open edits in grid2
 * and grid and drops rows that have no stock id. It refuses to save without detail rows. It then
 * attaches the detail, product and route lists to ModelObject and either updates the order
 * (non-zero id) or inserts it, reloading through GetUrunAgaci on success. MamulKalemHesapla reacts
 * to a changed field of a product row, recomputing quantity, price and amount, and rescales detail
 * rows through ChangedRowField when the unit quantity changes.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.Extensions.Localization;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ITabLayoutPage
    {
        #region Metot

        async Task Save()
        {
            if (PreviewMode)
            {
                Toast?.ShowError(Localizer["onizlemodundabunyapayamazsiniz"]);
                return;
            }

            // Open edits are committed before filtering so a row still being typed is kept;
            // BeginUpdate batches the removals until EndUpdate.
            if (grid2 != null)
            {
                grid2.BeginUpdate();
                if (grid2.IsEditingNewRow() || grid2.IsEditing())
                {
                    await grid2.SaveChangesAsync();
                }
            }

            // ToArray copies the matches so the list isn't modified while enumerated; a null
            // stok_id counts as zero and the row is removed.
            foreach (UretimEmriDetayModel seciliRecete in UretimDetayDataSource.Where(p1 => p1.stok_id.GetValueOrDefault() == 0).ToArray())
            {
                UretimDetayDataSource.Remove(seciliRecete);
            }
            grid2?.EndUpdate();

            if (grid != null)
            {
                grid.BeginUpdate();
                if (grid.IsEditingNewRow() || grid.IsEditing())
                {
                    await grid.SaveChangesAsync();
                }
            }

            foreach (UretimEmriMamulModel seciliRecete in UretimMamulDataSource.Where(p1 => p1.stok_id.GetValueOrDefault() == 0).ToArray())
            {
                UretimMamulDataSource.Remove(seciliRecete);
            }
            grid?.EndUpdate();

            // Only detail rows are required; an order with no product rows still passes this
            // check.
            if (UretimDetayDataSource.Count == 0)
            {
                Toast?.ShowError(Localizer["uretimemricerissesatrgirmedenkayitislemiyapamazsiniz"]);

                return;
            }

            ModelObject.uretimemri_detay = UretimDetayDataSource;
            ModelObject.uretimemri_mamul = UretimMamulDataSource;
            ModelObject.uretimemri_operasyon = RotaYonetimiDataSource;
            // An id of 0 means the order has not been stored yet, so it goes to insert.
            if (ModelObject.id != 0)
            {
                var result = Api.Send<bool>(EndPoints.UretimEmriUpdate, ModelObject);
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    // A success status can still carry ICERIK false, which is treated as a failed
                    // update.
                    if (!result.Response.ICERIK)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                        return;
                    }

                    await GetUrunAgaci(ModelObject.id);
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhataillekarsilastimlutfendahasonratekrardeneyiniz"]);
                }
            }
            else
            {
                ModelObject.otomatik_kod = AutoCode;
                var result = Api.Send<int>(EndPoints.UretimEmriInsert, ModelObject);
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    if (result.Response.ICERIK == 0)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfendahatekrardeneyiniz"]);
                        return;
                    }

                    // Keeping the returned id makes the next Save take the update branch instead
                    // of inserting again.
                    ModelObject.id = result.Response.ICERIK;
                    await GetUrunAgaci(ModelObject.id);
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfensonradantekrardeneiniz"]);
                }
            }
        }
        private async Task MamulKalemHesapla(UretimEmriMamulModel row, string fieldName)
        {
            // A zero or missing multiplier becomes 1, so the divisions by it below don't divide by
            // zero.
            if (row.stok_birim_carpani.GetValueOrDefault() == 0)
                row.stok_birim_carpani = 1;
            if( fieldName == "stok_birim" )
            {
                if (row.stok_id == null)
                    return;

                // Takes the first unit entry of this stock whose a_1birim equals the chosen unit,
                // and copies its multiplier and price into the row, resetting the unit quantity to
                // 1.
                var response = Api.Send<List<StoklotNewModel>>(EndPoints.StokLotGetListNew, ("stokId",row.stok_id.ToString()));
                if(response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    var data = response.Response?.ICERIK?.FirstOrDefault(t => t.a_1birim == row.stok_birim);
                    if(data != null)
                    {
                        row.stok_birim = data.a_1birim;
                        row.stok_birim_carpani = Convert.ToDouble(data.a_1brmcar);
                        row.birim_fiyati = data.a_afiyat;
                        row.stok_birim_miktari = 1;
                    }
                }
            }
            else if (fieldName == "stok_birim_miktari")
            {
                // oran is the unit quantity before the edit, worked out from miktar. With miktar
                // 20 and multiplier 2, oran is 10; a new unit quantity of 15 gives num 1.5, so
                // every detail row's unit quantity is multiplied by 1.5.
                double oran = (row.miktar / row.stok_birim_carpani) ?? 1;
                row.miktar = row.stok_birim_miktari * row.stok_birim_carpani;
                // The order's genel_toplam is spread over the new quantity to give the unit price.
                row.birim_fiyati = ModelObject.genel_toplam / row.miktar;
                row.tutar = row.birim_fiyati * row.miktar;
                if (oran != 0)
                {
                    row.stok_birim_miktari ??= 1.0;

                    double num = row.stok_birim_miktari.Value / oran;
                    foreach (UretimEmriDetayModel item in UretimDetayDataSource)
                    {
                        item.stok_birim_miktari = item.stok_birim_miktari * num;
                        await ChangedRowField(item, "stok_birim_miktari");
                    }
                }
            }
            else if(fieldName == "miktar")
            {
                // Editing miktar back-computes the unit quantity, so the recomputation further
                // down returns the same miktar.
                row.stok_birim_miktari = row.miktar / row.stok_birim_carpani;
                row.tutar = row.birim_fiyati * row.miktar;
            }

            row.miktar_metrekare = row.eni * row.boyu;
            row.miktar_metrekup = row.eni * row.boyu * row.yukseklik;

            if(row.doviz_kur == 0)
            {
                row.doviz_kur = 1;
            }

            // This runs for every field, so miktar always ends equal to unit quantity times
            // multiplier.
            row.miktar = row.stok_birim_miktari * row.stok_birim_carpani;
            // A non-zero cost share overrides the prices. For example, a share of 25 with
            // genel_toplam 1000 gives tutar 250; with a unit quantity of 5, the unit price is 50.
            if(row.maliyet_dagilim_orani.GetValueOrDefault() != 0)
            {
                var oran = (row.maliyet_dagilim_orani ?? 0) / 100;
                row.birim_fiyati = (ModelObject.genel_toplam * oran) / row.stok_birim_miktari;
                row.tutar = ModelObject.genel_toplam * oran;
                if (row.doviz_kur == null || row.doviz_kur == 0)
                    row.doviz_kur = 1;
                row.doviz_tutar = row.tutar * row.doviz_kur;
                row.doviz_birim_fiyati = row.doviz_tutar / row.stok_birim_miktari;
                // fiyat is doviz_tutar divided back by the rate.
                row.fiyat =  row.doviz_tutar / row.doviz_kur;
            }
            StateHasChanged();
        }
        #endregion
    }
}
