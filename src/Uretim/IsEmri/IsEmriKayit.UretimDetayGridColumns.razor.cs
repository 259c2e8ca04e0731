/*
 * Builds the column layout of a DevExpress detail grid as a render fragment: a command column for
 * adding, deleting and cancelling rows, followed by data columns bound by field name to the row
 * objects. The command templates call KeyUpDetayInputs, DeleteUretimDetay and the grid2 reference,
 * which are all members of this partial class. Each data column sets a localized caption, an
 * automatic width with a pixel minimum, and in some cases a numeric display format, initial
 * hiding, or an editor hidden in the edit row.
 */
using QUAVINEXModels;
using Client.Components.General;
using Client.Components.Interface;
using Client.Services;
using DevExpress.Blazor;
using Fleck;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;





namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {

        /// <summary>
        /// The property is expression-bodied, so each read returns a new delegate that rebuilds the
        /// same frames. Sequence numbers are literals that rise in source order, so Blazor's diff
        /// can match frames between renders. A new column must take numbers that keep this order
        /// and must not reuse any existing number.
        /// </summary>
        RenderFragment UretimDetayGridColumns => builder =>
        {


            // Komut kolonu
            builder.OpenComponent<DxGridCommandColumn>(0);
            // The fixed 60px width leaves room for one icon, unlike the data columns, which size
            // automatically.
            builder.AddComponentParameter(1, "Width", "60px");

            // The cast is needed because AddComponentParameter takes object, and a lambda has no
            // type until it is given a concrete delegate type.
            builder.AddComponentParameter(2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context =>
                (builder2 =>
                {
                    // The template has its own builder, so its sequence numbers start again at 0
                    // without clashing with the outer builder's numbers.
                    builder2.OpenElement(0, "a");
                    builder2.AddAttribute(1, "style", "text-decoration: none;");
                    builder2.AddAttribute(2, "class", "cursor-pointer");
                    // Clicking the plus icon calls the keyboard handler with a synthesized
                    // argument whose Key is "Insert". This sends a mouse click and the Insert key
                    // down the same path. Because `this` is the callback receiver, the component
                    // re-renders after the awaited call finishes.
                    builder2.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await KeyUpDetayInputs(new() { Key = "Insert" })));
                    // The icon is emitted as one static markup frame, not as separate elements,
                    // because it holds no dynamic values.
                    builder2.AddMarkupContent(4, "<i class=\"text-primary fas fa-plus user-select-none fs-2\"></i>");
                    builder2.CloseElement();
                })
            ));
            // The display template puts a trash icon on every row that is not being edited.
            builder.AddComponentParameter(3, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context =>
                (builder2 =>
                {
                    builder2.OpenElement(0, "a");
                    builder2.AddAttribute(1, "style", "text-decoration: none;");
                    builder2.AddAttribute(2, "class", "cursor-pointer");
                    builder2.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        // The grid's VisibleIndex is passed. It counts rows in the current
                        // displayed order, which is sorted ascending by sira_no. It is not a
                        // position in the underlying list.
                        DeleteUretimDetay(context.VisibleIndex);
                    }));
                    builder2.AddMarkupContent(4, "<i class=\"text-primary fas fa-trash-alt user-select-none fs-2\"></i>");
                    builder2.CloseElement();
                })
            ));
            // The edit template replaces the trash icon in the row that is currently being edited,
            // so the command stays available during editing.
            builder.AddComponentParameter(4, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context =>
                (builder2 =>
                {
                    builder2.OpenElement(0, "a");
                    builder2.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        // A null DataItem means the edit row has no existing item behind it, such
                        // as a row being inserted. In that case the edit is cancelled instead of
                        // deleting anything.
                        if (context.DataItem == null)
                        {
                            await grid2?.CancelEditAsync()!;
                        }
                        else
                        {
                            DeleteUretimDetay(context.VisibleIndex);
                        }
                    }));
                    // Here the attributes come after onclick, unlike the other templates.
                    // Attribute order does not change the rendered result as long as the sequence
                    // numbers keep rising.
                    builder2.AddAttribute(2, "style", "text-decoration: none;");
                    builder2.AddAttribute(3, "class", "cursor-pointer");
                    builder2.AddMarkupContent(4, "<i class=\"text-primary fas fa-trash-alt user-select-none fs-2\"></i>");
                    builder2.CloseElement();
                })
            ));

            // This closes the command column. Every OpenComponent must be paired with a
            // CloseComponent before the next sibling column opens.
            builder.CloseComponent();



            // Kolonlar
            builder.AddMarkupContent(5, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(6);

            // The localizer returns a LocalizedString. The explicit string cast passes plain text
            // to Caption instead of the wrapper object. A missing resource key falls back to the
            // key text itself.
            builder.AddComponentParameter(7, "Caption", (string)Localizer["sirano"]);

            // FieldName is matched to a property of the row objects at runtime, so a misspelled
            // name does not cause a compile error.
            builder.AddComponentParameter(8, "FieldName", "sira_no");

            // An "auto" width lets the grid size the column, and MinWidth sets a floor in pixels,
            // here 70.
            builder.AddComponentParameter(9, "Width", "auto");

            builder.AddComponentParameter(10, "MinWidth", 70);

            builder.AddComponentParameter(11, "AllowSort", true);

            // Sorting by Value uses the raw field value, not the display text. This matters for
            // numbers: sorted as text, "10" would come before "9".
            builder.AddComponentParameter(12, "SortMode", GridColumnSortMode.Value);

            // This sets the initial sort, so rows appear in ascending sira_no order when first
            // shown.
            builder.AddComponentParameter(13, "SortOrder", GridColumnSortOrder.Ascending);

            // N0 shows the number with group separators and no decimals, so a sira_no of 7
            // displays as "7".
            builder.AddComponentParameter(14, "DisplayFormat", "N0");

            // The column has no editor in the edit row, so sira_no is shown but cannot be typed
            // into there.
            builder.AddComponentParameter(15, "DataRowEditorVisible", false);

            builder.CloseComponent();




            builder.AddMarkupContent(16, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(17);

            builder.AddComponentParameter(18, "Caption", (string)Localizer["tur"]);

            // The tur column sets no editor visibility or format, so it uses the grid's defaults.
            builder.AddComponentParameter(19, "FieldName", "tur");

            builder.AddComponentParameter(20, "Width", "auto");

            builder.AddComponentParameter(21, "MinWidth", 130);

            builder.CloseComponent();




            builder.AddMarkupContent(22, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(23);

            builder.AddComponentParameter(24, "Caption", (string)Localizer["stokid"]);

            builder.AddComponentParameter(25, "FieldName", "stok_id");

            builder.AddComponentParameter(26, "Width", "auto");

            builder.AddComponentParameter(27, "MinWidth", 100);

            // A hidden column stays bound to stok_id. Only its display is suppressed, and it also
            // has no editor in the edit row.
            builder.AddComponentParameter(28, "Visible", false);

            builder.AddComponentParameter(29, "DataRowEditorVisible", false);

            builder.CloseComponent();





            builder.AddMarkupContent(30, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(31);

            builder.AddComponentParameter(32, "Caption", (string)Localizer["kodu"]);

            builder.AddComponentParameter(33, "FieldName", "stok_kod");

            builder.AddComponentParameter(34, "Width", "auto");

            builder.AddComponentParameter(35, "MinWidth", 100);

            builder.CloseComponent();




            builder.AddMarkupContent(36, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(37);

            builder.AddComponentParameter(38, "Caption", (string)Localizer["stokadi"]);

            builder.AddComponentParameter(39, "FieldName", "stok_adi");

            builder.AddComponentParameter(40, "Width", "auto");

            builder.AddComponentParameter(41, "MinWidth", 160);

            // The stock name is shown for display only, while the stok_kod column above has an
            // editor.
            builder.AddComponentParameter(42, "DataRowEditorVisible", false);

            builder.CloseComponent();




            builder.AddMarkupContent(43, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(44);

            builder.AddComponentParameter(45, "Caption", (string)Localizer["birimmiktar"]);

            builder.AddComponentParameter(46, "FieldName", "stok_birim_miktari");

            // N2 formats with two decimals and group separators. Under an en-US culture, 1234.5
            // displays as "1,234.50".
            builder.AddComponentParameter(47, "DisplayFormat", "N2");

            builder.AddComponentParameter(48, "Width", "auto");

            builder.AddComponentParameter(49, "MinWidth", 130);

            builder.CloseComponent();




            builder.AddMarkupContent(50, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(51);

            builder.AddComponentParameter(52, "Caption", (string)Localizer["birim"]);

            builder.AddComponentParameter(53, "FieldName", "stok_birim");

            builder.AddComponentParameter(54, "Width", "auto");

            builder.AddComponentParameter(55, "MinWidth", 100);

            builder.CloseComponent();





            builder.AddMarkupContent(56, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(57);

            builder.AddComponentParameter(58, "Caption", (string)Localizer["birimcarpani"]);

            builder.AddComponentParameter(59, "FieldName", "stok_birim_carpani");

            builder.AddComponentParameter(60, "DisplayFormat", "N2");

            builder.AddComponentParameter(61, "Width", "auto");

            builder.AddComponentParameter(62, "MinWidth", 130);

            // The multiplier column is both hidden and without an editor.
            builder.AddComponentParameter(63, "Visible", false);

            builder.AddComponentParameter(64, "DataRowEditorVisible", false);

            builder.CloseComponent();





            builder.AddMarkupContent(65, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(66);

            // The caption key and the field name are independent. This column is bound to miktar,
            // whatever its caption says.
            builder.AddComponentParameter(67, "Caption", (string)Localizer["anabirimmiktar"]);

            builder.AddComponentParameter(68, "FieldName", "miktar");

            builder.AddComponentParameter(69, "DisplayFormat", "N2");

            builder.AddComponentParameter(70, "Width", "auto");

            builder.AddComponentParameter(71, "MinWidth", 130);

            builder.AddComponentParameter(72, "Visible", false);

            builder.AddComponentParameter(73, "DataRowEditorVisible", false);

            builder.CloseComponent();





            builder.AddMarkupContent(74, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(75);

            builder.AddComponentParameter(76, "Caption", (string)Localizer["birimmaliyet"]);

            builder.AddComponentParameter(77, "FieldName", "birim_fiyati");

            builder.AddComponentParameter(78, "DisplayFormat", "N2");

            builder.AddComponentParameter(79, "Width", "auto");

            builder.AddComponentParameter(80, "MinWidth", 130);

            builder.CloseComponent();




            builder.AddMarkupContent(81, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(82);

            builder.AddComponentParameter(83, "Caption", (string)Localizer["dovizturu"]);

            // The column is bound to doviz_id directly and sets no display format of its own.
            builder.AddComponentParameter(84, "FieldName", "doviz_id");

            builder.AddComponentParameter(85, "Width", "auto");

            builder.AddComponentParameter(86, "MinWidth", 100);

            builder.CloseComponent();




            builder.AddMarkupContent(87, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(88);

            builder.AddComponentParameter(89, "Caption", (string)Localizer["dovizlibirimmaliyet"]);

            builder.AddComponentParameter(90, "FieldName", "doviz_birim_fiyati");

            builder.AddComponentParameter(91, "DisplayFormat", "N2");

            builder.AddComponentParameter(92, "Width", "auto");

            builder.AddComponentParameter(93, "MinWidth", 160);

            builder.CloseComponent();




            builder.AddMarkupContent(94, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(95);

            builder.AddComponentParameter(96, "Caption", (string)Localizer["dovizkuru"]);

            // The exchange rate is formatted with N2, so any precision beyond two decimals is
            // rounded in display only. The bound value is unchanged.
            builder.AddComponentParameter(97, "FieldName", "doviz_kur");

            builder.AddComponentParameter(98, "DisplayFormat", "N2");

            builder.AddComponentParameter(99, "Width", "auto");

            builder.AddComponentParameter(100, "MinWidth", 130);

            builder.CloseComponent();




            builder.AddMarkupContent(101, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(102);

            builder.AddComponentParameter(103, "Caption", (string)Localizer["doviztoplami"]);

            builder.AddComponentParameter(104, "FieldName", "doviz_tutari");

            builder.AddComponentParameter(105, "DisplayFormat", "N2");

            builder.AddComponentParameter(106, "Width", "auto");

            builder.AddComponentParameter(107, "MinWidth", 130);

            // The currency total column is hidden and has no editor, like the other hidden columns
            // here.
            builder.AddComponentParameter(108, "Visible", false);

            builder.AddComponentParameter(109, "DataRowEditorVisible", false);

            builder.CloseComponent();





            builder.AddMarkupContent(110, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(111);

            builder.AddComponentParameter(112, "Caption", (string)Localizer["tutar"]);

            builder.AddComponentParameter(113, "FieldName", "tutar");

            builder.AddComponentParameter(114, "DisplayFormat", "N2");

            builder.AddComponentParameter(115, "Width", "auto");

            builder.AddComponentParameter(116, "MinWidth", 130);

            // The tutar column is visible but has no editor, so users can see it but cannot type
            // into it in the edit row.
            builder.AddComponentParameter(117, "DataRowEditorVisible", false);

            builder.CloseComponent();





            builder.AddMarkupContent(118, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(119);

            builder.AddComponentParameter(120, "Caption", (string)Localizer["maliyetturu"]);

            // The cost type column is shown for display only.
            builder.AddComponentParameter(121, "FieldName", "maliyet_turu");

            builder.AddComponentParameter(122, "Width", "auto");

            builder.AddComponentParameter(123, "MinWidth", 130);

            builder.AddComponentParameter(124, "DataRowEditorVisible", false);

            builder.CloseComponent();




            builder.AddMarkupContent(125, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(126);

            builder.AddComponentParameter(127, "Caption", (string)Localizer["aciklama"]);

            builder.AddComponentParameter(128, "FieldName", "aciklama");

            builder.AddComponentParameter(129, "Width", "auto");

            builder.AddComponentParameter(130, "MinWidth", 110);

            builder.AddComponentParameter(131, "DataRowEditorVisible", false);

            builder.CloseComponent();




            builder.AddMarkupContent(132, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(133);

            builder.AddComponentParameter(134, "Caption", (string)Localizer["malzemeturu"]);

            builder.AddComponentParameter(135, "FieldName", "malzeme_turu");

            builder.AddComponentParameter(136, "Width", "auto");

            builder.AddComponentParameter(137, "MinWidth", 130);

            builder.AddComponentParameter(138, "DataRowEditorVisible", false);

            builder.CloseComponent();




            builder.AddMarkupContent(139, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(140);

            // The fire_orani column sets no DisplayFormat, so its value appears in the grid's
            // default formatting.
            builder.AddComponentParameter(141, "Caption", (string)Localizer["fireyuzde"]);

            builder.AddComponentParameter(142, "FieldName", "fire_orani");

            builder.AddComponentParameter(143, "Width", "auto");

            builder.AddComponentParameter(144, "MinWidth", 120);

            builder.CloseComponent();




            builder.AddMarkupContent(145, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(146);

            builder.AddComponentParameter(147, "Caption", (string)Localizer["firemiktar"]);

            builder.AddComponentParameter(148, "FieldName", "fire_miktar");

            builder.AddComponentParameter(149, "Width", "auto");

            builder.AddComponentParameter(150, "MinWidth", 110);

            builder.CloseComponent();





            builder.AddMarkupContent(151, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(152);

            builder.AddComponentParameter(153, "Caption", (string)Localizer["ambar"]);

            // Like doviz_id, the ambar_id column is bound to an identifier field and has an editor
            // in the edit row.
            builder.AddComponentParameter(154, "FieldName", "ambar_id");

            builder.AddComponentParameter(155, "Width", "auto");

            builder.AddComponentParameter(156, "MinWidth", 150);

            builder.CloseComponent();




            builder.AddMarkupContent(157, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(158);

            builder.AddComponentParameter(159, "Caption", (string)Localizer["izleme"]);

            builder.AddComponentParameter(160, "FieldName", "izleme");

            builder.AddComponentParameter(161, "Width", "auto");

            builder.AddComponentParameter(162, "MinWidth", 110);

            builder.AddComponentParameter(163, "DataRowEditorVisible", false);

            builder.CloseComponent();




            builder.AddMarkupContent(164, "\r\n                        ");
            builder.OpenComponent<DxGridDataColumn>(165);

            builder.AddComponentParameter(166, "Caption", (string)Localizer["operasyon"]);

            // This column is bound to _operasyon_list, and its values are presented through the
            // grid's default display for that field.
            builder.AddComponentParameter(167, "FieldName", "_operasyon_list");

            builder.AddComponentParameter(168, "Width", "auto");

            builder.AddComponentParameter(169, "MinWidth", 110);

            // This is the only data column that explicitly sets DataRowEditorVisible to true. The
            // other editable columns rely on the grid's default.
            builder.AddComponentParameter(170, "DataRowEditorVisible", true);

            // This closes the last column. Its sequence numbers end at 170, so a column appended
            // after it should continue from 171.
            builder.CloseComponent();

        };



    }
}
