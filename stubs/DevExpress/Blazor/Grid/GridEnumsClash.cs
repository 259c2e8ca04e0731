// Stand-in for the DevExpress grid, written from the callers: the grid's sort order and mode names.
// GridSelectionMode and GridEditMode belong to Client.Components.General.Y_Grid, and GridColumnSortOrder
// is also declared there and in Client, so the code reaches this one fully qualified. SelectionMode,
// EditMode and SortOrder take System.Enum and read the value by name, whichever enum it comes from.
namespace DevExpress.Blazor
{
    public enum GridColumnSortOrder { Ascending, Descending }

    internal enum GridSelectionKind { None, Single, Multiple }
    internal enum GridEditKind { None, EditRow, EditCell, EditForm, PopupEditForm }
    internal enum GridSortKind { None, Ascending, Descending }

    internal static class GridEnumNames
    {
        public static GridSelectionKind Selection(Enum value) => value?.ToString() switch
        {
            null => GridSelectionKind.Multiple,
            "None" => GridSelectionKind.None,
            "Multiple" or "MultipleRow" or "MultipleSelectedRows" or "MultipleSelectedDataRowOnClick" => GridSelectionKind.Multiple,
            _ => GridSelectionKind.Single
        };

        public static GridEditKind Edit(Enum value) => value?.ToString() switch
        {
            null => GridEditKind.EditRow,
            "EditCell" => GridEditKind.EditCell,
            "EditRow" or "InlineRow" => GridEditKind.EditRow,
            "EditForm" or "Form" or "InlineEditForm" => GridEditKind.EditForm,
            "PopupEditForm" => GridEditKind.PopupEditForm,
            "None" => GridEditKind.None,
            _ => GridEditKind.EditRow
        };

        public static GridSortKind Sort(Enum value) => value?.ToString() switch
        {
            "Ascending" or "Asc" => GridSortKind.Ascending,
            "Descending" or "DESC" or "Desc" => GridSortKind.Descending,
            _ => GridSortKind.None
        };
    }
}
