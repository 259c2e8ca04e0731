/*
 * Gives new quote lines a sequence number, and recomputes the discount and amount shown in the
 * edit cells after a cell value changes.
 */
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor.Grid;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.Linq;
using BYMModels.Enums;
using BYMModels.Models.Api;

namespace Client.Pages.SatisDagitim.Teklifler;

public partial class VerilenTeklifYeni
{
    /// <summary>
    /// Gives the passed new line (saktrecno 0) the next sequence number. For example, a highest
    /// number of 30 gives 40, and a highest of 0 gives 10. A highest of 1,000,000 or more leaves
    /// the number unchanged.
    /// </summary>
    private async Task TeklifSiraDuzelt(object? model)
    {
        // Also applies to any row when the list is still empty, whatever its saktrecno is.
        if (model is VerilenTeklifDetayResultModel satir && (TeklifDetDataSource.Count() == 0 || satir.saktrecno == 0))
        {
            // An empty list counts as a highest number of 0, so the first line gets 10.
            var sirano = TeklifDetDataSource.Count() == 0 ? 0 : TeklifDetDataSource.Max(x => x.ssirano);
            if (sirano == 0)
                satir.ssirano = 10;
            else if (sirano < 100)
                satir.ssirano = sirano + 10;
            else if (sirano < 1000)
                satir.ssirano = sirano + 10;
            else if (sirano < 10000)
                satir.ssirano = sirano + 10;
            else if (sirano < 1000000)
                satir.ssirano = sirano + 10;
        }
    }

    private async Task InvokeGrdDetEkleTeklif_1_CellValueChangedAsync(string ChangedColumnFieldName)
    {
        if (TeklifGrid != null)
        {
            // The typed cell text is applied to the edit model first, so the values read below are
            // the ones just entered.
            await TeklifGrid.ApplyCellTextToEditorAsync();
            if (TeklifGrid.GetEditModel<VerilenTeklifDetayResultModel>().stip == 0 && (double)TeklifGrid.GetEditModel<VerilenTeklifDetayResultModel>().sbrmliste! > 0)
            {
                // For stip 0 with a positive list price, the discount is 100 − price/list × 100:
                // sbrmfiy 75 and sbrmliste 100 give 25. It is written as text using the current
                // culture's number format.
                double indirimOrani = ((double)TeklifGrid.GetEditModel<VerilenTeklifDetayResultModel>().sbrmfiy! / ((double)TeklifGrid.GetEditModel<VerilenTeklifDetayResultModel>().sbrmliste! / 100)) * -1 + 100;
                await TeklifGrid.SetEditorTextAsync(indirimOrani.ToString(), "skar");
            }
            if (ChangedColumnFieldName == "sfiyat")
            {
                double tutar = Convert.ToDouble(TeklifGrid.GetEditModel<VerilenTeklifDetayResultModel>().sfiyat);
                // Changing the price copies it into the amount unchanged.
                await TeklifGrid.SetEditorTextAsync(tutar.ToString(), "stutar");
            }
            if (ChangedColumnFieldName == "smik")
            {
                // The amount uses the quantity in the edited cell.
                double aciklama = Convert.ToDouble(TeklifGrid.GetEditModel<VerilenTeklifDetayResultModel>().sfiyat) * Convert.ToDouble(TeklifGrid.GetEditModel<VerilenTeklifDetayResultModel>().smik);
                // For example, sfiyat 12.5 and smik 4 give an amount of 50.
                await TeklifGrid.SetEditorTextAsync(aciklama.ToString(), "stutar");
            }
        }
    }
}
