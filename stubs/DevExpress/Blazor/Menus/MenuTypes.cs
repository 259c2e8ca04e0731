// Stand-in for DevExpress, written from the callers: what a menu item is to code that builds menus, and its click args.
namespace DevExpress.Blazor
{
    public interface IContextMenuItem
    {
        string Text { get; }
        string IconCssClass { get; }
    }

    public class ContextMenuItemClickEventArgs : EventArgs
    {
    }

    public class DxMenuItem : DxContextMenuItem
    {
    }
}
