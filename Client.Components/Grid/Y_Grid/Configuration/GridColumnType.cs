/*
 * Kinds of grid column; each GridColumnsBuilder Add method sets one.
 */
namespace Client.Components.General.Y_Grid.Configuration
{
    public enum GridColumnType
    {
        ReadOnly,
        Text,
        Double,
        Int,
        Date,
        Checkbox,
        ComboBox,
        PageSelectBox,
        OpenDocumentCommand
    }
}
