/*
 * Shows purchase invoices in a paged grid whose rows come from the server's list pager endpoint.
 * The columns are built once when the component initialises. A double-click on a row opens
 * AlisFaturasiKayit with that invoice's id and type, and a new record opens the same page with
 * type 17 only. Copying the selected row is handed to GridHelper.BelgeKopyala, together with the
 * grid, the tab manager and the toast.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;

namespace Client.Pages.SatinAlma.Fatura
{
    /// <summary>
    /// The purchase invoice list (fatura/alisfaturasilistpager, the route its mobile view reads):
    /// the invoice screen brings it forward when it closes.
    /// </summary>
    public partial class AlisFaturası : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }

        public string Title { get; set; } = "Alış Faturaları";
        public string Id { get; set; } = "satinalma_fatura_alisfaturalarilist";
        public bool SinglePage => true;

        private YGrid<FaturaBilgiMasterModel> grid;
        private ToastProvider Toast;
        private GridDevExtremeDataSource<FaturaBilgiMasterModel> DataSource { get; set; }
        private List<GridColumnConfig> GridColumns { get; set; } = new();
        /// <summary>
        /// An expression-bodied property, so every read builds a fresh GridConfig with the same id,
        /// height and paging settings.
        /// </summary>
        private GridConfig GridConfig => new() { Id = "grid-alis-faturalari", Height = "70vh", EnablePaging = true };

        protected override void OnInitialized()
        {
            var builder = new GridColumnsBuilder();
            // colIndex is increased after each use, so the columns take positions 0 to 4 in the
            // order they are added.
            int colIndex = 0;
            // The id column is hidden but still kept in the grid's column set.
            builder.AddIntColumn(Localizer["id"], "a_id", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["islemno"], "a_kod", colIndex++).DisplayOnly();
            builder.AddTextColumn(Localizer["belgeno"], "a_bno", colIndex++).DisplayOnly();
            builder.AddTextColumn(Localizer["cari"], "a_fcari", colIndex++).DisplayOnly();
            // The grand total shows two decimals and is right-aligned.
            builder.AddDoubleColumn(Localizer["geneltoplam"], "a_tuttop", colIndex++).NumberFormat(2).DisplayOnly().AlignRight();
            GridColumns = builder.Build();
            // Only the data source is created here; the grid may not be rendered yet, which is why
            // the request callback reads grid through null checks.
            LoadGridData();
        }

        private void LoadGridData()
        {
            var url = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/fatura/alisfaturasilistpager");
            // On each load, the data source calls this callback with the request URL it has built,
            // and the callback posts to it with an empty filter list.
            DataSource = new GridDevExtremeDataSource<FaturaBilgiMasterModel>(async (url, cancellationToken) =>
            {
                // The user token is read on every request, so each load uses the token current at
                // that moment.
                var httpclient = Api.GetHttpClient(((CustomAuthStateProvider)authProvider).UserToken);
                var res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, httpclient, new List<Filtre>(), grid?.GridRef);
                // Item2 carries the total row count; -1 means no count came back. In that case, or
                // when the grid is not rendered, the item count is left as it was.
                if (res.Item2 != -1 && grid?.GridRef != null)
                    grid.GridRef.ItemCount = res.Item2;
                return res.Item1;
            }, url);
            // Load failures go to GridHelper.GridException with the navigation manager instead of
            // rising out of the data source.
            DataSource.ExceptionHandler = (e) =>
            {
                GridHelper.GridException(Navigation, e);
            };
        }

        private async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Nothing opens unless the clicked row maps to an invoice model and a tab layout is
            // present.
            if (grid?.GetDataItem(e.VisibleIndex) is FaturaBilgiMasterModel fatura && TabPageManager.GetTabLayout() is { } layout)
                await layout.OpenPage<AlisFaturasiKayit>(("id", fatura.a_id), ("tur", fatura.a_tur));
        }

        private async Task YeniKayit()
        {
            if (TabPageManager.GetTabLayout() is { } layout)
                await layout.OpenPage<AlisFaturasiKayit>(("tur", 17));
        }

        private Task BelgeKopyala() => GridHelper.BelgeKopyala<AlisFaturasiKopyala>(grid, TabPageManager, Toast, Localizer["satirseciniz"]);

        /// <summary>
        /// Nothing in this class subscribes to anything, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
