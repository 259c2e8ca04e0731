using QUAVINEXModels.Models.Api;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.Uretim.Recete
{
    /// <summary>
    /// The recipe screen's row recalculations, adding a product row, the save button.
    /// </summary>
    public partial class ReceteKayit
    {
        protected virtual Task ClickedSaveButton() => KeyUpSave();

        protected virtual Task MamulKalemHesapla(ReceteMamulModel row, string fieldName) => RecalculateRow(row, fieldName);

        protected virtual Task ChangedRowField(ReceteMamulModel row, string fieldName) => RecalculateRow(row, fieldName);

        /// <summary>
        /// A material row: the quantity is the unit quantity (1 when empty), a foreign-currency
        /// unit cost is turned into the local one at the row's rate, the amount is quantity ×
        /// unit cost and the waste quantity follows the waste percentage. The recipe totals and
        /// the product costs are then recalculated.
        /// </summary>
        protected virtual Task ChangedRowField(ReceteDetModel row, string fieldName)
        {
            row.stok_birim_miktari ??= 1;
            row.miktar = row.stok_birim_miktari ?? 0;

            if ((row.doviz_kur ?? 0) == 0)
                row.doviz_kur = 1;
            if (fieldName == nameof(row.doviz_birim_maliyeti) || fieldName == nameof(row.doviz_kur))
            {
                row.birim_maliyet = (row.doviz_birim_maliyeti ?? 0) * row.doviz_kur;
            }
            else
            {
                row.doviz_birim_maliyeti = (row.birim_maliyet ?? 0) / row.doviz_kur;
            }

            row.tutar = (row.birim_maliyet ?? 0) * row.miktar;
            row.doviz_toplami = (row.doviz_birim_maliyeti ?? 0) * row.miktar;
            row.fire_miktar = row.miktar * (row.fire_yuzde ?? 0) / 100;

            CalcReceteMamul();
            CalcMamulMaliyet();
            StateHasChanged();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens a new product row in the product grid, as KeyUpMamulInputs does in the material
        /// grid: the row being edited is entered first and rows without a stock are dropped; the
        /// grid's CustomizeEditModel fills the new row.
        /// </summary>
        protected virtual void AddReceteDet()
        {
            _ = YeniMamulSatiri();
        }

        private async Task YeniMamulSatiri()
        {
            if (grid is null)
                return;
            grid.BeginUpdate();
            if (grid.IsEditingNewRow() || grid.IsEditing())
                await grid.SaveChangesAsync();
            foreach (var bos in ReceteMamulDataSource.Where(p1 => p1.stok_id.GetValueOrDefault() == 0).ToArray())
                ReceteMamulDataSource.Remove(bos);
            await grid.StartEditNewRowAsync();
            grid.EndUpdate();
        }

        protected virtual void HesaplaGerekliMiktar(ReceteMamulModel row, int carpan)
        {
            row.miktar = row.miktar * carpan;
            _ = RecalculateRow(row, "miktar");
        }

        protected virtual void batch_sayisi_Change()
        {
            CalcReceteMamul();
            CalcMamulMaliyet();
            StateHasChanged();
        }

        protected virtual string handleDosyaHatasi(GridDataColumnCellDisplayTemplateContext context) => context.DisplayText;
    }
}
