// Stand-in for the DevExpress grid, written from the callers: the sort order and group interval grid columns take.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum ColumnGroupInterval { Default, Value }
}
