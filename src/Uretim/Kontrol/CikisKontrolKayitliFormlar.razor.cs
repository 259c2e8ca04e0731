/*
 * Renders a tab page with a row of two icon buttons above a grid. The grid's ten columns come from
 * a static table of caption keys and field names. The page joins the tab layout through
 * ITabLayoutPage and replaces its literal title with a localized one during initialization.
 * BuildRenderTree draws each button through AddActionButton inside its own render region. It then
 * hands GridViewTemplate a fragment that builds the GridView, whose columns AddColumns emits from
 * the table and whose instance is captured into the grid property.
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

namespace Client.Pages.Uretim.Kontrol;

public class CikisKontrolKayitliFormlar : ComponentBase, ITabLayoutPage, IDisposable
{
    /// <summary>
    /// Each entry pairs a resource key, looked up through Localizer for the header text, with the
    /// field name the column binds to. The array order is the left-to-right column order, because
    /// AddColumns walks it as is.
    /// </summary>
    private static readonly (string CaptionKey, string FieldName)[] GridColumns = new[]
    {
        ("tarih", "f1"),
        ("saat", "f2"),
        ("uretimmiktar", "f3"),
        ("aciklama", "f4"),
        ("mamul", "f5"),
        ("operasyon", "f6"),
        ("operasyonsira", "f7"),
        ("istasyon", "f8"),
        ("sevkedilenmiktar", "f9"),
        ("vardiya", "f10"),
    };

    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

    public string Title { get; set; } = "Çıkış Kontrol Kayıt Formları";

    public string Id { get; set; } = "uretim_kontrol_cikiskontrolkayitformlari";

    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.CloseOnly;

    public ITabLayoutPage Parent { get; set; }

    public Guid GUID { get; set; }

    public bool SinglePage => true;

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    public Dictionary<string, object> PageParameters { get; set; }

    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set
        {
            _footerFragment = value;
        }
    }

    public bool FromPopup { get; set; } = false;

    public void Dispose()
    {
    }

    /// <summary>
    /// Filled by the reference capture inside the grid body fragment. It is still null during the
    /// first render, so GridViewTemplate receives null then and only gets the instance on a later
    /// render of this page.
    /// </summary>
    private GridView grid { get; set; }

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
        // Overwrites the literal default title with the localized text for this resource key.
        Title = Localizer["cikiskontrolkayitformlari"];
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex mx-3 align-items-center flex-wrap");
        // Each button sits in its own region so the sequence numbers 0 to 3 used inside
        // AddActionButton form a fresh numbering scope. Without the regions both buttons would
        // emit identical sequences at the same level, alongside the outer 0 to 7, which the
        // renderer's diffing relies on being distinct.
        builder.OpenRegion(2);
        AddActionButton(builder, "fa-eye", "goruntule");
        builder.CloseRegion();
        builder.OpenRegion(3);
        AddActionButton(builder, "fa-print", "yazdir");
        builder.CloseRegion();
        builder.CloseElement();

        builder.OpenComponent<GridViewTemplate>(4);
        builder.AddComponentParameter(5, "grid", grid);
        builder.AddComponentParameter(6, "pageId", Id);
        // The grid body is a separate fragment, so its sequence numbers restart at 0 in their own
        // builder.
        builder.AddComponentParameter(7, "GridBody", (RenderFragment)(body =>
        {
            body.OpenComponent<GridView>(0);
            body.AddComponentParameter(1, "AllowSelectRowByClick", true);
            body.AddComponentParameter(2, "FocusedRowEnabled", true);
            body.AddComponentParameter(3, "ShowFilterRow", true);
            body.AddComponentParameter(4, "ShowRowContextMenu", true);
            body.AddComponentParameter(5, "TextWrapEnabled", false);
            body.AddComponentParameter(6, "style", "height: 75%; min-height: 28rem;");
            // Every column is rendered by AddColumns with the same minimum width of 150.
            body.AddComponentParameter(7, "Columns", (RenderFragment)(columns => AddColumns(columns, GridColumns, 150)));
            // Runs once the GridView has been rendered and stores the instance in grid for use on
            // later renders.
            body.AddComponentReferenceCapture(8, value => grid = (GridView)value);
            body.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds one DxButton whose content is an icon span stacked above a localized label. The icon
    /// class is written into raw markup, so it must be a plain CSS class name such as fa-eye. The
    /// label goes through AddContent as text.
    /// </summary>
    private void AddActionButton(RenderTreeBuilder builder, string iconClass, string textKey)
    {
        builder.OpenComponent<DxButton>(0);
        builder.AddComponentParameter(1, "CssClass", "btn btn-active-primary d-flex flex-column py-3 mx-1");
        builder.AddComponentParameter(2, "style", "min-width: 80px;");
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment<RenderFragment>)(context => content =>
        {
            content.AddMarkupContent(0, $"<span class=\"dxbl-image fas {iconClass} fs-2tx mb-3\" aria-hidden=\"true\"></span>");
            content.OpenElement(1, "span");
            content.AddAttribute(2, "class", "m-0");
            content.AddContent(3, Localizer[textKey].Value);
            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void AddColumns(RenderTreeBuilder builder, (string CaptionKey, string FieldName)[] columns, int minWidth)
    {
        // With ten entries the loop emits ten DxGridDataColumn frames, each reusing sequences 0 to
        // 4. Because the table is static and never reordered, frames line up by position between
        // renders.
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
