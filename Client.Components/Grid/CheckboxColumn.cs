using DevExpress.Blazor;

namespace Client.Components.General
{
    /// <summary>
    /// The row selection column of a GridView (a check box per row, select-all in the header).
    /// </summary>
    public class CheckboxColumn : DxGridSelectionColumn
    {
    }
}
