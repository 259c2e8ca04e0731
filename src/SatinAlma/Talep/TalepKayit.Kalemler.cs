/*
 * Prices the request's lines, sums them into the request totals, and builds the line grid and
 * detail panels in code. Grid edits reach KalemHesapla through ChangeRowField, the price-cell keys
 * and the currency popup. KalemHesapla fills one row's amounts and then calls ToplamHesapla, which
 * writes page totals and the Talep header amounts. GenelIskontoUygula turns the header general
 * discount into GenelIskontoOran, which KalemHesapla reads, and re-prices every line around it.
 * The render pieces bind inputs straight to Talep fields and send cell clicks to Grid_OnClickItem.
 * BelgeKilit makes the inputs read-only and disables the grid's icon buttons.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.SatinAlma.Talep
{
    /// <summary>
    /// The request's line calculations and line handlers and the render pieces of its code-built
    /// page. The lines are priced as on the purchase quote (AlinanTekliflerYeni); the request
    /// line keeps its amounts in stutar (gross), a_isktop (line discounts), a_giskonto (general
    /// discount), a_kdvtop (VAT) and a_tuttop (net).
    /// </summary>
    public partial class TalepKayit
    {
        /// <summary>
        /// The general discount as a percentage of each line's amount after its own discounts, set
        /// by GenelIskontoUygula.
        /// </summary>
        protected double GenelIskontoOran { get; set; }

        /// <summary>
        /// Stores the grid as TalepGrid. A value that is not a GridView throws
        /// InvalidCastException. Until this runs, TalepGrid is null, so ToplamHesapla never swaps
        /// in the editing row and the key handlers find no edit model.
        /// </summary>
        private void SetGridReference(object value)
        {
            TalepGrid = (GridView)value;
        }

        /// <summary>
        /// Only rows with sid above 0 are priced; other rows keep whatever amounts they hold. The
        /// steps run in a fixed order: base units, gross, line discounts, general discount, VAT,
        /// net. Each step reads the results of the step before it.
        /// </summary>
        protected virtual void KalemHesapla(TalepDetayModel row)
        {
            if (row.sid > 0)
            {
                // A rate of 0 becomes 1, so the currency division below never divides by zero.
                if (row.sdovkur == null || row.sdovkur == 0)
                    row.sdovkur = 1;
                // A multiplier of 0 becomes 1 so the division on sfiyat cannot divide by zero.
                // Negative multipliers are left as they are.
                if (row.sbrmcarp == 0)
                    row.sbrmcarp = 1;

                // Unit quantity and price are converted to base units. Example: 2 units with
                // sbrmcarp 12 and sbrmfiy 120 give smik 24 and sfiyat 10.
                row.smik = (row.sbrmmik ?? 0) * row.sbrmcarp;
                // sfiyat is worked out from the unit price before that price goes through
                // Kurus(BASAMAK) on the next line, so it uses the value as entered.
                row.sfiyat = (row.sbrmfiy ?? 0) / row.sbrmcarp;
                row.sbrmfiy = (row.sbrmfiy ?? 0).Kurus(BASAMAK);

                // The gross amount is base quantity times base price, so it equals sbrmmik times
                // the entered sbrmfiy. Example: 24 × 10 gives 240.
                double sutar = (row.smik * row.sfiyat.GetValueOrDefault()).Kurus(KBS);

                // The discounts cascade: each rate applies to what is left after the earlier
                // ones. Example: 1000 with sisko 10 and sisko1 10 gives 100 + 90 = 190.
                double tutisk = 0;
                foreach (var oran in new[] { row.sisko, row.sisko1, row.sisko2, row.sisko3, row.sisko4, row.sisko5 })
                {
                    // Missing rates count as 0 and leave tutisk unchanged. Each step goes through
                    // Kurus(KBS) before the next rate is applied.
                    tutisk = (tutisk + (sutar - tutisk) / 100 * oran.GetValueOrDefault()).Kurus(KBS);
                }
                // a_indirim is a fixed amount added after the rate cascade, so no rate reduces it.
                // Example: 1000 with sisko 10 and a_indirim 50 gives tutisk 150.
                tutisk = (tutisk + row.a_indirim.GetValueOrDefault()).Kurus(KBS);

                // The general discount applies to what is left after the line discounts. Example:
                // 1000 − 190 = 810 at GenelIskontoOran 5 gives 40.5.
                double gtutisk = ((sutar - tutisk) / 100 * GenelIskontoOran).Kurus(KBS);
                // VAT is charged on the amount after both discounts. Example: (810 − 40.5) at
                // skdvo 20 gives 153.9.
                double tutkdv = ((sutar - tutisk - gtutisk) / 100 * row.skdvo).Kurus(KBS);

                row.stutar = sutar;
                row.a_isktop = tutisk;
                row.a_giskonto = gtutisk;
                row.a_kdvtop = tutkdv;
                // The net is not passed through Kurus again; it is built from the already adjusted
                // parts. Example: 1000 − 190 − 40.5 + 153.9 = 923.4.
                row.a_tuttop = sutar - tutisk - gtutisk + tutkdv;
                // sdovkur cannot be null or zero here because of the default set above. Example:
                // sbrmfiy 120 at rate 30 gives 4.
                row.sdovtutharic = (row.sbrmfiy.GetValueOrDefault() / row.sdovkur.Value).Kurus(KBS);

                // The row is passed on so that a row being edited, which the data source may not
                // hold yet, is counted in the totals.
                StateHasChanged();
                ToplamHesapla(row);
            }
        }

        /// <summary>
        /// Works on a copy of the list; while the grid is editing, the row with the same sira is
        /// replaced by currentRow. Only rows with a stock are summed. The withholding is
        /// a_kdvtevora percent of each line's VAT and is deducted from the grand total.
        /// </summary>
        protected virtual void ToplamHesapla(TalepDetayModel? currentRow = null)
        {
            // In order: gross, line discounts, general discount, VAT, withholding and line nets.
            // Each is summed raw and adjusted through Kurus only once, after the loop.
            double brut = 0, isktophes = 0, gensktophes = 0, kdvtophes = 0, kdvteftut = 0, geneltop = 0;

            // ToList gives a separate list, so the RemoveAll and Add below never change
            // TalepDetDataSource itself.
            var satirlar = TalepDetDataSource.ToList();
            // This applies only while the grid is editing. Every row sharing currentRow's sira is
            // removed. A new row whose sira is not in the list is simply added.
            if (currentRow != null && TalepGrid != null && (TalepGrid.IsEditingNewRow() || TalepGrid.IsEditing()))
            {
                satirlar.RemoveAll(l => l.sira == currentRow.sira);
                satirlar.Add(currentRow);
            }

            // A null sid fails the comparison, so rows without a stock add nothing to any total.
            foreach (var item in satirlar.Where(l => l.sid > 0))
            {
                brut += item.stutar ?? 0;
                isktophes += item.a_isktop ?? 0;
                gensktophes += item.a_giskonto ?? 0;
                kdvtophes += item.a_kdvtop ?? 0;
                // Example: a_kdvtop 200 with a_kdvtevora 50 withholds 100.
                kdvteftut += (item.a_kdvtop ?? 0) / 100 * item.a_kdvtevora;
                geneltop += item.a_tuttop ?? 0;
            }

            toplam = brut.Kurus(KBS);
            kiskontotoplam = isktophes.Kurus(KBS);
            giskontotoplam = gensktophes.Kurus(KBS);
            // The subtotal is the gross less both discount kinds, before VAT.
            aratoplam = (brut - isktophes - gensktophes).Kurus(KBS);
            tevkifattutari = kdvteftut.Kurus(KBS);
            // Both VAT and the grand total are shown net of withholding. Example: line nets
            // summing to 1200 with 100 withheld give a grand total of 1100.
            kdvtoplami = (kdvtophes - kdvteftut).Kurus(KBS);
            geneltoplam = (geneltop - kdvteftut).Kurus(KBS);
            // A missing or zero header rate counts as 1, so doviztop then equals geneltoplam.
            doviztop = (geneltoplam / (Talep.a_dkur is null or 0 ? 1 : Talep.a_dkur.Value)).Kurus(KBS);

            // The header's a_isktop holds line and general discounts together, while the page
            // keeps them apart in kiskontotoplam and giskontotoplam.
            Talep.a_isktop = kiskontotoplam + giskontotoplam;
            Talep.a_kdvtop = kdvtoplami;
            Talep.a_kdvtevtut = tevkifattutari;
            Talep.a_tuttop = geneltoplam;
            Talep.a_dtut = doviztop;

            StateHasChanged();
        }

        /// <summary>
        /// Type 1 is a percentage capped at 100. Types 2 and 3 turn an amount into a percentage of
        /// the net after line discounts, without or with VAT. Example: 100 on 2000 gives 5.
        /// </summary>
        protected virtual void GenelIskontoUygula()
        {
            // A null header discount counts as 0.
            double val = Talep.a_giskonto ?? 0;
            // The rate is reset and the lines are re-priced first, so the a_kdvtop that type 3
            // adds no longer includes an earlier general discount. Any type other than 1, 2 or 3
            // leaves the rate at 0.
            GenelIskontoOran = 0;
            foreach (var item in TalepDetDataSource)
                KalemHesapla(item);

            if (GenelIskontoTur == 1)
            {
                // The cap is written back to Talep.a_giskonto so the input shows 100. Negative
                // values are not capped.
                if (val > 100)
                {
                    val = 100;
                    Talep.a_giskonto = 100;
                }
                GenelIskontoOran = val;
            }
            else if (GenelIskontoTur is 2 or 3)
            {
                double net = TalepDetDataSource.Sum(l => (l.stutar ?? 0) - (l.a_isktop ?? 0));
                if (GenelIskontoTur == 3)
                    net += TalepDetDataSource.Sum(l => l.a_kdvtop ?? 0);
                // A net of 0 or less leaves the rate at 0. Example for type 3: net 2000 plus VAT
                // 400 gives 2400, and an amount of 120 gives a rate of 5.
                if (net > 0)
                    GenelIskontoOran = val * 100 / net;
            }

            // The second pass applies the new rate to every line. Each KalemHesapla also re-sums
            // the totals, and the final ToplamHesapla sums without an editing row.
            foreach (var item in TalepDetDataSource)
                KalemHesapla(item);
            ToplamHesapla();
        }

        /// <summary>
        /// Blocking call. A non-OK status or any other DURUM gives an empty list.
        /// </summary>
        protected virtual List<StoklotNewModel> GetBirimler(int? stokId)
        {
            // A null stock id returns an empty list without calling the API.
            if (stokId != null)
            {
                var result = Api.Send<List<StoklotNewModel>>(EndPoints.StokLotGetListNew, ("stokId", stokId.ToString()));
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KART))
                    return result.Response?.ICERIK?.ToList() ?? new();
            }

            return new List<StoklotNewModel>();
        }

        /// <summary>
        /// A unit missing from the stock's unit list leaves the row's unit fields as they were.
        /// </summary>
        protected virtual async Task ChangeRowField(TalepDetayModel row, string fieldName)
        {
            // Only a change to sabirim on a row with a stock looks up the unit. Every field
            // change, this one included, ends in KalemHesapla.
            if (fieldName == "sabirim" && row.sid != null)
            {
                var birim = GetBirimler(row.sid).FirstOrDefault(l => l.a_1birim == row.sabirim);
                if (birim != null)
                {
                    row.sabirim = birim.a_1birim ?? "";
                    // The unit's multiplier and price replace the row's, and KalemHesapla then
                    // converts that price into a base price with the new multiplier. A null
                    // multiplier converts to 0, which KalemHesapla treats as 1.
                    row.sbrmcarp = Convert.ToDouble(birim.a_1brmcar);
                    row.sbrmfiy = birim.a_sfiyat;
                }
            }

            KalemHesapla(row);
            // The method does all its work synchronously; the await only completes the async
            // signature.
            await Task.CompletedTask;
        }

        protected virtual async Task Grid_OnClickItem<TList>(List<TList> dataSource, GridView grid, string idPropertyName, Type type, int visibleIndex, string fieldName)
        {
            // On a locked document, clicks neither drop rows nor start editing.
            if (grid == null || BelgeKilit)
                return;

            // Rows without a stock are dropped before another row is edited.
            var idProperty = typeof(TList).GetProperty(idPropertyName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            // If the type has no public property with that name, no rows are removed.
            // Convert.ToInt32 throws on a value that is not numeric.
            if (idProperty != null)
            {
                dataSource.RemoveAll(p1 =>
                {
                    var value = idProperty.GetValue(p1);
                    return value == null || Convert.ToInt32(value) == 0;
                });
            }

            // Columns marked with Editor false in TalepDetKolonlar hide their editor. Clicking
            // them still drops the stockless rows but opens no editor.
            var column = grid.GetDataColumns().FirstOrDefault(l => l.FieldName == fieldName);
            if (column != null && column.DataRowEditorVisible)
                await grid.StartEditRowAsync(visibleIndex, fieldName);
        }

        protected virtual async Task Grid_Stok_OnKeyUp(KeyboardEventArgs key)
        {
            // The model is null when no row is being edited, so F7 then does nothing.
            var detay = TalepGrid?.GetEditContext()?.Model as TalepDetayModel;

            if (key.Key == "F7" && detay?.sid != null)
                await DepoSubeBazindaStokMiktariPopup?.SetStok((int)detay.sid);

            if (key.Key == "F3")
                stokSecimi?.TriggerButtonClick();

            // Every key, F7 and F3 included, is also handed to KalemKeyUp.
            await KalemKeyUp(key);
        }

        /// <summary>
        /// "h" removes VAT from the unit price (skdvo 20: 120 gives 100), F4 opens the currency
        /// popup, F6 turns a total price into a unit price (300 for 3 units gives 100).
        /// </summary>
        protected virtual async Task Grid_BrFiyat_OnKeyUp(KeyboardEventArgs key)
        {
            // The price keys act only on an edited row that has a stock.
            if (TalepGrid?.GetEditContext()?.Model is TalepDetayModel satir && satir.sid != null)
            {
                if (key.Key.ToLower() == "h")
                {
                    await JsRuntime.InvokeVoidAsync("window.pressKey", "enter");
                    satir.sbrmfiy = satir.sbrmfiy / (1 + satir.skdvo / 100);
                    KalemHesapla(satir);
                }
                if (key.Key == "F4")
                    DovizBilgisiPopup?.OpenPopup();
                // A null or non-positive quantity fails the check, so F6 never divides by zero.
                if (key.Key == "F6" && satir.sbrmmik > 0)
                {
                    await JsRuntime.InvokeVoidAsync("window.pressKey", "enter");
                    satir.sbrmfiy = satir.sbrmfiy / satir.sbrmmik;
                    KalemHesapla(satir);
                }
            }

            await KalemKeyUp(key);
        }

        protected virtual void DovizBilgisiPopup_Selected((DovizResultModel doviz, double kur, double tutar, double dovizliTutar) secim)
        {
            // The selection is dropped when no row is being edited.
            if (TalepGrid?.GetEditContext()?.Model is TalepDetayModel satir)
            {
                // A null currency gives type 0 and a null name. A rate of 0 is turned into 1 by
                // KalemHesapla. tutar replaces the unit price, and the amounts are re-priced from
                // it.
                satir.sdovtur = secim.doviz?.id ?? 0;
                satir.sdovadi = secim.doviz?.adi;
                satir.sdovkur = secim.kur;
                satir.sbrmfiy = secim.tutar;
                KalemHesapla(satir);
            }
        }

        #region Render pieces

        /// <summary>
        /// The line columns in grid order; the edit cells are drawn by GridCellEditTemplate by
        /// field name, the amounts are computed by KalemHesapla.
        /// </summary>
        private static readonly (string Caption, string CaptionSuffix, string FieldName, bool Visible, bool Numeric, bool Editor)[] TalepDetKolonlar =
        {
            ("sira", "", "sirano", true, false, false),
            ("stokkodu", "", "skod", true, false, true),
            ("stokadi", "", "sadi", true, false, true),
            ("imiktar", "", "sbrmmik", true, true, true),
            ("ibirim", "", "sabirim", true, false, true),
            ("ibirimfiyat", "", "sbrmfiy", true, true, true),
            ("kdv", "", "skdvo", true, true, true),
            ("isk", "", "sisko", true, true, true),
            ("tutar", "", "stutar", true, true, false),
            ("iskontotutari", "", "a_isktop", true, true, false),
            ("kdvtutari", "", "a_kdvtop", true, true, false),
            ("satirtutari", "", "a_tuttop", true, true, false),
            ("isk", " 1", "sisko1", false, true, true),
            ("isk", " 2", "sisko2", false, true, true),
            ("isk", " 3", "sisko3", false, true, true),
            ("isk", " 4", "sisko4", false, true, true),
            ("isk", " 5", "sisko5", false, true, true),
            ("satirindirimi", "", "a_indirim", false, true, true),
            ("gisktutari", "", "a_giskonto", false, true, false),
            ("dovizturu", "", "sdovadi", false, false, true),
            ("dovizkuru", "", "sdovkur", false, true, true),
            ("dovizbirimfiyat", "", "sdovtutharic", false, true, true),
            ("tevkifatorani", "", "a_kdvtevora", false, true, true),
            ("stokaciklama", "", "a_acik", false, false, true),
            ("proje", "", "proje_kod", false, false, true),
            ("projeaciklamasi", "", "proje_aciklama", false, false, false),
        };

        /// <summary>
        /// Draws the selection column and the command column, then one data column for each
        /// TalepDetKolonlar entry, in table order.
        /// </summary>
        private void GridColumnsContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridSelectionColumn>(210);
            builder.AddComponentParameter(211, "Width", "20px");
            builder.CloseComponent();

            // The plus button raises an Insert key so that a new line goes through Grid_KeyUp like
            // the keyboard shortcut; the trash button removes the row it is drawn in.
            builder.OpenComponent<DxGridCommandColumn>(212);
            builder.AddComponentParameter(213, "Width", "65px");
            builder.AddComponentParameter(214, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => b =>
                GridIkonButon(b, "fa-plus", () => Grid_KeyUp<TalepDetayModel>(new KeyboardEventArgs { Key = "Insert" }, TalepDetDataSource, TalepGrid, "sid", typeof(int?)))));
            // After the delete, totals are summed from the list alone, since no row is being
            // edited.
            builder.AddComponentParameter(215, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => b =>
                GridIkonButon(b, "fa-trash-alt", () => { DeleteTalepDet(context.VisibleIndex); ToplamHesapla(); return Task.CompletedTask; })));
            builder.CloseComponent();

            // The caption is the localized name plus the suffix, so the extra discount columns
            // read like "isk 1". Hidden columns get Visible false, numeric ones use N2 aligned
            // right, and non-editor ones get DataRowEditorVisible false, which Grid_OnClickItem
            // checks.
            foreach (var kolon in TalepDetKolonlar)
            {
                builder.OpenComponent<DxGridDataColumn>(216);
                builder.AddComponentParameter(217, "Caption", $"{Localizer[kolon.Caption]}{kolon.CaptionSuffix}");
                builder.AddComponentParameter(218, "FieldName", kolon.FieldName);
                builder.AddComponentParameter(219, "MinWidth", 90);
                if (!kolon.Visible)
                    builder.AddComponentParameter(220, "Visible", false);
                if (kolon.Numeric)
                {
                    builder.AddComponentParameter(221, "DisplayFormat", "N2");
                    builder.AddComponentParameter(222, "TextAlignment", GridTextAlignment.Right);
                }
                if (!kolon.Editor)
                    builder.AddComponentParameter(223, "DataRowEditorVisible", false);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// When BelgeKilit is set, no onclick attribute is added and the icon is muted, so clicking
        /// does nothing.
        /// </summary>
        private void GridIkonButon(RenderTreeBuilder builder, string icon, Func<Task> onClick)
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "style", "text-decoration: none;");
            builder.AddAttribute(2, "class", BelgeKilit ? "" : "cursor-pointer");
            if (!BelgeKilit)
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.OpenElement(4, "i");
            builder.AddAttribute(5, "class", (BelgeKilit ? "text-muted" : "text-primary") + $" fas {icon} user-select-none fs-2");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The grid's alignment class tells right-aligned columns apart so their text is pushed to
        /// the end. The whole cell is clickable and starts editing on that cell's field through
        /// Grid_OnClickItem.
        /// </summary>
        private RenderFragment GridCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            string alignClass = TalepGrid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";
            builder.OpenElement(669, "span");
            builder.AddAttribute(670, "class", "d-block fs-6 h-100 ps-1 w-100");
            builder.AddAttribute(671, "tabindex", "-1");
            builder.AddAttribute(672, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Grid_OnClickItem<TalepDetayModel>(TalepDetDataSource, TalepGrid, "sid", typeof(int?), context.VisibleIndex, context.DataColumn.FieldName)));
            builder.OpenElement(673, "span");
            builder.AddAttribute(674, "class", "align-items-center d-flex h-100 w-100 " + alignClass);
            builder.AddContent(675, context.DisplayText);
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Binds one input to a Talep field through the setter and expression. A change only sets
        /// the field; nothing is re-priced. The input is read-only while BelgeKilit is set.
        /// </summary>
        private void DetayInput<TValue>(RenderTreeBuilder builder, string label, TValue value, Action<TValue> valueChanged, Expression<Func<TValue>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<TValue>>(0);
            builder.AddComponentParameter(1, "Label", (string)Localizer[label]);
            builder.AddComponentParameter(2, "ReadOnly", BelgeKilit);
            builder.AddComponentParameter(3, "DivCssClass", "align-items-center col-12 d-flex p-2");
            builder.AddComponentParameter(4, "Value", value);
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<TValue>(this, valueChanged));
            builder.AddComponentParameter(6, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Three columns: six discount rates, six term descriptions, and the note and
        /// delivery-place texts. KalemHesapla reads none of the a_isk_oran fields, so editing them
        /// does not re-price the lines.
        /// </summary>
        private void GenelBilgilerContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(895, "div");
            builder.AddAttribute(896, "class", "row mx-2");

            builder.OpenElement(897, "div");
            builder.AddAttribute(898, "class", "col-md-4 col-12");
            DetayInput(builder, "iskonto1", Talep.a_isk_oran, v => Talep.a_isk_oran = v, () => Talep.a_isk_oran);
            DetayInput(builder, "iskonto2", Talep.a_isk_oran2, v => Talep.a_isk_oran2 = v, () => Talep.a_isk_oran2);
            DetayInput(builder, "iskonto3", Talep.a_isk_oran3, v => Talep.a_isk_oran3 = v, () => Talep.a_isk_oran3);
            DetayInput(builder, "iskonto4", Talep.a_isk_oran4, v => Talep.a_isk_oran4 = v, () => Talep.a_isk_oran4);
            DetayInput(builder, "iskonto5", Talep.a_isk_oran5, v => Talep.a_isk_oran5 = v, () => Talep.a_isk_oran5);
            DetayInput(builder, "iskonto6", Talep.a_isk_oran6, v => Talep.a_isk_oran6 = v, () => Talep.a_isk_oran6);
            builder.CloseElement();

            builder.OpenElement(899, "div");
            builder.AddAttribute(900, "class", "col-md-4 col-12");
            DetayInput(builder, "vade1aciklama", Talep.a_aciklama1, v => Talep.a_aciklama1 = v, () => Talep.a_aciklama1);
            DetayInput(builder, "vade2aciklama", Talep.a_aciklama2, v => Talep.a_aciklama2 = v, () => Talep.a_aciklama2);
            DetayInput(builder, "vade3aciklama", Talep.a_aciklama3, v => Talep.a_aciklama3 = v, () => Talep.a_aciklama3);
            DetayInput(builder, "vade4aciklama", Talep.a_aciklama4, v => Talep.a_aciklama4 = v, () => Talep.a_aciklama4);
            DetayInput(builder, "vade5aciklama", Talep.a_aciklama5, v => Talep.a_aciklama5 = v, () => Talep.a_aciklama5);
            DetayInput(builder, "vade6aciklama", Talep.a_aciklama6, v => Talep.a_aciklama6 = v, () => Talep.a_aciklama6);
            builder.CloseElement();

            builder.OpenElement(901, "div");
            builder.AddAttribute(902, "class", "col-md-4 col-12");
            DetayInput(builder, "aciklama", Talep.a_ack, v => Talep.a_ack = v, () => Talep.a_ack);
            DetayInput(builder, "teslimyeri", Talep.a_notlar, v => Talep.a_notlar = v, () => Talep.a_notlar);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Draws only two empty columns, an eight-wide and a four-wide one, with no inputs.
        /// </summary>
        private void BelgeTurBilgisiContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(926, "div");
            builder.AddAttribute(927, "class", "row mx-2");
            builder.OpenElement(928, "div");
            builder.AddAttribute(929, "class", "col-md-8 col-12");
            builder.CloseElement();
            builder.OpenElement(930, "div");
            builder.AddAttribute(931, "class", "col-md-4 col-12");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Four special-code inputs, each in a quarter-width column on medium screens and up.
        /// </summary>
        private void OzelKodBilgisiContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(940, "div");
            builder.AddAttribute(941, "class", "row mx-2");
            builder.OpenElement(942, "div");
            builder.AddAttribute(943, "class", "col-md-3 col-12");
            DetayInput(builder, "ozelkod1", Talep.ozelkod1, v => Talep.ozelkod1 = v, () => Talep.ozelkod1);
            builder.CloseElement();
            builder.OpenElement(944, "div");
            builder.AddAttribute(945, "class", "col-md-3 col-12");
            DetayInput(builder, "ozelkod2", Talep.ozelkod2, v => Talep.ozelkod2 = v, () => Talep.ozelkod2);
            builder.CloseElement();
            builder.OpenElement(946, "div");
            builder.AddAttribute(947, "class", "col-md-3 col-12");
            DetayInput(builder, "ozelkod3", Talep.ozelkod3, v => Talep.ozelkod3 = v, () => Talep.ozelkod3);
            builder.CloseElement();
            builder.OpenElement(948, "div");
            builder.AddAttribute(949, "class", "col-md-3 col-12");
            DetayInput(builder, "ozelkod4", Talep.ozelkod4, v => Talep.ozelkod4 = v, () => Talep.ozelkod4);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The header rate edited here is not read by ToplamHesapla, which uses each line's
        /// a_kdvtevora. The amount beside it shows a_kdvtevtut as ToplamHesapla last wrote it.
        /// </summary>
        private void FaturaTevkifatBilgileriContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(986, "div");
            builder.AddAttribute(987, "class", "row mx-2");
            builder.OpenElement(988, "div");
            builder.AddAttribute(989, "class", "col-md-4 col-12");
            DetayInput(builder, "tevkifatorani", Talep.a_kdvtevora, v => Talep.a_kdvtevora = v, () => Talep.a_kdvtevora);
            builder.CloseElement();
            builder.OpenElement(990, "div");
            builder.AddAttribute(991, "class", "col-md-4 col-12");
            // This input is read-only and has no ValueChanged, so it only displays the amount.
            builder.OpenComponent<QUAVINEXInput<double>>(992);
            builder.AddComponentParameter(993, "Label", (string)Localizer["tevkifattutari"]);
            builder.AddComponentParameter(994, "ReadOnly", true);
            builder.AddComponentParameter(995, "DisplayFormat", "N2");
            builder.AddComponentParameter(996, "DivCssClass", "align-items-center col-12 d-flex p-2");
            builder.AddComponentParameter(997, "Value", Talep.a_kdvtevtut);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The body that renderBody (a loading-panel wrapper no drawing of this page uses; the
        /// code-built page wraps its body inline) puts in the panel: the general details.
        /// </summary>
        private void renderBodyContent(RenderTreeBuilder builder)
        {
            GenelBilgilerContent(builder);
        }

        #endregion
    }
}
