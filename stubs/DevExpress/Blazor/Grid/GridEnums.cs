// Stand-in for the DevExpress grid, written from the callers: the grid enums.
namespace DevExpress.Blazor
{
    public enum GridTextAlignment { Auto, Left, Center, Right }
    /// <summary>
    /// Unlike the library's enum, Right is missing here.
    /// </summary>
    public enum GridColumnFixedPosition { None, Left }
    public enum GridEditNewRowPosition { Top, Bottom }
    public enum GridNewItemRowPosition { Top, Bottom }
    public enum GridElementType { DataRow, DataCell }
    public enum GridColumnSortMode { Default, Value }
    public enum GridEnterKeyDirection { None, Row }
    public enum GridColumnResizeMode { Disabled, ColumnsContainer, Control }
    public enum GridUnboundColumnType { Bound, String, Boolean }
    public enum GridAllowedDropTarget { None, All }
    public enum GridDetailRowDisplayMode { Never, Always }
    public enum GridEditCellRowDisplayMode { Default, Never }
    public enum GridFilterBarMode { Never, Auto }
    public enum GridPagerItemVisibilityMode { Always, HideForSinglePage }
    public enum GridPagerNavigationMode { Auto, NextAndPrevButtons }
    /// <summary>
    /// Unlike the library's enum, Top and TopAndBottom are missing here.
    /// </summary>
    public enum GridPagerPosition { Bottom }
    public enum GridKeyboardActionType { GridFocusEditorOrSaveUsingKeyboard, GridEditStartOrSaveUsingKeyboard, GridCancelEditUsingKeyboard }
    public enum FocusedEditorElement { Editor, ActionButton }
    public enum MenuPosition { BeforeCaption }
    public enum InputDevice { }
}

namespace DevExpress.Blazor
{
    // CSS classes for the icons the grid's header buttons show.
    public static class GridFilterIconClass
    {
        public const string ExcelMenu = "dxbl-grid-filter-menu-icon";
    }
}
