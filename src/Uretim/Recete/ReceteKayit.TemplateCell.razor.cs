/*
 * Supplies the grid cell templates, header icons, selector delegates and event handlers for the
 * recipe registration page. Editing a product row renders a spin editor whose changes write the
 * quantity back to the row, call HesaplaGerekliMiktar and then batch_sayisi_Change. Display cells
 * wrap handleDosyaHatasi output in a span tagged with the row's visible index. The Init methods
 * capture component references, and the change handlers copy selected ids into ModelObject.
 */
using System.Collections.Concurrent;
using Client.Components.Interface;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Services;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using Microsoft.AspNetCore.Http;

namespace Client.Pages.Uretim.Recete
{
    public partial class ReceteKayit : ComponentBase,ITabLayoutPage, IDisposable
    {
        private RenderFragment EditTemplateCell(GridDataColumnCellEditTemplateContext context) => __builder =>
        {
            // Only ReceteMamulModel edit models get an editor; any other row type renders an empty
            // cell.
            if (context.Editor.EditModel is QUAVINEXModels.Models.Api.ReceteMamulModel row)
            {
                __builder.OpenComponent<DxSpinEdit<int>>(0);
                // With grouping every 3 digits, 12345 shows as 12,345, using the culture's
                // separator.
                __builder.AddAttribute(1, "GroupSeparator", true);
                __builder.AddAttribute(2, "GroupSize", 3);
                __builder.AddAttribute(3, "Value", row.miktar);
                __builder.AddAttribute(4, "ProcessInputEvents", true);
                // miktar is set before the calls, so HesaplaGerekliMiktar receives the row already
                // holding the new quantity; batch_sayisi_Change runs last.
                __builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<int>(this, (int newValue) => { row.miktar = newValue; HesaplaGerekliMiktar(row,1);batch_sayisi_Change();}));
                __builder.CloseComponent();
            }
        };
        private Task StokArama_KeyUp(KeyboardEventArgs key)
        {
            return KeyUpMamulInputs(key);
        }

        private Task OnMaliyetTuruChanged(int maliyetTuru)
        {
            // The field is stored before MaliyetTuruChanged runs, and the returned task is already
            // complete.
            MaliyetTuru = maliyetTuru;
            MaliyetTuruChanged();
            return Task.CompletedTask;
        }

        public Func<QUAVINEXModels.Models.Api.StokLotModel,string> birim { get; set; } = p1 => p1.birim;
        public Func<QUAVINEXModels.Models.Api.ReceteRotaYonetimiModel,string> operasyonAdiToString { get; set; } = x => x.operasyon_adi;

        public Func<QUAVINEXModels.Models.Api.StokLotModel,string> EK_birim { get; set; } = p1 => p1.birim;

        /// <summary>
        /// The context argument is ignored; this renders the fixed up-arrow icon, while
        /// renderIconNotRotate renders the down arrow.
        /// </summary>
        public static RenderFragment renderIcon(RenderFragment context) => __builder =>
        {

            __builder.AddMarkupContent(0, "<span class=\"fs-3 la-angle-up las\" aria-hidden=\"true\"></span>");

        };
        public static RenderFragment renderIconNotRotate(RenderFragment context) => __builder =>
        {

            __builder.AddMarkupContent(0, "<span class=\"fs-3 la-angle-down las\" aria-hidden=\"true\"></span>");

        };
        /// <summary>
        /// Keeps only lots whose ek_birim equals 1.
        /// </summary>
        public Func<QUAVINEXModels.Models.Api.StokLotModel,bool> where { get; set; } = p1 => p1.ek_birim == 1;
        private RenderFragment DisplayTemplateCell(GridDataColumnCellDisplayTemplateContext context) => __builder =>
        {
            __builder.OpenElement(0, "span");
            // VisibleIndex is the row's position in the grid's current view, so sorting, filtering
            // or paging changes it.
            __builder.AddAttribute(1, "data-row-visible-index", context.VisibleIndex);
            __builder.AddContent(2, handleDosyaHatasi(context));
            __builder.CloseElement();
        };
        private void grid2_Init(object __value)
        {
        // The cast throws InvalidCastException if the reference is not a GridView; the other Init
        // methods behave the same way.
        grid2 = (GridView)__value;
        }
        private void sube_id_Change(int? value)
        {
            // A null value clears the branch on ModelObject, as in the other id handlers.
            ModelObject.sube_id =  value;
        }
        private void fire_ambar_Change(int? value)
        {
            ModelObject.fire_ambar = value;

        }
        private void uretimden_giris_ambar_Change(int? value)
        {
            ModelObject.uretimden_giris_ambar = value;
        }
        private void cari_id_Change(int? value)
        {
            ModelObject.cari_id = value;
        }
        private void MessageBox_Init(object __value)
        {
        MessageBox = (MessageBox)__value;
        }
        private void Toast_Init(object __value)
        {
        Toast = (ToastProvider)__value;
        }
        private void operasyonSelectBox_Init(object __value)
        {
        operasyonSelectBox = (QuavinexSelectBox<OperasyonModel>)__value;
        }
        private void KayitBilgisi_Init(object __value)
        {
        KayitBilgisi = (SatisDagitim.Components.KayitBilgisi)__value;
        }
    }
}
