/*
 * Shows a paged, read-only list of slips inside a tab layout, with a desktop grid from the md
 * breakpoint up and a separate mobile list below it. OnInitialized builds the column configs and
 * the footer buttons before anything renders. The first OnAfterRender runs once the grid and
 * mobile references are captured; it creates the server data source and re-renders so the grid
 * receives it, then asks the mobile list to load itself. Each data request shows the loading
 * panel, sends the user token and the filter values, and sets the grid's item count. Opening a row
 * needs an edit permission, while deleting asks for confirmation, sends one delete request per
 * slip, gathers failures into a toast and reloads the lists.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Request;
using QUAVINEXModels.Results;
using QUAVINEXModels.Utilities;
using Client.Components;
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
using Client.Pages.Stok.DepoTransferFisiMobil;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using Starterkit.Partials.Header;
using Starterkit.Partials.HeaderMenuRev2;
using Starterkit.Partials.SidebarMenu;

namespace Client.Pages.Stok;

/// <summary>
/// Implements ITabLayoutPage through the public members near the end of the class, so the tab
/// layout can host it with its own title, id and footer.
/// </summary>
public class DepoTransferFisi : ComponentBase, ITabLayoutPage, IDisposable
{
    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it stays null until the first render has
    /// run.
    /// </summary>
    protected MessageBox MessageBox { get; set; }

    /// <summary>
    /// Starts true so the panel covers the grid until the first data request hides it.
    /// </summary>
    protected bool LoadingPanelVisible { get; set; } = true;

    protected ToastProvider Toast { get; set; }

    /// <summary>
    /// Captured on render; the data source reads its filter values before each request.
    /// </summary>
    protected GridViewTemplate gridView { get; set; }

    /// <summary>
    /// Null on the first render pass, so the GridViewTemplate first receives a null GridRef and
    /// gets the real one on the re-render that OnAfterRender requests.
    /// </summary>
    protected YGrid<DepoTransferFisiListModel> grid { get; set; }

    protected List<GridColumnConfig> GridColumns { get; set; } = new();

    /// <summary>
    /// Stays null until LoadGridData runs after the first render. Each refresh replaces it with a
    /// new instance.
    /// </summary>
    protected GridDevExtremeDataSource<DepoTransferFisiListModel> DataSource { get; set; }

    /// <summary>
    /// Built in OnInitialized and exposed through FooterFragment.
    /// </summary>
    RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    DepoTransferFisiMobil.DepoTransferFisiMobil? depoTransferFisiMobil;

    /// <summary>
    /// Both the mobile and the desktop container are always rendered, and only the Bootstrap
    /// display classes hide one of them. The sequence numbers are fixed constants so Blazor can
    /// diff the tree between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Inside a popup the root takes the full height and width of its host and is positioned
        // relative.
        builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-block d-md-none");
        builder.OpenComponent<DepoTransferFisiMobil.DepoTransferFisiMobil>(4);
        // The mobile list reports an (action, model) pair, and HandleItemClick turns it into an
        // open or a delete.
        builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, DepoTransferFisiListModel)>(this, HandleItemClick));
        builder.AddComponentReferenceCapture(6, value => depoTransferFisiMobil = (DepoTransferFisiMobil.DepoTransferFisiMobil)value);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(7, "\r\n    \r\n    ");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "d-none d-md-block");
        builder.OpenComponent<LoadingPanelComponent>(10);
        builder.AddComponentParameter(11, "Text", Localizer["yukleniyor"].Value);
        builder.AddComponentParameter(12, "ApplyBackgroundShading", true);
        builder.AddComponentParameter(13, "ZIndex", (int?)10);
        // Two-way binding, so the panel's own changes to its visibility flow back into
        // LoadingPanelVisible.
        builder.AddComponentParameter(14, "Visible", LoadingPanelVisible);
        builder.AddComponentParameter(15, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(panelBuilder =>
        {
            panelBuilder.OpenComponent<GridViewTemplate>(17);
            panelBuilder.AddComponentParameter(18, "grid", grid?.GridRef);
            panelBuilder.AddComponentParameter(19, "pageId", Id);
            panelBuilder.AddComponentParameter(20, "gridId", "DepoTransferFisiListModel");
            panelBuilder.AddAttribute(21, "Filters", (RenderFragment)(filterBuilder =>
            {
                // The filter named "tarih" is read back through gridView.GetFilters() and goes
                // with every data request.
                filterBuilder.OpenComponent<DateFilterComponent>(22);
                filterBuilder.AddComponentParameter(23, "Caption", Localizer["tarih"].Value);
                filterBuilder.AddComponentParameter(24, "Name", "tarih");
                filterBuilder.CloseComponent();
            }));
            panelBuilder.AddAttribute(25, "GridBody", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<YGrid<DepoTransferFisiListModel>>(26);
                gridBuilder.AddComponentParameter(27, "Config", GridConfig);
                gridBuilder.AddComponentParameter(28, "Columns", GridColumns);
                gridBuilder.AddComponentParameter(29, "IsReadOnly", true);
                // A double click opens the clicked row for editing through the
                // GridRowClickEventArgs overload.
                gridBuilder.AddComponentParameter(30, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                // The grid gets a new data source whenever LoadGridData has replaced it and the
                // page re-renders.
                gridBuilder.AddComponentParameter(31, "DevExtremeDataSource", DataSource);
                gridBuilder.AddComponentReferenceCapture(32, value => grid = (YGrid<DepoTransferFisiListModel>)value);
                gridBuilder.CloseComponent();
            }));
            panelBuilder.AddComponentReferenceCapture(33, value => gridView = (GridViewTemplate)value);
            panelBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(34, "\r\n\r\n\r\n");

        builder.OpenComponent<MessageBox>(35);
        builder.AddComponentReferenceCapture(36, value => MessageBox = (MessageBox)value);
        builder.CloseComponent();

        builder.AddMarkupContent(37, "\r\n");

        builder.OpenComponent<ToastProvider>(38);
        builder.AddComponentReferenceCapture(39, value => Toast = (ToastProvider)value);
        builder.CloseComponent();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        // Component references are captured only once the first render has finished, so the data
        // source and mobile load wait until this point.
        if (firstRender)
        {
            LoadGridData();
            // The grid receives the data source made here on the next render.
            StateHasChanged();

            if (firstRender && depoTransferFisiMobil != null)
            {
                // The mobile list loads its own data, separately from the grid's data source.
                depoTransferFisiMobil?.LoadMobileData();
            }
        }
        base.OnAfterRender(firstRender);
    }

    /// <summary>
    /// Builds a new data source each time it is called. The refresh button also calls it, and its
    /// EventCallback re-renders this page, which passes the new source to the grid.
    /// </summary>
    protected virtual void LoadGridData()
    {

        // Turns the API base address plus the list route into an absolute URI for the data source.
        var url = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/ambar/depotransferpagerlist");
        DataSource = new GridDevExtremeDataSource<DepoTransferFisiListModel>(async (requestUrl, cancellationToken) =>
        {
            LoadingPanelVisible = true;
            // InvokeAsync runs StateHasChanged on the renderer's dispatcher, because this callback
            // is invoked by the data source and not by a UI event.
            await InvokeAsync(StateHasChanged);
            // The auth provider is cast to CustomAuthStateProvider to get the token; with any
            // other provider type the cast throws InvalidCastException.
            var userToken = ((CustomAuthStateProvider)authProvider).UserToken;
            var httpClient = Api.GetHttpClient(userToken);
            var gridFilter = gridView?.GetFilters();
            // Sends the request with the current filter values and the grid reference, and returns
            // both the total count and the response stream.
            var res = await GridHelper.ExecuteDataSourceHttpRequest(requestUrl, cancellationToken, httpClient, gridFilter, grid?.GridRef);
            // A total count of -1 leaves ItemCount unchanged. Any other count updates the grid's
            // pager once the grid exists.
            if (res.totalCount != -1 && grid != null && grid.GridRef != null)
            {
                grid.GridRef.ItemCount = res.totalCount;
            }
            // The panel is hidden only when the helper reports that this request URL ends loading;
            // otherwise it stays visible for a later request.
            if (GridHelper.CheckRequestLoadingState(requestUrl))
            {
                LoadingPanelVisible = false;
            }
            await InvokeAsync(StateHasChanged);
            return res.stream;
        }, url);
        // Errors from the data source go to GridHelper.GridException together with the
        // NavigationManager.
        DataSource.ExceptionHandler = e => GridHelper.GridException(Navigation, e);

    }

    /// <summary>
    /// Without the edit permission the double click is ignored silently. The row is looked up by
    /// its visible index, and the edit page opens with an ("id", value) parameter only when the tab
    /// layout is available.
    /// </summary>
    protected async virtual Task gridDoubleClickedRow(GridRowClickEventArgs e)
    {
        if (!permissionManager.HasPermission("Stok.Depo.TransferFisi.Duzenle"))
        {
            return;
        }
        await Task.Delay(0);
        var transferfisi = grid?.GetDataItem(e.VisibleIndex) as DepoTransferFisiListModel;
        if (transferfisi != null)
        {
            var pageLayout = TabPageManager.GetTabLayout();
            if (pageLayout != null)
                await pageLayout.OpenPage<DepoTransferFisiKayit>(("id", transferfisi?.id ?? 0));
        }
    }

    /// <summary>
    /// Overload used by the mobile list's "open" action. It takes the model directly, and the
    /// permission and null-layout rules are the same as for the grid overload.
    /// </summary>
    protected async virtual Task gridDoubleClickedRow(DepoTransferFisiListModel transferfisi)
    {
        if (!permissionManager.HasPermission("Stok.Depo.TransferFisi.Duzenle"))
        {
            return;
        }
        if (transferfisi != null)
        {
            var pageLayout = TabPageManager.GetTabLayout();
            if (pageLayout != null)
                await pageLayout.OpenPage<DepoTransferFisiKayit>(("id", transferfisi?.id ?? 0));
        }
    }

    /// <summary>
    /// Deletes the grid selection after a Yes in the confirmation dialog, and any other answer does
    /// nothing. A null selection shows an error toast.
    /// </summary>
    protected async virtual Task DeleteSelectedItems()
    {
        var dialogResult = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
        if (dialogResult == DialogResult.Yes)
        {
            var transferfisis = grid?.GetSelectedDatas<DepoTransferFisiListModel>();
            if (transferfisis == null)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
                return;
            }
            int i = 0;
            string Hatalar = "";
            // An empty but non-null selection skips this loop, leaving i at 0, which equals Count,
            // so the success toast is shown.
            foreach (var transferfisi in transferfisis)
            {
                // Each slip's tur and id go in a separate synchronous request.
                var responseDeactive = Api.Send<bool>(EndPoints.DepoTransferFisiDelete, ("tur", transferfisi.tur.ToString()), ("id", transferfisi.id.ToString()));
                // A slip counts as deleted only when the status is 200, a response body is present
                // and its DURUM equals the SUCCESS message.
                if (responseDeactive.Status == System.Net.HttpStatusCode.OK && responseDeactive.Response != null && responseDeactive.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                    i++;
                else
                    Hatalar += transferfisi.kod + ", " + responseDeactive.Response?.MESAJ + ".<br />"; ;
            }
            // The success toast needs every selected slip to have succeeded.
            if (i == transferfisis.Count)
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
            else
                Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value+ " " + Hatalar );

            // The grid reloads whether the deletes succeeded or failed.
            grid?.Reload();
        }
    }


    /// <summary>
    /// Deletes the slip passed in by the mobile list, not the grid selection. A null slip
    /// aborts the delete with an error toast.
    /// </summary>
    protected async virtual Task DeleteSelectedItems(DepoTransferFisiListModel transferfisi)
    {
        var dialogResult = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
        if (dialogResult == DialogResult.Yes)
        {
            var transferfisis = grid?.GetSelectedDatas<DepoTransferFisiListModel>();
            if (transferfisi == null)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
                return;
            }
            int i = 0;
            string Hatalar = "";

            var responseDeactive = Api.Send<bool>(EndPoints.DepoTransferFisiDelete, ("tur", transferfisi.tur.ToString()), ("id", transferfisi.id.ToString()));
            if (responseDeactive.Status == System.Net.HttpStatusCode.OK && responseDeactive.Response != null && responseDeactive.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                i++;
            else
                Hatalar += transferfisi.kod + ", " + responseDeactive.Response?.MESAJ + ".<br />"; ;

            // Exactly one request is sent, so i equal to 1 means it succeeded.
            if (i == 1)
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
            else
                Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + Hatalar);

            grid?.Reload();
            // The mobile list is reloaded as well, because the delete came from it.
            depoTransferFisiMobil?.LoadMobileData();
        }
    }


    private async Task HandleItemClick((string action, DepoTransferFisiListModel model) e)
    {
        // Only "open" and "delete" are handled, and any other action string is ignored.
        switch (e.action)
        {
            case "open":
                await gridDoubleClickedRow(e.model);
                break;
            case "delete":
                await DeleteSelectedItems(e.model);
                break;
        }
    }

    protected override void OnInitialized()
    {
        // Columns are built here, before the first render, so the grid has them from the start.
        InitializeColumnConfigs();
        Title = Localizer["depotransferfisi"];
        // Builds the footer with four buttons: new, refresh, delete and close. New and delete pass
        // their own permission strings to the button.
        _footerFragment = context => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            builder.OpenComponent<QuavinexTooltipButton>(2);
            builder.AddComponentParameter(3, nameof(QuavinexTooltipButton.TooltipText), Localizer["yeni"].Value);
            builder.AddComponentParameter(4, nameof(QuavinexTooltipButton.CssClass), "btn btn-icon btn-light-primary hover-elevate-up me-2 w-35px h-35px");
            builder.AddComponentParameter(5, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-plus fs-4");
            builder.AddComponentParameter(6, nameof(QuavinexTooltipButton.Permission), "Stok.Depo.TransferFisi.Ekle");
            builder.AddComponentParameter(7, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                var pageLayout = TabPageManager.GetTabLayout();
                if (pageLayout != null)
                    await pageLayout.OpenPage<DepoTransferFisiKayit>(this);
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(9, @"

                ");

            builder.OpenComponent<QuavinexTooltipButton>(10);
            builder.AddComponentParameter(11, nameof(QuavinexTooltipButton.TooltipText), Localizer["yenile"].Value);
            builder.AddComponentParameter(12, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
            builder.AddComponentParameter(13, nameof(QuavinexTooltipButton.IconCssClass), "bi bi-repeat fs-4");
            // Refresh rebuilds the data source through LoadGridData and does not call grid.Reload.
            builder.AddComponentParameter(14, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
            builder.CloseComponent();

            builder.AddMarkupContent(16, @"

                ");

            builder.OpenComponent<QuavinexTooltipButton>(17);
            builder.AddComponentParameter(18, nameof(QuavinexTooltipButton.TooltipText), Localizer["sil"].Value);
            // d-none d-md-inline-flex hides this button below md, where the mobile list's per-item
            // delete is used.
            builder.AddComponentParameter(19, nameof(QuavinexTooltipButton.CssClass), "d-none d-md-inline-flex btn btn-icon btn-light-primary hover-elevate-up me-2 w-35px h-35px");
            builder.AddComponentParameter(20, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-trash-alt fs-4");
            builder.AddComponentParameter(21, nameof(QuavinexTooltipButton.Permission), "Stok.Depo.TransferFisi.Sil");
            builder.AddComponentParameter(22, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedItems));
            builder.CloseComponent();

            builder.AddMarkupContent(24, @"

                ");

            builder.OpenComponent<QuavinexTooltipButton>(25);
            builder.AddComponentParameter(26, nameof(QuavinexTooltipButton.TooltipText), Localizer["kapat"].Value);
            builder.AddComponentParameter(27, nameof(QuavinexTooltipButton.CssClass), "btn btn-icon btn-light-primary hover-elevate-up me-2 w-35px h-35px");
            builder.AddComponentParameter(28, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-times fs-4");
            builder.AddComponentParameter(29, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                var pageLayout = TabPageManager.GetTabLayout();
                if (pageLayout != null)
                    await pageLayout.ClosePage(this, true);
            }));
            builder.CloseComponent();

            builder.CloseElement();
        };
        base.OnInitialized();
    }

    protected void InitializeColumnConfigs()
    {


        var builder = new GridColumnsBuilder();

        // i gives each column its position, starting at 0 and increasing by one for each column
        // added. The second argument names the data field of DepoTransferFisiListModel that the
        // column shows.
        int i = 0;
        builder
                   .AddReadOnlyColumn(Localizer["tarih"], "tarih", i++)
                   .Width("auto");
        builder
                   .AddReadOnlyColumn(Localizer["islemno"], "kod", i++)
                   .Width("auto");
        builder
                   .AddReadOnlyColumn(Localizer["belgeno"], "belge_no", i++)
                   .Width("auto");
        builder
                   .AddReadOnlyColumn(Localizer["fisaciklama"], "aciklama", i++)
                   .Width("auto");
        builder
                   .AddReadOnlyColumn(Localizer["tutar"], "tutar_toplam", i++)
                   .Width("auto");
        builder
                   .AddReadOnlyColumn(Localizer["cikisdeposu"], "cikis_depo", i++)
                   .Width("auto");
        builder
                   .AddReadOnlyColumn(Localizer["girisdeposu"], "giris_depo", i++)
                   .Width("auto");
        builder
                   .AddReadOnlyColumn(Localizer["miktar"], "miktar", i++)
                   .Width("auto");
        // The id and tur columns are hidden but remain in the configuration.
        builder
                   .AddReadOnlyColumn(Localizer["evrakid"], "id", i++)
                   .Width("auto")
                   .Hidden();
        builder
                   .AddReadOnlyColumn(Localizer["evrakturu"], "tur", i++)
                   .Width("auto")
                   .Hidden();

        GridColumns = builder.Build();
    }

    /// <summary>
    /// A new GridConfig is created on every read, so each render picks up the current FromPopup
    /// height.
    /// </summary>
    protected GridConfig GridConfig => new GridConfig
    {
        Id = "grid-depotransferfisi-ara",
        Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
        EnablePaging = true,
        ShowSelectionColumn = true,
        ShowRowContextMenu = true,
        SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.SingleSelection
    };

    /// <summary>
    /// Reloads the grid when it is called; SinglePage below always returns true.
    /// </summary>
    public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
    {
        grid?.Reload();
    }
    public ITabLayoutPage? Parent { get; set; }
    public Guid GUID { get; set; }
    public bool SinglePage { get => true; }

    /// <summary>
    /// This default is overwritten by the localized title in OnInitialized.
    /// </summary>
    public string Title { get; set; } = "Depo Transfer Fişi";

    /// <summary>
    /// Also passed as pageId to the GridViewTemplate.
    /// </summary>
    public string Id { get; set; } = "stok_depotransferfisilist";

    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Full;

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    public Dictionary<string, object> PageParameters { get; set; }

    /// <summary>
    /// Wraps _footerFragment, so a value set from outside replaces the footer built in
    /// OnInitialized.
    /// </summary>
    public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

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

    /// <summary>
    /// Used for the delete requests and to create the data source's HttpClient with the user token.
    /// </summary>
    [Inject] ApiService Api { get; set; }

    [Inject] LoadingManager LoadingManager { get; set; }

    [Inject] IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Not a [Parameter]. It decides both the root layout classes and the grid height.
    /// </summary>
    public bool FromPopup { get; set; }

    public void Dispose()
    {

    }
}
