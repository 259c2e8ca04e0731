/*
 * Sort directions; GridColumnConfig.SortOrder maps Descending to "desc", Ascending to "asc".
 */
namespace Client.Components.General.Y_Grid
{
    public enum GridColumnSortOrder
    {
        Ascending,
        Descending
    }
}
