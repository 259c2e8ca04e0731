/*
 * Row context passed to the context-menu template and the RowContextMenuShown callback, captured
 * when the menu opens.
 */
namespace Client.Components.Models
{
    public class RowContextMenuItemTemplateContext
    {
        public int VisibleIndex { get; set; }
        public object DataItem { get; set; }
        /// <summary>
        /// Taken from the grid's row selection at the moment the menu opened.
        /// </summary>
        public bool DXRowSelected { get; set; }
    }
}
