/*
 * Grid edit modes; when unset, GridConfig.EditMode picks EditRow or None.
 */
namespace Client.Components.General.Y_Grid
{
    public enum GridEditMode
    {
        None,
        EditRow,
        EditCell,
        EditForm,
        Form,
        InlineEditForm,
        PopupEditForm,
        InlineRow
    }
}
