// Stand-in for DevExpress, written from the callers: the small editor parts (a button-edit icon).

namespace DevExpress.Blazor
{
    public class DxButtonEditButton : DxEditorButton
    {
    }
}
