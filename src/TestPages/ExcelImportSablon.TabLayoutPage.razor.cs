/*
 * Tab page for editing an Excel import template. Its footer, built once in OnInitializedAsync, has
 * two buttons. Save only shows SavePopup, so the template is sent from there. Close asks the tab
 * layout to close this page. The template being edited lives in model, an ExcelImportMasterModel,
 * and the injected services cover navigation, permissions, messages, API calls and loading state.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.Models.Api;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Client.Components.Utilities;
using Client.Components.General;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Collections.Generic;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.TestPages;

public partial class ExcelImportSablon : ComponentBase, ITabLayoutPage, IDisposable
{
    #region Inject
    [Inject] private ITabLayoutSessionManager sessionManager { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] private IKTTheme KTTheme { get; set; }
    #endregion

    #region CustomFunctions
    /// <summary>
    /// Starts empty so both grids can render before OnCreatingPage loads the template.
    /// </summary>
    protected ExcelImportMasterModel model { get; set; } = new();

    #endregion

    #region ITabLayoutPage
    public string Title { get; set; } = "Excel Import Şablon";
    public Guid GUID { get; set; }
    public ITabLayoutPage Parent { get; set; }
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Buttons;
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    /// <summary>
    /// Unlike Title, Id has no default and stays null unless the host sets it.
    /// </summary>
    public string Id { get; set; }
    /// <summary>
    /// Get-only with no initializer, so this is always false.
    /// </summary>
    public bool SinglePage { get; } 
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; }
    public bool FromPopup { get; set; }
    /// <summary>
    /// Starts as an empty list, so callbacks can be added without a null check.
    /// </summary>
    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
    public void Dispose()
    {
    }
    /// <summary>
    /// Not declared async: the footer delegate is assigned and the base task is returned directly.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        // The footer is built once at initialisation. Its save button only opens the popup, so a
        // name and description can be entered before Kaydet sends the template.
        _footerFragment = context => builder =>
        {
            // The sequence numbers 0 to 11 are fixed literals, as Blazor's render tree diffing
            // expects a stable number for each call site.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            builder.OpenComponent<QuavinexTooltipButton>(2);
            builder.AddComponentParameter(3, "TooltipText", Localizer["kaydet"].Value);
            builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
            // SavePopup?.Show() does nothing while the popup reference is unset.
            builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => SavePopup?.Show()));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTooltipButton>(7);
            builder.AddComponentParameter(8, "TooltipText", Localizer["kapat"].Value);
            builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
            // The handler looks the layout up at click time, not when the footer is built.
            builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                // If no tab layout is found, the close button does nothing.
                var thisPage = TabPageManager.GetTabLayout();
                if (thisPage is not null)
                {
                    await thisPage.ClosePage(this, true);
                }
            }));
            builder.CloseComponent();

            builder.CloseElement();
        };
        return base.OnInitializedAsync();
    }
    #endregion

}
