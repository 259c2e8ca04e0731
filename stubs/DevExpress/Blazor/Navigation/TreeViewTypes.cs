// Stand-in for DevExpress, written from the callers: the tree view's node info and event args.
namespace DevExpress.Blazor
{
    public interface ITreeViewNodeInfo
    {
        object DataItem { get; }
        object Data { get; }
    }

    public class TreeViewNodeEventArgs : EventArgs
    {
        public ITreeViewNodeInfo NodeInfo { get; init; }
        public object DataItem => NodeInfo?.DataItem;
    }

    public class TreeViewNodeCancelEventArgs : EventArgs
    {
        public ITreeViewNodeInfo NodeInfo { get; init; }
        public NavigationItemStateChangeReason Reason { get; init; }
    }

    public class TreeViewCheckedChangedEventArgs : EventArgs
    {
        public IReadOnlyList<ITreeViewNodeInfo> CheckedItems { get; init; }
    }
}
