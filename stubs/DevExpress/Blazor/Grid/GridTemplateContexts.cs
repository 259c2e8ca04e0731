// Stand-in for the DevExpress grid, written from the callers: the contexts the grid hands to its templates.
using Microsoft.AspNetCore.Components.Forms;

namespace DevExpress.Blazor
{
    public class GridDataColumnCellDisplayTemplateContext
    {
        internal GridDataColumnCellDisplayTemplateContext(IGrid grid, IGridDataColumn column, int visibleIndex, object dataItem, object value, string displayText)
        {
            Grid = grid; DataColumn = column; VisibleIndex = visibleIndex; DataItem = dataItem; Value = value; DisplayText = displayText;
        }
        public IGrid Grid { get; }
        public IGridDataColumn DataColumn { get; }
        public IGridDataColumn Column => DataColumn;
        public int VisibleIndex { get; }
        public object DataItem { get; }
        public object Value { get; }
        public string DisplayText { get; }
        public GridCellEditor Editor => new(Grid, DataColumn, VisibleIndex, DataItem);
    }

    // The editing state of the cell's row: EditModel is the row's edit model while the row is being
    // edited, else null.
    public class GridCellEditor
    {
        internal GridCellEditor(IGrid grid, IGridDataColumn column, int visibleIndex, object dataItem)
        {
            Grid = grid; DataColumn = column; VisibleIndex = visibleIndex; DataItem = dataItem;
        }
        public IGrid Grid { get; }
        public IGridDataColumn DataColumn { get; }
        public int VisibleIndex { get; }
        public object DataItem { get; }
        public object EditModel => Grid != null && (Grid.IsEditingRow(VisibleIndex) || (DataItem == null && Grid.IsEditingNewRow())) ? Grid.GetEditContext()?.Model : null;
    }

    public class GridDataColumnCellEditTemplateContext
    {
        internal GridDataColumnCellEditTemplateContext(IGrid grid, IGridDataColumn column, int visibleIndex, object dataItem, object editModel, EditContext editContext)
        {
            Grid = grid; DataColumn = column; VisibleIndex = visibleIndex; DataItem = dataItem; EditModel = editModel; EditContext = editContext;
        }
        public IGrid Grid { get; }
        public IGridDataColumn DataColumn { get; }
        public IGridDataColumn Column => DataColumn;
        public int VisibleIndex { get; }
        public object DataItem { get; }
        public object EditModel { get; }
        public EditContext EditContext { get; }
        public object Value => GridData.ReadValue(EditModel, DataColumn?.FieldName);
        public string DisplayText => GridData.Format(Value, DataColumn?.DisplayFormat);
        public GridDataColumnCellEditTemplateContext Editor => this;
    }

    public class GridCommandColumnCellDisplayTemplateContext
    {
        internal GridCommandColumnCellDisplayTemplateContext(IGrid grid, IGridCommandColumn column, int visibleIndex, object dataItem)
        {
            Grid = grid; CommandColumn = column; VisibleIndex = visibleIndex; DataItem = dataItem;
        }
        public IGrid Grid { get; }
        public IGridCommandColumn CommandColumn { get; }
        public int VisibleIndex { get; }
        public object DataItem { get; }
    }

    public class GridCommandColumnCellEditTemplateContext
    {
        internal GridCommandColumnCellEditTemplateContext(IGrid grid, IGridCommandColumn column, int visibleIndex, object dataItem, object editModel)
        {
            Grid = grid; CommandColumn = column; VisibleIndex = visibleIndex; DataItem = dataItem; EditModel = editModel;
        }
        public IGrid Grid { get; }
        public IGridCommandColumn CommandColumn { get; }
        public int VisibleIndex { get; }
        public object DataItem { get; }
        public object EditModel { get; }
    }

    public class GridCommandColumnHeaderTemplateContext
    {
        internal GridCommandColumnHeaderTemplateContext(IGrid grid, IGridCommandColumn column) { Grid = grid; CommandColumn = column; }
        public IGrid Grid { get; }
        public IGridCommandColumn CommandColumn { get; }
    }

    public class GridCommandColumnFilterRowCellTemplateContext
    {
        internal GridCommandColumnFilterRowCellTemplateContext(IGrid grid, IGridCommandColumn column) { Grid = grid; CommandColumn = column; }
        public IGrid Grid { get; }
        public IGridCommandColumn CommandColumn { get; }
    }

    public class GridDetailRowTemplateContext
    {
        internal GridDetailRowTemplateContext(IGrid grid, int masterRowVisibleIndex, object dataItem)
        {
            Grid = grid; MasterRowVisibleIndex = masterRowVisibleIndex; DataItem = dataItem;
        }
        public IGrid Grid { get; }
        public int MasterRowVisibleIndex { get; }
        public object DataItem { get; }
    }

    public class GridEditFormTemplateContext
    {
        internal GridEditFormTemplateContext(IGrid grid, int visibleIndex, object dataItem, object editModel, EditContext editContext, IGridDataColumn dataColumn = null)
        {
            Grid = grid; VisibleIndex = visibleIndex; DataItem = dataItem; EditModel = editModel; EditContext = editContext; DataColumn = dataColumn;
        }
        // The row being edited; null while a new row is edited.
        public object EditItem => DataItem;
        // The column whose editor has the focus, if any.
        public IGridDataColumn DataColumn { get; }
        public string DisplayText => DataColumn == null ? null : GridData.Format(GridData.ReadValue(EditModel, DataColumn.FieldName), DataColumn.DisplayFormat);
        public IGrid Grid { get; }
        public int VisibleIndex { get; }
        public object DataItem { get; }
        public object EditModel { get; }
        public EditContext EditContext { get; }
    }
}
