/*
 * Lets a RowDelete handler see the row being deleted and veto the deletion through Cancel.
 */
namespace Client.Components.Models
{
    public class GridRowDeleteEventArgs
    {
        /// <summary>
        /// -1 when the row cannot be located among the visible rows.
        /// </summary>
        public int VisibleIndex { get; set; }
        public object DataItem { get; set; }
        /// <summary>
        /// YGrid copies this value back onto the grid's deleting event, so true stops the delete.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
