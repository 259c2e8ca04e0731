// Stand-in for DevExpress, written from the callers: the editor, layout, navigation and misc enums.
namespace DevExpress.Blazor
{
    /// <summary>
    /// These enums hold only some of the DevExpress members: SchedulerViewType has no Day, and two
    /// enums below have none at all. Member numbers can therefore differ from the library's.
    /// </summary>
    public enum ButtonRenderStyle { None, Primary, Secondary, Info, Success, Warning, Danger, Light }
    public enum HorizontalAlignment { Left, Center, Right }
    public enum VerticalAlignment { Top }
    public enum RelativePosition { Inside, Outside }
    public enum Orientation { Horizontal, Vertical }
    public enum MemoResizeMode { None, Disabled }
    public enum ListBoxSelectionMode { Single, Multiple }
    public enum ListRenderMode { Entire, Virtual }
    public enum DataEditorClearButtonDisplayMode { Auto, Never }
    public enum LayoutAnimationType { Slide, Fade }
    public enum MaskMode { Masked, RegEx, Numeric }
    public enum DataGridFilteringMode { Contains }
    public enum LocalFilteringMode { Contains }
    public enum BindValueMode { OnLostFocus, OnInput }
    public enum TreeViewCheckMode { Disabled, Multiple, Recursive }
    public enum CheckType { Checkbox, Switch }
    public enum DatePickerDisplayMode { DropDown }
    public enum MaskCaretMode { Advancing }
    public enum TimeSpanOutOfBoundsValueProcessMode { }
    public enum NavigationItemStateChangeReason { UserAction, Expanded }
    public enum DropDownCloseMode { Hide }
    public enum DropDownPositionMode { Bottom }
    public enum DropDownWidthMode { EditorWidth }
    public enum SizeMode { Large }
    public enum FlexDirection { }
    public enum TreeListColumnResizeMode { NextColumn }
    public enum TreeListEditMode { EditCell }
    public enum TreeListSelectionMode { Multiple }
    public enum SchedulerAppointmentFormMode { EditForm, CompactForm }
    public enum SchedulerViewType { Month, Week, WorkWeek, Timeline }
    public enum SchedulerGroupType { None, Date }
    public enum SchedulerTimeScaleUnit { Minute, Hour }
}
