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
