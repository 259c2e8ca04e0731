using Client.Components.General;

namespace Client.Components.Utilities
{
    /// <summary>
    /// Gives every screen of the user's session the tab layout it lives in. The layout registers
    /// itself when it is created.
    /// </summary>
    public class TabLayoutManager
    {
        private TabPageLayout tabLayout;

        public TabPageLayout GetTabLayout() => tabLayout;

        /// <summary>
        /// Opens the page in the session's tab layout with the given opening parameters.
        /// </summary>
        public async Task OpenPage<T>(Dictionary<string, object> parameters)
        {
            if (tabLayout != null)
                await tabLayout.OpenPage<T>((parameters ?? new()).Select(p => (p.Key, p.Value)).ToArray());
        }

        internal void SetTabLayout(TabPageLayout layout)
        {
            tabLayout = layout;
        }

        internal void RemoveTabLayout(TabPageLayout layout)
        {
            if (ReferenceEquals(tabLayout, layout))
                tabLayout = null;
        }
    }
}
