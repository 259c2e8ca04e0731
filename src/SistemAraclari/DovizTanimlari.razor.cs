/*
 * Implements a tab-layout page that lists DovizResultModel records in a read-only YGrid and lets
 * the user add or edit one record in a popup form. OnCreatingPage builds the column list and the
 * footer buttons, then calls LoadGridData, which fetches rows from EndPoints.DovizGetInfos and
 * replaces DataSource. Double-click, the footer edit button and the row context menu each copy the
 * chosen row into selectedItem before showing Popup, so the form edits a copy and the grid row
 * stays as it was. Submit sends selectedItem to DovizUpdate when its id is nonzero and to
 * DovizInsert otherwise, then closes the popup and reloads the grid on success. Failures from
 * these calls are shown through the Toast component, using the server's MESAJ or a localized
 * fallback.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.SistemAraclari;

/// <summary>
/// Implements ITabLayoutPage, and its data loading starts from OnCreatingPage and
/// OnSinglePageAlreadyOpenOpened; no component lifecycle method such as OnInitialized is overridden
/// here.
/// </summary>
public class DovizTanimlari : ComponentBase, ITabLayoutPage, IDisposable
{
    [Inject] IStringLocalizer<Resource> Localizer { get; set; } = default!;
    #region Servisler
    [Inject] PermissionManager permissionManager { get; set; } = default!;
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
    [Inject] MessageBoxManager messageBoxManager { get; set; } = default!;
    [Inject] AuthenticationStateProvider authProvider { get; set; } = default!;
    [Inject] HttpClient HttpClient { get; set; } = default!;
    [Inject] TabLayoutManager TabPageManager { get; set; } = default!;
    [Inject] EnumService EnumService { get; set; } = default!;
    [Inject] DateTimeService DateTimeService { get; set; } = default!;
    [Inject] IJSRuntime JsRuntime { get; set; } = default!;
    [Inject] AuthStateMonitorService AuthMonitor { get; set; } = default!;
    [Inject] ParametreService parametreler { get; set; } = default!;
    [Inject] NavigationManager Navigation { get; set; } = default!;
    [Inject] ShortcutManager ShortcutManager { get; set; } = default!;
    [Inject] ApiService Api { get; set; } = default!;
    [Inject] LoadingManager LoadingManager { get; set; } = default!;
    [Inject] IKTTheme KTTheme { get; set; }
    #endregion
    #region Grid Tanımları
    /// <summary>
    /// LoadGridData replaces this list as a whole rather than changing it in place, and each render
    /// passes the current list to the grid.
    /// </summary>
    public List<DovizResultModel> DataSource { get; set; } = new();
    /// <summary>
    /// Starts true, so the loading panel covers the grid until the first LoadGridData finishes;
    /// VisibleChanged also writes into it when the panel changes its own visibility.
    /// </summary>
    private bool LoadingPanelVisible { get; set; } = true;
    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it is null until the first render
    /// completes; this is why every use goes through the null-conditional operator.
    /// </summary>
    private YGrid<DovizResultModel> grid { get; set; }
    #endregion
    #region Grid View Template
    private GridViewTemplate gridViewTemplate { get; set; } = null;
    #endregion
    #region ToastProvider
    /// <summary>
    /// Captured on render like grid; until then the Toast?. calls show nothing.
    /// </summary>
    private ToastProvider Toast { get; set; } = null;
    #endregion
    #region Popup
    /// <summary>
    /// Captured on render; before that, the Popup?.Close calls do nothing.
    /// </summary>
    private Client.Components.General.Popup Popup { get; set; } = null;
    /// <summary>
    /// The popup form binds straight to this object. An id of 0 makes the primary button read
    /// "Ekle" and sends Submit to the insert endpoint; any other id gives "Güncelle" and the update
    /// endpoint.
    /// </summary>
    private DovizResultModel selectedItem { get; set; } = new();
    /// <summary>
    /// Returns quietly when the user lacks the Duzenle permission, so double-clicking then does
    /// nothing rather than showing an error.
    /// </summary>
    protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
    {
        if (!permissionManager.HasPermission("SistemAraclari.DovizTanimlari.Duzenle")) return;

        // The as-cast gives null for any item that is not a DovizResultModel, and in that case no
        // popup opens.
        var item = grid?.GetDataItem(e.VisibleIndex) as DovizResultModel;
        if (item != null)
        {
            await OpenPopup(item);
        }
    }
    /// <summary>
    /// Copying before showing means that closing with the cancel button leaves the grid's own row
    /// object untouched.
    /// </summary>
    protected async Task OpenPopup(DovizResultModel item)
    {
        selectedItem = CopyItem(item);
        await Popup?.Show();
    }
    /// <summary>
    /// Makes a deep copy by round-tripping through System.Text.Json, so only the properties that
    /// serializer reads and writes get carried over. A null deserialization result is replaced with
    /// an empty model, which the form then treats as a new record because of its id.
    /// </summary>
    private static DovizResultModel CopyItem(DovizResultModel item)
    {
        return JsonSerializer.Deserialize<DovizResultModel>(JsonSerializer.Serialize(item)) ?? new DovizResultModel();
    }
    #endregion

    /// <summary>
    /// Renders three top-level parts: the loading panel wrapping the grid template and grid, the
    /// toast provider, and the popup with its body and footer. Sequence numbers only need to be
    /// unique and stable within each builder; the popup body uses 29–88 and the tab footer in
    /// OnCreatingPage uses 101–127.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
        __builder.OpenComponent<LoadingPanelComponent>(2);
        __builder.AddComponentParameter(3, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["yukleniyor"]));
        __builder.AddComponentParameter(4, "ApplyBackgroundShading", RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddComponentParameter(5, "ZIndex", RuntimeHelpers.TypeCheck<int?>(10));
        __builder.AddComponentParameter(6, "Visible", RuntimeHelpers.TypeCheck<bool>(LoadingPanelVisible));
        // Keeps LoadingPanelVisible in step when the panel component changes its own Visible
        // value.
        __builder.AddComponentParameter(7, "VisibleChanged", RuntimeHelpers.TypeCheck<EventCallback<bool>>(EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => LoadingPanelVisible = __value, LoadingPanelVisible))));
        __builder.AddAttribute(8, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<GridViewTemplate>(9);
            // On the first render grid is still null, so the template receives a null GridRef; it
            // gets the real reference from the next render on.
            __builder2.AddComponentParameter(10, "grid", RuntimeHelpers.TypeCheck<GridView>(grid?.GridRef));
            __builder2.AddComponentParameter(11, "pageId", RuntimeHelpers.TypeCheck<string>(Id));
            __builder2.AddComponentParameter(12, "gridId", "DovizResultModel");
            __builder2.AddAttribute(13, "GridBody", (RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<YGrid<DovizResultModel>>(14);
                __builder3.AddComponentParameter(15, "Config", RuntimeHelpers.TypeCheck<GridConfig>(GridConfig));
                __builder3.AddComponentParameter(16, "Columns", RuntimeHelpers.TypeCheck<List<GridColumnConfig>>(GridColumns));
                // The grid itself never edits rows; every change goes through the popup and
                // Submit.
                __builder3.AddComponentParameter(17, "IsReadOnly", RuntimeHelpers.TypeCheck<bool>(true));
                __builder3.AddComponentParameter(18, "DataSource", RuntimeHelpers.TypeCheck<List<DovizResultModel>>(DataSource));
                __builder3.AddComponentParameter(19, "RowDoubleClick", RuntimeHelpers.TypeCheck<EventCallback<GridRowClickEventArgs>>(EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow)));
                // The context menu handler adds its items to the args object the grid passes in
                // for that row.
                __builder3.AddComponentParameter(20, "OnRowContextMenu", RuntimeHelpers.TypeCheck<EventCallback<RowContextMenuArgs>>(EventCallback.Factory.Create<RowContextMenuArgs>(this, GridRowContextMenu)));
                __builder3.AddComponentReferenceCapture(21, __value => grid = (YGrid<DovizResultModel>)__value);
                __builder3.CloseComponent();
            }));
            __builder2.AddComponentReferenceCapture(22, __value => gridViewTemplate = (GridViewTemplate)__value);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(23, "\r\n\r\n");
        __builder.OpenComponent<ToastProvider>(24);
        __builder.AddComponentReferenceCapture(25, __value => Toast = (ToastProvider)__value);
        __builder.CloseComponent();
        __builder.AddMarkupContent(26, "\r\n\r\n");
        __builder.OpenComponent<Client.Components.General.Popup>(27);
        // PopupBody is passed as a method group, so each render rebuilds the inputs from whatever
        // selectedItem holds at that moment.
        __builder.AddAttribute(28, "Body", (RenderFragment<IPopupElementInfo>)(context => PopupBody));
        __builder.AddAttribute(89, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => __builder2 =>
        {
            __builder2.OpenComponent<DxButton>(90);
            __builder2.AddComponentParameter(91, "RenderStyle", RuntimeHelpers.TypeCheck<ButtonRenderStyle>(ButtonRenderStyle.Light));
            __builder2.AddComponentParameter(92, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["vazgec"]));
            __builder2.AddComponentParameter(93, "style", "margin-right:5px;");
            // Closes without saving. selectedItem keeps the edited copy until the next open
            // replaces it.
            __builder2.AddComponentParameter(94, "Click", RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, () => Popup?.Close())));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(95, "\r\n        ");
            __builder2.OpenComponent<DxButton>(96);
            __builder2.AddComponentParameter(97, "RenderStyle", RuntimeHelpers.TypeCheck<ButtonRenderStyle>(ButtonRenderStyle.Primary));
            // Uses the same id test as Submit, so the button text always matches the endpoint that
            // will be called.
            __builder2.AddComponentParameter(98, "Text", RuntimeHelpers.TypeCheck<string>(selectedItem.id == 0 ? "Ekle" : "Güncelle"));
            __builder2.AddComponentParameter(99, "Click", RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, Submit)));
            __builder2.CloseComponent();
        }));
        __builder.AddComponentReferenceCapture(100, __value => Popup = (Client.Components.General.Popup)__value);
        __builder.CloseComponent();
    }

    public string Title { get; set; } = "Döviz Listesi";
    /// <summary>
    /// Also passed to GridViewTemplate as pageId.
    /// </summary>
    public string Id { get; set; } = "doviz_list";
    public ITabLayoutPage? Parent { get; set; } = null;
    public Guid GUID { get; set; }
    public bool SinglePage => true;
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; }
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    /// <summary>
    /// Null until OnCreatingPage assigns _footerFragment, so a footer requested before that has
    /// nothing to render.
    /// </summary>
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
    public bool FromPopup { get; set; } = false;
    public void Dispose()
    {

    }
    /// <summary>
    /// Order matters here: the columns are built before the grid first renders, the footer is
    /// assigned, and only then does LoadGridData run. The method contains no await, so it finishes
    /// synchronously.
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        InitializeColumnConfigs();
        Title = Localizer["dovizlistesi"];
        // Builds four footer buttons: add, edit, refresh and close. The add and edit buttons carry
        // their permission names to QuavinexTooltipButton.
        _footerFragment = new RenderFragment<TabPageLayoutFooterCreatingContext>(context =>
       {
           return __builder =>
           {
               __builder.OpenElement(101, "div");
               __builder.AddAttribute(102, "class", "d-flex align-items-center mt-2 py-2 mb-6");
               __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(103);
               __builder.AddComponentParameter(104, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["ekle"]));
               __builder.AddComponentParameter(105, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
               __builder.AddComponentParameter(106, "IconCssClass", "fas fa-plus fs-4");
               __builder.AddComponentParameter(107, "Permission", "SistemAraclari.DovizTanimlari.Ekle");
               __builder.AddComponentParameter(108, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
               {
                   // A fresh model gives the insert path in Submit and the "Ekle" label.
                   selectedItem = new DovizResultModel();
                   await Popup?.Show();
               })));
               __builder.CloseComponent();
               __builder.AddMarkupContent(109, "\r\n                ");
               __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(110);
               __builder.AddComponentParameter(111, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["duzenle"]));
               __builder.AddComponentParameter(112, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
               __builder.AddComponentParameter(113, "IconCssClass", "fas fa-edit fs-4");
               __builder.AddComponentParameter(114, "Permission", "SistemAraclari.DovizTanimlari.Duzenle");
               __builder.AddComponentParameter(115, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
               {
                   // Does nothing when no row is selected. The fallback below only
                   // matters if the selected item is not a DovizResultModel.
                   if (grid?.SelectedDataItem != null)
                   {
                       var item = grid?.SelectedDataItem as DovizResultModel;
                       selectedItem = item != null ? CopyItem(item) : new DovizResultModel();
                       await Popup?.Show();
                   }
               })));
               __builder.CloseComponent();
               __builder.AddMarkupContent(116, "\r\n                ");
               __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(117);
               __builder.AddComponentParameter(118, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["yenile"]));
               __builder.AddComponentParameter(119, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
               __builder.AddComponentParameter(120, "IconCssClass", "fas fa-repeat fs-4");
               // Refresh reuses LoadGridData, which hides the panel and re-renders the page
               // itself.
               __builder.AddComponentParameter(121, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData)));
               __builder.CloseComponent();
               __builder.AddMarkupContent(122, "\r\n                ");
               __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(123);
               __builder.AddComponentParameter(124, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["kapat"]));
               __builder.AddComponentParameter(125, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
               __builder.AddComponentParameter(126, "IconCssClass", "fas fa-times fs-4");
               __builder.AddComponentParameter(127, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
               {
                   // If GetTabLayout returns null, the close button does nothing.
                   var layout = TabPageManager.GetTabLayout();
                   if (layout != null)
                   {
                       await layout.ClosePage(this, true);
                   }
               })));
               __builder.CloseComponent();
               __builder.CloseElement();
           };
       });
        // Initial load of the grid rows.
        LoadGridData();
    }
    /// <summary>
    /// Runs when the single-instance page is requested again; reloading keeps the already-open tab
    /// in step with the server.
    /// </summary>
    public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
    {
        LoadGridData();
    }

    /// <summary>
    /// Loads synchronously through Api.Send. The panel is hidden and the rows replaced only when
    /// the status is 200 OK and DURUM equals the KAYITBULUNDU message. On any other outcome the
    /// loading panel is hidden, an error is shown and the previous DataSource is kept.
    /// </summary>
    protected virtual void LoadGridData()
    {
        LoadingPanelVisible = true;

        // The result carries an HTTP Status and a Response holding DURUM, MESAJ and ICERIK. For
        // example, Status OK with a different DURUM falls through to the error branch and shows
        // MESAJ.
        var result = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
        if (result.Status == System.Net.HttpStatusCode.OK)
        {
            if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KAYITBULUNDU))
            {
                // A null ICERIK becomes an empty list, so the grid shows no rows instead of
                // receiving null.
                DataSource = result.Response.ICERIK ?? new();
                LoadingPanelVisible = false;
                StateHasChanged();
                return;
            }
        }
        LoadingPanelVisible = false;
        // The localized "birhataolustu" text is used when there is no Response or no MESAJ, for
        // example when Status is not OK and the body is empty.
        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhataolustu"]);
        StateHasChanged();
    }


    #region GridView Column Configurations
    protected List<GridColumnConfig> GridColumns { get; set; } = new();
    /// <summary>
    /// This is an expression-bodied property, so a new GridConfig is built on every read, which
    /// means on every render. Height follows FromPopup at that moment: true gives the 80vh-based
    /// value and false gives the 100vh-based one.
    /// </summary>
    protected GridConfig GridConfig => new GridConfig
    {
        Id = "grid-doviz-ara",
        Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
        EnablePaging = true,
        ShowSelectionColumn = true,
        ShowRowContextMenu = true,
        SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.MultipleRow
    };
    /// <summary>
    /// The headers are localized when this runs, so it has to run after injection; OnCreatingPage
    /// calls it before the first data load.
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        var builder = new GridColumnsBuilder();
        // The post-increment gives the order 0 to id, 1 to kod and 2 to adi.
        int sira = 0;
        builder.AddReadOnlyColumn(Localizer["id"], nameof(DovizResultModel.id), sira++).Width("50");
        builder.AddReadOnlyColumn(Localizer["kodu"], nameof(DovizResultModel.kod), sira++).Width("auto").MinWidth(120);
        builder.AddReadOnlyColumn(Localizer["adi"], nameof(DovizResultModel.adi), sira++).Width("auto").MinWidth(250);
        GridColumns = builder.Build();
    }
    /// <summary>
    /// Selects the right-clicked row first, then adds a refresh item and an edit item to that row's
    /// menu.
    /// </summary>
    void GridRowContextMenu(RowContextMenuArgs e)
    {
        grid?.SelectRow(e.VisibleIndex, true);
        GridHelper.AddCustomItem(e, Localizer["yenile"], () =>
        {
            LoadGridData();
        }, "fas fa-arrows-rotate");
        GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
        {
            // Edits the row that was right-clicked, found by its VisibleIndex, not whatever
            // SelectedDataItem holds.
            var item = grid?.GetDataItem(e.VisibleIndex) as DovizResultModel;

            if (item != null)
            {
                await OpenPopup(item);
            }
        }, "fas fa-edit", grid?.SelectedDataItems?.Count <= 1, permission: "SistemAraclari.DovizTanimlari.Duzenle", permissionManager: permissionManager);
    }
    #endregion

    /// <summary>
    /// Each input is bound two-way to one field of selectedItem through a value, a changed callback
    /// and an expression. Edits change the copy directly, and Submit sends that same object.
    /// </summary>
    void PopupBody(RenderTreeBuilder __builder2)
    {
        // The keys list holds "F5". The handler does not check which key arrived; it runs
        // synchronously and overwrites kod with whatever ApiManager.GetMaxSayiTablo returns for
        // "doviz" and "a_id".
        __Blazor.Client.Pages.SistemAraclari.DovizTanimlari.TypeInference.CreateQUAVINEXInput_0(__builder2, 29, 30, InputGroupType.Code, 31, 30, 32, Localizer["dovizkodu"], 33, new List<string>() { "F5" }, 34, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, new global::System.Action<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(e =>
        {
            selectedItem.kod = ApiManager.GetMaxSayiTablo(Api, "doviz", "a_id");
        })), 35, selectedItem.kod, 36, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedItem.kod = __value, selectedItem.kod)), 37, () => selectedItem.kod);
        __builder2.AddMarkupContent(38, "\r\n        ");
        __Blazor.Client.Pages.SistemAraclari.DovizTanimlari.TypeInference.CreateQUAVINEXInput_1(__builder2, 39, 40, InputGroupType.Text, 41, 30, 42, Localizer["uluslararasikodu"], 43, selectedItem.simge, 44, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedItem.simge = __value, selectedItem.simge)), 45, () => selectedItem.simge);
        __builder2.AddMarkupContent(46, "\r\n        ");
        __Blazor.Client.Pages.SistemAraclari.DovizTanimlari.TypeInference.CreateQUAVINEXInput_2(__builder2, 47, 48, InputGroupType.Text, 49, 30, 50, Localizer["adi"], 51, selectedItem.adi, 52, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedItem.adi = __value, selectedItem.adi)), 53, () => selectedItem.adi);
        __builder2.AddMarkupContent(54, "\r\n        ");
        __Blazor.Client.Pages.SistemAraclari.DovizTanimlari.TypeInference.CreateQUAVINEXInput_3(__builder2, 55, 56, InputGroupType.Text, 57, 30, 58, Localizer["altbirimi"], 59, selectedItem.abrm, 60, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedItem.abrm = __value, selectedItem.abrm)), 61, () => selectedItem.abrm);
        __builder2.AddMarkupContent(62, "\r\n        ");
        // bsay is bound as int?, so the changed callback is an EventCallback<int?> rather than a
        // string one.
        __Blazor.Client.Pages.SistemAraclari.DovizTanimlari.TypeInference.CreateQUAVINEXInput_4(__builder2, 63, 64, InputGroupType.Text, 65, 30, 66, Localizer["basamak"], 67, selectedItem.bsay, 68, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedItem.bsay = __value, selectedItem.bsay)), 69, () => selectedItem.bsay);
        __builder2.AddMarkupContent(70, "\r\n        ");
        __builder2.OpenComponent<Client.Components.InputGroups.QUAVINEXCheckboxInput>(71);
        __builder2.AddComponentParameter(72, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["sistemdovizi"]));
        // sd is stored as a string: "1" shows checked, and anything else, including null or "0",
        // shows unchecked. Toggling on writes "1" and toggling off writes "0".
        __builder2.AddComponentParameter(73, "CheckboxValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(selectedItem.sd == "1" ? true : false));
        __builder2.AddComponentParameter(74, "CheckboxValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, new global::System.Action<bool>(value =>
        {
            selectedItem.sd = value ? "1" : "0";
        }))));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(75, "\r\n            ");
        // Both account select boxes share MuhasebeSelected as their Selecting check. This one
        // writes its Kod to mkar, and the next one writes to mzarar.
        __builder2.OpenComponent<Client.Components.InputGroups.QuavinexModernSelectBoxInput<MuhasebeModel>>(76);
        __builder2.AddComponentParameter(77, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["kambiyokari"]));
        __builder2.AddComponentParameter(78, "DisplayTextExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<MuhasebeModel, string>>>(e => e.a_adi + " - " + e.a_kod
    ));
        __builder2.AddComponentParameter(79, "Selecting", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<SelectBoxSelectingEventArgs<MuhasebeModel>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Client.Components.Models.SelectBoxSelectingEventArgs<MuhasebeModel>>(this, new global::System.Action<Client.Components.Models.SelectBoxSelectingEventArgs<MuhasebeModel>>(MuhasebeSelected))));
        __builder2.AddComponentParameter(80, "Kod", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(selectedItem.mkar));
        __builder2.AddComponentParameter(81, "KodChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedItem.mkar = __value, selectedItem.mkar))));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(82, "\r\n            ");
        __builder2.OpenComponent<Client.Components.InputGroups.QuavinexModernSelectBoxInput<MuhasebeModel>>(83);
        __builder2.AddComponentParameter(84, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["kambiyozarari"]));
        __builder2.AddComponentParameter(85, "DisplayTextExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<MuhasebeModel, string>>>(e => e.a_adi + " - " + e.a_kod
    ));
        // Same check as the mkar box, so both fields reject the same accounts.
        __builder2.AddComponentParameter(86, "Selecting", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<SelectBoxSelectingEventArgs<MuhasebeModel>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Client.Components.Models.SelectBoxSelectingEventArgs<MuhasebeModel>>(this, new global::System.Action<Client.Components.Models.SelectBoxSelectingEventArgs<MuhasebeModel>>(MuhasebeSelected))));
        __builder2.AddComponentParameter(87, "Kod", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(selectedItem.mzarar));
        __builder2.AddComponentParameter(88, "KodChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedItem.mzarar = __value, selectedItem.mzarar))));
        __builder2.CloseComponent();
    }

    /// <summary>
    /// Runs synchronously and picks its endpoint from selectedItem.id. Success on either path needs
    /// both Status OK and DURUM equal to the KAYITBULUNDU message. On success it shows a toast,
    /// closes the popup and reloads the grid. On any failure it shows an error and leaves the popup
    /// open with the user's input intact, so it can be corrected and resubmitted.
    /// </summary>
    protected virtual void Submit()
    {
        if (selectedItem.id != 0)
        {
            // The update path for an existing record, with a nonzero id.
            var result = Api.Send<bool>(EndPoints.DovizUpdate, selectedItem);
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KAYITBULUNDU))
                {
                    Toast?.ShowSuccess(Localizer["islembasariylaguncellendi"]);
                    Popup?.Close();
                    LoadGridData();
                    return;
                }
            }
            Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhataolustu"]);
        }
        else
        {
            // The insert path for a record with id 0, such as one created by the add button.
            var result = Api.Send<bool>(EndPoints.DovizInsert, selectedItem);
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KAYITBULUNDU))
                {
                    Toast?.ShowSuccess(Localizer["islembasariylakaydedildi"]);
                    Popup?.Close();
                    LoadGridData();
                    return;
                }
            }
            Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhataolustu"]);
        }
    }

    /// <summary>
    /// Rejects an account only when its a_id is greater than 0 and its a_tur is exactly "A". For
    /// example, a_id 5 with a_tur "A" shows an error and sets Cancel. The same a_tur with a_id 0,
    /// any other a_tur, or a null Model is accepted.
    /// </summary>
    protected void MuhasebeSelected(SelectBoxSelectingEventArgs<MuhasebeModel> args)
    {
        if (args.Model != null)
        {
            if (args.Model.a_id > 0 && args.Model.a_tur == "A")
            {
                Toast?.ShowError(Localizer["secilenhesapuygundegildir."]);
                args.Cancel = true;
            }
        }
    }
}
