/*
 * Shows customer group records in a grid and lets the user refresh, add, edit, delete or pick them
 * inside a tab layout. On the first render the "CariGrup" page parameter picks one of four sets of
 * API endpoints. Those endpoints, kept in the operation properties, then drive every list load,
 * insert, edit and delete. The grid, toast, message box and popup are reached through references
 * captured during rendering, so they can be used only after the first render. When the page is
 * opened as a picker, the chosen row is converted to the matching group model and sent back to the
 * opener instead of being edited.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Cari.CariKart.Grup;
using Components = global::Client.Components;

/// <summary>
/// Implements ITabLayoutPage, so the tab layout hosts this page through the Title, Id, footer and
/// parameter properties below; the whole UI is built by hand in BuildRenderTree rather than from
/// markup.
/// </summary>
public class CariGrupTanimlari : ComponentBase, ITabLayoutPage, IDisposable
{
    #region Dependency Injection

    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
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
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    #endregion Dependency Injection

    /// <summary>
    /// Placeholder only; OnInitializedAsync overwrites it with the localized "carigruptanimlari"
    /// text before the first render.
    /// </summary>
    public string Title { get; set; } = "Cari Grup Tanımları";
    public string Id { get; set; } = "cari_gruptanimlari";
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.OnlyCloseButton;
    CariGrupPopupComponent CariGrupPopupComponent { get; set; }
    Components.General.MessageBox MessageBox { get; set; }
    Components.General.ToastProvider Toast { get; set; }
    Components.General.GridView grid { get; set; }
    Components.General.GridViewTemplate gridViewTemplate { get; set; }
    /// <summary>
    /// These five defaults point at group 1; OnAfterRenderAsync replaces them for kinds 2 to 4 and
    /// leaves them unchanged for any other or missing parameter value.
    /// </summary>
    ApiRequestOption GetListOperation { get; set; } = EndPoints.CariGrup1GetList;
    ApiRequestOption GetOperation { get; set; } = EndPoints.CariGrup1Get;
    ApiRequestOption InsertOperation { get; set; } = EndPoints.CariGrup1Insert;
    ApiRequestOption DeleteOperation { get; set; } = EndPoints.CariGrup1Delete;
    ApiRequestOption UpdateOperation { get; set; } = EndPoints.CariGrup1Update;
    /// <summary>
    /// Set to true at the start of LoadGridData and back to false on both its success and failure
    /// paths; the panel can also change it through VisibleChanged.
    /// </summary>
    bool LoadingPanelVisible { get; set; } = false;
    /// <summary>
    /// LoadGridData replaces this list with a new one instead of changing its contents, and
    /// substitutes an empty list when the response has no content.
    /// </summary>
    protected List<CariGrupModel> DataSource = new();

    #region TabLayout

    public Components.Interface.ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; } = new();
    public bool SinglePage => true;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; }
    /// <summary>
    /// Remains null until the first OnAfterRenderAsync assigns it, so the layout has no footer
    /// buttons until the active page is refreshed afterwards.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
    public bool FromPopup { get; set; }

    #endregion TabLayout

    #region Layout

    /// <summary>
    /// The sequence numbers are fixed per call site so Blazor's diffing can match elements between
    /// renders; adding or reordering elements needs new, unique constants.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");

        // The loading panel wraps the grid template and blocks it with shading while
        // LoadingPanelVisible is true.
        builder.OpenComponent<Components.General.LoadingPanelComponent>(2);
        builder.AddComponentParameter(3, "IsContentBlocked", true);
        builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
        builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
        builder.AddComponentParameter(6, "Text", (string)Localizer["yukleniyor"]);
        builder.AddComponentParameter(7, "ZIndex", (int?)10);
        builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
        builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(panelBuilder =>
        {
            panelBuilder.OpenComponent<Components.General.GridViewTemplate>(11);
            // On the first render grid is still null, because its reference is captured only when
            // the GridView inside this template is created; the template receives the instance on
            // a later render.
            panelBuilder.AddComponentParameter(12, "grid", grid);
            // Applying a filter in the template reloads the full list from the server through the
            // current GetListOperation.
            panelBuilder.AddComponentParameter(13, "FilterApply", EventCallback.Factory.Create(this, LoadGridData));
            panelBuilder.AddAttribute(14, "GridBody", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenElement(15, "div");
                bodyBuilder.AddAttribute(16, "class", "col-12");

                bodyBuilder.OpenComponent<Components.General.GridView>(17);
                bodyBuilder.AddComponentParameter(18, "Data", (object)DataSource);
                bodyBuilder.AddComponentParameter(19, "style", "height: 70vh;");
                bodyBuilder.AddComponentParameter(20, "AllowSelectRowByClick", true);
                bodyBuilder.AddComponentParameter(21, "FocusedRowEnabled", true);
                bodyBuilder.AddComponentParameter(22, "ShowFilterRow", true);
                bodyBuilder.AddComponentParameter(23, "ShowRowContextMenu", true);
                // A double click either opens the edit popup or, in picker mode, returns the row
                // to the opener; see gridDoubleClickedRow.
                bodyBuilder.AddComponentParameter(24, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                bodyBuilder.AddComponentParameter(25, "TextWrapEnabled", false);
                // Before the menu shows, all rows are deselected and only the right-clicked row is
                // selected, so later selection-based actions such as delete apply to that single
                // row.
                bodyBuilder.AddComponentParameter(26, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, async context =>
                {
                    await grid?.DeselectAllAsync();
                    grid?.SelectRow(context.VisibleIndex, true);
                }));
                // The row context menu has one item, which reloads the list.
                bodyBuilder.AddAttribute(27, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)(context => menuBuilder =>
                {
                    menuBuilder.OpenComponent<Components.General.QuavinexRowContextMenuItem>(28);
                    menuBuilder.AddComponentParameter(29, "Text", (string)Localizer["yenile"]);
                    menuBuilder.AddComponentParameter(30, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
                    menuBuilder.CloseComponent();
                }));
                bodyBuilder.AddAttribute(31, "Columns", (RenderFragment)(columnBuilder =>
                {
                    // The id column is hidden but still defined, so the field stays available on
                    // the grid rows.
                    columnBuilder.OpenComponent<DxGridDataColumn>(32);
                    columnBuilder.AddComponentParameter(33, "Caption", (string)Localizer["id"]);
                    columnBuilder.AddComponentParameter(34, "FieldName", "id");
                    columnBuilder.AddComponentParameter(35, "MinWidth", 100);
                    columnBuilder.AddComponentParameter(36, "Visible", false);
                    columnBuilder.CloseComponent();

                    columnBuilder.AddMarkupContent(37, "\r\n                            ");
                    columnBuilder.OpenComponent<DxGridDataColumn>(38);
                    columnBuilder.AddComponentParameter(39, "Caption", (string)Localizer["adi"]);
                    columnBuilder.AddComponentParameter(40, "FieldName", "adi");
                    columnBuilder.AddComponentParameter(41, "MinWidth", 100);
                    columnBuilder.AddComponentParameter(42, "Width", "auto");
                    columnBuilder.CloseComponent();
                }));
                // Captures the GridView instance that the context menu, double click, select and
                // delete handlers all use; they test it for null.
                bodyBuilder.AddComponentReferenceCapture(43, value => grid = (Components.General.GridView)value);
                bodyBuilder.CloseComponent();

                bodyBuilder.CloseElement();
            }));
            panelBuilder.AddComponentReferenceCapture(44, value => gridViewTemplate = (Components.General.GridViewTemplate)value);
            panelBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();

        builder.AddMarkupContent(45, "\r\n\r\n");
        builder.OpenComponent<Components.General.MessageBox>(46);
        // MessageBox and Toast are null until these captures run, which is why every use of them
        // is null-conditional.
        builder.AddComponentReferenceCapture(47, value => MessageBox = (Components.General.MessageBox)value);
        builder.CloseComponent();

        builder.AddMarkupContent(48, "\r\n");
        builder.OpenComponent<Components.General.ToastProvider>(49);
        builder.AddComponentReferenceCapture(50, value => Toast = (Components.General.ToastProvider)value);
        builder.CloseComponent();

        builder.AddMarkupContent(51, "\r\n\r\n");
        // After the popup saves a record, the grid is reloaded; the int supplied by ItemSaved is
        // not passed to LoadGridData.
        builder.OpenComponent<CariGrupPopupComponent>(52);
        builder.AddComponentParameter(53, "ItemSaved", EventCallback.Factory.Create<int>(this, LoadGridData));
        builder.AddComponentReferenceCapture(54, value => CariGrupPopupComponent = (CariGrupPopupComponent)value);
        builder.CloseComponent();
    }

    #endregion Layout

    #region Initialization

    public void Dispose()
    {
    }

    /// <summary>
    /// The localized title replaces the hard-coded default before the page is first rendered.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        Title = Localizer["carigruptanimlari"];
    }

    /// <summary>
    /// Setup runs here instead of in OnInitializedAsync because the captured component references
    /// exist only after the first render. For example, CariGrup = "3" parses to 3 and selects the
    /// group-3 endpoints. A missing key yields a default pair whose Value is null, so TryParse
    /// fails, kind is 0 and the group-1 defaults stay in place.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "CariGrup").Value?.ToString(), out var kind);
            switch (kind)
            {
                case 1:
                    GetListOperation = EndPoints.CariGrup1GetList;
                    GetOperation = EndPoints.CariGrup1Get;
                    InsertOperation = EndPoints.CariGrup1Insert;
                    DeleteOperation = EndPoints.CariGrup1Delete;
                    UpdateOperation = EndPoints.CariGrup1Update;
                    break;

                case 2:
                    GetListOperation = EndPoints.CariGrup2GetList;
                    GetOperation = EndPoints.CariGrup2Get;
                    InsertOperation = EndPoints.CariGrup2Insert;
                    DeleteOperation = EndPoints.CariGrup2Delete;
                    UpdateOperation = EndPoints.CariGrup2Update;
                    break;

                case 3:
                    GetListOperation = EndPoints.CariGrup3GetList;
                    GetOperation = EndPoints.CariGrup3Get;
                    InsertOperation = EndPoints.CariGrup3Insert;
                    DeleteOperation = EndPoints.CariGrup3Delete;
                    UpdateOperation = EndPoints.CariGrup3Update;
                    break;

                case 4:
                    GetListOperation = EndPoints.CariGrup4GetList;
                    GetOperation = EndPoints.CariGrup4Get;
                    InsertOperation = EndPoints.CariGrup4Insert;
                    DeleteOperation = EndPoints.CariGrup4Delete;
                    UpdateOperation = EndPoints.CariGrup4Update;
                    break;

                default: break;
            }

            // The footer is a fragment the layout renders. It holds refresh, add, delete and close
            // buttons, with a select button placed first only in picker mode.
            _footerFragment = context =>
            {
                return builder =>
                {
                    builder.OpenElement(55, "div");
                    builder.AddAttribute(56, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                    // FromPopup is read each time the fragment renders, not when the fragment is
                    // assigned.
                    if (FromPopup)
                    {
                        builder.OpenComponent<Components.General.QuavinexTooltipButton>(57);
                        builder.AddComponentParameter(58, nameof(Components.General.QuavinexTooltipButton.TooltipText), (string)Localizer["sec"]);
                        builder.AddComponentParameter(59, nameof(Components.General.QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                        builder.AddComponentParameter(60, nameof(Components.General.QuavinexTooltipButton.IconCssClass), "bi bi-check2-all fs-4");
                        // The select button returns the first selected grid row through
                        // SelectItem, the same way a double click does in picker mode.
                        builder.AddComponentParameter(61, nameof(Components.General.QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, SelectItem));
                        builder.CloseComponent();
                    }

                    builder.OpenComponent<Components.General.QuavinexTooltipButton>(62);
                    builder.AddComponentParameter(63, nameof(Components.General.QuavinexTooltipButton.TooltipText), (string)Localizer["yenile"]);
                    builder.AddComponentParameter(64, nameof(Components.General.QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(65, nameof(Components.General.QuavinexTooltipButton.IconCssClass), "fas fa-repeat fs-4");
                    builder.AddComponentParameter(66, nameof(Components.General.QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                    builder.CloseComponent();

                    builder.AddMarkupContent(67, "\r\n                    ");
                    builder.OpenComponent<Components.General.QuavinexTooltipButton>(68);
                    builder.AddComponentParameter(69, nameof(Components.General.QuavinexTooltipButton.TooltipText), (string)Localizer["ekle"]);
                    builder.AddComponentParameter(70, nameof(Components.General.QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(71, nameof(Components.General.QuavinexTooltipButton.IconCssClass), "fas fa-plus fs-4");
                    builder.AddComponentParameter(72, nameof(Components.General.QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, ClickInsertButton));
                    builder.CloseComponent();

                    builder.AddMarkupContent(73, "\r\n                    ");
                    builder.OpenComponent<Components.General.QuavinexTooltipButton>(74);
                    builder.AddComponentParameter(75, nameof(Components.General.QuavinexTooltipButton.TooltipText), (string)Localizer["sil"]);
                    builder.AddComponentParameter(76, nameof(Components.General.QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(77, nameof(Components.General.QuavinexTooltipButton.IconCssClass), "fas fa-trash-alt fs-4");
                    builder.AddComponentParameter(78, nameof(Components.General.QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, ClickDeleteButton));
                    builder.CloseComponent();

                    builder.AddMarkupContent(79, "\r\n                    ");
                    builder.OpenComponent<Components.General.QuavinexTooltipButton>(80);
                    builder.AddComponentParameter(81, nameof(Components.General.QuavinexTooltipButton.TooltipText), (string)Localizer["kapat"]);
                    builder.AddComponentParameter(82, nameof(Components.General.QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(83, nameof(Components.General.QuavinexTooltipButton.IconCssClass), "fas fa-times fs-4");
                    // Closing goes through the layout; if no layout is available the click does
                    // nothing.
                    builder.AddComponentParameter(84, nameof(Components.General.QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        var layout = TabPageManager.GetTabLayout();
                        if (layout is not null)
                            await layout.ClosePage(this, true);
                    }));
                    builder.CloseComponent();

                    builder.CloseElement();
                };
            };
            // The currently active page is refreshed so the layout renders the footer fragment
            // assigned above; until then no footer buttons appear.
            var tabPageLayout = TabPageManager.GetTabLayout();
            if (tabPageLayout is not null)
            {
                var activePage = tabPageLayout.GetActivePage();
                if (activePage is not null)
                    await tabPageLayout.RefreshPage(activePage);
            }
            // The first data load happens only after the endpoints are chosen, so it queries the
            // right group.
            await LoadGridData();
            await InvokeAsync(StateHasChanged);
        }
        await base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Api.Send is called without await and returns a result with an HTTP status and a response
    /// envelope. Success needs status 200 and a DURUM equal to the Success message. Otherwise the
    /// panel is hidden, the previous DataSource is kept and an error toast shows the response
    /// MESAJ, or the status code name if there is no response message.
    /// </summary>
    protected virtual async Task LoadGridData()
    {
        LoadingPanelVisible = true;
        var result = Api.Send<List<CariGrupModel>>(GetListOperation);
        if (result.Status == HttpStatusCode.OK)
        {
            if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
            {
                await Task.Delay(100);
                // A success with null ICERIK becomes an empty list, so the grid never receives
                // null.
                DataSource = result.Response.ICERIK ?? new();
                LoadingPanelVisible = false;
                StateHasChanged();
                // Returning here keeps the success path from also reaching the error toast below.
                return;
            }
        }
        LoadingPanelVisible = false;
        Toast?.ShowError(result.Response?.MESAJ ?? result.Status.ToString());
        StateHasChanged();
    }

    #endregion Initialization

    #region Insert-Delete-Update Methods

    /// <summary>
    /// A null id asks the popup to create a new record; the popup receives the insert, get and
    /// update endpoints of the current group.
    /// </summary>
    protected virtual async Task ClickInsertButton()
    {
        await CariGrupPopupComponent?.Init(InsertOperation, GetOperation, UpdateOperation, null);
    }

    /// <summary>
    /// Two modes. In picker mode the double-clicked row is sent back to the opener and the popup is
    /// closed. Otherwise the edit popup opens for that row's id. Rows that are not CariGrupModel
    /// are ignored.
    /// </summary>
    protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
    {
        await Task.Delay(0);
        var item = grid?.GetDataItem(e.VisibleIndex);
        if (item is CariGrupModel model)
        {
            if (FromPopup)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout is not null)
                {
                    await layout.ClosePopups();
                    // The kind is parsed again from PageParameters instead of being stored. Kind 1
                    // sends the model unchanged, kinds 2 to 4 copy id and adi into the matching
                    // group model type, and any other value closes the popups without sending
                    // data.
                    long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "CariGrup").Value?.ToString(), out var kind);
                    switch (kind)
                    {
                        case 1:
                            await layout.SendPopupData(model);
                            break;

                        case 2:
                            await layout.SendPopupData(new CariGrup2Model { id = model.id, adi = model.adi });
                            break;

                        case 3:
                            await layout.SendPopupData(new CariGrup3Model { id = model.id, adi = model.adi });
                            break;

                        case 4:
                            await layout.SendPopupData(new CariGrup4Model { id = model.id, adi = model.adi });
                            break;

                        default: break;
                    }
                }
                // In picker mode the method stops here even when no layout is found, so the edit
                // popup never opens.
                return;
            }

            // Passing the row id opens the popup to edit that existing record with the same
            // group's endpoints.
            await CariGrupPopupComponent?.Init(InsertOperation, GetOperation, UpdateOperation, model.id);
        }
    }

    /// <summary>
    /// Sends back only the first selected row. If nothing is selected or the grid is not yet
    /// captured, nothing happens and the popups stay open.
    /// </summary>
    protected virtual async Task SelectItem()
    {
        var model = grid?.GetSelectedDatas<CariGrupModel>()?.FirstOrDefault();
        if (model is not null)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout is not null)
            {
                await layout.ClosePopups();
                // Uses the same kind-to-model mapping as the picker branch of
                // gridDoubleClickedRow.
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "CariGrup").Value?.ToString(), out var kind);
                switch (kind)
                {
                    case 1:
                        await layout.SendPopupData(model);
                        break;

                    case 2:
                        await layout.SendPopupData(new CariGrup2Model { id = model.id, adi = model.adi });
                        break;

                    case 3:
                        await layout.SendPopupData(new CariGrup3Model { id = model.id, adi = model.adi });
                        break;

                    case 4:
                        await layout.SendPopupData(new CariGrup4Model { id = model.id, adi = model.adi });
                        break;

                    default: break;
                }
            }
        }
    }

    /// <summary>
    /// Deletes only after the user answers Yes to the confirmation. If the selection call returns
    /// null, an error toast asks the user to select a row.
    /// </summary>
    protected virtual async Task ClickDeleteButton()
    {
        var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
        if (result == Components.Utilities.DialogResult.Yes)
        {
            var datas = grid?.GetSelectedDatas<CariGrupModel>();
            if (datas is null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }

            int deletedDataCount = 0;
            var errorMessages = "";
            foreach (var data in datas)
            {
                // Rows are deleted one request at a time using their id. A failed row is recorded
                // and the loop moves on, so one failure does not stop the remaining deletions.
                var result2 = Api.Send<bool>(DeleteOperation, ("id", data.id.ToString()));
                // A row counts as deleted only with HTTP 200, a non-null response and a Success
                // DURUM; anything else adds a line to errorMessages.
                if (result2.Status == HttpStatusCode.OK && result2.Response is not null && result2.Response.DURUM is var durum && durum == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    deletedDataCount++;
                }
                else
                {
                    // Each failure adds the group name, a localized "could not be deleted" text
                    // and the server message, separated by HTML line breaks.
                    errorMessages += data.adi + " " + Localizer["silinemedi"] + ", " + result2.Response?.MESAJ + ".<br />";
                }
            }
            // Example: three rows selected and two deleted gives an error toast starting "2/3 ",
            // followed by the localized count text and the one failure line; only three of three
            // gives the success toast.
            if (deletedDataCount == datas.Count)
            {
                Toast?.ShowSuccess(Localizer["gruplarbasariylasilindi"]);
            }
            else
            {
                Toast?.ShowError($"{deletedDataCount}/{datas.Count} " + Localizer["adetgrupsilindi"] + ".<br />" + errorMessages);
            }
            // The list is reloaded after every confirmed delete attempt, whether or not every row
            // was deleted, so the grid reflects what the server kept.
            await LoadGridData();
        }
    }

    #endregion Insert-Delete-Update Methods
}
