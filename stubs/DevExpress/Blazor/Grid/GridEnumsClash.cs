// Stand-in for the DevExpress grid, written from the callers: the three grid enums whose names
// Client.Components.General.Y_Grid also uses (see /work/tools/CLASH.md).
namespace DevExpress.Blazor
{
    public enum GridSelectionMode { Multiple, Single, None }
    public enum GridEditMode { EditRow, EditCell, EditForm }
    public enum GridColumnSortOrder { None, Ascending, Descending }
}
