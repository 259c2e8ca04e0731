/*
 * Lists service cards in a paged, server-side grid served by /stok/pagerlist: stock records
 * filtered by a_tur "5,12". LoadGridData builds a data source whose loader adds that filter, and
 * an optional search text from the page parameters, to the grid's own filters. The loader also
 * keeps the item count and loading panel in step. Outside popup mode, double-click and the edit
 * menu open the Hizmet page for the row, and YeniKayit opens it empty. In popup mode the grid
 * allows multiple selection, and either one row or a list of rows is sent back to the opening
 * layout.
 */
using DevExpress.Blazor;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace Client.Pages.Stok.HizmetKart
{
    /// <summary>
    /// Hizmet kartları listesi: stok tablosunun a_tur değeri 5,12 olan kayıtları. FromPopup ile açıldığında çift
    /// tıklanan satırı açan sayfaya gönderir.
    /// </summary>
    public partial class HizmetAra : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ApiService Api { get; set; }

        public string Title { get; set; } = "Hizmet Listesi";
        public string Id { get; set; } = "stok_hizmetara";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        /// <summary>
        /// Starts true so the panel shows until the first request finishes.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        protected GridViewTemplate gridView { get; set; }
        protected YGrid<StokModel> grid { get; set; }
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        protected GridDevExtremeDataSource<StokModel> DataSource { get; set; }

        #region TabLayoutPage
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; }
        #endregion

        protected override void OnInitialized()
        {
            InitializeColumnConfigs();
            Title = Localizer["hizmetlistesi"];
            _footerFragment = AltButonlar;
            base.OnInitialized();
        }

        /// <summary>
        /// Loading waits for the first render so that grid and gridView are assigned before the
        /// loader reads them.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                StateHasChanged();
                LoadGridData();
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Her çağrı yeni bir veri kaynağı kurar; stok kartı kaydedildiğinde de buradan yenilenir.
        /// </summary>
        public void LoadGridData()
        {
            var requestUri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/stok/pagerlist");

            DataSource = new GridDevExtremeDataSource<StokModel>(async (url, cancellationToken) =>
            {
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);
                // Assumes the provider is CustomAuthStateProvider; any other type makes this cast
                // throw.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var client = Api.GetHttpClient(token);

                // Falls back to a new list when gridView is unassigned, so the fixed filters below
                // can still be added.
                var filters = gridView?.GetFilters(false) ?? new List<Filtre>();
                // Added on every request, so the user's own filters can narrow the list but never
                // go beyond these a_tur values.
                filters.Add(new Filtre { FilterName = "a_tur", FilterValue1 = "5,12" });
                // Seçim kutusundan gelen arama metni listeyi süzer.
                if (PageParameters != null && PageParameters.TryGetValue("HizmetAra_Search", out var arama) && !string.IsNullOrEmpty(arama?.ToString()))
                    filters.Add(new Filtre { FilterName = "search_text", FilterValue1 = arama.ToString() });

                var (stream, totalCount) = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, client, filters, grid?.GridRef);

                // A totalCount of -1 means the response had no count, so ItemCount is left as it
                // was.
                if (totalCount != -1 && grid != null && grid.GridRef != null)
                    grid.GridRef.ItemCount = totalCount;

                // The panel is hidden only when GridHelper reports this url as the request that
                // ends loading.
                if (GridHelper.CheckRequestLoadingState(url)) LoadingPanelVisible = false;
                await InvokeAsync(StateHasChanged);
                return stream;
            }, requestUri);

            DataSource.ExceptionHandler = e =>
            {
                GridHelper.GridException(Navigation, e);
            };
            InvokeAsync(StateHasChanged);
        }

        protected void RowContextMenu(RowContextMenuArgs e)
        {
            // Selecting the right-clicked row makes the delete item act on it, since delete reads
            // SelectedDataItem.
            grid?.SelectRow(e.VisibleIndex, true);

            GridHelper.AddCustomItem(e, Localizer["yenile"], () =>
            {
                LoadGridData();
            }, "fas fa-arrows-rotate", true);
            // Edit opens the Hizmet page rather than returning the row, even when the page is in
            // popup mode.
            GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
            {
                if (grid?.GetDataItem(e.VisibleIndex) is StokModel row)
                    await SelectItem(row);
            }, "fas fa-edit", true, false, "Stok.Hizmet.Tanimlari.Duzenle", permissionManager);
            GridHelper.AddCustomItem(e, Localizer["sil"], async () =>
            {
                await ClickedDeleteButton();
            }, "fas fa-x", true, false, "Stok.Hizmet.Tanimlari.Sil", permissionManager);
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Clicks that do not resolve to a StokModel row are ignored.
            if (grid?.GetDataItem(e.VisibleIndex) is not StokModel model) return;

            if (FromPopup)
            {
                // With more than one row selected, the whole list is sent; otherwise only the
                // clicked row is sent, even if it is not selected. For example, three selected
                // rows send a List<StokModel> of three.
                var secililer = grid.GetSelectedDatas<StokModel>();
                if (secililer?.Count > 1)
                    await PopupaGonder(secililer);
                else
                    await PopupaGonder(model);
            }
            else
            {
                // Without edit permission a double-click does nothing outside popup mode.
                if (!permissionManager.HasPermission("Stok.Hizmet.Tanimlari.Duzenle")) return;
                await SelectItem(model);
            }
        }

        /// <summary>
        /// Footer path for popup mode: a single selection is sent as a StokModel and several as a
        /// List&lt;StokModel&gt;, so receivers must accept both shapes.
        /// </summary>
        protected async Task SeciliSatirlariGonder()
        {
            var secililer = grid?.GetSelectedDatas<StokModel>() ?? new List<StokModel>();
            if (secililer.Count == 0)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }
            if (secililer.Count == 1)
                await PopupaGonder(secililer[0]);
            else
                await PopupaGonder(secililer);
        }

        /// <summary>
        /// Generic so that one path can send a single record or a list; popups are closed before
        /// the data is sent.
        /// </summary>
        private async Task PopupaGonder<T>(T veri)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                await layout.ClosePopups();
                await layout.SendPopupData(veri);
            }
        }

        protected virtual async Task SelectItem(StokModel? model)
        {
            // A null record is ignored.
            if (model == null) return;
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.OpenPage<Hizmet>(("id", model.id));
        }

        protected async Task YeniKayit()
        {
            // Opens Hizmet with no parameters, which is the empty card.
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.OpenPage<Hizmet>();
        }

        protected async Task Kapat()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.ClosePage(this, true);
        }

        protected virtual async Task ClickedDeleteButton()
        {
            // The question comes before the selection check; any answer other than Yes stops here.
            var secim = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (secim != DialogResult.Yes) return;

            if (grid?.SelectedDataItem is not StokModel model)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                return;
            }

            // Deletes through the stock endpoint by the selected row's id; a null ICERIK counts as
            // failure.
            var result = Api.Send<bool>(EndPoints.StokDelete, ("id", model.id.ToString()));
            if (result.Status == System.Net.HttpStatusCode.OK
                && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                && (result.Response?.ICERIK ?? false))
                Toast?.ShowSuccess(Localizer["silmeislemibasariyletamamlandi"]);
            else
                Toast?.ShowError(Localizer["silmeislemisirasindabirhataolustu"] + " " + result.Response?.MESAJ);

            // The grid reloads after both success and failure.
            grid?.Reload();
        }

        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int columnIndex = 0;
            // Eight read-only columns at positions 0 to 7; the two price columns are shown with
            // format N2, for example 1234.5 as 1,234.50 under an invariant-style culture.
            builder.AddReadOnlyColumn(Localizer["id"], "id", columnIndex++).Width("auto").MinWidth(60);
            builder.AddReadOnlyColumn(Localizer["stokkodu"], "kod", columnIndex++).Width("auto").MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["stokadi"], "adi", columnIndex++).Width("auto").MinWidth(200);
            builder.AddReadOnlyColumn(Localizer["birim"], "a_birim", columnIndex++).Width("auto").MinWidth(80);
            builder.AddReadOnlyColumn(Localizer["barkod"], "a_barkod", columnIndex++).Width("auto").MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["grup1"], "a_grup1", columnIndex++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["satisfiyati"], "a_sfiyat", columnIndex++).Width("auto").MinWidth(100).Format("N2");
            builder.AddReadOnlyColumn(Localizer["alisfiyati"], "a_afiyat", columnIndex++).Width("auto").MinWidth(100).Format("N2");
            GridColumns = builder.Build();
        }

        /// <summary>
        /// A new GridConfig is built on every read, so the height and selection mode follow the
        /// current value of FromPopup.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig()
        {
            Id = "grid-stok-hizmetara",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = FromPopup ? GridSelectionMode.Multiple : GridSelectionMode.RowClick
        };

        /// <summary>
        /// Empty: the page holds nothing that needs releasing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
