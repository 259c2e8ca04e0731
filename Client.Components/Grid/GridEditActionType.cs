/*
 * Kinds of grid edit action; GridView.SaveChangesAsync only reports EditingRowSave.
 */
namespace Client.Components.General
{
    public enum GridEditActionType
    {
        DataBinding,
        EditingRowSave
    }
}
