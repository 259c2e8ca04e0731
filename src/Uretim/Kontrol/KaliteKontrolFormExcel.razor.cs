/*
 * Renders a tab page whose whole content is a popup, opened automatically after the first render.
 * The popup holds a three-column grid and a row of two text-only buttons. Columns come from a
 * static table of caption keys and field names, expanded by AddColumns with a 160 minimum width.
 * The popup instance is captured while rendering and shown in OnAfterRenderAsync. When the popup
 * raises Closed, ClosePage asks the current tab layout to close this page, so dismissing the popup
 * also removes the tab.
 */
using QUAVINEXModels.General;
using Client;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Starterkit._keenthemes.libs;
using DevExpress.Blazor;
using QUAVINEXModels.Produce;
using System.Collections.Generic;
using System.Net.Http.Json;
using QUAVINEXModels.General.ReferenceTable;
using Microsoft.AspNetCore.Components.Authorization;
using System.Text.Json;
using Microsoft.Extensions.Localization;
using Client.Components.Resources;
using Microsoft.JSInterop;
using System.Net.Http;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Primitives;
using System.Threading.Tasks;
using System;
using Client.Utilities;
using DevExpress.Data;
using System.Linq.Expressions;


namespace Client.Pages.Uretim.Kontrol;

public class KaliteKontrolFormExcel : ComponentBase, ITabLayoutPage, IDisposable
{
    /// <summary>
    /// Each entry pairs a resource key for the column header with the bound field name. The array
    /// order is the column order in the grid.
    /// </summary>
    private static readonly (string CaptionKey, string FieldName)[] GridColumns = new[]
    {
        ("formadi", "f1"),
        ("tur", "f2"),
        ("yetkikodu", "f3"),
    };

    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

    public string Title { get; set; } = "Proses/Kalite Form Excell";

    public string Id { get; set; } = "uretim_kontrol_prosesformexcel";

    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.CloseOnly;

    public ITabLayoutPage Parent { get; set; }

    public Guid GUID { get; set; }

    public bool SinglePage => true;

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    /// <summary>
    /// Plain pass-through to the _footerFragment field declared just below.
    /// </summary>
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

    public Dictionary<string, object> PageParameters { get; set; }

    public bool FromPopup { get; set; } = false;

    public void Dispose()
    {
    }

    /// <summary>
    /// Set by the reference capture at the end of BuildRenderTree. It stays null until the first
    /// render has finished, which is why showing it waits for OnAfterRenderAsync.
    /// </summary>
    protected Popup popup { get; set; }
    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        // Shows the popup only on the first render, so later re-renders do not reopen it. The
        // null-conditional skips the call if no instance was captured.
        if (firstRender)
        {
            popup?.Show();
        }
        return base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Reached through the popup's Closed callback. It looks up the tab layout from
    /// TabLayoutManager and, when one exists, closes this page, passing true. Without a layout the
    /// popup is closed but the page itself remains.
    /// </summary>
    async Task ClosePage()
    {
        TabPageLayout tabLayout = TabPageManager.GetTabLayout();
        if (tabLayout != null)
        {
            await tabLayout.ClosePage(this, true);
        }
    }

    [Inject] PermissionManager permissionManager { get; set; }

    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

    [Inject] MessageBoxManager messageBoxManager { get; set; }

    [Inject] AuthenticationStateProvider authProvider { get; set; }

    [Inject] HttpClient HttpClient { get; set; }

    [Inject] IKTTheme KTTheme { get; set; }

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

    protected override async Task OnInitializedAsync()
    {
        Title = Localizer["proseskalitekontrolformexcel"];
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Popup>(0);
        // This overload takes a Func<Task>, so the PopupClosedEventArgs are dropped. Passing this
        // as the receiver makes Blazor re-render this component after ClosePage completes.
        builder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, new Func<Task>(ClosePage)));
        builder.AddComponentParameter(2, "Width", "60vw");
        builder.AddComponentParameter(3, "Height", "50vh");
        // No footer is drawn; the choose and cancel buttons are rendered inside the body instead.
        builder.AddComponentParameter(4, "ShowFooter", false);
        builder.AddComponentParameter(5, "ShowCloseButton", true);
        // Besides the close button, Escape and a click outside are also allowed to dismiss the
        // popup.
        builder.AddComponentParameter(6, "CloseOnEscape", true);
        builder.AddComponentParameter(7, "CloseOnOutsideClick", true);
        builder.AddComponentParameter(8, "HeaderText", Localizer["proseskaliteformgiris"].Value);
        // The body builds the grid first and then a right-aligned button row below it, in its own
        // builder with sequences starting from 0.
        builder.AddComponentParameter(9, "Body", (RenderFragment<IPopupElementInfo>)(popupContext => body =>
        {
            body.OpenComponent<GridView>(0);
            body.AddComponentParameter(1, "AllowSelectRowByClick", true);
            body.AddComponentParameter(2, "FocusedRowEnabled", true);
            body.AddComponentParameter(3, "ShowFilterRow", true);
            body.AddComponentParameter(4, "ShowRowContextMenu", true);
            body.AddComponentParameter(5, "TextWrapEnabled", false);
            body.AddComponentParameter(6, "style", "height: 90%; min-height: 25rem;");
            body.AddComponentParameter(7, "CssClass", "mt-2");
            // All three columns share a minimum width of 160.
            body.AddComponentParameter(8, "Columns", (RenderFragment)(columns => AddColumns(columns, GridColumns, 160)));
            body.CloseComponent();

            body.OpenElement(9, "div");
            body.AddAttribute(10, "class", "d-flex mx-3 mt-3 align-items-center flex-wrap justify-content-end");
            // Regions keep the 0 to 2 sequences inside each AddActionButton call apart from the
            // body's own numbers and from the other button.
            body.OpenRegion(11);
            AddActionButton(body, "sec");
            body.CloseRegion();
            body.OpenRegion(12);
            AddActionButton(body, "vazgec");
            body.CloseRegion();
            body.CloseElement();
        }));
        // The reference capture comes after all Popup parameters; the captured instance is the one
        // OnAfterRenderAsync shows.
        builder.AddComponentReferenceCapture(10, value => popup = (Popup)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds a DxButton with only a localized text label and no icon; the label is added as text
    /// content, not markup.
    /// </summary>
    private void AddActionButton(RenderTreeBuilder builder, string textKey)
    {
        builder.OpenComponent<DxButton>(0);
        builder.AddComponentParameter(1, "CssClass", "btn btn-active-primary d-flex flex-column py-3 mx-1");
        builder.AddComponentParameter(2, "style", "min-width: 80px;");
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment<RenderFragment>)(context => content =>
        {
            content.OpenElement(0, "span");
            content.AddAttribute(1, "class", "m-0");
            content.AddContent(2, Localizer[textKey].Value);
            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void AddColumns(RenderTreeBuilder builder, (string CaptionKey, string FieldName)[] columns, int minWidth)
    {
        // Emits one DxGridDataColumn per entry with fixed sequences 0 to 4. Because the table is
        // static, the frames match by position across renders.
        foreach (var column in columns)
        {
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", Localizer[column.CaptionKey].Value);
            builder.AddComponentParameter(2, "FieldName", column.FieldName);
            builder.AddComponentParameter(3, "MinWidth", minWidth);
            builder.AddComponentParameter(4, "Width", "auto");
            builder.CloseComponent();
        }
    }
}
