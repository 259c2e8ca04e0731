/*
 * Grid-wide settings; defaults are EnableSorting on, PageSize 50 with AllowChangePageSize on, and
 * Single selection, with the other flags off.
 */
using DevExpress.Blazor;

namespace Client.Components.General.Y_Grid
{
    public class GridConfig
    {
        public string Id { get; set; }
        public string Height { get; set; }
        public bool ShowSelectionColumn { get; set; }
        public bool EnablePaging { get; set; }
        public bool ShowRowContextMenu { get; set; }
        public bool EnableVirtualScrolling { get; set; }
        public bool ShowCommandColumn { get; set; }
        public bool EnableSorting { get; set; } = true;
        public bool InsertKey { get; set; }
        public bool AllowChangePageSize { get; set; } = true;
        public int PageSize { get; set; } = 50;
        /// <summary>
        /// Resolves to this namespace's own enum even with DevExpress.Blazor imported, because
        /// types in the enclosing namespace are looked up before using directives.
        /// </summary>
        public GridSelectionMode SelectionMode { get; set; } = GridSelectionMode.Single;
        /// <summary>
        /// A grid that shows the command column (new, edit, delete) edits its rows in place unless
        /// its page names another mode.
        /// </summary>
        public GridEditMode EditMode { get => editMode ?? (ShowCommandColumn ? GridEditMode.EditRow : GridEditMode.None); set => editMode = value; }
        /// <summary>
        /// Null until a value is set; any set value, None included, replaces the ShowCommandColumn
        /// fallback.
        /// </summary>
        private GridEditMode? editMode;
        public string EditNewColumnName { get; set; }
        public List<Func<object, Task>> SelectBoxPageFunctions { get; set; }
        public object Page { get; set; }
        public GridDetailRowDisplayMode DetailRowDisplayMode { get; set; }
    }
}
