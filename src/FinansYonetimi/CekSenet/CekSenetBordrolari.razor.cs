/*
 * Lists CekSenetBordroListModel records in a tab page. Medium and wider screens get a paged,
 * read-only YGrid, and narrower screens get a separate CekSenetBordrolariMobil component.
 * OnInitialized builds the column list and fetches filter values once into FilterCache; on a
 * successful reply it also builds the footer with add, delete, refresh and back buttons, and the
 * filter panel and the add menu both read that cache. After the first render, LoadGridData creates
 * a data source that fetches pages with the current filters, and the mobile component loads its
 * own data. Adding and editing open CekSenetBordroKayit through TabPageManager, while deletes ask
 * for confirmation, call the delete endpoint and then reload whichever view asked.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json.Linq;

namespace Client.Pages.FinansYonetimi.CekSenet;

/// <summary>
/// Implements ITabLayoutPage so the tab layout can read Title, Id, the footer settings and the
/// SinglePage flag from this page; Dispose has an empty body.
/// </summary>
public class CekSenetBordrolari:ComponentBase,ITabLayoutPage,IDisposable
{
    /// <summary>
    /// Set by the reference capture at the end of BuildRenderTree, so it stays null until the first
    /// render has run; both delete paths use it for the confirmation question.
    /// </summary>
    protected MessageBox? MessageBox { get; set; }
    protected ToastProvider? Toast { get; set; }
    /// <summary>
    /// Captured inside the GridBody fragment; used for row lookup by visible index, the selected
    /// row, ItemCount and reloads.
    /// </summary>
    protected YGrid<CekSenetBordroListModel>? grid { get; set; }
    /// <summary>
    /// Captured from the GridViewTemplate; each grid data request reads its current filter values
    /// through GetFilters.
    /// </summary>
    protected GridViewTemplate? gridView { get; set; }
    
    /// <summary>
    /// Captured from the footer fragment; the add button opens it, and it holds one item per "tur"
    /// filter value.
    /// </summary>
    protected DxContextMenu? AddContextMenu { get; set; }

    /// <summary>
    /// Replaced on every LoadGridData call and handed to the grid as DevExtremeDataSource; null
    /// during the first render.
    /// </summary>
    protected GridDevExtremeDataSource<CekSenetBordroListModel>? CekSenetBordroDataSource;
    private CekSenetBordrolariMobil.CekSenetBordrolariMobil? cekSenetBordrolariMobil;

    /// <summary>
    /// Sequence numbers stay fixed per position so Blazor's diff can match frames between renders;
    /// the numbering runs on into the nested fragments (BuildFilters uses 23 to 46), so keep
    /// numbers unique and constant when adding markup.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Inside a popup the container fills the parent; otherwise it only gets horizontal
        // margins.
        builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");
        builder.OpenElement(2, "div");
        // Both the mobile and the desktop trees are always rendered, and the Bootstrap display
        // classes only hide one of them below or above the md breakpoint.
        builder.AddAttribute(3, "class", "d-block d-md-none");
        builder.OpenComponent<CekSenetBordrolariMobil.CekSenetBordrolariMobil>(4);
        // The mobile component reports an (action, row) tuple, which HandleItemClick dispatches to
        // open or delete.
        builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, CekSenetBordroListModel)>(this, HandleItemClick));
        builder.AddComponentReferenceCapture(6, value => cekSenetBordrolariMobil = (CekSenetBordrolariMobil.CekSenetBordrolariMobil)value);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(7, "\r\n    \r\n    ");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "d-none d-md-block");
        builder.OpenElement(10, "div");
        builder.OpenComponent<LoadingPanelComponent>(11);
        builder.AddComponentParameter(12, "Text", Localizer["yukleniyor"].Value);
        builder.AddComponentParameter(13, "ApplyBackgroundShading", true);
        builder.AddComponentParameter(14, "ZIndex", (int?)10);
        builder.AddComponentParameter(15, "Visible", LoadingPanelVisible);
        // Two-way binding keeps LoadingPanelVisible in step if the panel changes its own
        // visibility.
        builder.AddComponentParameter(16, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenComponent<GridViewTemplate>(18);
            // On the first render grid is not captured yet, so this passes null until a later
            // render.
            childBuilder.AddComponentParameter(19, "grid", grid?.GridRef);
            childBuilder.AddComponentParameter(20, "pageId", Id);
            childBuilder.AddComponentParameter(21, "gridId", "CekSenetBordroListModel");
            childBuilder.AddAttribute(22, "Filters", (RenderFragment)BuildFilters);
            // The grid body is a nested fragment so that GridViewTemplate can place it beside the
            // filters it renders.
            childBuilder.AddAttribute(47, "GridBody", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<YGrid<CekSenetBordroListModel>>(48);
                gridBuilder.AddComponentParameter(49, "Config", GridConfig);
                gridBuilder.AddComponentParameter(50, "Columns", GridColumns);
                gridBuilder.AddComponentParameter(51, "IsReadOnly", true);
                gridBuilder.AddComponentParameter(52, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, new Func<GridRowClickEventArgs, Task>(gridDoubleClickedRow)));
                // Null on the first render; the data source made by LoadGridData only reaches the
                // grid on a later render.
                gridBuilder.AddComponentParameter(53, "DevExtremeDataSource", CekSenetBordroDataSource);
                gridBuilder.AddComponentParameter(54, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, e =>
                {
                    // Selecting the right-clicked row first matters because the "sil" item calls
                    // ClickedDeleteButton, which deletes grid.SelectedDataItem rather than the row
                    // under the menu.
                    grid?.SelectRow(e.VisibleIndex, true);
                    GridHelper.AddCustomItem(e, Localizer["yenile"], () => LoadGridData(), "fas fa-arrows-rotate", true, false, "", null);
                    // The edit item carries the same permission code that gridDoubleClickedRow
                    // checks, passed with permissionManager to GridHelper.
                    GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
                    {
                        var cekSenet = grid?.GetDataItem(e.VisibleIndex) as CekSenetBordroListModel;
                        if (cekSenet != null)
                        {
                            var layout = TabPageManager.GetTabLayout();
                            if (layout is not null)
                            {
                                // Only the id is passed here, unlike
                                // bordroAc(CekSenetBordroListModel), which also sends tur.
                                await layout.OpenPage<CekSenetBordroKayit>(("id", cekSenet?.id ?? 0));
                            }
                        }
                    }, "fas fa-edit", true, false, "Finans.CekSenet.Bordrolari.Duzenle", permissionManager);
                    GridHelper.AddCustomItem(e, Localizer["sil"], async () =>
                    {
                        await ClickedDeleteButton();
                    }, "fas fa-x", true, false, "Finans.CekSenet.Bordrolari.Sil", permissionManager);
                }));
                gridBuilder.AddComponentReferenceCapture(55, value => grid = (YGrid<CekSenetBordroListModel>)value);
                gridBuilder.CloseComponent();
            }));
            childBuilder.AddComponentReferenceCapture(56, value => gridView = (GridViewTemplate)value);
            childBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(57, "\r\n");
        // MessageBox and ToastProvider sit outside both responsive blocks, so the mobile and
        // desktop paths share the same dialog and toasts.
        builder.OpenComponent<MessageBox>(58);
        builder.AddComponentReferenceCapture(59, value => MessageBox = (MessageBox)value);
        builder.CloseComponent();
        builder.AddMarkupContent(60, "\r\n");
        builder.OpenComponent<ToastProvider>(61);
        builder.AddComponentReferenceCapture(62, value => Toast = (ToastProvider)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the date filter plus three list filters whose items come from FilterCache entries
    /// named "tur", "sube" and "banka"; it runs at render time, so it sees whatever OnInitialized
    /// stored.
    /// </summary>
    private void BuildFilters(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DateFilterComponent>(23);
        builder.AddComponentParameter(24, "Caption", Localizer["tarih"].Value);
        builder.AddComponentParameter(25, "Name", "tarih");
        builder.CloseComponent();
        builder.AddMarkupContent(26, "\r\n                        ");
        builder.OpenComponent<CustomFilterComponent<MaxIdModel>>(27);
        // If the cache has an entry adi "tur" whose degerleri holds two JObjects, this yields two
        // MaxIdModel items; a missing entry or null degerleri gives an empty list. Each element of
        // degerleri is cast to JObject before conversion.
        builder.AddComponentParameter(28, "Items", FilterCache.FirstOrDefault(l=>l.adi=="tur")?.degerleri?.Cast<JObject>().Select(l=>l.ToObject<MaxIdModel>()).ToList() ?? new List<MaxIdModel>());
        builder.AddComponentParameter(29, "Caption", Localizer["belgeturu"].Value);
        builder.AddComponentParameter(30, "Name", "tur");
        builder.AddComponentParameter(31, "TextFieldName", "Adi");
        // Text and value field names differ per model: Adi/Id here, adi/id for SubeModel and
        // a_adi/a_id for BankaModel.
        builder.AddComponentParameter(32, "ValueFieldName", "Id");
        builder.CloseComponent();
        builder.AddMarkupContent(33, "\r\n                        ");
        builder.OpenComponent<CustomFilterComponent<SubeModel>>(34);
        builder.AddComponentParameter(35, "Items", FilterCache.FirstOrDefault(l=>l.adi=="sube")?.degerleri?.Cast<JObject>().Select(l=>l.ToObject<SubeModel>()).ToList() ?? new List<SubeModel>());
        builder.AddComponentParameter(36, "Caption", Localizer["sube"].Value);
        builder.AddComponentParameter(37, "Name", "sube");
        builder.AddComponentParameter(38, "TextFieldName", "adi");
        builder.AddComponentParameter(39, "ValueFieldName", "id");
        builder.CloseComponent();
        builder.AddMarkupContent(40, "\r\n                        ");
        builder.OpenComponent<CustomFilterComponent<BankaModel>>(41);
        builder.AddComponentParameter(42, "Items", FilterCache.FirstOrDefault(l=>l.adi=="banka")?.degerleri?.Cast<JObject>().Select(l=>l.ToObject<BankaModel>()).ToList() ?? new List<BankaModel>());
        builder.AddComponentParameter(43, "Caption", Localizer["banka"].Value);
        builder.AddComponentParameter(44, "Name", "banka");
        builder.AddComponentParameter(45, "TextFieldName", "a_adi");
        builder.AddComponentParameter(46, "ValueFieldName", "a_id");
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs before the first render, so the columns, title, filter cache and footer are ready when
    /// BuildRenderTree first runs.
    /// </summary>
    protected override void OnInitialized()
    {
        InitializeColumnConfigs();
        Title = Localizer["ceksenetbordrolari"];
        // Api.Send returns its result directly rather than a Task, so this request completes
        // within OnInitialized.
        var response = Api.Send<List<FiltreDegerListesi>>(EndPoints.CekSenetFiltreListesi, null);
        if (response.Status == System.Net.HttpStatusCode.OK)
        {
            // Both HTTP 200 and a DURUM equal to the success message are required; otherwise
            // FilterCache stays empty and _footerFragment stays null, so the filters show empty
            // lists and no footer buttons are supplied.
            if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
            {
                FilterCache = response.Response.ICERIK ?? new List<FiltreDegerListesi>();
                // The footer context argument is not used; the fragment builds the add menu and
                // the button row.
                _footerFragment =  (context) => builder =>
                {
                    builder.OpenComponent(0,typeof(DxContextMenu));
                    builder.AddComponentParameter(1,nameof(DxContextMenu.CssClass),"fs-4 mb-6");
                    builder.AddComponentParameter(2,nameof(DxContextMenu.PositionTarget),"#section-Overview .target-container");
                    builder.AddComponentParameter(3,nameof(DxContextMenu.Items), (RenderFragment)(innerBuilder =>
                    {
                        // The cache is read again when the menu renders, with the same empty-list
                        // fallback as the filters.
                        var list = FilterCache.FirstOrDefault(l=>l.adi=="tur")?.degerleri?.Cast<JObject>().Select(l=>l.ToObject<MaxIdModel>()).ToList() ?? new List<MaxIdModel>();
                        foreach (var item in list)
                        {
                            innerBuilder.OpenComponent(0,typeof(DxContextMenuItem));
                            innerBuilder.AddComponentParameter(1,nameof(DxContextMenuItem.Text),item?.Adi ?? string.Empty);
                            innerBuilder.AddComponentParameter(2,nameof(DxContextMenuItem.IconCssClass),"menu-icon-sort-by menu-icon");
                            // The Id goes to bordroAc's first parameter, tur, and id keeps its
                            // null default: an item with Id 5 opens CekSenetBordroKayit with
                            // ("id", null) and ("tur", 5).
                            innerBuilder.AddComponentParameter(3,nameof(DxContextMenuItem.Click),EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this,() => bordroAc(item?.Id ?? 0)));
                            innerBuilder.CloseComponent();
                        }
                    }));
                    builder.AddComponentReferenceCapture(4, _ => AddContextMenu =(DxContextMenu)_);
                    builder.CloseComponent();
                    builder.OpenElement(5,"div");
                    builder.AddAttribute(6,"class","d-flex align-items-center mt-2 py-2 mb-6");
                    
                    builder.OpenComponent(7,typeof(QuavinexTooltipButton));
                    builder.AddComponentParameter(8,nameof(QuavinexTooltipButton.TooltipText),Localizer["ekle"].Value);
                    builder.AddComponentParameter(9,nameof(QuavinexTooltipButton.CssClass),"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(10,nameof(QuavinexTooltipButton.IconCssClass), "fas fa-plus fs-4");
                    builder.AddComponentParameter(11,nameof(QuavinexTooltipButton.Click),EventCallback.Factory.Create<MouseEventArgs>(this, async(e) =>
                    {
                       // The menu is shown at the click's mouse event position.
                       await AddContextMenu.ShowAsync(e);
                    }));
                    builder.AddComponentParameter(12, nameof(QuavinexTooltipButton.Permission), "Finans.CekSenet.Bordrolari.Ekle");
                    builder.CloseComponent();
                    
                    builder.AddMarkupContent(13, @"
                    ");
                    
                    builder.OpenComponent(14,typeof(QuavinexTooltipButton));
                    builder.AddComponentParameter(15,nameof(QuavinexTooltipButton.TooltipText),Localizer["sil"].Value);
                    // Delete and refresh are hidden below md, while add and back stay visible;
                    // mobile deletes go through HandleItemClick instead of this grid-selection
                    // path.
                    builder.AddComponentParameter(16,nameof(QuavinexTooltipButton.CssClass),"d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(17,nameof(QuavinexTooltipButton.IconCssClass), "fas fa-trash-alt fs-4");
                    // Uses the parameterless overload, which deletes the grid's selected row.
                    builder.AddComponentParameter(18,nameof(QuavinexTooltipButton.Click),EventCallback.Factory.Create<MouseEventArgs>(this,ClickedDeleteButton));
                    builder.AddComponentParameter(19, nameof(QuavinexTooltipButton.Permission), "Finans.CekSenet.Bordrolari.Sil");
                    builder.CloseComponent();
                    
                    builder.AddMarkupContent(20, @"
                    ");
                    
                    builder.OpenComponent(21,typeof(QuavinexTooltipButton));
                    builder.AddComponentParameter(22,nameof(QuavinexTooltipButton.TooltipText),Localizer["yenile"].Value);
                    builder.AddComponentParameter(23,nameof(QuavinexTooltipButton.CssClass),"d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(24,nameof(QuavinexTooltipButton.IconCssClass), "fas fa-repeat fs-4");
                    // LoadGridData only replaces the data source field; the EventCallback with
                    // this as receiver re-renders the component afterwards, which passes the new
                    // source to the grid.
                    builder.AddComponentParameter(25,nameof(QuavinexTooltipButton.Click),EventCallback.Factory.Create<MouseEventArgs>(this,() => LoadGridData()));
                   builder.CloseComponent();
                   
                    builder.AddMarkupContent(30, @"
                    ");
                    
                    builder.OpenComponent(31,typeof(QuavinexTooltipButton));
                    builder.AddComponentParameter(32,nameof(QuavinexTooltipButton.TooltipText),Localizer["geri"].Value);
                    builder.AddComponentParameter(33,nameof(QuavinexTooltipButton.CssClass),"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(34,nameof(QuavinexTooltipButton.IconCssClass), "fas fa-rotate-right fs-4");
                    builder.AddComponentParameter(35,nameof(QuavinexTooltipButton.Click),EventCallback.Factory.Create<MouseEventArgs>(this, async() =>
                    {
                        // Closes this page through the current tab layout; nothing happens if no
                        // layout is available.
                        var layout = TabPageManager.GetTabLayout();
                        if (layout is not null)
                        {
                         await layout.ClosePage(this, true);
                        }
                        
                    }));
                    builder.CloseComponent();
                  
                    builder.CloseElement();
                };
              
            }
        }
        base.OnInitialized();
    }
    
    /// <summary>
    /// The first render captured grid, gridView and the mobile component but gave the grid a null
    /// data source; this step starts both loads.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            // Requests the later render that hands the data source assigned by LoadGridData to the
            // grid.
            StateHasChanged();
            LoadGridData();
           
            if (firstRender && cekSenetBordrolariMobil is not null)
            {
                // The mobile list loads separately from the grid data source.
                cekSenetBordrolariMobil?.LoadMobileData();
            }
        }
        
        base.OnAfterRender(firstRender);
    }

   
/// <summary>
/// Used by the add menu with only tur given, so id is null and the record page opens empty for that
/// type.
/// </summary>
private async Task bordroAc(int tur=123, int? id = null)
  {
    var layout = TabPageManager.GetTabLayout();
    if (layout is not null)
      await layout.OpenPage<CekSenetBordroKayit>(("id", id), ("tur", tur));
  }
  
  /// <summary>
  /// Handles the mobile "open" action; without the edit permission it returns silently, and unlike
  /// the grid double-click it passes both id and tur_id.
  /// </summary>
  private async Task bordroAc(CekSenetBordroListModel cekSenet)
{
    if (!permissionManager.HasPermission("Finans.CekSenet.Bordrolari.Duzenle")) return;
    var layout = TabPageManager.GetTabLayout();
    if (layout is not null)
        await layout.OpenPage<CekSenetBordroKayit>(
            ("id", cekSenet.id),
            ("tur", cekSenet.tur_id)
        );
}

/// <summary>
/// Creates a new server-paged data source each time; previous data sources are simply replaced.
/// </summary>
protected virtual void LoadGridData()
    {
        
        // Builds an absolute URI for the paged list endpoint from ApiHelper.BaseAddress.
        Uri uri = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/ceksenet/bordropagerlist");
        CekSenetBordroDataSource = new GridDevExtremeDataSource<CekSenetBordroListModel>(async (url,cancellationToken) =>
        {
            // The loader shows the panel and re-renders through InvokeAsync so the update runs on
            // the component's dispatcher.
            LoadingPanelVisible = true;
            await InvokeAsync(StateHasChanged);
            // The token comes from CustomAuthStateProvider; authProvider is cast to that type, so
            // another provider type makes this cast throw.
            string? token = ((CustomAuthStateProvider)authProvider).UserToken;
            var service = Api.GetHttpClient(token);
            // Filters are read at request time, so each page fetch uses the filter panel's current
            // values; the value is null if gridView has not been captured.
            var filters = gridView?.GetFilters(false);
            var res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, service, filters,grid?.GridRef);
            // -1 marks a reply without a total count; otherwise the count drives paging, e.g. 57
            // gives the grid 57 items to page through.
            if (res.Item2 != -1)
            {
                if (grid is not null)
                {
                    if (grid.GridRef is not null)
                    {
                        grid.GridRef.ItemCount = res.Item2;
                    }
                }
            }

            // The panel is hidden only when GridHelper.CheckRequestLoadingState returns true for
            // this url; otherwise it stays visible after this request.
            if (GridHelper.CheckRequestLoadingState(url))
            {
                LoadingPanelVisible = false;
            }

            await InvokeAsync(StateHasChanged);
            // Item1 holds the rows returned to the data source.
            return res.Item1;
        }, uri);
        // Load failures are handed to GridHelper.GridException together with the
        // NavigationManager.
        CekSenetBordroDataSource.ExceptionHandler = (e) =>
        {
            GridHelper.GridException(Navigation, e);
        };
    }
    
    
    
    /// <summary>
    /// Returns without any message if the user lacks the edit permission; otherwise it opens the
    /// double-clicked row by id only.
    /// </summary>
    protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
    {
        if (!permissionManager.HasPermission("Finans.CekSenet.Bordrolari.Duzenle"))
        {
            return;
        }
        await Task.Delay(0);
        var cekSenet = grid?.GetDataItem(e.VisibleIndex) as QUAVINEXModels.Models.Api.CekSenetBordroListModel;
        if (cekSenet != null)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout is not null)
            {
                await layout.OpenPage<CekSenetBordroKayit>(("id", cekSenet?.id ?? 0));
            }
        }
    }

    /// <summary>
    /// Opens the given row by id; this overload does no permission check.
    /// </summary>
    protected virtual async Task gridDoubleClickedRow(QUAVINEXModels.Models.Api.CekSenetBordroListModel? ceksenet)
    {
        await Task.Delay(0);
        if (ceksenet != null)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout is not null)
            {
                await layout.OpenPage<CekSenetBordroKayit>(("id",ceksenet?.id ?? 0));
            }
        }

    }




    /// <summary>
    /// Deletes the grid's selected row after confirmation; any answer other than Yes leaves
    /// everything unchanged.
    /// </summary>
    protected virtual async Task ClickedDeleteButton()
    {
        var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"],"Soru");
        if(result == DialogResult.Yes)
        {
            // With single-row selection this is at most one record; having no selection only shows
            // an error toast.
            var ceksenet = grid?.SelectedDataItem as CekSenetBordroListModel;
            if (ceksenet == null)
            {
                Toast?.ShowError(Localizer["silmekicinkayitseciniz"]);
                return;
            }   
            var response = Api.Send<bool>(EndPoints.DeleteCekSenetBordro, 
                ("id", ceksenet.id.ToString()));
            // Success needs HTTP 200, a DURUM equal to the success message and ICERIK true; a 200
            // reply with ICERIK false still shows the error toast with the server MESAJ appended.
            if (response.Status == System.Net.HttpStatusCode.OK
                && response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili)
                && (response.Response?.ICERIK ?? false))
            {
                Toast?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"]);
            }
            else
            {
                Toast?.ShowError($"{Localizer["silmeislemisirasindabirhataolustu"]} {response.Response?.MESAJ}");
            }
            // The grid reloads after both success and failure, but not when nothing was selected.
            grid?.Reload();
        }
    }
    
    /// <summary>
    /// Mobile variant: it works on the row passed in and uses a different message key when that row
    /// is null.
    /// </summary>
    protected virtual async Task ClickedDeleteButton(CekSenetBordroListModel? ceksenet)
    {
        var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"],"Soru");
        if(result == DialogResult.Yes)
        {
            if (ceksenet == null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }   
            var response = Api.Send<bool>(EndPoints.DeleteCekSenetBordro, 
                ("id", ceksenet.id.ToString()));
            if (response.Status == System.Net.HttpStatusCode.OK
                && response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili)
                && (response.Response?.ICERIK ?? false))
            {
                Toast?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"]);
            }
            else
            {
                Toast?.ShowError($"{Localizer["silmeislemisirasindabirhataolustu"]} {response.Response?.MESAJ}");
            }
            // Refreshes the mobile list instead of the grid.
            cekSenetBordrolariMobil?.LoadMobileData();
        }
    }

    /// <summary>
    /// Matches the action strings the mobile component sends; any other value shows an error toast
    /// containing the action text.
    /// </summary>
    private async Task HandleItemClick((string action, CekSenetBordroListModel data) e)
    {
        switch (e.action)
        {
            case "open":
                await bordroAc(e.data);
                break;
            case "delete":
                await ClickedDeleteButton(e.data);
                break;
            default:
                Toast?.ShowError($"Bilinmeyen işlem: {e.action}");
                break;
        }
    }

    /// <summary>
    /// display increases once per column, so columns get consecutive order values in declaration
    /// order: id 0, key 1, kod 2, through tutar at 7.
    /// </summary>
    protected void InitializeColumnConfigs()
  {
    var builder = new GridColumnsBuilder();
    int display = 0;
    // The id and key columns exist in the config but are hidden.
    builder.AddReadOnlyColumn("@a_id", "id", display++).Width("auto").Hidden();
    builder.AddReadOnlyColumn("@a_key", "key", display++).Width("auto").Hidden();
    builder.AddReadOnlyColumn(Localizer["bordronosu"], "kod", display++).Width("auto").MinWidth(90);
    builder.AddReadOnlyColumn(Localizer["bordrotarihi"], "tarih", display++).Width("auto").MinWidth(90);
    builder.AddReadOnlyColumn(Localizer["islemtarihi"], "islem_tarihi", display++).Width("auto").MinWidth(90);
    builder.AddReadOnlyColumn(Localizer["tur"], "tur_adi", display++).Width("auto").MinWidth(90);
    builder.AddReadOnlyColumn(Localizer["onay"], "kesin", display++).Width("auto").MinWidth(90);
    // N2 shows two decimals with group separators from the current culture, e.g. 1234.5 becomes
    // 1,234.50 under en-US.
    builder.AddReadOnlyColumn(Localizer["tutar"], "tutar", display++).Width("auto").MinWidth(90).AlignRight().Format("N2");

    builder.AddReadOnlyColumn(Localizer["carikodu"], "cari_kod", display++).Width("auto").MinWidth(90);
    builder.AddReadOnlyColumn(Localizer["adi"], "adi", display++).Width("auto").MinWidth(90);
    builder.AddReadOnlyColumn(Localizer["kesin"], "kesin", display++).Width("auto").MinWidth(90);

    builder.AddReadOnlyColumn(Localizer["bloke"], "bloke", display++).Width("auto").MinWidth(90);
    builder.AddReadOnlyColumn(Localizer["devir"], "devir", display++).Width("auto").MinWidth(90);



    // Every column from here to the end is configured but hidden.
    builder.AddReadOnlyColumn(Localizer["bordroturid"], "tur_id", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["cariid"], "cari_id", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["cariid"], "cari_adi", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["bankaid"], "banka_id", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["bankakodu"], "banka_kod", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["bankaadi"], "banka_adi", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["eklenmeid"], "kayit_kullanici", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["eklenmetarihi"], "kayit_tarihi", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["guncelleyenid"], "degistiren_kullanici", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["guncellenmetarihi"], "degistirilme_tarihi", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["muhent"], "muhasebe_entegrasyonu", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["muhasebe"], "muhasebe_entegrasyonu", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["subeid"], "sube_id", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["subekodu"], "sube_kod", display++).Width("auto").MinWidth(90).Hidden();
    builder.AddReadOnlyColumn(Localizer["subeadi"], "sube_adi", display++).Width("auto").MinWidth(90).Hidden();
    // GridColumns is replaced as a whole, and the grid receives it through its Columns parameter.
    GridColumns = builder.Build();
  }
    
    protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
  

    /// <summary>
    /// Expression-bodied, so each access builds a new GridConfig; the height depends on FromPopup
    /// at that moment.
    /// </summary>
    protected GridConfig GridConfig => new()
    {
        Id = "grid-ceksenetbordrolari-ara",
        Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
        EnablePaging = true,
        ShowSelectionColumn = true,
        ShowRowContextMenu = true,
        SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.SingleRow
    };
    
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    /// <summary>
    /// Opens and closes pages; every navigation here first asks it for the current tab layout and
    /// skips the action when none exists.
    /// </summary>
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }
    /// <summary>
    /// Api.Send serves the filter list and deletes; GetHttpClient supplies the authorized client
    /// for grid page requests.
    /// </summary>
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }


    /// <summary>
    /// Replaced by the localized title in OnInitialized.
    /// </summary>
    public string Title { get; set; } = "Çek Senet Bordroları";

    public ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; }
    /// <summary>
    /// Passed to GridViewTemplate as pageId.
    /// </summary>
    public string Id { get; set; } = "finansyonetimi_ceksenet_bordrokayitlist";

    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.OnlyCloseButton;

    /// <summary>
    /// Always true; when the page is opened again while already open, OnSinglePageAlreadyOpenOpened
    /// runs.
    /// </summary>
    public bool SinglePage
    {
        get => true;
    }

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    /// <summary>
    /// Starts true, so the panel covers the grid until a data request reaches the hiding step in
    /// LoadGridData.
    /// </summary>
    protected bool LoadingPanelVisible { get; set; } = true;
    public Dictionary<string, object>? PageParameters { get; set; }

    /// <summary>
    /// Stays null unless the filter request in OnInitialized succeeds.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment = null;
    public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }
    /// <summary>
    /// Shared by BuildFilters and the add menu and filled once in OnInitialized; entries are looked
    /// up by adi.
    /// </summary>
    protected List<FiltreDegerListesi> FilterCache { get; set; } = new List<FiltreDegerListesi>();

    /// <summary>
    /// Switches the container class and the grid height.
    /// </summary>
    public bool FromPopup { get; set; } = false;
    public void Dispose()
    {}

    /// <summary>
    /// On reopening it clears the grid selection and reloads, so a delete does not act on a stale
    /// selection.
    /// </summary>
    public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
    {
        grid?.DeselectAllAsync();
        grid?.Reload();
    }
}
