using Client.Components.General;
using Client.Components.Interface;

namespace Client.Components.Models
{
    /// <summary>
    /// Handed to ITabLayoutPage.OnClosingPage before a page closes. AskQuesiton is true when the
    /// close came from the user (the page may ask about unsaved changes); Cancel keeps it open.
    /// </summary>
    public class TabLayoutClosingPageEventArgs : EventArgs
    {
        public TabLayoutClosingPageEventArgs(TabPageLayout tabPageLayout, ITabLayoutPage page, bool askQuestion)
        {
            TabPageLayout = tabPageLayout;
            Page = page;
            AskQuesiton = askQuestion;
        }

        public TabPageLayout TabPageLayout { get; }
        public ITabLayoutPage Page { get; }
        public bool AskQuesiton { get; }
        public bool Cancel { get; set; }
    }
}
