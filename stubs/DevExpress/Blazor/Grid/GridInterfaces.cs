// Stand-in for the DevExpress grid, written from the callers: the grid and column interfaces.
using Microsoft.AspNetCore.Components.Forms;

namespace DevExpress.Blazor
{
    /// <summary>
    /// The library's IGrid has many more members, such as focused-row and export methods; this stub
    /// declares only these.
    /// </summary>
    public interface IGrid
    {
        object GetDataItem(int visibleIndex);
        object GetRowValue(int visibleIndex, string fieldName);
        int GetVisibleRowCount();
        EditContext GetEditContext();
        bool IsEditing();
        bool IsEditingNewRow();
        bool IsEditingRow(int visibleIndex);
        Task StartEditRowAsync(int visibleIndex);
        Task StartEditNewRowAsync();
        Task SaveChangesAsync();
        Task CancelEditAsync();
        void SelectRow(int visibleIndex, bool selected);
        void Reload();
        IReadOnlyList<IGridColumn> GetColumns();
        IReadOnlyList<IGridDataColumn> GetDataColumns();
    }

    public interface IGridColumn
    {
        string Name { get; }
        string Caption { get; }
        string Width { get; }
        int MinWidth { get; }
        bool Visible { get; }
        int VisibleIndex { get; }
    }

    public interface IGridDataColumn : IGridColumn
    {
        string FieldName { get; }
        string DisplayFormat { get; }
        GridTextAlignment TextAlignment { get; }
        bool DataRowEditorVisible { get; }
        bool ReadOnly { get; }
    }

    public interface IGridCommandColumn : IGridColumn
    {
        bool NewButtonVisible { get; }
        bool EditButtonVisible { get; }
        bool DeleteButtonVisible { get; }
    }

    public interface IGridSelectionColumn : IGridColumn
    {
    }

    // The list that SelectedDataItemsChanged hands out also tells what changed.
    public interface IGridSelectionChanges
    {
        IReadOnlyList<object> SelectedDataItems { get; }
        IReadOnlyList<object> DeselectedDataItems { get; }
    }
}
