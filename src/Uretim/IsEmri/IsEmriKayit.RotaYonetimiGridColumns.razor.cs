/*
 * Builds the columns of the route-management grid on the work order page by writing them straight
 * into a Blazor render tree. It also holds small handlers for edits to detail rows, which update
 * the row model or pass the row on to the page's other handlers. Each column is described by one
 * call that fills in a shared parameter pattern.
 */
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Pages.SatisDagitim.Components;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Services;
using QUAVINEXModels.Tools;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Emits a selection column pinned to the left at 60px, then fifteen data columns; the call
        /// order here is the column order shown in the grid.
        /// </summary>
        private void RotaYonetimiGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridSelectionColumn>(0);
            builder.AddComponentParameter(1, "FixedPosition", GridColumnFixedPosition.Left);
            builder.AddComponentParameter(2, "Width", "60px");
            builder.CloseComponent();

            // Arguments are localization key, bound field, optional Name, min width, visibility
            // and row-editor visibility. "operasyonid" and "operasyon" both bind operasyon_id: the
            // first is hidden and named "oprsid", the second visible and named "oprs". istasyon_id
            // follows the same pattern.
            AddOperasyonColumn(builder, "sirano", "operasyon_sira", null, 100, true, false);
            AddOperasyonColumn(builder, "operasyonid", "operasyon_id", "oprsid", 100, false, false);
            AddOperasyonColumn(builder, "operasyon", "operasyon_id", "oprs", 100, true, false);
            AddOperasyonColumn(builder, "baslangictarihi", "baslangic_tarih", null, 170, true, false);
            AddOperasyonColumn(builder, "bitistarihi", "bitis_tarih", null, 170, true, false);
            AddOperasyonColumn(builder, "sure", "sure", null, 200, true, false);
            AddOperasyonColumn(builder, "istasyonid", "istasyon_id", "istid", 100, false, false);
            AddOperasyonColumn(builder, "istasyon", "istasyon_id", "ist", 100, true, true);
            AddOperasyonColumn(builder, "makineler", "aciklama", "makineler", 100, true, true);
            AddOperasyonColumn(builder, "operatorler", "operator_id", null, 100, true, true);
            AddOperasyonColumn(builder, "istasyondurumu", "durum", null, 100, true, false);
            AddOperasyonColumn(builder, "islem", "islem", null, 200, true, false);
            AddOperasyonColumn(builder, "aciklama", "aciklama", null, 100, true, false);
            AddOperasyonColumn(builder, "operasyonkod", "operasyon_kod", null, 100, false, false);
            AddOperasyonColumn(builder, "istasyonkod", "istasyon_kod", null, 100, false, false);
        }

        private void AddOperasyonColumn(RenderTreeBuilder builder, string captionKey, string fieldName, string name, int minWidth, bool visible, bool rowEditorVisible)
        {
            // Sequence numbers 10–17 are the same on every call because each comes from a fixed
            // line in this method, and Blazor's diffing expects exactly that.
            builder.OpenComponent<DxGridDataColumn>(10);
            builder.AddComponentParameter(11, "Caption", (string)Localizer[captionKey]);
            builder.AddComponentParameter(12, "FieldName", fieldName);
            // Name is set only when given, so unnamed columns keep the grid's default.
            if (name != null)
            {
                builder.AddComponentParameter(13, "Name", name);
            }
            builder.AddComponentParameter(14, "Width", "auto");
            builder.AddComponentParameter(15, "MinWidth", minWidth);
            // Visible and DataRowEditorVisible are written only when false, so in all other cases
            // the grid's defaults apply.
            if (!visible)
            {
                builder.AddComponentParameter(16, "Visible", false);
            }
            if (!rowEditorVisible)
            {
                builder.AddComponentParameter(17, "DataRowEditorVisible", false);
            }
            builder.CloseComponent();
        }

        private Task OnSarfSelecting(UretimEmriDetayModel model, SelectBoxSelectingEventArgs<StokYariMamulResultModel> e)
        {
            // A null selection becomes an empty model, so the handler always receives an object.
            return SarfSelectboxSelected(model, e.Model ?? new StokYariMamulResultModel());
        }

        /// <summary>
        /// Returns void, so whatever raises this event does not wait for the list handling to
        /// finish.
        /// </summary>
        private async void OnSarfListSelected(UretimEmriDetayModel model, List<StokYariMamulResultModel> e)
        {
            await SarfSelectboxListSelected(e, model);
        }

        private async Task OnStokBirimChanged(UretimEmriDetayModel model, string val)
        {
            // The value is stored before ChangedRowField runs, so that call sees the new unit.
            model.stok_birim = val;
            await ChangedRowField(model, "stok_birim");
        }

        private async Task OnDetayFieldChanged(UretimEmriDetayModel model, string fieldName)
        {
            await Task.Delay(10);
            await ChangedRowField(model, fieldName);
        }

        private void OnOperasyonListChanged(UretimEmriDetayModel model, IEnumerable<int> newValues)
        {
            // ToList materializes the sequence into a new list held by the model.
            model.operasyon_list = newValues.ToList();
        }
    }
}
