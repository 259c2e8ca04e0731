// Stand-in for DevExpress, written from the callers: what a popup hands to its templates and events.
namespace DevExpress.Blazor
{
    public interface IPopupElementInfo
    {
    }

    public class PopupShownEventArgs : EventArgs
    {
    }

    public class PopupClosedEventArgs : EventArgs
    {
    }

    public class PopupClosingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    internal sealed class PopupElementInfo : IPopupElementInfo
    {
    }
}
