using Client.Components.General;
using Client.Components.Interface;

namespace Client.Components.Models
{
    /// <summary>
    /// Handed to ITabLayoutPage.OnCreatingPage when a page opens: its id, its opening parameters
    /// and the page that opened it.
    /// </summary>
    public class TabLayoutCreatingPageEventArgs : EventArgs
    {
        public TabLayoutCreatingPageEventArgs(TabPageLayout tabPageLayout)
        {
            TabPageLayout = tabPageLayout;
        }

        public TabPageLayout TabPageLayout { get; }
        public Guid GUID { get; set; }
        public Dictionary<string, object> Parameters { get; set; } = new();
        public ITabLayoutPage Parent { get; set; }
    }
}
