/*
 * Recomputes the dependent values of a work-order detail row after one of its fields changes, and
 * provides two helpers that commit pending grid edits. ChangedRowField branches on the changed
 * field name. Most branches rebuild quantity as unit quantity times unit multiplier, then amount
 * as unit price times quantity, then the foreign-currency price and amount when the exchange rate
 * is non-zero. The unit branch first loads the stock's lot and unit list from the API. Waste rate
 * and waste quantity are derived from each other through the row quantity.
 */
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Base;
using QUAVINEXModels.Models.Prints;
using QUAVINEXModels.Models.Requests;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor.Reporting;
using QUAVINEXModels.Utilities.Providers;
using Microsoft.AspNetCore.Http.HttpResults;
using System.Net;
using QUAVINEXModels.Models;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {

        /// <summary>
        /// Does nothing when grid2 is null or preview mode is on. Otherwise it commits any open
        /// edit or new-row edit on grid2, then looks up the first data column whose FieldName
        /// matches.
        /// </summary>
        async Task FocusGrid2Column(string fieldName)
        {
            if (grid2 == null)
                return;
            if (PreviewMode)
                return;
            if (grid2.IsEditingNewRow() || grid2.IsEditing())
                await grid2.SaveChangesAsync();
            var column = grid2?.GetDataColumns().Where(p => p.FieldName == fieldName).FirstOrDefault();
        }

        /// <summary>
        /// Same steps as FocusGrid2Column, applied to the main grid.
        /// </summary>
        async Task FocusGridColumn(string fieldName)
        {
            if (grid == null)
                return;
            if (PreviewMode)
                return;
            if (grid.IsEditingNewRow() || grid.IsEditing())
                await grid.SaveChangesAsync();
            var column = grid?.GetDataColumns().Where(p => p.FieldName == fieldName).FirstOrDefault();
        }

        async Task ChangedRowField(UretimEmriDetayModel row, string fieldName)
        {

            // Defaults a missing or zero multiplier to 1, so the multiplications below and the
            // division in the "miktar" branch have a usable factor.
            if (row.stok_birim_carpani == null || row.stok_birim_carpani == 0)
                row.stok_birim_carpani = 1;
            if (fieldName == "stok_birim")
            {
                // With no stock id there is nothing to query, so the method returns before the
                // re-render.
                if (row.stok_id == null)
                    return;
                var result1 = Api.Send<List<StoklotNewModel>>(EndPoints.StokLotGetListNew, ("stokId", row.stok_id.ToString()));
                if (result1.Status == System.Net.HttpStatusCode.OK)
                {
                    // Only a response whose DURUM equals the success message is used; any other
                    // outcome leaves the row unchanged.
                    if (result1.Response?.DURUM == NUMARATOR.SUCCESS.GetMessage())
                    {
                        // Takes the first entry whose a_1birim matches the row's current unit, or
                        // simply the first entry when the row has no unit yet.
                        var birim = result1.Response?.ICERIK?.FirstOrDefault(p => String.IsNullOrEmpty(row.stok_birim) || p.a_1birim == row.stok_birim)!;
                        if (birim != null)
                        {
                            row.stok_birim = birim.a_1birim;
                            row.stok_birim_carpani = Convert.ToDouble(birim.a_1brmcar!);
                            row.birim_fiyati = birim.a_afiyat;
                            // Resets the unit quantity to 1, so quantity becomes the multiplier.
                            // Example: multiplier 12 and price 5 give miktar 12 and tutar 60; at
                            // rate 30 the foreign unit price is 5/30.
                            row.stok_birim_miktari = 1;
                            row.miktar = row.stok_birim_miktari * row.stok_birim_carpani;
                            row.tutar = row.birim_fiyati * row.miktar;
                            // A null or zero rate skips the foreign-currency values, which avoids
                            // dividing by zero.
                            if ((row.doviz_kur ?? 0) != 0)
                            {
                                row.doviz_birim_fiyati = row.birim_fiyati / row.doviz_kur;
                                row.doviz_tutari = row.doviz_birim_fiyati * row.miktar;
                            }
                        }

                    }
                }
            }
            else if (fieldName == "stok_birim_fiyati")
            {
                row.miktar = row.stok_birim_miktari * row.stok_birim_carpani;
                row.tutar = row.birim_fiyati * row.miktar;
                if ((row.doviz_kur ?? 0) != 0)
                {
                    row.doviz_birim_fiyati = row.birim_fiyati / row.doviz_kur;
                    row.doviz_tutari = row.doviz_birim_fiyati * row.miktar;
                }
            }
            else if (fieldName == "stok_birim_miktari")
            {
                row.miktar = row.stok_birim_miktari * row.stok_birim_carpani;
                row.tutar = row.birim_fiyati * row.miktar;
                if ((row.doviz_kur ?? 0) != 0)
                {
                    row.doviz_birim_fiyati = row.birim_fiyati / row.doviz_kur;
                    row.doviz_tutari = row.doviz_birim_fiyati * row.miktar;
                }
            }
            else if (fieldName == "miktar")
            {
                // Works in the reverse direction: a quantity of 24 with multiplier 12 gives a unit
                // quantity of 2.
                row.stok_birim_miktari = row.miktar / row.stok_birim_carpani;
                row.tutar = row.birim_fiyati * row.miktar;
                if ((row.doviz_kur ?? 0) != 0)
                {
                    row.doviz_birim_fiyati = row.birim_fiyati / row.doviz_kur;
                    row.doviz_tutari = row.doviz_birim_fiyati * row.miktar;
                }
            }
            else if (fieldName == "birim_fiyati")
            {
                row.miktar = row.stok_birim_miktari * row.stok_birim_carpani;
                row.tutar = row.birim_fiyati * row.miktar;
                if ((row.doviz_kur ?? 0) != 0)
                {
                    row.doviz_birim_fiyati = row.birim_fiyati / row.doviz_kur;
                    row.doviz_tutari = row.doviz_birim_fiyati * row.miktar;
                }
            }
            else if (fieldName == "fire_orani")
            {
                // A null or zero rate sets the waste quantity to zero and returns without a
                // re-render.
                if ((row.fire_orani ?? 0) == 0)
                {
                    row.fire_miktar = 0;
                    return;
                }
                else
                {
                    // The rate is a percentage: quantity 200 at rate 5 gives a waste quantity of
                    // 10.
                    row.fire_miktar = row.miktar * (row.fire_orani / 100);
                }
            }
            else if (fieldName == "fire_miktar")
            {
                if (row.fire_miktar == 0)
                {
                    row.fire_orani = 0;
                    return;
                }
                else
                {
                    // The inverse of the rate formula: 10 / 200 * 100 gives 5.
                    row.fire_orani = row.fire_miktar / row.miktar * 100;
                }
            }
            else if (fieldName == "doviz_birim_fiyati")
            {
                // Here the foreign price drives the local values: a foreign unit price of 2 at
                // rate 30 gives a local unit price of 60.
                if ((row.doviz_kur ?? 0) != 0)
                {
                    row.doviz_tutari = row.doviz_birim_fiyati * row.miktar;
                    row.birim_fiyati = row.doviz_birim_fiyati * row.doviz_kur;
                    row.tutar = row.birim_fiyati * row.miktar;
                }
            }
            else if (fieldName == "doviz_kur")
            {
                if ((row.doviz_kur ?? 0) != 0)
                {
                    // Keeps the foreign unit price and rebuilds the local price from it; the next
                    // line divides back, e.g. 2*30=60, then 60/30=2.
                    row.birim_fiyati = row.doviz_birim_fiyati * row.doviz_kur;
                    row.doviz_birim_fiyati = row.birim_fiyati / row.doviz_kur;
                    row.doviz_tutari = row.doviz_birim_fiyati * row.miktar;
                    row.tutar = row.birim_fiyati * row.miktar;
                }
            }
            // Re-renders through InvokeAsync so StateHasChanged runs on the component's
            // dispatcher.
            await InvokeAsync(StateHasChanged);
        }

    }
}
