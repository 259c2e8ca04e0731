/*
 * A tab page that lists special-code groups in a grid and lets the user add, edit, delete and
 * refresh them. OnCreatingPage reads an optional "tur" parameter into gruptur and then calls
 * LoadGridData, which fetches the group type list and the group list filtered by gruptur through
 * synchronous Api.Send calls. Each response is used only when the HTTP status is OK and DURUM
 * matches the API_OK message. Footer buttons, the row context menu and row double-clicks pass the
 * chosen row to the embedded OzelKod editor through Init, and the editor's Callback reloads the
 * grid. In popup mode a double-clicked row is sent back to the opening layout instead.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Net;

namespace Client.Pages.SistemAraclari;
public class OzelKodTanimlari : ComponentBase, ITabLayoutPage, IDisposable
{

    #region- ITabLayoutPage Propertys -

    /// <summary>
    /// Backing field for FooterFragment; it stays null until OnInitializedAsync assigns the footer
    /// builder.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    #endregion

    #region- Grid Propertys -

    /// <summary>
    /// Rows bound to the grid. A load replaces the whole list only on success, so after a failed
    /// request the previous rows remain visible.
    /// </summary>
    protected List<GruplarModel> DataSource { get; set; } = new List<GruplarModel>();

    /// <summary>
    /// Lookup that Grid_UnboundColumnData uses to turn a row's grup_tur id into a display name. It
    /// is fetched only while empty, so one successful load is reused from then on.
    /// </summary>
    protected List<GrupTurModel> GrupTurList { get; set; } = new List<GrupTurModel>();
    #endregion

    #region- Other Propertys -
    #endregion

    #region- Component Propertys --

    /// <summary>
    /// Editor component captured during rendering; it is null before the first render, which is why
    /// every use is null-checked.
    /// </summary>
    private OzelKod GrupComponent { get; set; }
    #endregion

    #region- Component Ref-Property -
    /// <summary>
    /// Captured during rendering and used for row lookup and selection; null until the grid has
    /// rendered once.
    /// </summary>
    private GridView? grid { get; set; }
    private GridViewTemplate? gridViewTemplate { get; set; }
    private ToastProvider? Toast { get; set; }
    #endregion

    #region- ITabLayoutPage -

    /// <summary>
    /// A "tur" value that is missing or not numeric leaves turid at 0, so gruptur keeps its
    /// previous value. For example, "3" sets gruptur to 3, while "0" or "abc" change nothing.
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        int turid;
        var tur = e.Parameters.FirstOrDefault(p=>p.Key== "tur").Value?.ToString();

        int.TryParse(tur, out turid);

        if (turid != 0)
        {
            gruptur = turid;
        }

        // Although this method returns a Task, the load itself is synchronous and finishes before
        // the method returns.
        LoadGridData();
    }

    #endregion

    #region- Grid Events -

    /// <summary>
    /// Loads the type lookup first and then the group list, so the unbound type column can resolve
    /// names for the new rows.
    /// </summary>
    protected virtual void LoadGridData()
    {
        if (GrupTurList == null ||
            !GrupTurList.Any())
        {
            // Because this request runs only while the list is empty, a failed request is retried
            // on every later load.
            var sonuc2 = Api.Send<List<GrupTurModel>>(EndPoints.OzelKodTurGetList);

            if (sonuc2.Status == System.Net.HttpStatusCode.OK)
            {
                if (sonuc2.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.API_OK))
                {
                    GrupTurList = sonuc2.Response.ICERIK ?? [];
                }
            }
        }

        // gruptur is sent as text. When it is null, ToString on the empty nullable gives an empty
        // string rather than throwing.
        var sonuc = Api.Send<List<GruplarModel>>(EndPoints.OzelKodGetList, ("gruptur", gruptur.ToString()));

        if (sonuc.Status == System.Net.HttpStatusCode.OK)
        {
            if (sonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.API_OK))
            {
                // A null ICERIK in a successful response becomes an empty list, so the grid shows
                // no rows instead of receiving null.
                DataSource = sonuc.Response.ICERIK ?? [];
            }
        }
    }

    /// <summary>
    /// Resolves the double-clicked row by its visible index, so the row found follows the grid's
    /// current filtering and sorting.
    /// </summary>
    protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
    {

        await Task.Delay(0);

        TabPageLayout? layout = TabPageManager.GetTabLayout();

        if (layout != null)
        {
            var item1 = grid?.GetDataItem(e.VisibleIndex);

            if (item1 is GruplarModel model)
            {
                // In popup mode the popups are closed before the model is sent, so the row is
                // handed back to the opener rather than opened in the editor.
                if (FromPopup)
                {
                    await layout.ClosePopups();

                    await layout.SendPopupData(model);

                }
                else
                {
                    // A row with no grup_tur is opened in the editor with type 0.
                    GrupComponent?.Init(model.grup_tur ?? 0, model.id);
                }

            }
        }
    }

    /// <summary>
    /// The confirmation is shown before the selection is checked, so with no selected row the user
    /// answers the question and then gets the "select a record" error.
    /// </summary>
    protected virtual async Task ClickedDeleteButton()
    {
        var result = await messageBoxManager.ShowQuestion(Localizer["silmekstediginizdeneminmisiniz"], "Soru");

        if (result == DialogResult.Yes)
        {
            if (grid?.SelectedDataItem is not GruplarModel model)
            {
                Toast?.ShowError(Localizer["silmekicinkayitsecin"]);
                return;
            }

            // The delete counts as successful only when three things hold: the HTTP status is OK,
            // DURUM is API_OK and ICERIK is true. Any other outcome falls through to the error
            // toast below.
            var result1 = Api.Send<bool>(EndPoints.OzelKodDelete, ("id", model.id.ToString()));

            if (result1.Status == System.Net.HttpStatusCode.OK)
            {
                if (result1.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.API_OK))
                {
                    if (result1.Response?.ICERIK == true)
                    {
                        Toast?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"]);
                        LoadGridData();
                        return;
                    }
                }
            }

            // The server's MESAJ text is appended to the error message; when it is null, only the
            // localized text and a trailing space are shown.
            Toast?.ShowError($"{Localizer["silmeislemisirasindabirhataolustu"]} {result1.Response?.MESAJ}");

            // The grid is reloaded after a failed delete as well, so it shows whatever the server
            // now holds.
            LoadGridData();

        }
    }

    #endregion

    #region

    /// <summary>
    /// Fills the unbound type column for each row. The raw grup_tur is converted to double and
    /// compared with the type ids; for example, a grup_tur of 2 becomes 2.0 and matches id 2. A
    /// null value converts to 0, and an unmatched id shows an empty string.
    /// </summary>
    private void Grid_UnboundColumnData(GridUnboundColumnDataEventArgs e)
    {

        if (e.FieldName == "unbound_grup_tur")
        {
            var turid = Convert.ToDouble(e.GetRowValue("grup_tur"));
            var cb = GrupTurList.FirstOrDefault(x => x.id == turid);


            e.Value = cb?.adi ?? "";

        }

    }
    #endregion

    #region- Page Events -

    private bool LoadingPanelVisible { get; set; } = false;
    #endregion

    #region- Properties -

    public ITabLayoutPage? Parent { get; set; }
    /// <summary>
    /// Default title, which OnInitializedAsync replaces with the localized text.
    /// </summary>
    public string Title { get; set; } = "Özel Kod Tanımları";
    public string Id { get; set; } = "sistemaraclari_ozelkodtanimlari";
    public Guid GUID { get; set; }
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.DELETE;
    /// <summary>
    /// Always true; this property has no setter.
    /// </summary>
    public bool SinglePage { get { return true; } }
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    public Dictionary<string, object>? PageParameters { get; set; }

    public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get { return _footerFragment; } set { _footerFragment = value; } }

    /// <summary>
    /// Selects what a row double-click does: send the row to the opener, or open it in the editor.
    /// </summary>
    public bool FromPopup { get; set; }

    #endregion


    #region- Inject Property -

    [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
    [Inject] PermissionManager permissionManager { get; set; }
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] MessageBoxManager messageBoxManager { get; set; }
    [Inject] Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
    [Inject] System.Net.Http.HttpClient HttpClient { get; set; }
    [Inject] TabLayoutManager TabPageManager { get; set; }
    [Inject] EnumService EnumService { get; set; }
    [Inject] DateTimeService DateTimeService { get; set; }
    [Inject] Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
    [Inject] AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] ParametreService parametreler { get; set; }
    [Inject] NavigationManager Navigation { get; set; }
    [Inject] ShortcutManager ShortcutManager { get; set; }
    [Inject] ApiService Api { get; set; }
    [Inject] LoadingManager LoadingManager { get; set; }
    [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Group type filter for the list request. It is null until OnCreatingPage receives a non-zero
    /// "tur" value; the editor receives it as GrupTur, and the add button falls back to 1 when it
    /// is null.
    /// </summary>
    protected int? gruptur { get; set; }
    #endregion

    /// <summary>
    /// The sequence numbers are fixed literals that Blazor uses to match elements between renders,
    /// so they must stay unique and must not be renumbered when markup is moved.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");

        builder.OpenComponent<GridViewTemplate>(2);
        // On the first render grid has not been captured yet, so this passes null;
        // OnAfterRenderAsync later assigns the grid to the template directly.
        builder.AddComponentParameter(3, "grid", grid);
        builder.AddComponentParameter(4, "pageId", Id);
        builder.AddComponentParameter(5, "gridId", "Gruplar");
        builder.AddAttribute(6, "GridBody", (RenderFragment)(gridBuilder =>
        {
            gridBuilder.OpenElement(7, "div");
            gridBuilder.AddAttribute(8, "class", "col-12");

            gridBuilder.OpenComponent<GridView>(9);
            gridBuilder.AddComponentParameter(10, "Data", (object)DataSource);
            gridBuilder.AddComponentParameter(11, "style", "height: 64vh;");
            gridBuilder.AddComponentParameter(12, "AllowSelectRowByClick", true);
            // Wrapping the handler in an EventCallback makes this page re-render after the handler
            // completes, which shows the data reloaded by the editor or the delete.
            gridBuilder.AddComponentParameter(13, "RowDoubleClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
            gridBuilder.AddComponentParameter(14, "UnboundColumnData", (Action<GridUnboundColumnDataEventArgs>)Grid_UnboundColumnData);
            gridBuilder.AddComponentParameter(15, "FocusedRowEnabled", true);
            gridBuilder.AddComponentParameter(16, "ShowFilterRow", true);
            gridBuilder.AddComponentParameter(17, "ShowRowContextMenu", true);
            gridBuilder.AddComponentParameter(18, "TextWrapEnabled", false);
            gridBuilder.AddComponentParameter(19, "Pager", false);
            gridBuilder.AddComponentParameter(20, "VirtualScrollingEnabled", true);
            gridBuilder.AddComponentParameter(21, "OnRowContextMenu", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<RowContextMenuArgs>(this, (Action<RowContextMenuArgs>)(e =>
            {
                // The refresh item only calls LoadGridData; the page re-renders through the event
                // callback.
                GridHelper.AddCustomItem(e, (string)Localizer["yenile"], () =>
                {
                    LoadGridData();
                }, "fas fa-arrows-rotate", true, false, "", null);

                GridHelper.AddCustomItem(e, (string)Localizer["duzenle"], () =>
                {
                    if (grid?.GetDataItem(e.VisibleIndex) is GruplarModel model)
                    {
                        GrupComponent?.Init(model.grup_tur ?? 0, model.id);
                    }
                }, "fas fa-edit", grid?.SelectedDataItems.Count <= 1, false, "", null);

                GridHelper.AddCustomItem(e, (string)Localizer["sil"], async () =>
                {
                    await ClickedDeleteButton();
                }, "fas fa-x", grid?.SelectedDataItems.Count <= 1, false, "", null);
            })));
            // Before the menu shows, all rows are deselected and then only the right-clicked row
            // is selected. The Delete item relies on this, because ClickedDeleteButton acts on
            // SelectedDataItem rather than on the clicked index.
            gridBuilder.AddComponentParameter(22, "RowContextMenuShown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, (Func<RowContextMenuItemTemplateContext, Task>)(async context =>
            {
                await grid?.DeselectAllAsync();
                grid?.SelectRow(context.VisibleIndex, true);
            })));
            gridBuilder.AddAttribute(23, "Columns", (RenderFragment)(columnBuilder =>
            {
                // Hidden column bound to the raw type id; the visible type column further down
                // shows the resolved name instead.
                columnBuilder.OpenComponent<DxGridDataColumn>(24);
                columnBuilder.AddComponentParameter(25, "Caption", (string)Localizer["grupid"]);
                columnBuilder.AddComponentParameter(26, "FieldName", "grup_tur");
                columnBuilder.AddComponentParameter(27, "Width", "50");
                columnBuilder.AddComponentParameter(28, "Visible", false);
                columnBuilder.CloseComponent();

                columnBuilder.AddMarkupContent(29, "\r\n                        ");
                columnBuilder.OpenComponent<DxGridDataColumn>(30);
                columnBuilder.AddComponentParameter(31, "Caption", (string)Localizer["grupkodu"]);
                columnBuilder.AddComponentParameter(32, "FieldName", "kod");
                columnBuilder.AddComponentParameter(33, "Width", "auto");
                columnBuilder.CloseComponent();

                columnBuilder.AddMarkupContent(34, "\r\n                        ");
                columnBuilder.OpenComponent<DxGridDataColumn>(35);
                columnBuilder.AddComponentParameter(36, "Caption", (string)Localizer["grupadi"]);
                columnBuilder.AddComponentParameter(37, "FieldName", "adi");
                columnBuilder.AddComponentParameter(38, "Width", "auto");
                columnBuilder.CloseComponent();

                columnBuilder.AddMarkupContent(39, "\r\n                        ");
                columnBuilder.OpenComponent<DxGridDataColumn>(40);
                columnBuilder.AddComponentParameter(41, "Caption", (string)Localizer["tur"]);
                // This field does not exist on the model; its value comes from
                // Grid_UnboundColumnData for each row.
                columnBuilder.AddComponentParameter(42, "FieldName", "unbound_grup_tur");
                columnBuilder.AddComponentParameter(43, "UnboundType", GridUnboundColumnType.String);
                columnBuilder.AddComponentParameter(44, "Width", "auto");
                columnBuilder.CloseComponent();
            }));
            // The captured grid is what the page's handlers and OnAfterRenderAsync use.
            gridBuilder.AddComponentReferenceCapture(45, value => grid = (GridView)value);
            gridBuilder.CloseComponent();

            gridBuilder.CloseElement();
        }));
        builder.AddComponentReferenceCapture(46, value => gridViewTemplate = (GridViewTemplate)value);
        builder.CloseComponent();

        builder.CloseElement();

        builder.AddMarkupContent(47, "\r\n\r\n");
        builder.OpenComponent<OzelKod>(48);
        // The editor receives LoadGridData as its callback, so when it invokes the callback the
        // list is refetched with the current gruptur.
        builder.AddComponentParameter(49, "Callback", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, LoadGridData));
        // Passes the current filter to the editor. A change made in OnCreatingPage reaches the
        // editor only when this page re-renders.
        builder.AddComponentParameter(50, "GrupTur", gruptur);
        builder.AddComponentReferenceCapture(51, value => GrupComponent = (OzelKod)value);
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    { 
        // The localized title overrides the default title assigned above.
        Title = Localizer["ozelkodtanimlari"];

        // The footer builder continues the sequence numbers from 52, after those used in
        // BuildRenderTree. It reads grid and GrupComponent only when a button is clicked, so those
        // references have been captured by then.
        _footerFragment = context => builder =>
        {
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            builder.OpenComponent<QuavinexTooltipButton>(54);
            builder.AddComponentParameter(55, "TooltipText", (string)Localizer["ekle"]);
            builder.AddComponentParameter(56, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(57, "IconCssClass", "fas fa-plus");
            builder.AddComponentParameter(58, "Click", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (Func<Task>)(async () =>
            {
                if (GrupComponent != null)
                {
                    // Add opens the editor without a record id, using the current filter or type 1
                    // when there is none.
                    GrupComponent.Init(gruptur ?? 1);
                }

            })));
            builder.CloseComponent();

            builder.AddMarkupContent(59, "\r\n                ");
            builder.OpenComponent<QuavinexTooltipButton>(60);
            builder.AddComponentParameter(61, "TooltipText", (string)Localizer["duzenle"]);
            builder.AddComponentParameter(62, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(63, "IconCssClass", "fas fa-edit fs-2 ");
            builder.AddComponentParameter(64, "Click", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (Func<Task>)(async () =>
            {
                // Edit does nothing when no row is selected. A selected item that is not a
                // GruplarModel reaches Init with type 0 and a null id.
                if (grid?.SelectedDataItem != null)
                {
                    if (GrupComponent != null)
                    {
                        GrupComponent.Init((grid?.SelectedDataItem as GruplarModel)?.grup_tur??0, (grid?.SelectedDataItem as GruplarModel)?.id);
                    }
                }

            })));
            builder.CloseComponent();

            builder.AddMarkupContent(65, "\r\n                ");
            builder.OpenComponent<QuavinexTooltipButton>(66);
            builder.AddComponentParameter(67, "TooltipText", (string)Localizer["yenile"]);
            builder.AddComponentParameter(68, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(69, "IconCssClass", "fas fa-repeat");
            builder.AddComponentParameter(70, "Click", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (System.Action)(() =>
            {
                // Manual refresh; it reloads the group list and reloads the type list only if that
                // list is still empty.
                LoadGridData();
            })));
            builder.CloseComponent();

            builder.AddMarkupContent(71, "\r\n                ");
            builder.OpenComponent<QuavinexTooltipButton>(72);
            builder.AddComponentParameter(73, "TooltipText", (string)Localizer["sil"]);
            builder.AddComponentParameter(74, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(75, "IconCssClass", "fas fa-trash-alt");
            builder.AddComponentParameter(76, "Click", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (Func<Task>)(async () =>
            {
                await ClickedDeleteButton();
            })));
            builder.CloseComponent();

            builder.AddMarkupContent(77, "\r\n                ");
            builder.OpenComponent<QuavinexTooltipButton>(78);
            builder.AddComponentParameter(79, "TooltipText", (string)Localizer["kapat"]);
            builder.AddComponentParameter(80, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(81, "IconCssClass", "fas fa-times");
            builder.AddComponentParameter(82, "Click", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (Func<Task>)(async () =>
            {
                // Closes this page through the current tab layout; nothing happens when no layout
                // is available.
                var tab = TabPageManager.GetTabLayout();

                if (tab != null)
                {

                    await tab.ClosePage(this, true);
                }
            })));
            builder.CloseComponent();
            builder.CloseElement();
        };

    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Component references exist only after rendering, so the template receives the grid here
        // once both references are set. The template is assigned only while its own grid is null,
        // so an existing value is never overwritten.
        if (gridViewTemplate != null &&
            grid != null)
        {
            if (gridViewTemplate.grid == null)
                gridViewTemplate.grid = grid;
        }

        await base.OnAfterRenderAsync(firstRender);
    }

    public void Dispose()
    {
    }
}
