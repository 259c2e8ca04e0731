/*
 * Lists warehouse (AmbarModel) records in a paged, server-side grid and edits them in a card popup
 * on the same page. LoadGridData builds a DevExtreme data source. Its loader sends the grid's
 * filters, with the user token, to /ambar/pagerlist and keeps the item count and loading panel in
 * step. The loader runs after the first render and again from the refresh menu item. Double-click
 * or the edit menu calls KartiAc, which fetches the record again into DepoKayit before it shows
 * the popup, and Kaydet inserts or updates that record depending on its id. When FromPopup is set,
 * a double-clicked or selected row is sent back to the opening tab layout instead.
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
using Microsoft.Extensions.Localization;

namespace Client.Pages.Stok.Depo
{
    /// <summary>
    /// Depo (ambar) listesi ve kartı. Kart bu sayfanın içinde açılır pencerede düzenlenir.
    /// FromPopup ile açıldığında çift tıklanan depo, sayfayı açan seçim kutusuna gönderilir.
    /// </summary>
    public partial class Depo : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ApiService Api { get; set; }

        /// <summary>
        /// Placeholder only: OnInitialized replaces it with the localized title.
        /// </summary>
        public string Title { get; set; } = "Depo Listesi";
        public string Id { get; set; } = "stok_depo_list";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        /// <summary>
        /// Starts true so the panel is visible until the first request finishes; the data source
        /// loader sets it again on every request.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        protected GridViewTemplate gridView { get; set; }
        protected YGrid<AmbarModel> grid { get; set; }
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        protected Popup DepoKartPopup { get; set; }
        /// <summary>
        /// Replaced with a new instance on every LoadGridData call, so a refresh drops the previous
        /// source entirely.
        /// </summary>
        protected GridDevExtremeDataSource<AmbarModel> DataSource { get; set; }

        // Kartta düzenlenen kayıt; id 0 ise yeni kayıttır.
        protected AmbarModel DepoKayit { get; set; } = new AmbarModel();

        #region TabLayoutPage
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; }

        /// <summary>
        /// Filled with AltButonlar in OnInitialized; FooterFragment lets the tab layout read or
        /// replace it.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        /// <summary>
        /// Switches double-click from opening the card to returning the row, and shortens the grid
        /// height.
        /// </summary>
        public bool FromPopup { get; set; }
        #endregion

        protected override void OnInitialized()
        {
            // Columns are built before the first render so the grid has them from the start.
            InitializeColumnConfigs();
            Title = Localizer["depolistesi"];
            _footerFragment = AltButonlar;
            base.OnInitialized();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            // Loading waits for the first render, because component references such as grid and
            // gridView, which the loader reads, are only assigned after rendering.
            if (firstRender)
            {
                StateHasChanged();
                LoadGridData();
            }
            base.OnAfterRender(firstRender);
        }

        public void LoadGridData()
        {
            // Absolute base URI for the data source; the grid's paging and sorting requests are
            // built on it.
            var requestUri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/ambar/pagerlist");

            DataSource = new GridDevExtremeDataSource<AmbarModel>(async (url, cancellationToken) =>
            {
                LoadingPanelVisible = true;
                // Goes through InvokeAsync because the loader is called by the data source, not by
                // a component event.
                await InvokeAsync(StateHasChanged);
                // Assumes the registered provider is CustomAuthStateProvider; any other type makes
                // this cast throw InvalidCastException.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var client = Api.GetHttpClient(token);

                // Null while gridView is unassigned; it is passed on as is.
                var filters = gridView?.GetFilters(false);

                var (stream, totalCount) = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, client, filters, grid?.GridRef);

                // A totalCount of -1 means the response carried no count, so ItemCount is left as
                // it was. For example, a count of 37 sets ItemCount to 37 for the pager.
                if (totalCount != -1 && grid != null && grid.GridRef != null)
                    grid.GridRef.ItemCount = totalCount;

                // The panel is hidden only when GridHelper reports this url as the request that
                // ends loading; otherwise it stays visible until such a request arrives.
                if (GridHelper.CheckRequestLoadingState(url)) LoadingPanelVisible = false;
                await InvokeAsync(StateHasChanged);
                return stream;
            }, requestUri);

            // Load failures go to GridHelper.GridException together with Navigation instead of
            // escaping from the loader.
            DataSource.ExceptionHandler = e =>
            {
                GridHelper.GridException(Navigation, e);
            };
            // Not awaited; the re-render gives the grid the new DataSource.
            InvokeAsync(StateHasChanged);
        }

        protected void RowContextMenu(RowContextMenuArgs e)
        {
            // The right-clicked row is selected first because the delete item acts on
            // SelectedDataItem, not on the clicked index.
            grid?.SelectRow(e.VisibleIndex, true);

            GridHelper.AddCustomItem(e, Localizer["yenile"], () =>
            {
                LoadGridData();
            }, "fas fa-arrows-rotate", true);
            // The edit and delete items carry permission keys that GridHelper checks through
            // permissionManager.
            GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
            {
                if (grid?.GetDataItem(e.VisibleIndex) is AmbarModel row)
                    await KartiAc(row);
            }, "fas fa-edit", true, false, "Stok.Depo.Tanimlari.Duzenle", permissionManager);
            GridHelper.AddCustomItem(e, Localizer["sil"], async () =>
            {
                await ClickedDeleteButton();
            }, "fas fa-x", true, false, "Stok.Depo.Tanimlari.Sil", permissionManager);
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Clicks that do not resolve to an AmbarModel row are ignored.
            if (grid?.GetDataItem(e.VisibleIndex) is not AmbarModel model) return;

            if (FromPopup)
                await PopupaGonder(model);
            else
            {
                // Without edit permission a double-click does nothing here, matching the
                // permission on the edit menu item.
                if (!permissionManager.HasPermission("Stok.Depo.Tanimlari.Duzenle")) return;
                await KartiAc(model);
            }
        }

        /// <summary>
        /// Footer path for popup mode: a toast is shown when no row is selected.
        /// </summary>
        protected async Task SeciliSatiriGonder()
        {
            if (grid?.SelectedDataItem is not AmbarModel model)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }
            await PopupaGonder(model);
        }

        private async Task PopupaGonder(AmbarModel model)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                // Open popups are closed before the data is sent to the layout.
                await layout.ClosePopups();
                await layout.SendPopupData(model);
            }
        }

        /// <summary>
        /// Kayıt verilmezse boş kart açılır; verilirse kayıt sunucudan yeniden okunur.
        /// </summary>
        protected async Task KartiAc(AmbarModel? model)
        {
            // A new AmbarModel has id 0, so a later Kaydet takes the insert branch.
            if (model == null)
                DepoKayit = new AmbarModel();
            else
            {
                // The record is fetched again by id, so the card shows the server's current values
                // rather than the grid row.
                var response = Api.Send<AmbarModel>(EndPoints.AmbarGet, ("id", model.id.ToString()));
                // Success needs status OK, a DURUM equal to the success message and a non-null
                // ICERIK; otherwise a toast is shown and the popup stays closed.
                if (response.Status == System.Net.HttpStatusCode.OK
                    && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                    && response.Response.ICERIK != null)
                    DepoKayit = response.Response.ICERIK;
                else
                {
                    Toast?.ShowError(response.Response?.MESAJ ?? Localizer["kayitbulunamadi"]);
                    return;
                }
            }
            // Shown only after DepoKayit holds the record to edit.
            await DepoKartPopup.Show();
        }

        protected async Task Kaydet()
        {
            // Code and name are both required; whitespace-only text counts as empty.
            if (string.IsNullOrWhiteSpace(DepoKayit.kod) || string.IsNullOrWhiteSpace(DepoKayit.adi))
            {
                Toast?.ShowError(Localizer["kodveadibosolamaz"]);
                return;
            }

            bool basarili;
            string mesaj;
            // Id 0 inserts and expects a non-zero new id back; any other id updates and expects
            // true.
            if (DepoKayit.id == 0)
            {
                var response = Api.Send<int>(EndPoints.AmbarInsert, DepoKayit);
                basarili = response.Status == System.Net.HttpStatusCode.OK
                    && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                    && response.Response.ICERIK != 0;
                mesaj = response.Response?.MESAJ;
            }
            else
            {
                var response = Api.Send<bool>(EndPoints.AmbarUpdate, DepoKayit);
                basarili = response.Status == System.Net.HttpStatusCode.OK
                    && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                    && response.Response.ICERIK;
                mesaj = response.Response?.MESAJ;
            }

            // On success the popup closes and the grid reloads; on failure the popup stays open
            // with what the user entered.
            if (basarili)
            {
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                await DepoKartPopup.Close();
                grid?.Reload();
            }
            else
                Toast?.ShowError(mesaj ?? Localizer["islemtamamlanirkenhataolustu"]);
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

            if (grid?.SelectedDataItem is not AmbarModel model)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                return;
            }

            // Deletes by the selected row's id; a null ICERIK counts as failure.
            var result = Api.Send<bool>(EndPoints.AmbarDelete, ("id", model.id.ToString()));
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
            // Three read-only columns; columnIndex++ gives them positions 0, 1 and 2.
            builder.AddReadOnlyColumn(Localizer["id"], "id", columnIndex++).Width("auto").MinWidth(60);
            builder.AddReadOnlyColumn(Localizer["kod"], "kod", columnIndex++).Width("auto").MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["adi"], "adi", columnIndex++).Width("auto").MinWidth(200);
            GridColumns = builder.Build();
        }

        /// <summary>
        /// A new GridConfig is built on every read, so the height follows the current value of
        /// FromPopup.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig()
        {
            Id = "grid-stok-depo",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = GridSelectionMode.RowClick
        };

        /// <summary>
        /// Empty: the page holds nothing that needs releasing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
