// Stand-in for the DevExpress grid, written from the callers: the data-layer sort order and group
// interval that grid columns take.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum ColumnGroupInterval { Default, Value }
}
