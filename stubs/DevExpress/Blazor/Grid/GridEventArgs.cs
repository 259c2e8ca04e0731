// Stand-in for the DevExpress grid, written from the callers: the grid's event arguments.
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor
{
    public class GridRowClickEventArgs : EventArgs
    {
        public GridRowClickEventArgs(IGrid grid, int visibleIndex, IGridColumn column, MouseEventArgs mouseEventArgs)
        {
            Grid = grid; VisibleIndex = visibleIndex; Column = column; MouseEventArgs = mouseEventArgs;
        }
        public IGrid Grid { get; }
        public int VisibleIndex { get; }
        public IGridColumn Column { get; }
        public MouseEventArgs MouseEventArgs { get; }
    }

    public class GridCustomizeEditModelEventArgs : EventArgs
    {
        public IGrid Grid { get; init; }
        public object EditModel { get; set; }
        public object DataItem { get; init; }
        public bool IsNew { get; init; }
    }

    public class GridEditModelSavingEventArgs : EventArgs
    {
        public IGrid Grid { get; init; }
        public object EditModel { get; init; }
        public object DataItem { get; init; }
        public bool IsNew { get; init; }
        public EditContext EditContext { get; init; }
        public bool Cancel { get; set; }
    }

    public class GridDataItemDeletingEventArgs : EventArgs
    {
        public IGrid Grid { get; init; }
        public object DataItem { get; init; }
        public bool Cancel { get; set; }
    }

    public class GridCustomizeElementEventArgs : EventArgs
    {
        public IGrid Grid { get; init; }
        public GridElementType ElementType { get; init; }
        public int VisibleIndex { get; init; }
        public IGridColumn Column { get; init; }
        public string CssClass { get; set; }
        public string Style { get; set; }
    }

    public class GridFocusedRowChangedEventArgs : EventArgs
    {
        public IGrid Grid { get; init; }
        public int VisibleIndex { get; init; }
        public object DataItem { get; init; }
    }

    public class GridUnboundColumnDataEventArgs : EventArgs
    {
        private readonly Func<string, object> rowValue;
        internal GridUnboundColumnDataEventArgs(string fieldName, object dataItem, Func<string, object> rowValue)
        {
            FieldName = fieldName; DataItem = dataItem; this.rowValue = rowValue;
        }
        public string FieldName { get; }
        public object DataItem { get; }
        public object Value { get; set; }
        public object GetRowValue(string fieldName) => rowValue(fieldName);
    }

    public class GridCustomizeFilterRowEditorEventArgs : EventArgs
    {
        public IGrid Grid { get; init; }
        public string FieldName { get; init; }
        public object EditSettings { get; set; }
    }

    public class GridItemsDroppedEventArgs : EventArgs
    {
        private readonly Func<int> targetIndex;
        internal GridItemsDroppedEventArgs(IReadOnlyList<object> droppedItems, object targetItem, Func<int> targetIndex)
        {
            DroppedItems = droppedItems; TargetItem = targetItem; this.targetIndex = targetIndex;
        }
        public IReadOnlyList<object> DroppedItems { get; }
        public object TargetItem { get; }
        public Task<int> GetTargetDataSourceIndexAsync() => Task.FromResult(targetIndex());
    }

    public class GridCustomDataSourceExceptionHandlerArgs : EventArgs
    {
        public GridCustomDataSourceExceptionHandlerArgs(Exception exception) => Exception = exception;
        public Exception Exception { get; }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.Blazor
{
    public class GridEditNewItemEventArgs : EventArgs
    {
        public IGrid Grid { get; init; }
        public object NewItem { get; set; }
    }
}
