/*
 * Builds the recipe detail grid's columns and handles keyboard movement between its rows. A static
 * table of column descriptors drives a loop that adds one DevExpress data column per entry. These
 * come after a command column and a fixed row-number column. The command column's icons feed the
 * same handlers as the keyboard: the header plus icon sends a synthetic Insert key to
 * KeyUpDetInputs, and trash icons pass the row's visible index to DeleteReceteDet. Edit
 * cancelling, focus changes and edit starts go through the shared grid field.
 */
using Client.Components.Interface;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Localization;

namespace Client.Pages.Uretim.Recete
{
    public partial class ReceteKayit : IDisposable, ITabLayoutPage
    {
        /// <summary>
        /// Caption is a localizer key, not display text. The defaults describe a shown, editable
        /// column, so table entries spell out only what differs.
        /// </summary>
        private sealed record ReceteDetColumn(string Caption, string FieldName, int MinWidth, string? DisplayFormat = null, bool Visible = true, bool EditorVisible = true);

        /// <summary>
        /// Array order is the on-screen column order after the command and sira_no columns. Entries
        /// with Visible false stay in the grid's column set but are not displayed.
        /// </summary>
        private static readonly ReceteDetColumn[] ReceteDetColumns =
        {
            new("tur", "tur", 90),
            new("stokid", "stok_id", 100, Visible: false, EditorVisible: false),
            new("kodu", "stok_kod", 100),
            new("stokadi", "stok_adi", 160, EditorVisible: false),
            new("birimmiktar", "stok_birim_miktari", 90, "N2"),
            new("anabirimmiktar", "miktar", 90, "N2", Visible: false, EditorVisible: false),
            new("birim", "stok_birim", 100),
            new("birimcarpani", "stok_birim_carpani", 90, "N2", Visible: false, EditorVisible: false),
            new("birimmaliyet", "birim_maliyeti", 90, "N2"),
            new("tutar", "tutar", 90, "N2", EditorVisible: false),
            new("en", "eni", 90),
            new("boy", "boyu", 90),
            new("yukseklik", "yukseklik", 90),
            new("miktarm2", "miktar_metrekare", 90),
            new("miktarm3", "miktar_metrekup", 90),
            new("miktarorani", "miktar_orani", 90),
            new("dovizlibirimmaliyet", "doviz_birim_maliyeti", 90, "N2"),
            new("malzemeturu", "malzeme_turu", 90, EditorVisible: false),
            new("paketler", "paketler", 110),
            new("maliyet", "maliyet", 90, "N2"),
            new("dovizlimaliyet", "doviz_maliyet", 90, "N2"),
            new("maliyetdagilimorani", "maliyet_dagilim_orani", 90, "N2"),
            new("ambar", "ambar", 110),
            new("istasyon", "istasyon", 110),
            new("islemsirasi", "islem_sirasi", 110),
            new("izleme", "izleme", 110, EditorVisible: false),
            new("ekaciklamalar", "ek_aciklamalar", 120),
            new("varyantkodu", "varyant_kodu", 90),
            new("varyantadi", "varyant_adi", 100),
            new("dovizturu", "doviz_id", 100),
            new("doviztoplami", "doviz_tutari", 90),
            new("dovizkuru", "doviz_kuru", 90),
        };

        /// <summary>
        /// Sequence numbers restart at 0 because each call writes into its own template fragment,
        /// not into the outer column builder.
        /// </summary>
        private static void RenderIconLink(RenderTreeBuilder builder, EventCallback<MouseEventArgs> onClick, string iconClass)
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "style", "text-decoration: none;");
            builder.AddAttribute(2, "class", "cursor-pointer");
            builder.AddAttribute(3, "onclick", onClick);
            builder.AddMarkupContent(4, $"<i class=\"text-primary fas {iconClass} user-select-none fs-2\"></i>");
            builder.CloseElement();
        }

        private void BuildReceteDetColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridCommandColumn>(0);
            builder.AddComponentParameter(1, "Width", "60px");
            // The plus icon reuses the keyboard path. The synthetic Insert key makes
            // KeyUpDetInputs call AddReceteDet, and the navigation code that follows matches none
            // of its arrow cases.
            builder.AddAttribute(2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header =>
                RenderIconLink(header,
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => KeyUpDetInputs(new KeyboardEventArgs { Key = "Insert" })),
                    "fa-plus")));
            // Passes the row's visible index to DeleteReceteDet. That index is the row's position
            // in the current sorted view.
            builder.AddAttribute(3, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
                RenderIconLink(cell,
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteReceteDet(context.VisibleIndex)),
                    "fa-trash-alt")));
            builder.AddAttribute(4, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cell =>
                RenderIconLink(cell,
                    EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        // When the edited row has no data item behind it, there is nothing to
                        // delete, so the edit is only cancelled. The null-coalescing keeps the
                        // await valid when grid is null.
                        if (context.DataItem == null)
                        {
                            await (grid?.CancelEditAsync() ?? Task.CompletedTask);
                        }
                        else
                        {
                            DeleteReceteDet(context.VisibleIndex);
                        }
                    }),
                    "fa-trash-alt")));
            builder.CloseComponent();

            // The row-number column sorts ascending by raw value, so rows keep their sira_no
            // order. It shows no decimals (N0) and is left out of the row editor.
            builder.OpenComponent<DxGridDataColumn>(10);
            builder.AddComponentParameter(11, "Caption", (string)Localizer["sirano"]);
            builder.AddComponentParameter(12, "FieldName", "sira_no");
            builder.AddComponentParameter(13, "Width", "auto");
            builder.AddComponentParameter(14, "MinWidth", 70);
            builder.AddComponentParameter(15, "AllowSort", (bool?)true);
            builder.AddComponentParameter(16, "SortMode", GridColumnSortMode.Value);
            builder.AddComponentParameter(17, "SortOrder", GridColumnSortOrder.Ascending);
            builder.AddComponentParameter(18, "DisplayFormat", "N0");
            builder.AddComponentParameter(19, "DataRowEditorVisible", false);
            builder.CloseComponent();

            // Each iteration reuses sequence numbers 20 to 27. Blazor matches repeated frames by
            // their order, which is the usual pattern for loops.
            foreach (var column in ReceteDetColumns)
            {
                builder.OpenComponent<DxGridDataColumn>(20);
                builder.AddComponentParameter(21, "Caption", (string)Localizer[column.Caption]);
                builder.AddComponentParameter(22, "FieldName", column.FieldName);
                builder.AddComponentParameter(23, "Width", "auto");
                builder.AddComponentParameter(24, "MinWidth", column.MinWidth);
                // Optional parameters are added only when they differ from the defaults, so
                // otherwise the grid's own defaults apply.
                if (column.DisplayFormat != null)
                    builder.AddComponentParameter(25, "DisplayFormat", column.DisplayFormat);
                if (!column.Visible)
                    builder.AddComponentParameter(26, "Visible", false);
                if (!column.EditorVisible)
                    builder.AddComponentParameter(27, "DataRowEditorVisible", false);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Insert adds a row, and Escape cancels the edit without awaiting it. Arrow keys move the
        /// focus to the neighbouring row and open that row for editing.
        /// </summary>
        async Task KeyUpDetInputs(KeyboardEventArgs args)
        {
            if (args.Key == "Insert") AddReceteDet();
            else if (args.Key == "Escape")
            {
                grid?.CancelEditAsync();
            }
            int rowIndex;
            rowIndex = grid.GetFocusedMasterRowVisibleIndex();
                // The break after the switch ends the loop on its first pass. So the switch runs
                // at most once, and not at all when the grid has no visible rows.
                for (int i = 0; i < grid.GetVisibleRowCount(); i++)
                {
                    switch (args.Key)
                    {
                        case "ArrowDown":
                            // Moves down only when a row exists below. With 5 visible rows, index
                            // 3 passes (3 <= 3) and moves to 4, while index 4 stays put.
                            if (rowIndex <= grid.GetVisibleRowCount() - 2)
                            {
                                rowIndex = grid.GetFocusedMasterRowVisibleIndex();
                                grid.FocusMasterRow(rowIndex + 1);
                                // Focus change and edit start are wrapped in BeginUpdate/EndUpdate
                                // so the grid applies them together. StartEditRowAsync is not
                                // awaited.
                                grid.BeginUpdate();
                                grid.StartEditRowAsync(rowIndex + 1);
                                grid.EndUpdate();
                            }
                            break;

                        case "ArrowUp":
                            // Index 0 is the top row, so moving up needs the focused index to be
                            // at least 1.
                            if (rowIndex >= 1)
                            {
                                rowIndex = grid.GetFocusedMasterRowVisibleIndex();
                                grid.FocusMasterRow(rowIndex - 1);
                                grid.BeginUpdate();
                                grid.StartEditRowAsync(rowIndex - 1);
                                grid.EndUpdate();
                            }
                            break;
                    } break;
                }
        }
    }
}
