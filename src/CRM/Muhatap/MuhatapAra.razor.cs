/*
 * Defines a Blazor component that a tab layout can host as a page. It renders one empty div. It
 * exposes a fixed title and identifier, a per-instance GUID, a parameter dictionary and footer
 * settings through its ITabLayoutPage properties. The framework fills the injected services after
 * construction, so they are not available in the constructor.
 */
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.CRM.Muhatap;

public class MuhatapAra : ComponentBase, ITabLayoutPage, IDisposable
{
    [Inject] IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
    [Inject] PermissionManager permissionManager { get; set; }
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] MessageBoxManager messageBoxManager { get; set; }
    [Inject] AuthenticationStateProvider authProvider { get; set; }
    [Inject] HttpClient HttpClient { get; set; }
    [Inject] TabLayoutManager TabPageManager { get; set; }
    [Inject] EnumService EnumService { get; set; }
    [Inject] DateTimeService DateTimeService { get; set; }
    [Inject] IJSRuntime JsRuntime { get; set; }
    [Inject] AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] ParametreService parametreler { get; set; }
    [Inject] NavigationManager Navigation { get; set; }
    [Inject] ShortcutManager ShortcutManager { get; set; }
    [Inject] ApiService Api { get; set; }
    [Inject] LoadingManager LoadingManager { get; set; }
    [Inject] IKTTheme KTTheme { get; set; }

    public string Title { get; set; } = "Muhatap";
    /// <summary>
    /// This identifier is the same for every instance, so it cannot tell two open copies apart;
    /// GUID does that.
    /// </summary>
    public string Id { get; set; } = "crm_muhatapara";
    /// <summary>
    /// Starts as an empty dictionary rather than null, so key lookups work before any parameters
    /// are assigned.
    /// </summary>
    public Dictionary<string, object> PageParameters { get; set; } = new();
    // ITabLayoutPage Impl

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Sequence number 0 is this frame's fixed position in the render tree, and the markup
        // never changes between renders.
        __builder.AddMarkupContent(0, "<div></div>");
    }
    public ITabLayoutPage? Parent { get; set; } = null;
    /// <summary>
    /// Generated once per instance at construction, so each instance keeps its own value for its
    /// whole lifetime.
    /// </summary>
    public Guid GUID { get; set; } = Guid.NewGuid();
    public bool SinglePage => false;
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Dynamic;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; } = TabLayoutFooterButtonType.None;
    public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get; set; }
    public bool FromPopup { get; set; } = false;


    public void Dispose()
    {

    }
}
