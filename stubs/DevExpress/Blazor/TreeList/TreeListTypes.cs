// Stand-in for DevExpress, written from the callers: the tree list's columns, selection changes, edit args and cell context.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public interface ITreeListSelectionChanges
    {
        IReadOnlyList<object> SelectedDataItems { get; }
        IReadOnlyList<object> DeselectedDataItems { get; }
    }

    internal sealed class TreeListSelection : List<object>, ITreeListSelectionChanges
    {
        public TreeListSelection(IEnumerable<object> all, IReadOnlyList<object> selected, IReadOnlyList<object> deselected) : base(all)
        {
            SelectedDataItems = selected;
            DeselectedDataItems = deselected;
        }

        public IReadOnlyList<object> SelectedDataItems { get; }
        public IReadOnlyList<object> DeselectedDataItems { get; }
    }

    public class TreeListEditModelSavingEventArgs : EventArgs
    {
        public object EditModel { get; init; }
        public object DataItem { get; init; }
        public bool IsNew { get; init; }
        public bool Cancel { get; set; }
    }

    public class TreeListDataColumnCellDisplayTemplateContext
    {
        public object DataItem { get; init; }
        public object Value { get; init; }
        public string DisplayText { get; init; }
    }

    public abstract class DxTreeListColumnBase : DxComponentBase
    {
        [CascadingParameter] DxTreeList TreeList { get; set; }

        protected override void OnInitialized() => TreeList?.AddColumn(this);
    }

    public class DxTreeListSelectionColumn : DxTreeListColumnBase
    {
    }

    public class DxTreeListDataColumn : DxTreeListColumnBase
    {
        [Parameter] public string FieldName { get; set; }
        [Parameter] public string Caption { get; set; }
        [Parameter] public bool DataRowEditorVisible { get; set; } = true;
        [Parameter] public RenderFragment<TreeListDataColumnCellDisplayTemplateContext> CellDisplayTemplate { get; set; }
    }
}
