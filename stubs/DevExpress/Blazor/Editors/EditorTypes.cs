// Stand-in for DevExpress, written from the callers: the editors' event args, drop-down box contexts and grid edit settings.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public class SelectedDataItemChangedEventArgs<T> : EventArgs
    {
        public SelectedDataItemChangedEventArgs(T dataItem) => DataItem = dataItem;
        public T DataItem { get; }
    }

    public interface IDropDownBox
    {
        object Value { get; set; }
        void BeginUpdate();
        void EndUpdate();
    }

    public class DropDownBoxTemplateContext
    {
        public DropDownBoxTemplateContext(IDropDownBox dropDownBox) => DropDownBox = dropDownBox;
        public IDropDownBox DropDownBox { get; }
    }

    public class DropDownBoxQueryDisplayTextContext
    {
        public DropDownBoxQueryDisplayTextContext(object value) => Value = value;
        public object Value { get; }
    }

    /// <summary>
    /// This renders nothing and, having no cascading parameter, reaches no column here, so these
    /// settings shape no editor as DevExpress's do.
    /// </summary>
    public class DxComboBoxSettings : DxComponentBase
    {
        [Parameter] public object Data { get; set; }
        [Parameter] public string TextFieldName { get; set; }
        [Parameter] public string ValueFieldName { get; set; }
        [Parameter] public DataGridFilteringMode FilteringMode { get; set; }
        [Parameter] public DataEditorClearButtonDisplayMode ClearButtonDisplayMode { get; set; }
        [Parameter] public bool? ShowValidationIcon { get; set; }
    }

    public class TextBoxEditSettings : DxComponentBase
    {
        [Parameter] public DataEditorClearButtonDisplayMode ClearButtonDisplayMode { get; set; }
        [Parameter] public RenderFragment<GridDataColumnCellEditTemplateContext> DisplayTemplate { get; set; }
    }
}
