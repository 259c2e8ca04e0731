/*
 * Renders and edits the materials grid of the service popup, whose rows are Servisparca items in
 * KullanilanMalzemelerIscilikDataSource shown through the captured
 * KullanilanMalzemelerIscilikGrid. The grid must be captured by
 * KullanilanMalzemelerGridReferenceCapture before the insert, click and key handlers built here
 * can reach it. Each edited numeric cell writes its value back to the row and then calls
 * IscilikSatirHesapla, so the derived amounts follow every keystroke that commits a value.
 * Choosing a stock item fills the row through IscilikSatirEkle and recalculates it at once. Text
 * cells are stored without recalculation.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.ServisYonetimi
{
    public partial class ServisIslemleriPopup
    {
        /// <summary>
        /// Uses the row total when it is set and otherwise falls back to a_tutar; for example, a
        /// null satir_tutar and an a_tutar of 100 give 100.
        /// </summary>
        private static double ParcaTutari(Servisparca parca) => parca.satir_tutar ?? parca.a_tutar;

        private void KullanilanMalzemelerGridReferenceCapture(object value)
        {
            // A direct cast, so a captured value that is not a GridView throws here rather than
            // later.
            KullanilanMalzemelerIscilikGrid = (GridView)value;
        }

        private void KullanilanMalzemelerColumns(RenderTreeBuilder builder)
        {
            // The insert action replays an Insert key press through Grid_KeyUp, so the button and
            // the keyboard add rows the same way. The grid is passed as a lambda so the field is
            // read when the button is used, after the reference has been captured.
            AddCommandColumn(builder, 0,
                () => Grid_KeyUp(new KeyboardEventArgs { Key = "Insert" }, KullanilanMalzemelerIscilikDataSource, KullanilanMalzemelerIscilikGrid, "a_id", typeof(int?)),
                index => DeleteIscilikData(index),
                () => KullanilanMalzemelerIscilikGrid);
            // Each column gets a fixed sequence number; keep them distinct and unchanged between
            // renders so Blazor's diff matches the same frames.
            AddDataColumn(builder, 20, "Stok Kodu", "a_kod");
            AddDataColumn(builder, 26, "Stok Adı", "a_adi");
            AddDataColumn(builder, 32, "Miktar", "a_miktar");
            AddDataColumn(builder, 38, "Birim", "a_birim");
            AddDataColumn(builder, 44, "İskonto", "a_iskonto");
            AddDataColumn(builder, 50, "Birim Fiyat", "a_fiyat");
            AddDataColumn(builder, 56, "KDV", "a_kdv");
            AddDataColumn(builder, 62, "Tutarı", "a_tutar");
            AddDataColumn(builder, 68, "KDV Tutarı", "kdv_tutar");
            AddDataColumn(builder, 74, "Satır Tutarı", "satir_tutar");
            AddDataColumn(builder, 80, "Stok Açıklama", "a_aciklama");
            AddDataColumn(builder, 86, "StokId", "a_id", false);
        }

        /// <summary>
        /// Every read-only cell is a full-size span whose click hands the row's visible index to
        /// Grid_OnClickItem, so a click anywhere in the cell selects that row.
        /// </summary>
        private RenderFragment KullanilanMalzemelerCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                Grid_OnClickItem(KullanilanMalzemelerIscilikDataSource, KullanilanMalzemelerIscilikGrid, "a_id", typeof(int), context.VisibleIndex)));
            builder.AddContent(3, context.DisplayText);
            builder.CloseElement();
        };

        private RenderFragment KullanilanMalzemelerCellEditTemplate(GridDataColumnCellEditTemplateContext context) => builder =>
        {
            // A row that is not a Servisparca renders an empty cell instead of throwing.
            var model = context.EditModel as Servisparca;
            if (model == null)
                return;
            switch (context.DataColumn?.FieldName)
            {
                case "a_adi":
                    // Stock name is edited by picking a stock item; the box is bound to a_id, so
                    // the stored value is the stock id, not the name.
                    builder.OpenComponent<QuavinexSelectBox<StokModel>>(0);
                    builder.AddComponentParameter(1, "Value", model.a_id);
                    builder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => model.a_id = value));
                    builder.AddComponentParameter(3, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<StokModel>>(this, e =>
                    {
                        // Fills the row from the picked stock item. The quantity is cast to int?,
                        // dropping any fraction (2.7 becomes 2), and a null quantity becomes 1.
                        // The row is recalculated only after it has been filled.
                        IscilikSatirEkle(model, e.Model, (int?)model.a_miktar ?? 1);
                        IscilikSatirHesapla(model);
                    }));
                    builder.CloseComponent();
                    break;
                case "a_aciklama":
                    // Text fields pass null as the row to recalculate, because they do not feed
                    // any amount.
                    AddCellInput(builder, 10, InputGroupType.Text, model.a_aciklama, value => model.a_aciklama = value, null);
                    break;
                case "a_birim":
                    AddCellInput(builder, 20, InputGroupType.Text, model.a_birim, value => model.a_birim = value, null);
                    break;
                case "a_miktar":
                    // Numeric fields pass the row, so each change recomputes its derived amounts.
                    AddCellInput(builder, 30, InputGroupType.Number, model.a_miktar, value => model.a_miktar = value, model);
                    break;
                case "a_iskonto":
                    AddCellInput(builder, 40, InputGroupType.Number, model.a_iskonto, value => model.a_iskonto = value, model);
                    break;
                case "a_fiyat":
                    AddCellInput(builder, 50, InputGroupType.Number, model.a_fiyat, value => model.a_fiyat = value, model);
                    break;
                case "a_kdv":
                    AddCellInput(builder, 60, InputGroupType.Number, model.a_kdv, value => model.a_kdv = value, model);
                    break;
                // Every other field, such as the code and the computed amounts, is shown read-only
                // with its display text.
                default:
                    builder.OpenElement(70, "span");
                    builder.AddAttribute(71, "class", "fs-6");
                    builder.AddContent(72, context.DisplayText);
                    builder.CloseElement();
                    break;
            }
        };

        /// <summary>
        /// Takes the six sequence numbers from sequence to sequence + 5, which is why callers space
        /// their sequences ten apart. hesaplanacak chooses whether a change triggers
        /// IscilikSatirHesapla.
        /// </summary>
        private void AddCellInput<TValue>(RenderTreeBuilder builder, int sequence, InputGroupType type, TValue value, Action<TValue> setValue, Servisparca hesaplanacak)
        {
            builder.OpenComponent<QUAVINEXInput<TValue>>(sequence);
            builder.AddComponentParameter(sequence + 1, "IsGridInput", true);
            builder.AddComponentParameter(sequence + 2, "Type", (InputGroupType?)type);
            builder.AddComponentParameter(sequence + 3, "Value", value);
            builder.AddComponentParameter(sequence + 4, "ValueChanged", EventCallback.Factory.Create<TValue>(this, v =>
            {
                // The value is stored before recalculating, so IscilikSatirHesapla sees the new
                // figure.
                setValue(v);
                if (hesaplanacak != null)
                    IscilikSatirHesapla(hesaplanacak);
            }));
            // Keys pressed inside the input go on to the grid's key handler, so grid shortcuts
            // such as Insert still work while a cell is being edited.
            builder.AddComponentParameter(sequence + 5, "OnKeyUp", EventCallback.Factory.Create<KeyboardEventArgs>(this, key =>
                Grid_KeyUp(key, KullanilanMalzemelerIscilikDataSource, KullanilanMalzemelerIscilikGrid, "a_id", typeof(int?))));
            builder.CloseComponent();
        }
    }
}
