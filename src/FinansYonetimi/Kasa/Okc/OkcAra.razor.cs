/*
 * Provides a tab page that lists OKC records in a paged, server-backed grid, with a mobile
 * sub-view, row context menus and an optional popup search mode. After the first render,
 * LoadGridData builds a DevExtreme data source whose request delegate attaches the user's token
 * and the grid view's filters to every server call. Filter value lists are held in filterCache,
 * which OnCreatingPage fills in bulk and getFilterValues fills per column on demand. Opening a row
 * hands its id to the OkcYeni page through the tab layout; deleting asks for confirmation, sends
 * one id to the delete endpoint and then reloads the grid.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Pages.Comps;
using DevExpress.Blazor;
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Components.General;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Client.Components.Resources;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Kasa.Okc.OkcMobil;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.FinansYonetimi.Kasa.Okc;

public partial class OkcAra : ComponentBase, ITabLayoutPage, IDisposable
{
    [Inject] IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] PermissionManager permissionManager { get; set; }
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] Services.MessageBoxManager messageBoxManager { get; set; }
    [Inject] AuthenticationStateProvider authProvider { get; set; }
    [Inject] HttpClient HttpClient { get; set; }
    [Inject] TabLayoutManager TabPageManager { get; set; }
    [Inject] EnumService EnumService { get; set; }
    [Inject] DateTimeService DateTimeService { get; set; }
    [Inject] IJSRuntime JsRuntime { get; set; }
    [Inject] AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] Services.ParametreService parametreler { get; set; }
    [Inject] NavigationManager Navigation { get; set; }
    [Inject] ShortcutManager ShortcutManager { get; set; }
    [Inject] ApiService Api { get; set; }
    [Inject] LoadingManager LoadingManager { get; set; }
    [Inject] IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Title and Id come from ITabLayoutPage; the tab layout uses them for the caption and identity
    /// of this page.
    /// </summary>
    public string Title { get; set; } = "OKC Listesi";
    public string Id { get; set; } = "kasa_okclist";
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    /// <summary>
    /// Only a close button is shown in the tab footer for this page.
    /// </summary>
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Close;
    public bool FromPopup { get; set; }
    public void Dispose()
    {
    }

    protected YGrid<OkcModel> grid { get; set; }
    protected SelectCompanyList SelectCompanyList { get; set; }
    protected MessageBox MessageBox { get; set; }
    protected ToastProvider Toast { get; set; }
    protected GridViewTemplate gridView { get; set; }
    protected Type dynamicType { get; set; }
    /// <summary>
    /// Holds the search text pre-filled when the page is opened as a popup, taken from either the
    /// SearchField or the SearchFieldMethod page parameter.
    /// </summary>
    protected string AdiFilterRow_Value { get; set; }

    /// <summary>
    /// Starts true so the loading panel shows until the first data request reports that loading has
    /// finished.
    /// </summary>
    protected bool LoadingPanelVisible { get; set; } = true;
    protected List<Client.Components.General.Y_Grid.GridColumnConfig> GridColumns { get; set; } = new();
    protected OkcRequesModel requestModel { get; set; } = new();
    
    protected GridDevExtremeDataSource<OkcModel> OkcDataSource;

    DxContextMenu NewItemContextMenu;

    /// <summary>
    /// Cache of filter values per grid column, keyed by column name; lookups scan the list, and the
    /// first entry for a column wins if a column is added twice.
    /// </summary>
    private List<(string Column, List<string> Filters)> filterCache = new();
    /// <summary>
    /// Popup search text is applied only once, after the first render, so it does not overwrite
    /// later edits.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            if (FromPopup)
            {
                // A non-empty SearchField parameter takes precedence: once it is applied the
                // method returns, so SearchFieldMethod is not consulted and
                // base.OnAfterRenderAsync is skipped for this render.
                if (PageParameters.Any(l => l.Key == "SearchField") &&
                    !string.IsNullOrEmpty(PageParameters.First(l => l.Key == "SearchField").Value.ToString()))

                {
                    var SearchField = PageParameters.FirstOrDefault(p => p.Key == "SearchField").Value?.ToString();
                    AdiFilterRow_Value = SearchField ?? "";

                    await InvokeAsync(StateHasChanged);
                    return;
                }
            }
            
            // Eğer SearchFieldMethod varsa, onu çalıştırarak değeri al
            if (FromPopup)
            {
                // SearchFieldMethod must hold a Func<object>; the cast throws if another value
                // type is passed. The delegate runs here, and its result is used only when its
                // string form is non-empty.
                if (PageParameters.FirstOrDefault(p => p.Key == "SearchFieldMethod").Value != null)
                {
                    var methodFunc = (Func<object>)PageParameters.Where(l => l.Key == "SearchFieldMethod").First().Value;
                    var result = methodFunc.Invoke();
                    
                    if (result != null && !string.IsNullOrEmpty(result.ToString()))
                    {
                        AdiFilterRow_Value = result.ToString() ?? "";
                        await InvokeAsync(StateHasChanged);
                    }
                }
            }

            
        }

        await base.OnAfterRenderAsync(firstRender);
    }
    /// <summary>
    /// Runs while the tab page is being created, before the grid asks for filter values, so columns
    /// listed by the bulk response are served from the cache.
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        // Only the presence of the MultipleValues key matters; its value is ignored.
        if (e.Parameters.ContainsKey("MultipleValues"))
        {
            PopupMultipleSelect = true;
        }

        RequestResultModel<List<FiltreStringDegerListesi>> response =
            Api.Send<List<FiltreStringDegerListesi>>(EndPoints.OkcFiltreListesi);

        // The cache is filled only when both the HTTP status is OK and DURUM matches the success
        // message; a null or missing name becomes an empty column name and null values become an
        // empty list.
        if (response.Status == HttpStatusCode.OK)
        {
            if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                response.Response?.ICERIK?.ForEach(l =>
                {
                    filterCache.Add(new() { Column = l.adi??"", Filters = l.degerleri??new() });
                });
            }
        }
    }


    /// <summary>
    /// The data source is built only on the first render, then the component re-renders so the grid
    /// can bind to it. The mobile view loads only if its component reference has already been
    /// captured by rendering.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            LoadGridData();
            StateHasChanged();
            if (okcMobil != null)
            {
                okcMobil.LoadMobileData();
            }
        }



        base.OnAfterRender(firstRender);
    }
    protected OkcMobil.OkcMobil okcMobil;

    public bool PopupMultipleSelect { get; set; }

    private bool ShowDatePicker = false;
    private DateTime SelectedDate = DateTime.Today;

    /// <summary>
    /// Hides the date picker and asks the server for the Z report of the chosen date.
    /// </summary>
    protected async Task OnDateSelected()
    {
        ShowDatePicker = false;
        GetZReport(SelectedDate);
    }

    /// <summary>
    /// The date is sent as a four-digit year, two-digit month and two-digit day joined by dashes. A
    /// success toast is shown only when the status is OK, DURUM is the success message and ICERIK
    /// is true; every other outcome falls through to the error toast, with the server message
    /// appended when there is one.
    /// </summary>
    protected virtual void GetZReport(DateTime tarih)
    {
        var result = Api.Send<bool>(EndPoints.GetOkcZReport,
            ("tarih", tarih.ToString("yyyy-MM-dd"))
        );

        if (result.Status == HttpStatusCode.OK)
        {
            if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                if (result.Response.ICERIK)
                {
                    Toast?.ShowSuccess(Localizer["zraporubasariylaalindi"]);
                    return;
                }
            }
        }

        Toast?.ShowError(Localizer["birhataolustu"] + result.Response?.MESAJ);
    }

    /// <summary>
    /// Builds a new data source each call, so the context-menu refresh action uses this same method
    /// to force a reload.
    /// </summary>
    protected virtual void LoadGridData()
    {
        var baseUrl = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/okc/pagerlist");

        // The delegate runs for each grid request: it shows the loading panel, reads the current
        // token from CustomAuthStateProvider (the cast fails with any other provider) and passes
        // the grid view's filters as external filters. When gridView is null no external filters
        // are sent.
        OkcDataSource = new GridDevExtremeDataSource<OkcModel>(async (url, cancellationToken) =>
        {
            LoadingPanelVisible = true;
            await InvokeAsync(StateHasChanged);
            string token = ((CustomAuthStateProvider)authProvider).UserToken;
            HttpClient serviceClient = Api.GetHttpClient(token);
            List<Filtre>? filtreList = gridView?.GetFilters(false);
            (Stream stream, int totalItems) res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, serviceClient: serviceClient, externalFilters: filtreList, gridRef: grid?.GridRef);
            // A total of -1 means the response carried no item count, so the grid's ItemCount
            // keeps its previous value.
            if (res.totalItems != -1)
            {
                if (grid != null && grid.GridRef != null)
                    grid.GridRef.ItemCount = res.totalItems;
            }
            // The panel is hidden only when GridHelper reports that the request for this url has
            // finished loading; otherwise it stays visible.
            if (GridHelper.CheckRequestLoadingState(url))
            {
                LoadingPanelVisible = false;
            }
            await InvokeAsync(StateHasChanged);
            return res.stream;

        }, baseUrl);

        // Failures from the data source are handed to GridHelper together with the navigation
        // manager.
        OkcDataSource.ExceptionHandler = (e) =>
        {
            GridHelper.GridException(Navigation, e);
        };
    }

    /// <summary>
    /// Only items whose runtime type is exactly OkcModel are opened; derived types fail the type
    /// check.
    /// </summary>
    protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
    {
        await Task.Delay(0);
        var data = grid?.GetDataItem(e.VisibleIndex);
        if (data != null && data.GetType() == typeof(OkcModel))
        {
            await SelectItem(data as OkcModel);
        }
    }

    /// <summary>
    /// The JSON round trip yields a separate OkcModel instance; only its a_id is passed to OkcYeni
    /// as the "id" parameter. Nothing happens when no tab layout is available.
    /// </summary>
    protected virtual async Task SelectItem(OkcModel model)
    {
        var tabLayout = TabPageManager.GetTabLayout();
        if (tabLayout is not null)
        {
            var jsonModel = JsonConvert.DeserializeObject<OkcModel>(JsonConvert.SerializeObject(model));
            await tabLayout.OpenPage<OkcYeni>(("id", jsonModel?.a_id));
        }
    }

    /// <summary>
    /// Any answer other than DialogResult.No goes ahead with the delete. Only the first selected
    /// row's id is sent, which matches the grid's single selection mode.
    /// </summary>
    protected virtual async Task ClickedDeleteButton()
    {
        var answer = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru")!;
        if (answer is DialogResult.No)
        {
            return;
        }

        var selectedDatas = grid?.GetSelectedDatas<OkcModel>();
        if (selectedDatas == null || !selectedDatas.Any())
        {
            Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
            return;

        }

        var response = Api.Send<bool>(EndPoints.OkcDelete,
            ("id", selectedDatas.First().a_id.ToString()));

        if (response.Status == HttpStatusCode.OK)
        {
            if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                // If DURUM reports success but ICERIK is false or null, no toast is shown at all.
                if (response.Response?.ICERIK ?? false)
                {
                    Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                }
            }
            else
            {
                Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value +" "+response.Response?.MESAJ);
            }
        }
        else
        {
            Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value +" "+response.Response?.MESAJ);
        }

        // The grid reloads after every request outcome, whether it succeeded or failed.
        grid?.Reload();
    }

    /// <summary>
    /// Same flow as the selection-based delete, but for an entity given by the caller, as from the
    /// item menu; a null entity is checked only after the confirmation dialog.
    /// </summary>
    protected virtual async Task ClickedDeleteButton(OkcModel okc)
    {
        var answer = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru")!;
        if (answer is DialogResult.No)
        {
            return;
        }

        if (okc == null)
        {
            Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
            return;

        }

        var response = Api.Send<bool>(EndPoints.OkcDelete,
            ("id", okc.a_id.ToString()));

        if (response.Status == HttpStatusCode.OK)
        {
            if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                if (response.Response?.ICERIK ?? false)
                {
                    Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                }
            }
            else
            {
                Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value +" "+response.Response?.MESAJ);
            }
        }
        else
        {
            Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value +" "+response.Response?.MESAJ);
        }

        grid?.Reload();
    }

    /// <summary>
    /// Returns cached values when the column is known; otherwise it asks the server with the
    /// property name. Only successful responses are cached, so a failed lookup is retried on the
    /// next call and returns an empty list.
    /// </summary>
    protected virtual IEnumerable<string> getFilterValues(string prop)
    {
        if (filterCache.Where(l => l.Column == prop).Any())
        {
            return filterCache.Where(l => l.Column == prop).First().Filters;
        }

        var response = Api.Send<List<string>>(EndPoints.OkcFiltreListesi,
            ("property", prop));

        if (response.Status == HttpStatusCode.OK)
        {
            if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                filterCache.Add(new() { Column = prop, Filters = response.Response.ICERIK ?? new() });
                return response.Response.ICERIK ?? new List<string>();
            }
        }

        return new List<string>();
    }

    /// <summary>
    /// siraNo is post-incremented, so the eight columns receive order indexes 0 through 7 in the
    /// sequence they are added here.
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        var _gridColumnsBuilder = new Client.Components.General.Y_Grid.GridColumnsBuilder();
        var siraNo = 0;

        _gridColumnsBuilder
            .AddReadOnlyColumn(Localizer["okcid"], nameof(OkcModel.a_id), siraNo++)
            .Width("auto").MinWidth(50);


        _gridColumnsBuilder
            .AddReadOnlyColumn(Localizer["okckodu"], nameof(OkcModel.a_kod), siraNo++)
            .Width("auto").MinWidth(60)
            ;



        // This column has a fixed 200px width that cannot shrink below 150px, while the other
        // columns size automatically.
        _gridColumnsBuilder
            .AddReadOnlyColumn(Localizer["sicilno"], nameof(OkcModel.a_adi), siraNo++)
            
            .MinWidth(150).Width("200px");

        _gridColumnsBuilder
            .AddReadOnlyColumn(Localizer["kasahid"], nameof(OkcModel.a_kasahid), siraNo++)
            .Width("auto");


        _gridColumnsBuilder
            .AddReadOnlyColumn(Localizer["bankahid"], nameof(OkcModel.a_bankahid), siraNo++)
            .Width("auto");


        _gridColumnsBuilder
            .AddReadOnlyColumn(Localizer["apikey"], nameof(OkcModel.a_apikey), siraNo++)
            .Width("auto");


        _gridColumnsBuilder
            .AddReadOnlyColumn(Localizer["okctur"], nameof(OkcModel.a_okctur), siraNo++)
            .Width("auto");

        _gridColumnsBuilder
            .AddReadOnlyColumn(Localizer["subeid"], nameof(OkcModel.a_subeid), siraNo++)
            .Width("auto");


        GridColumns = _gridColumnsBuilder.Build();
    }

    /// <summary>
    /// A new config object is created on every read; the grid height is smaller in popup mode to
    /// fit inside the popup.
    /// </summary>
    protected Client.Components.General.Y_Grid.GridConfig GridConfig =>
        new Client.Components.General.Y_Grid.GridConfig
        {
            Id = "grid-okc-ara",
            Height = FromPopup? "calc(80vh - 110px);":"calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Single,
        };
    /// <summary>
    /// The right-clicked row is selected first because the delete action reads the grid selection
    /// rather than the clicked index.
    /// </summary>
    private void OnRowContextMenu(RowContextMenuArgs e)
    {
        grid?.SelectRow(e.VisibleIndex, true);
        
        GridHelper.AddCustomItem(e, Localizer["yenile"], Yenile, "fas fa-arrows-rotate",
            true, false, "", null);
        
        GridHelper.AddCustomItem(e, Localizer["duzenle"], Duzenle, "fas fa-edit",
            true, false, "", null);

        GridHelper.AddCustomItem(e, Localizer["sil"], Sil, "fas fa-x",
            true, false, "", null);



        // Refresh rebuilds the data source instead of only reloading the grid.
        void Yenile() =>
            LoadGridData();

        // Edit runs only for a real row whose item type equals dynamicType; if the id cannot be
        // read after the JSON round trip, 0 is sent.
        async void Duzenle()
        {
            if (e.VisibleIndex > -1 && (grid?.GetDataItem(e.VisibleIndex))?.GetType() == dynamicType)
            {
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout is not null)
                {
                    await tabLayout.OpenPage<OkcYeni>(
                        ("id",
                            JsonConvert.DeserializeObject<OkcModel>(JsonConvert.SerializeObject(grid?.GetDataItem(e.VisibleIndex)))
                                ?.a_id ?? 0));
                }
            }
        }
       
        // Delete goes through the selection-based overload, which acts on the row selected above.
        async void Sil()
        {
          await ClickedDeleteButton();
        }
    }

    #region Menus

    /// <summary>
    /// Dispatches item-menu actions by their string key; any key other than "open" or "delete"
    /// shows an error toast naming the key.
    /// </summary>
    private async Task HandleItemClick((string item, OkcModel entity) e)
    {
        switch (e.item)
        {
            case "open":
                await SelectItem(e.entity);
                break;
            case "delete":
                await ClickedDeleteButton(e.entity);
                break;
            default:
                Toast?.ShowError($"Bilinmeyen işlem: {e.item}");
                break;
        }
    }
    #endregion
}
