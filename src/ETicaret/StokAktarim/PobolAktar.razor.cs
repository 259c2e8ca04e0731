/*
 * Code-behind for a Blazor tab page that lists stock records in a paged, multi-select DevExpress
 * grid and lets the user send selected records to Pobol, match all stocks with Pobol, reload, or
 * close the tab. OnInitializedAsync builds the column list, attaches a footer with buttons bound
 * to Aktar, Esle, LoadGridData and page close, refreshes the tab and loads the grid. LoadGridData
 * installs a new remote data source whose callback fetches rows with the current user token and
 * the view's filters. Each action asks for confirmation, shows the loading overlay around an
 * Api.Send call, reports the outcome, then reloads the grid.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Api.PobolModel;
using QUAVINEXModels.Utilities;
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
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.ETicaret.StokAktarim;

/// <summary>
/// Pobol ürünlerinin toplu olarak sistemden getirilmesini sağlayan sayfa.
/// / Page for transferring selected Pobol products.
/// </summary>
public partial class PobolAktar
{

    #region Injections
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
    #endregion

    #region Components
    /// <summary>
    /// Dialog and toast components used by the action methods for confirmations and result
    /// messages.
    /// </summary>
    MessageBox MessageBox;
    ToastProvider Toast;
    #endregion

    #region Properties
    [Parameter]
    public ITabLayoutPage MainPage { get; set; }
    /// <summary>
    /// Grid wrapper; Aktar reads its selected rows, and the data source callback writes the total
    /// row count into its GridRef.
    /// </summary>
    protected YGrid<PobolStokBagModel> grid { get; set; }
    bool LoadingPanelVisible { get; set; }
    /// <summary>
    /// Supplies the filter set that is passed with every data request made by the grid's data
    /// source.
    /// </summary>
    protected GridViewTemplate gridView { get; set; }
    /// <summary>
    /// Replaced with a new instance on every LoadGridData call, so the grid re-queries the server
    /// each time.
    /// </summary>
    protected DevExpress.Blazor.GridDevExtremeDataSource<PobolStokBagModel> StokDataSource;
    protected List<GridColumnConfig> GridColumns { get; set; } = new();
    #endregion
    #region Methods
    #region Grid
    protected override async Task OnInitializedAsync()
    {
        #region Cooldown Header and Footer

        InitializeColumnConfigs();

        // MainPage is dereferenced here, so the page must receive it as a parameter before
        // initialization runs.
        MainPage.FooterFragment = context => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
            builder.OpenComponent<QuavinexTooltipButton>(3);
            builder.AddAttribute(4, "TooltipText", "Aktar");
            builder.AddAttribute(5, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddAttribute(6, "IconCssClass", "fa-solid fa-code-compare fs-4");
            // The first footer button starts the transfer of the selected rows through Aktar.
            builder.AddAttribute(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Aktar()));
            builder.CloseComponent();

            builder.AddMarkupContent(8, "\r\n\r\n                ");
            builder.OpenComponent<QuavinexTooltipButton>(9);
            builder.AddAttribute(10, "TooltipText", "Stokları Eşleştir");
            builder.AddAttribute(11, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddAttribute(12, "IconCssClass", "fa-solid fa-code-branch fs-4");
            // The second footer button runs the whole-stock matching in Esle.
            builder.AddAttribute(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Esle()));
            builder.CloseComponent();

            builder.AddMarkupContent(14, "\r\n\r\n\r\n                ");
            builder.OpenComponent<QuavinexTooltipButton>(15);
            builder.AddAttribute(17, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddAttribute(18, "IconCssClass", "fas fa-repeat fs-4");
            // The third button binds LoadGridData directly, so a click rebuilds the data source
            // and clears the selection.
            builder.AddAttribute(19, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
            builder.CloseComponent();

            builder.AddMarkupContent(20, "\r\n\r\n                ");
            builder.OpenComponent<QuavinexTooltipButton>(21);
            builder.AddAttribute(23, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddAttribute(24, "IconCssClass", "fas fa-times fs-4");
            builder.AddAttribute(25, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                // The close button closes this page through the tab layout and does nothing when
                // no tab layout is available.
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout != null)
                {
                    await tabLayout.ClosePage(MainPage, true);
                    
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
        };

        #endregion
        // Once the footer has been assigned, asks the tab layout, when one exists, to refresh this
        // page; without a tab layout the step is skipped.
        var tabLayout = TabPageManager.GetTabLayout();
        if (tabLayout != null)
        {
            await tabLayout.RefreshPage(MainPage);

        }
        await LoadGridData();
        await base.OnInitializedAsync();

    }

    protected virtual async Task LoadGridData()
    {

        // Clears any earlier selection so rows picked before the reload are not carried into a
        // later Aktar call.
        grid?.DeselectAllAsync();

        try
        {
            var uri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/pobol/r1stok/pagerlist");
            await Task.Delay(50);
            // The callback runs for every grid load request with the request url and a
            // cancellation token, builds an HTTP client from the current user token, and sends the
            // request with the view's filters.
            StokDataSource = new DevExpress.Blazor.GridDevExtremeDataSource<PobolStokBagModel>(async (url, cancellationToken) =>
            {
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var client = Api.GetHttpClient(token);
                var filters = gridView?.GetFilters(false);
                var response = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, client, filters, grid?.GridRef);
                // Item2 carries the total row count, with -1 meaning no count; when a count
                // arrives and the grid exists, it is copied to ItemCount and the page re-renders,
                // while Item1 is returned as the row data.
                if (response.Item2 != -1 && grid != null && grid.GridRef != null)
                {
                    grid.GridRef.ItemCount = response.Item2;
                    StateHasChanged();
                }
                return response.Item1;
            }, uri);
            // Load errors raised by the data source are passed to GridHelper.GridException
            // together with the navigation manager.
            StokDataSource.ExceptionHandler = (e) => GridHelper.GridException(Navigation, e);


        }
        catch (Exception)
        {


        }


    }
    protected virtual async Task Güncelle()
    {
        // The switch has only a Yes case, so any other answer leaves the page unchanged and skips
        // the reload.
        var answer = await MessageBox?.ShowQuestion(Localizer["uyarirdegucelllenmistumstoklariguncelleyeceksinizdevametmekistiyormusunuzbuislemuzunsurrebilir"], "Soru");

        switch (answer)
        {
            case DialogResult.Yes:
                await LoadingManager.Show();

                // Api.Send returns its result directly, so the overlay stays up until the server
                // call has finished.
                var result = Api.Send<bool>(EndPoints.PobolUpdateTransferredProducts);

                await LoadingManager.Hide();

                // Success needs HTTP 200 and a DURUM equal to the OK message; ICERIK false then
                // means the server reported the update as not done.
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                {
                    if (result.Response.ICERIK == false)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutefentekardeneyiniz"]);
                    }
                    else
                    {
                        Toast?.ShowSuccess(Localizer["isleminizbasarilibibirsekildegercklestirildi"]);
                    }
                }
                else
                {
                    // Shows the server MESAJ when one is present, otherwise the localized
                    // update-error text.
                    Toast?.ShowError(result.Response?.MESAJ ?? $"{Localizer["guncellemeislemisirasindabirhataolustu"]} {result.Response?.MESAJ}");
                }

                await LoadGridData();
                break;
        }
    }
    protected virtual async Task Esle()
    {
        // Same confirm, send, report and reload flow as Güncelle, but results appear as dialogs
        // instead of toasts.
        var answer = await MessageBox?.ShowQuestion(Localizer["tumstoklarinizipoboldakistoklarinizlaeslestirmekistediginizeeminmisiniz"], "Soru");

        switch (answer)
        {
            case DialogResult.Yes:
                await LoadingManager.Show();

                var result = Api.Send<bool>(EndPoints.PobolMatchStok);

                await LoadingManager.Hide();

                // A non-200 status and a DURUM other than OK lead to the same error dialog, which
                // uses MESAJ or a generic localized message.
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                    {
                        if (result.Response.ICERIK == false)
                        {
                            await MessageBox?.ShowWarning(Localizer["isleminizgerceklestirilemedilutefentekardeneyiniz"], "Uyarı");
                        }
                        else
                        {
                            await MessageBox?.ShowSuccess(Localizer["islembasariylagercklestirildi"], "Başarılı");
                            StateHasChanged();
                        }
                    }
                    else
                    {
                        await MessageBox?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutefendahassonratekardeneyiniz"], "Hata");
                    }
                }
                else
                {
                    await MessageBox?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutefendahassonratekardeneyiniz"], "Hata");
                }

                await LoadGridData();
                break;
        }
    }
    protected virtual async Task Aktar()
    {
        // With no grid or no selection the list is empty, and the method shows an info message and
        // returns before any question or request.
        var selectedItems = grid?.SelectedDataItems.Cast<PobolStokBagModel>().ToList() ?? new();
        if (selectedItems.Count == 0)
        {
            await MessageBox?.ShowInfo(Localizer["stokaktarmakguncellemekicinurunsecciniz"], "Bilgi");
            return;

        }
        var answer = await MessageBox?.ShowQuestion(Localizer["aktarmakistediginizeeminmisiniz"], "Soru");

        switch (answer)
        {
            case DialogResult.Yes:
                await LoadingManager.Show();

                // Only the stok.id of each selected row is sent; the server replies with one
                // result entry per product.
                var result = Api.Send<List<R1ToPobolResponseModel>>(EndPoints.PobolCreateProduct, selectedItems.Select(l => l.stok.id).ToList());

                await LoadingManager.Hide();

                // The per-item check runs only when HTTP 200, an OK DURUM and a non-null ICERIK
                // list all hold; otherwise the general error dialog appears.
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK) && result.Response?.ICERIK != null)
                {
                    // Entries with durum false are failures; for example failures for sid 12 and
                    // 15 appear as "12 msg" and "15 msg" separated by a blank line.
                    var res = result.Response.ICERIK.Where(x => !x.durum).ToList();
                    if (res.Count > 0)
                    {
                        var errorList = res.Select(x => $"{x.sid} {x.message}").ToList();
                        MessageBox?.ShowError(string.Join("\n\n", errorList), "Hata");
                    }
                    else
                    {
                        // The success dialog appears only when every returned entry has durum
                        // true.
                        await InvokeAsync(StateHasChanged);
                        MessageBox?.ShowSuccess(Localizer["islembasariylattammlandi"], "Başarılı");
                    }
                }
                else
                {
                    await MessageBox?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutefendahassonratekardeneyiniz"], "Hata");
                    await InvokeAsync(StateHasChanged);
                }

                // Reloading runs after both success and failure, and also clears the selection.
                await LoadGridData();
                break;
        }
    }
    #endregion




    /// <summary>
    /// Only data rows are styled; headers, group rows and the like return at once, as do rows
    /// without a grid reference.
    /// </summary>
    void Grid_CustomizeElement(DevExpress.Blazor.GridCustomizeElementEventArgs e)
    {
        if (e.ElementType != DevExpress.Blazor.GridElementType.DataRow)
        {
            return;
        }
        var gridRef = e.Grid;
        if (gridRef == null)
        {
            return;
        }

        // A missing a_akpas value counts as 0, which never matches the active check below.
        int akpas = (int?)gridRef.GetRowValue(e.VisibleIndex, "a_akpas") ?? 0;

        akpas = (akpas == 1) ? 1 : akpas;

        // A row gets the "success" class only when a_pobolid has a value and a_akpas is 1; for
        // example a_akpas 1 with a_pobolid 42 is marked, while a null a_pobolid is not.
        var pobolid = (int?)gridRef.GetRowValue(e.VisibleIndex, "a_pobolid");
        if (pobolid != null && akpas == 1)
        {
            GridHelper.ApplyCssClass(e, "success");
        }

    }

    /// <summary>
    /// A new config object is created on each read; multiple selection is what lets Aktar send
    /// several rows at once.
    /// </summary>
    protected GridConfig GridConfig => new()
    {
        Id = "grid-eticaret-pobolstok",
        Height = "calc(100vh - 100px)",
        EnablePaging = true,
        ShowSelectionColumn = true,
        ShowRowContextMenu = true,
        SelectionMode = GridSelectionMode.Multiple
    };

    /// <summary>
    /// order is post-incremented, so the fifteen columns get indexes 0 to 14 in the order they are
    /// added here.
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        var builder = new GridColumnsBuilder();
        var order = 0;

        // Field paths point into the nested stok object of each PobolStokBagModel row.
        builder.AddReadOnlyColumn(Localizer["stokid"], "stok.id", order++)
            .Width("50").Format("{0}");

        builder.AddReadOnlyColumn(Localizer["stokadi"], "stok.adi", order++)
            .Width("auto").MinWidth(150);

        builder.AddReadOnlyColumn(Localizer["stokkodu"], "stok.kod", order++)
            .Width("auto").MinWidth(150);

        builder.AddReadOnlyColumn(Localizer["stokturu"], "stok.a_tur", order++)
            .Width("auto").MinWidth(150);

        builder.AddReadOnlyColumn(Localizer["barkod"], "stok.a_barkod", order++)
         .Width("auto").MinWidth(150);

        builder.AddReadOnlyColumn(Localizer["envanter"], "stok.a_kalan", order++)
          .Width("auto").MinWidth(150);

        // The sale and purchase price columns are right-aligned and use N2, so 1234.5 shows as
        // 1,234.50 in an en-US culture.
        builder.AddReadOnlyColumn(Localizer["satisfiyati"], "stok.a_sfiyat", order++)
           .Width("auto").MinWidth(150).AlignRight().Format("N2");

        builder.AddReadOnlyColumn(Localizer["alisfiyati"], "stok.a_afiyat", order++)
          .Width("auto").MinWidth(150).AlignRight().Format("N2");

        builder.AddReadOnlyColumn(Localizer["satiskdvorani"], "stok.a_sakdvor", order++)
          .Width("auto").MinWidth(150);

        builder.AddReadOnlyColumn(Localizer["aliskdvorani"], "stok.a_alkdvor", order++)
        .Width("auto").MinWidth(150);

        // Group 1, group 2, active flag, brand and model columns start hidden.
        builder.AddReadOnlyColumn(Localizer["grup"] + " 1", "stok.a_grup1", order++)
        .Width("auto").MinWidth(150).Hidden();

        builder.AddReadOnlyColumn(Localizer["grup"] + " 2", "stok.a_grup2", order++)
        .Width("auto").MinWidth(150).Hidden();

        builder.AddCheckboxColumn(Localizer["aktifpasif"], "stok.a_akpas", order++)
        .Width("auto").MinWidth(25).Hidden();

        builder.AddReadOnlyColumn(Localizer["marka"], "stok.a_marka", order++)
        .Width("auto").MinWidth(150).Hidden();

        builder.AddReadOnlyColumn(Localizer["model"], "stok.a_model", order++)
       .Width("auto").MinWidth(150).Hidden();

        // Replaces any earlier column list with the built one.
        GridColumns = builder.Build();
    }


    #endregion
}
