using Client.Components.Models;
using Microsoft.AspNetCore.Components;

namespace Client.Components.Interface
{
    /// <summary>
    /// A screen that TabPageLayout opens as a tab or as a popup. The layout sets Parent, GUID,
    /// PageParameters and FromPopup, reads Title, FooterType and FooterFragment for the tab strip and
    /// footer, and calls the hooks below. Members that only some screens declare have a default body.
    /// </summary>
    public interface ITabLayoutPage
    {
        string Title { get => GetType().Name; }
        string Id { get => GetType().FullName; }
        string Baslik { get => Title; }
        string TabId { get => Id; set { } }
        Guid GUID { get => Guid.Empty; set { } }
        bool FromPopup { get => false; set { } }
        TabPageFooterType FooterType { get => TabPageFooterType.Custom; }
        TabLayoutFooterButtonType IgnoreFooterButtons { get => TabLayoutFooterButtonType.None; }
        Dictionary<string, object> PageParameters { get => null; set { } }
        ITabLayoutPage Parent { get => null; set { } }
        bool SinglePage { get => false; }
        RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => null; set { } }
        List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get => null; set { } }

        Task OnCreatingPage(TabLayoutCreatingPageEventArgs e) => Task.CompletedTask;
        Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e) => Task.CompletedTask;
        Task OnClosingPage(TabLayoutClosingPageEventArgs e) => Task.CompletedTask;
        Task OnPopupItemSelected<TData>(TData data) => Task.CompletedTask;
        Task ClearPopupSelectedFunctions() => Task.CompletedTask;
    }
}
