/*
 * Searches customer accounts in a paged server-side grid. The page runs either as a normal tab or
 * as a selection popup opened from select boxes. On init it builds the columns, fetches the mobile
 * filter lists and sets the footer. After the first render it reads the multi-select flag and
 * creates a data source that loads pages from cari/pagerlist with the user's token and the current
 * filters. Context menu, double-click and mobile actions lead to opening the card, copying,
 * deleting, or, in popup mode, sending the chosen accounts back to the opener. FromPopup limits
 * which actions are offered.
 */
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
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.FinansYonetimi.Cari
{
    public partial class CariAra : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ApiService Api { get; set; }

        public string Title { get; set; } = "Cari";
        public string Id { get; set; } = "finansyonetimi_cari_cariara";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }

        /// <summary>
        /// Seçim kutularından açıldığında true: çift tıklanan satır açan sayfaya gönderilir.
        /// </summary>
        public bool FromPopup { get; set; } = false;
        /// <summary>
        /// Read from PageParameters after the first render; when true, the grid allows multiple
        /// selection and SelectItem sends every selected row.
        /// </summary>
        public bool PopupMultipleSelect { get; set; } = false;

        protected GridViewTemplate? gridView { get; set; }
        protected YGrid<CariListModel>? grid { get; set; }
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        protected GridDevExtremeDataSource<CariListModel> CariDataSource { get; set; }
        protected bool LoadingPanelVisible { get; set; } = true;
        protected List<FiltreDegerListesi> FilterCache { get; set; } = new();
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        /// <summary>
        /// A new config is built on each read, so Height and SelectionMode follow the current
        /// FromPopup and PopupMultipleSelect values.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "grid-cari-ara",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = PopupMultipleSelect ? GridSelectionMode.Multiple : GridSelectionMode.SingleRow,
        };

        protected override void OnInitialized()
        {
            Title = Localizer["cari"];
            InitializeColumnConfigs();
            FiltreleriGetir();
            // The footer fragment ignores its context and always renders Footer.
            _footerFragment = context => Footer;
            base.OnInitialized();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // Only a bool value under that key is used; the following StateHasChanged
                // re-renders the grid with the selection mode before data loading starts.
                if (PageParameters != null && PageParameters.TryGetValue("PopupMultipleSelect", out var coklu) && coklu is bool b)
                    PopupMultipleSelect = b;
                StateHasChanged();
                LoadGridData();
            }
            base.OnAfterRender(firstRender);
        }

        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int colIndex = 0;
            // Field names are plain strings matching CariListModel members such as id and
            // cari_kod, so renaming a member is not caught at compile time.
            builder.AddReadOnlyColumn(Localizer["id"], "id", colIndex++).MinWidth(50).Width("auto").Hidden();
            builder.AddReadOnlyColumn(Localizer["carikodu"], "cari_kod", colIndex++).MinWidth(80).Width("auto");
            builder.AddReadOnlyColumn(Localizer["cariadi"], "cari_adi", colIndex++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["unvan"] + " 1", "unvan1", colIndex++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["ilgilikisi"], "ilgili", colIndex++).MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["issehir"], "is_sehir", colIndex++).MinWidth(80).Width("auto");
            // The three balance columns are shown with two decimals and aligned right.
            builder.AddReadOnlyColumn(Localizer["borcbakiye"], "borc_bakiye", colIndex++).MinWidth(100).Width("auto").Format("N2").AlignRight();
            builder.AddReadOnlyColumn(Localizer["alacakbakiye"], "alacak_bakiye", colIndex++).MinWidth(100).Width("auto").Format("N2").AlignRight();
            builder.AddReadOnlyColumn(Localizer["bakiye"], "bakiye", colIndex++).MinWidth(100).Width("auto").Format("N2").AlignRight();
            builder.AddReadOnlyColumn(Localizer["bturu"], "bakiye_tur", colIndex++).MinWidth(50).Width("auto");
            builder.AddReadOnlyColumn(Localizer["telefon"], "Tel1", colIndex++).MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["ceptelefonu"], "CepTel", colIndex++).MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["email"], "Email", colIndex++).MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["vergidairesi"], "vergi_dairesi", colIndex++).MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["vergino"], "vergi_numarasi", colIndex++).MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["hesapturu"], "hesap_turu", colIndex++).MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["hesapgrubu"], "hesap_grubu", colIndex++).MinWidth(100).Width("auto");
            GridColumns = builder.Build();
        }

        /// <summary>
        /// Mobil listenin tür ve grup filtreleri için sunucudaki değer listeleri.
        /// </summary>
        protected void FiltreleriGetir()
        {
            var result = Api.Send<List<FiltreDegerListesi>>(Client.Utilities.EndPoints.CariFiltreListesi, (object?)null);
            // Only a non-null ICERIK is checked, not DURUM; on failure FilterCache stays empty.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.ICERIK != null)
                FilterCache = result.Response.ICERIK;
        }

        protected virtual void LoadGridData()
        {
            // Resolves the pager endpoint under the API base address into an absolute URI for the
            // grid data source.
            var ds = Navigation.ToAbsoluteUri(Client.Utilities.ApiHelper.BaseAddress + "/cari/pagerlist");
            // This callback runs for each grid data request. It shows the loading panel, then
            // sends the request with a client carrying the user's token.
            CariDataSource = new GridDevExtremeDataSource<CariListModel>(async (url, cancelationToken) =>
            {
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);
                // The token is read from CustomAuthStateProvider, so this depends on that provider
                // being the registered one.
                string token = ((Client.Providers.CustomAuthStateProvider)authProvider).UserToken!;
                System.Net.Http.HttpClient gridClient = Api.GetHttpClient(token);
                List<Filtre>? filters = gridView?.GetFilters(false);
                (System.IO.Stream Stream, int TotalCount) res = await Client.Utilities.GridHelper.ExecuteDataSourceHttpRequest(
                      url,
                      cancelationToken,
                      gridClient,
                      filters,
                      grid?.GridRef
                  );
                // A total of -1 leaves the grid's item count untouched; any other value sets it so
                // paging shows the right number of pages.
                if (res.TotalCount != -1 && grid != null && grid.GridRef != null)
                    grid.GridRef.ItemCount = res.TotalCount;
                // The panel is hidden, after a 250 ms delay, only when CheckRequestLoadingState
                // returns true for this URL; otherwise it stays visible.
                if (Client.Utilities.GridHelper.CheckRequestLoadingState(url))
                {
                    await Task.Delay(250);
                    LoadingPanelVisible = false;
                }
                await InvokeAsync(StateHasChanged);
                return res.Stream;
            }, ds);
            // Load errors go to GridHelper.GridException together with the navigation manager.
            CariDataSource.ExceptionHandler = e => { Client.Utilities.GridHelper.GridException(Navigation, e); };
        }

        protected void RowContextMenu(RowContextMenuArgs e)
        {
            // The clicked row is selected first, because Kopyala and ClickedDeleteButton act on
            // SelectedDataItem rather than on the clicked index.
            grid?.SelectRow(e.VisibleIndex, true);
            Client.Utilities.GridHelper.AddCustomItem(e, Localizer["yenile"], () =>
            {
                LoadGridData();
            }, "fas fa-arrows-rotate");
            // In popup mode only Refresh is offered.
            if (FromPopup)
                return;
            Client.Utilities.GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
            {
                if (grid?.GetDataItem(e.VisibleIndex) is CariListModel item)
                    await KartAc(item);
            }, "fas fa-edit", textPermission: "Finans.Cari.Kart.Duzenle", permissionManager: permissionManager);
            Client.Utilities.GridHelper.AddCustomItem(e, Localizer["kopyala"], async () =>
            {
                await Kopyala();
            }, "fas fa-copy", textPermission: "Finans.Cari.Kart.Ekle", permissionManager: permissionManager);
            Client.Utilities.GridHelper.AddCustomItem(e, Localizer["sil"], async () =>
            {
                await ClickedDeleteButton();
            }, "fas fa-x");
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);
            // In popup mode the row is sent to the opener; otherwise the card opens only for users
            // with the edit permission, and otherwise nothing happens.
            if (grid?.GetDataItem(e.VisibleIndex) is CariListModel model)
            {
                if (FromPopup)
                    await SelectItem(model);
                else if (permissionManager.HasPermission("Finans.Cari.Kart.Duzenle"))
                    await KartAc(model);
            }
        }

        /// <summary>
        /// Seçim modunda satırın kaydı açan sayfaya CariModel olarak gider; çoklu seçimde seçili satırların hepsi.
        /// Tek seçimde cari kartı okunur: belgeler adres, vergi ve iskonto bilgilerini ondan alır.
        /// </summary>
        protected virtual async Task SelectItem(CariListModel model)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout == null)
                return;
            // Multi-select sends every selected row, not only the double-clicked one, built from
            // list data without fetching full cards.
            if (PopupMultipleSelect)
            {
                var secililer = grid?.GetSelectedDatas<CariListModel>() ?? new List<CariListModel>();
                // Popups are closed before the data is sent.
                await layout.ClosePopups();
                await layout.SendPopupData(secililer.Select(CariModeli).ToList());
                return;
            }
            await layout.ClosePopups();
            var cari = CariModeli(model);
            // If the card fetch fails or returns nothing, the short model from the list row is
            // sent, carrying only id, code, name and tax number and office.
            await layout.SendPopupData<CariModel>(Api.Send<CariModel>(Client.Utilities.EndPoints.CariGet, new { id = cari.id }).Response?.ICERIK ?? cari);
        }

        /// <summary>
        /// A non-numeric id becomes null, e.g. "42" gives 42 and "" gives null.
        /// </summary>
        private static CariModel CariModeli(CariListModel model) => new()
        {
            id = int.TryParse(model?.id, out var id) ? id : null,
            kod = model?.cari_kod,
            adi = model?.cari_adi,
            vn = model?.vergi_numarasi,
            vd = model?.vergi_dairesi
        };

        /// <summary>
        /// A mobile selection does anything only in popup mode.
        /// </summary>
        private async Task MobilSecildi(CariListModel model)
        {
            if (FromPopup && model != null)
                await SelectItem(model);
        }

        protected async Task KartAc(CariListModel? model)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout == null)
                return;
            // Without a row a blank card opens with this page passed in; otherwise the card opens
            // by id, and a non-numeric id is sent as 0.
            if (model == null)
                await layout.OpenPage<CariKart.Cari>(this);
            else
                await layout.OpenPage<CariKart.Cari>(("id", int.TryParse(model.id, out var id) ? id : 0));
        }

        protected async Task Duzenle()
        {
            if (grid?.SelectedDataItem is CariListModel item)
                await KartAc(item);
            else
                Toast?.ShowError(Localizer["duzenlemekicinsatirseciniz"]);
        }

        /// <summary>
        /// Seçili cariyi kopyalama sayfasında açar; kayıt yeni cari olarak eklenir.
        /// </summary>
        protected async Task Kopyala()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout == null)
                return;
            // Copying needs a selected row with a numeric id.
            if (grid?.SelectedDataItem is CariListModel item && int.TryParse(item.id, out var id))
                await layout.OpenPage<Cari_Kopyala>(("id", id));
            else
                Toast?.ShowError(Localizer["kopyalamakicinsatirseciniz"]);
        }

        protected virtual async Task ClickedDeleteButton()
        {
            if (grid?.SelectedDataItem is CariListModel model)
                await Sil(model);
            else
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
        }

        protected virtual async Task Sil(CariListModel model)
        {
            var confirm = await messageBoxManager.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
            // Anything other than Yes cancels the delete.
            if (confirm != DialogResult.Yes)
                return;
            // The explicit tuple array sends the id in the query string.
            var result = Api.Send<bool>(Client.Utilities.EndPoints.CariDelete, new (string, string)[] { ("id", model.id) });
            // Success needs HTTP 200, a Success status and a true result; either outcome is
            // followed by a grid reload.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success) && result.Response?.ICERIK == true)
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
            else
                Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"].Value} {result.Response?.MESAJ}");
            grid?.Reload();
        }

        private async Task HandleItemClick((string, CariListModel) e)
        {
            // Mobile list actions are ignored in popup mode.
            if (FromPopup)
                return;
            switch (e.Item1)
            {
                case "edit":
                    // Without the edit permission, edit does nothing and shows no message.
                    if (permissionManager.HasPermission("Finans.Cari.Kart.Duzenle"))
                        await KartAc(e.Item2);
                    break;
                case "delete":
                    await Sil(e.Item2);
                    break;
                default:
                    // Any other action name is shown as an error.
                    Toast?.ShowError($"Bilinmeyen işlem: {e.Item1}");
                    break;
            }
        }

        private async Task Kapat()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.ClosePage(this, true);
        }

        /// <summary>
        /// Runs when this page is opened again while already open, which happens because SinglePage
        /// is true; the existing grid reloads instead of a second tab opening.
        /// </summary>
        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            grid?.Reload();
        }

        public void Dispose()
        {
        }
    }
}
