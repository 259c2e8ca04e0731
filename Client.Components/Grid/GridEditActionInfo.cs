/*
 * Data handed to EditModelSaving2 after a grid save: the kind of edit action plus the edited model
 * and row item.
 */
namespace Client.Components.General
{
    public class GridEditActionInfo
    {
        public GridEditActionType EditActionType { get; set; }
        public object EditModel { get; set; }
        public object DataItem { get; set; }
    }
}
