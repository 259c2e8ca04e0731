/*
 * Shows a server-paged, read-only grid of account records limited to one account type, and hosts
 * it as a tab page or as a picker inside a popup. OnInitialized builds the column list, installs
 * the footer and loads the filter value lists. OnCreatingPage may then switch the account type
 * from the page parameters. After the first render LoadGridData creates the DevExtreme data
 * source, and its callback merges the filter bar values with the page's type filter on every
 * request. Double click, the context menu and the footer buttons all act on one row, either by
 * opening the account card, deleting it, or sending it back to the popup caller.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.CRM.Musteri.CrmMusteriKart;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Data;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Client.Pages.CRM.Musteri;

/// <summary>
/// The tab layout manager creates and hosts instances through ITabLayoutPage. The grid, data
/// source, filter cache and type filter are per-instance state shared by the render code and the
/// request callback.
/// </summary>
public class CrmMusteriAra : ComponentBase, ITabLayoutPage, IDisposable
{
    #region ITabLayoutPage Members
    public string Title { get; set; } = "CRM Müşteriler";
    public string Id { get; set; } = "crm_musteri_ara";
    public ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; }
    public Dictionary<string, Object> PageParameters { get; set; } = new();
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.NoYesCancel;
    /// <summary>
    /// This always returns true; no setter is exposed.
    /// </summary>
    public bool SinglePage { get { return true; } }
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    /// <summary>
    /// Assigned in OnInitialized, so FooterFragment returns null until initialization has run.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
    public bool FromPopup { get; set; } = false;
    public void Dispose()
    {
    }
    #endregion ITabLayoutPage Members

    #region Grid
    /// <summary>
    /// Set by the reference capture inside the grid body, so it stays null until the first render
    /// finishes; that is why every use goes through the null-conditional operator.
    /// </summary>
    private YGrid<CariListModel> grid { get; set; }
    #endregion Grid

    #region DevExpress Grid
    /// <summary>
    /// Supplies the filter bar values to each data request; while it is null, a request carries
    /// only the account-type filter.
    /// </summary>
    private GridViewTemplate gridViewTemplate { get; set; }
    private MessageBox MessageBox { get; set; }
    private ToastProvider Toast { get; set; }
    #endregion DevExpress Grid

    #region Injectables
    [Inject] IStringLocalizer<Resource> Localizer { get; set; }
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
    #endregion Injectables

    #region Public Properties
    protected List<GridColumnConfig> GridColumns { get; set; } = new();
    #endregion

    #region Private Properties
    /// <summary>
    /// Starts true, so the panel covers the grid until the first request callback decides to hide
    /// it.
    /// </summary>
    private bool LoadingPanelVisible { get; set; } = true;
    /// <summary>
    /// Filled once during initialization; it stays empty when the filter list request fails, and
    /// the two list filters then offer no items.
    /// </summary>
    protected List<FiltreDegerListesi> FilterCache { get; set; } = new();
    /// <summary>
    /// Defaults to the customer type and may be replaced by OnCreatingPage; the data source sends
    /// it as a_caritur on every request.
    /// </summary>
    protected int CariTuruFiltresi { get; set; } = (int)CARI_TURU.MUSTERI;
    #endregion

    #region Grid Data Source
    /// <summary>
    /// Null during the first render, because LoadGridData only runs from OnAfterRender; the grid
    /// first receives a null source and gets the real one on the re-render that follows.
    /// </summary>
    protected GridDevExtremeDataSource<CariListModel> CariDataSource { get; set; }
    #endregion

    #region Render
    /// <summary>
    /// The sequence numbers are fixed literals per call site, which Blazor's diffing relies on. A
    /// new frame therefore needs its own unused constant instead of a computed number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");
        // Bootstrap display classes: below the md breakpoint only this empty block is visible, and
        // the wrapper opened next, which holds the grid, is hidden.
        builder.AddMarkupContent(2, "<div class=\"d-block d-md-none\"></div>");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "d-none d-md-block");

        builder.OpenComponent<LoadingPanelComponent>(5);
        builder.AddComponentParameter(6, "Visible", LoadingPanelVisible);
        // Writes the panel's own visibility changes back into the field, so the next render does
        // not reopen a panel that the panel itself closed.
        builder.AddComponentParameter(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(panelBuilder =>
        {
            panelBuilder.OpenComponent<GridViewTemplate>(0);
            // Null on the first render because the grid reference is captured later in the same
            // pass; the StateHasChanged in OnAfterRender supplies the real reference.
            panelBuilder.AddComponentParameter(1, "grid", grid?.GridRef);
            panelBuilder.AddComponentParameter(2, "pageId", Id);
            panelBuilder.AddComponentParameter(3, "gridId", "CariListModel");
            // The filter components rendered here are read back through
            // gridViewTemplate.GetFilters inside the data source callback.
            panelBuilder.AddComponentParameter(4, "Filters", (RenderFragment)BuildFilters);
            panelBuilder.AddComponentParameter(5, "GridBody", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<YGrid<CariListModel>>(0);
                gridBuilder.AddComponentParameter(1, "Config", GridConfig);
                gridBuilder.AddComponentParameter(2, "Columns", GridColumns);
                gridBuilder.AddComponentParameter(3, "IsReadOnly", true);
                // A double click routes to SelectItem, so it opens the card on a normal page and
                // returns the row in popup mode.
                gridBuilder.AddComponentParameter(4, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                gridBuilder.AddComponentParameter(5, "DevExtremeDataSource", CariDataSource);
                gridBuilder.AddComponentParameter(6, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, GridRowContextMenu));
                gridBuilder.AddComponentReferenceCapture(7, value => grid = (YGrid<CariListModel>)value);
                gridBuilder.CloseComponent();
            }));
            panelBuilder.AddComponentReferenceCapture(6, value => gridViewTemplate = (GridViewTemplate)value);
            panelBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<MessageBox>(9);
        builder.AddComponentReferenceCapture(10, value => MessageBox = (MessageBox)value);
        builder.CloseComponent();

        builder.OpenComponent<ToastProvider>(11);
        builder.AddComponentReferenceCapture(12, value => Toast = (ToastProvider)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders three filters whose Name values become the filter names sent to the server. The
    /// first filter maps key 1 to active and key 0 to passive, and defaults to key 1. The other two
    /// take their items from FilterCache under the list names cariht and carihg.
    /// </summary>
    private void BuildFilters(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(0);
        builder.AddComponentParameter(1, "Items", new Dictionary<int, string>
        {
            { 1, Localizer["aktif"] },
            { 0, Localizer["pasif"] }
        }.ToList());
        builder.AddComponentParameter(2, "DefaultValue", new KeyValuePair<int, string>(1, "Aktif"));
        builder.AddComponentParameter(3, "TextFieldName", "Value");
        builder.AddComponentParameter(4, "ValueFieldName", "Key");
        builder.AddComponentParameter(5, "Caption", Localizer["aktifpasif"].Value);
        builder.AddComponentParameter(6, "Name", "akpas");
        builder.CloseComponent();

        builder.OpenComponent<CustomFilterComponent<string>>(7);
        builder.AddComponentParameter(8, "Items", GetFilterValues("cariht"));
        builder.AddComponentParameter(9, "Caption", Localizer["turu"].Value);
        builder.AddComponentParameter(10, "Name", "a_htur");
        builder.CloseComponent();

        builder.OpenComponent<CustomFilterComponent<string>>(11);
        builder.AddComponentParameter(12, "Items", GetFilterValues("carihg"));
        builder.AddComponentParameter(13, "Caption", Localizer["grubu"].Value);
        builder.AddComponentParameter(14, "Name", "a_hgrp");
        builder.CloseComponent();
    }

    /// <summary>
    /// Finds the first cached list whose adi matches and returns its values as strings. If the name
    /// is not cached, or the list has no values, the result is an empty list, not null.
    /// </summary>
    private List<string> GetFilterValues(string filterName) =>
        FilterCache.FirstOrDefault(l => l.adi == filterName)?.degerleri?.Cast<string>().ToList() ?? new List<string>();

    private void GridRowContextMenu(RowContextMenuArgs e)
    {
        // Selects the right-clicked row first. The delete action reads SelectedDataItem, so
        // without this step it could delete a row other than the one the menu was opened on.
        grid?.SelectRow(e.VisibleIndex, true);

        GridHelper.AddCustomItem(e, Localizer["yenile"], () => LoadGridData(),
            "fas fa-arrows-rotate", true, false, "", null);

        // Unlike delete, editing reads the clicked row straight from its visible index. It does
        // nothing when no item is found there or no tab layout exists.
        GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
        {
            var model = grid?.GetDataItem(e.VisibleIndex) as CariListModel;
            if (model is null)
                return;

            TabPageLayout? tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is not null)
                await tabLayout.OpenPage<CrmMusteriKart.CrmMusteriKart>(("id", model.id));
        }, "fas fa-edit", true, false, "", null);

        GridHelper.AddCustomItem(e, Localizer["sil"], async () => await ClickedDeleteButton(),
            "fas fa-x", true, false, "", null);
    }

    /// <summary>
    /// Builds the footer shown by the tab layout. Each button handler looks up the tab layout at
    /// click time and does nothing when there is none.
    /// </summary>
    private RenderFragment FooterContent(TabPageLayoutFooterCreatingContext context) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

        builder.OpenComponent<QuavinexTooltipButton>(2);
        builder.AddComponentParameter(3, "TooltipText", Localizer["yeni"].Value);
        builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
        builder.AddComponentParameter(5, "IconCssClass", "fa fa-plus fs-4");
        builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
        {
            TabPageLayout? tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is not null)
                await tabLayout.OpenPage<CrmMusteriKart.CrmMusteriKart>(this);
        }));
        builder.CloseComponent();

        builder.OpenComponent<QuavinexTooltipButton>(7);
        builder.AddComponentParameter(8, "TooltipText", Localizer["duzenle"].Value);
        builder.AddComponentParameter(9, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
        builder.AddComponentParameter(10, "IconCssClass", "las la-edit fs-4");
        builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
        {
            // The footer edit needs a selected row; with none selected it only shows an error
            // toast.
            var model = grid?.SelectedDataItem as CariListModel;
            if (model is not null)
            {
                TabPageLayout? tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout is not null)
                    await tabLayout.OpenPage<CrmMusteriKart.CrmMusteriKart>(("id", model.id));
            }
            else
            {
                Toast?.ShowError(Localizer["duzenlemekistediginizisatirseciniz"]);
            }
        }));
        builder.CloseComponent();

        builder.OpenComponent<QuavinexTooltipButton>(12);
        builder.AddComponentParameter(13, "TooltipText", Localizer["sil"].Value);
        builder.AddComponentParameter(14, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
        builder.AddComponentParameter(15, "IconCssClass", "las la-trash-alt fs-4");
        builder.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
        builder.CloseComponent();

        builder.OpenComponent<QuavinexTooltipButton>(17);
        builder.AddComponentParameter(18, "TooltipText", Localizer["yenile"].Value);
        builder.AddComponentParameter(19, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
        builder.AddComponentParameter(20, "IconCssClass", "bi bi-repeat fs-4");
        // Refresh replaces the whole data source instead of reloading the existing one.
        builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
        builder.CloseComponent();

        builder.OpenComponent<QuavinexTooltipButton>(22);
        builder.AddComponentParameter(23, "TooltipText", Localizer["kapat"].Value);
        builder.AddComponentParameter(24, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
        builder.AddComponentParameter(25, "IconCssClass", "las la-times fs-4");
        builder.AddComponentParameter(26, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
        {
            TabPageLayout? tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is not null)
                await tabLayout.ClosePage(this, true);
        }));
        builder.CloseComponent();

        // The select button is rendered only when the page is opened as a popup picker.
        if (FromPopup)
        {
            builder.OpenComponent<QuavinexTooltipButton>(27);
            builder.AddComponentParameter(28, "TooltipText", Localizer["sec"].Value);
            builder.AddComponentParameter(29, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(30, "IconCssClass", "bi bi-check-all fs-4");
            builder.AddComponentParameter(31, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                var model = grid?.SelectedDataItem as CariListModel;
                if (model is not null)
                    await SelectItem(model);
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();
    };
    #endregion Render

    #region Lifecycle
    /// <summary>
    /// The columns and footer are set up before the filter request, and FilterCache has been filled
    /// before the first render reads it.
    /// </summary>
    protected override void OnInitialized()
    {
        InitializeColumnConfigs();
        Title = Localizer["crmmusterileri"];

        _footerFragment = context => FooterContent(context);

        {
            // The call is not awaited, so initialization waits for the filter lists. The result is
            // kept only when the HTTP status is OK and DURUM equals the success message; a null
            // ICERIK becomes an empty list.
            var filterResp = Api.Send<List<FiltreDegerListesi>>(
                EndPoints.CariFiltreListesi);
            if (filterResp.Status == HttpStatusCode.OK &&
                filterResp.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                FilterCache = filterResp.Response.ICERIK ?? new();
        }

        base.OnInitialized();
    }

    /// <summary>
    /// Called by the tab layout with the opening parameters. When no valid account type is found,
    /// CariTuruFiltresi keeps its current value.
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        if (TryReadCariTuru(e.Parameters, out var ct))
            CariTuruFiltresi = ct;
        await Task.CompletedTask;
    }

    /// <summary>
    /// The data source can only be created after the first render. The StateHasChanged call then
    /// re-renders so the grid receives both the source and its own reference; without it the grid
    /// would stay empty until some other render.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            LoadGridData();
            StateHasChanged();
        }
    }

    #endregion Lifecycle

    #region Load

    /// <summary>
    /// The outer url is the base list endpoint handed to the data source. The callback's url
    /// parameter is the per-request address the data source builds from it, and it is the one used
    /// for the request and the loading check.
    /// </summary>
    protected virtual void LoadGridData()
    {
        var url = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/cari/pagerlist");

        #region Data Source
        this.CariDataSource = new GridDevExtremeDataSource<CariListModel>(
            async (url, cancellationToken) =>
            {
                // The panel is shown before the request, and InvokeAsync marshals the re-render
                // onto the renderer's context, because the callback may run outside it.
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);

                // Assumes the registered provider is CustomAuthStateProvider; its user token is
                // used to build the HTTP client for this request.
                var authToken = ((CustomAuthStateProvider)authProvider).UserToken;
                var client = Api.GetHttpClient(authToken);
                // Any account-type filter coming from the filter bar under either name is dropped.
                // A single a_caritur is then added from CariTuruFiltresi, so
                // every request carries exactly one type filter, and it is the page's own value.
                var filters = (gridViewTemplate?.GetFilters() ?? new())
                    .Where(f => !string.Equals(f.FilterName, "caritur", StringComparison.OrdinalIgnoreCase))
                    .Where(f => !string.Equals(f.FilterName, "a_caritur", StringComparison.OrdinalIgnoreCase))
                    .ToList();
                filters.Add(new QUAVINEXModels.Models.Api.Filtre
                {
                    FilterName = "a_caritur",
                    FilterValue1 = CariTuruFiltresi.ToString(),
                    FilterActive = true
                });

                (Stream Stream, int Count) result = await GridHelper.ExecuteDataSourceHttpRequest(
                    url, cancellationToken, client, filters, grid?.GridRef);

                // A count of -1 leaves the grid's item count unchanged; any other count is copied
                // to the grid when the grid reference exists.
                if (result.Count != -1)
                    if (grid?.GridRef is not null)
                        grid.GridRef.ItemCount = result.Count;

                // The panel is hidden only when GridHelper reports that loading is finished for
                // this request URL; otherwise it stays visible after this request.
                if (GridHelper.CheckRequestLoadingState(url))
                    LoadingPanelVisible = false;

                await InvokeAsync(StateHasChanged);

                return result.Stream;
            }, url);

        // Exceptions raised by data requests are handed to GridHelper.GridException along with the
        // NavigationManager.
        this.CariDataSource.ExceptionHandler = e => GridHelper.GridException(Navigation, e);
        #endregion Data Source
    }

    /// <summary>
    /// Accepts only the customer or supplier type. The key caritur is tried before a_caritur. For
    /// example, if caritur is "abc" and a_caritur holds the supplier value, the first check fails
    /// to parse and the second returns true. A failed TryParse overwrites the out value, so on
    /// false it is not guaranteed to be the customer default; the caller uses it only when the
    /// method returns true.
    /// </summary>
    private static bool TryReadCariTuru(Dictionary<string, Object> parameters, out int cariTuru)
    {
        cariTuru = (int)CARI_TURU.MUSTERI;

        if (parameters.TryGetValue("caritur", out var val) &&
            int.TryParse(val?.ToString(), out cariTuru) &&
            (cariTuru == (int)CARI_TURU.MUSTERI || cariTuru == (int)CARI_TURU.TEDARIKCI))
            return true;

        if (parameters.TryGetValue("a_caritur", out var val2) &&
            int.TryParse(val2?.ToString(), out cariTuru) &&
            (cariTuru == (int)CARI_TURU.MUSTERI || cariTuru == (int)CARI_TURU.TEDARIKCI))
            return true;

        return false;
    }

    protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
    {
        var model = grid?.GetDataItem(e.VisibleIndex) as CariListModel;
        if (model is not null)
            await SelectItem(model);
    }

    /// <summary>
    /// In popup mode the popups are closed before the model is sent, and the method returns without
    /// opening a card. Otherwise it opens the account card for the model's id.
    /// </summary>
    protected virtual async Task SelectItem(CariListModel model)
    {
        if (FromPopup)
        {
            TabPageLayout? layout = TabPageManager.GetTabLayout();
            if (layout is not null)
            {
                await layout.ClosePopups();
                await layout.SendPopupData(model);
            }
            return;
        }

        TabPageLayout? tabLayout = TabPageManager.GetTabLayout();
        if (tabLayout is not null)
            await tabLayout.OpenPage<CrmMusteriKart.CrmMusteriKart>(("id", model.id));
    }

    #endregion Load

    #region DeleteButtonClicked
    /// <summary>
    /// The confirmation comes first, and the selection is checked only after a Yes answer. With no
    /// row selected, the user answers the question and then sees the selection error.
    /// </summary>
    protected virtual async Task ClickedDeleteButton()
    {
        var result = await MessageBox.ShowQuestion(
            Localizer["silmekistediginizdeneminmisiniz"], "Soru");

        if (result == DialogResult.Yes)
        {
            var model = grid?.SelectedDataItem as CariListModel;
            if (model is null)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                return;
            }

            // The call is not awaited. Success requires HTTP OK, DURUM equal to the success
            // message and ICERIK true; anything else shows the error text followed by the server's
            // MESAJ, which is empty when Response is null.
            var resp = Api.Send<bool>(EndPoints.CariDelete,
                ("id", model.id.ToString()));
            if (resp.Status == HttpStatusCode.OK &&
                resp.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) &&
                resp.Response?.ICERIK == true)
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            else
                Toast?.ShowError(
                    $"{Localizer["islemtamamlanirkenhataolustu"]} {resp.Response?.MESAJ}");

            // Runs after every confirmed delete attempt on a selected row, whether or not it
            // succeeded.
            grid?.Reload();
        }
    }
    #endregion DeleteButtonClicked

    #region InitializeColumnConfigs
    /// <summary>
    /// The command column is placed at position 0, and sira++ numbers the data columns in the order
    /// they are added, starting from 0.
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        var builder = new GridColumnsBuilder();
        int sira = 0;
        builder.AddOpenDocumentCommandColumn(0);
        builder.AddReadOnlyColumn("Cari Kodu", "cari_kod", sira++).MinWidth(80).Width("auto");
        builder.AddReadOnlyColumn("Cari Adı", "cari_adi", sira++).MinWidth(120).Width("auto");
        builder.AddReadOnlyColumn("İlgili Kişi", "ilgili", sira++).MinWidth(80).Width("auto");
        builder.AddReadOnlyColumn("Cep Telefonu", "cep_telefon", sira++).MinWidth(80).Width("auto");
        builder.AddReadOnlyColumn("İş Mail", "is_mail", sira++).MinWidth(100).Width("auto");
        builder.AddReadOnlyColumn("İş Şehir", "is_sehir", sira++).MinWidth(80).Width("auto");
        builder.AddReadOnlyColumn("Bakiyesi", "bakiye", sira++).MinWidth(80).Width("auto");
        GridColumns = builder.Build();
    }

    /// <summary>
    /// Each read builds a new config object, so every render passes a fresh instance. The popup
    /// uses a height of 80vh minus 110px, and the full page uses 100vh minus 100px. Single
    /// selection matches the handlers, which each read one SelectedDataItem.
    /// </summary>
    protected GridConfig GridConfig => new GridConfig
    {
        Id = "crm-musteri-ara",
        Height = FromPopup ? "calc(80vh - 110px)" : "calc(100vh - 100px)",
        EnablePaging = true,
        ShowSelectionColumn = true,
        ShowRowContextMenu = true,
        ShowCommandColumn = true,
        SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Single
    };
    #endregion
}
