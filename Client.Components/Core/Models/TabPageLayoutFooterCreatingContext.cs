using Client.Components.Interface;

namespace Client.Components.Models
{
    /// <summary>
    /// What the layout hands to a page's FooterFragment when it draws the footer.
    /// </summary>
    public class TabPageLayoutFooterCreatingContext
    {
        public TabPageLayoutFooterCreatingContext(ITabLayoutPage page)
        {
            Page = page;
        }

        public ITabLayoutPage Page { get; }
    }
}
