// Stand-in for the DevExpress grid, written from the callers: the data-layer sort order and group
// interval that grid columns take.
namespace DevExpress.Data
{
    // The callers hand ColumnSortOrder to DxGridDataColumn.SortOrder, whose type is the grid's own
    // GridColumnSortOrder, so the value converts to it.
    public readonly struct ColumnSortOrder : IEquatable<ColumnSortOrder>
    {
        private readonly DevExpress.Blazor.GridColumnSortOrder value;
        private ColumnSortOrder(DevExpress.Blazor.GridColumnSortOrder value) => this.value = value;

        public static readonly ColumnSortOrder None = new(DevExpress.Blazor.GridColumnSortOrder.None);
        public static readonly ColumnSortOrder Ascending = new(DevExpress.Blazor.GridColumnSortOrder.Ascending);
        public static readonly ColumnSortOrder Descending = new(DevExpress.Blazor.GridColumnSortOrder.Descending);

        public static implicit operator DevExpress.Blazor.GridColumnSortOrder(ColumnSortOrder order) => order.value;
        public bool Equals(ColumnSortOrder other) => value == other.value;
        public override bool Equals(object obj) => obj is ColumnSortOrder o && Equals(o);
        public override int GetHashCode() => (int)value;
        public static bool operator ==(ColumnSortOrder a, ColumnSortOrder b) => a.Equals(b);
        public static bool operator !=(ColumnSortOrder a, ColumnSortOrder b) => !a.Equals(b);
        public override string ToString() => value.ToString();
    }

    public enum ColumnGroupInterval { Default, Value }
}
