/*
 * Selection modes for a grid; GridConfig.SelectionMode starts at Single unless changed.
 */
namespace Client.Components.General.Y_Grid
{
    public enum GridSelectionMode
    {
        None,
        Single,
        Multiple,
        Row,
        Cell,
        RowClick,
        SingleRow,
        MultipleRow,
        SingleSelection,
        MultipleSelectedRows,
        MultipleSelectedDataRowOnClick
    }
}
