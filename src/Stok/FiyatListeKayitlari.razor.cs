/*
 * Code-behind for a Blazor tab page that lists stock price lists in a grid (and in a mobile list)
 * and lets the user filter them, open, copy, delete or, in popup mode, pick one. OnInitialized
 * builds the column set, the footer toolbar and the default filter request. The first render
 * fetches filter values and then loads the grid. OnCreatingPage fetches branches and loads again.
 * LoadGridData sends the request model to the API and, on a successful status and DURUM, refills
 * the shared data-source list on the renderer's dispatcher; any other outcome clears the list and
 * shows a toast. Row actions from the grid, the footer and the mobile list all go through
 * SelectItem, ClickedDeleteButton or the copy page.
 */
#pragma warning disable 1591

namespace Client.Pages.Stok
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.JSInterop;
    using DevExpress.Blazor;
    using Client;
    using Client.Comps;
    using Client.Services;
    using Client.Utilities;
    using QUAVINEXModels.Models.Api;
    using QUAVINEXModels.Models.Rapor;
    using QUAVINEXModels.Utilities;
    using QUAVINEXModels.Enums;
    using System.Net.Http;
    using Client.Components.General;
    using Client.Components.FilterComponent;
    using Client.Components.Grid;
    using Client.Components.Interface;
    using Client.Models.Results;
    using System.Collections.Generic;
    using Microsoft.Extensions.Localization;
    using Client.Components.Resources;
    using Client.Components.Models;
    using System.Resources;
    using Client.Utilities;
    using Microsoft.AspNetCore.Http.HttpResults;
    using Starterkit._keenthemes.libs;
    using Client.Components.Utilities;
    using Client.Utilities;
    using Client.Components.General.Y_Grid;
    using Newtonsoft.Json;
    using Client.Services;
    public partial class FiyatListeKayitlari : ComponentBase,ITabLayoutPage, IDisposable
    {
        // Filter change tracking
        private bool _filterChanged = false;
        private bool _dataStale = false;
        public bool HasFilterChanged => _filterChanged;
        public void ClearFilterChangeFlag() => _filterChanged = false;

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }

        [Inject] private LoadingManager LoadingManager { get; set; }

        [Inject] private IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Starts true so the loading panel shows until the first render's filter fetch succeeds
        /// and switches it off.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;

        /// <summary>
        /// Filled on first render from the filter-values endpoint; a null ICERIK becomes an empty
        /// list, so this never ends up null there.
        /// </summary>
        protected List<FiltreDegerListesi> FilterCache { get; set; } = new();
        protected GridViewTemplate gridViewTemplate { get; set; }

        protected MessageBox MessageBox { get; set; }

        protected ToastProvider Toast { get; set; }

        protected EvrakKopyala EvrakKopyala { get; set; }

        protected YGrid<FListemModel> grid { get; set; }

        /// <summary>
        /// The grid's rows. The list is mutated in place with Clear and AddRange rather than
        /// replaced, so anything holding this same reference sees the new rows.
        /// </summary>
        protected List<FListemModel> StokFiyatListesiDataSource = new();

        public List<Filtre> Filters { get; set; } = new();
        public string FiltreAdi { get; set; } = "";
        public List<FiltreModel> FilterList { get; set; }
                    = new List<FiltreModel>();
        /// <summary>
        /// Starts as a placeholder filter whose master id is -1 and which has no detail rows, so it
        /// is never null before a real filter is chosen.
        /// </summary>
        public FiltreModel SelectedFilter { get; set; }
                    = new FiltreModel() { master = new FiltreMasModel() { id = -1 }, detayList = new List<FiltreDetModel>() };
        /// <summary>
        /// Carries the filter criteria sent with every load. Its defaults are set in OnInitialized,
        /// and selectedsubelist writes the chosen branch ids into islem_subesi.
        /// </summary>
        public StokFiyatListeKayitlariRequest model { get; set; } = new StokFiyatListeKayitlariRequest();
        /// <summary>
        /// The work runs only on the first render. The grid load here happens only when the filter
        /// request returns OK with a success DURUM. The mobile list loads whatever that result was,
        /// once the mobile component reference has been set.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // Önce filtre verisini yükle
                var filterResult = Api.Send<List<FiltreDegerListesi>>(EndPoints.TeklifFiltreListesi);
                if (filterResult.Status == System.Net.HttpStatusCode.OK)
                {
                    if (filterResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KAYIT_BASARILI))
                    {
                        FilterCache = filterResult.Response.ICERIK ?? new List<FiltreDegerListesi>();

                        StateHasChanged();//bunu koymayınca ilk filtre boş gidiyor.    
                        LoadingPanelVisible = false;

                        LoadGridData();
                    }
                }

                if (fiyatListesiMobil != null)
                {
                    fiyatListesiMobil?.LoadMobileData();
                }
            }

            base.OnAfterRender(firstRender);
        }
        /// <summary>
        /// Shows the loading panel and renders it before the load starts. The finally block hides
        /// the panel and re-renders through InvokeAsync even if LoadGridData throws.
        /// </summary>
        protected virtual async Task LoadDataAsync()
        {
            LoadingPanelVisible = true;
            StateHasChanged();

            try
            {
                LoadGridData();
            }
            finally
            {
                LoadingPanelVisible = false;
                InvokeAsync(StateHasChanged);
            }
        }

        protected virtual void LoadGridData()
        {
            try
            {
                // A fresh request is built with only these four criteria copied over, so any other
                // property on the request goes back to its default before each call.
                model = new StokFiyatListeKayitlariRequest
                {
                    baslangic_tarih = model.baslangic_tarih,
                    bitis_tarih = model.bitis_tarih,
                    islem_subesi = model.islem_subesi,
                    aktif_pasif = model.aktif_pasif
                };
                var result = Api.Send<List<FListemModel>>(EndPoints.GetStokFiyatListesi,model);

                // Success needs both HTTP 200 and a DURUM equal to the KAYIT_BASARILI message. A
                // 200 with any other DURUM falls to the error branch below.
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KAYIT_BASARILI))
                {
                    var masterDataList = result.Response.ICERIK;

                    if (masterDataList!=null && masterDataList.Any())
                    {
                        var masterData = result.Response.ICERIK ?? new List<FListemModel>();
                        
                        // The list change, re-render and grid reload run on the component's
                        // dispatcher, so they happen on the renderer's context whatever thread
                        // LoadGridData was called from. Reload comes after the list is refilled so
                        // the grid reads the new rows.
                        InvokeAsync(() =>
                        {
                            StokFiyatListesiDataSource.Clear();
                            StokFiyatListesiDataSource.AddRange(masterData);
                            StateHasChanged();
                            grid?.Reload();
                        });
                    }
                    // Covers the remaining success case. A null or empty result empties the grid
                    // and shows an info toast instead of leaving the previous rows visible.
                    if (masterDataList == null || !masterDataList.Any()){
                    ClearData();
                    InvokeAsync(() => Toast?.ShowInfo(Localizer["herhangibirveribulunamadi"]));
                    }
                }
                else
                {
                    // Handle case where server returns error message
                    ClearData();
                    // When the response body is missing, the toast text ends with "Unknown error"
                    // instead of a server message.
                    string errorMessage = result.Response?.DURUM ?? "Unknown error";
                    InvokeAsync(() => Toast?.ShowError($"{Localizer["verilergetirilemedi"]} {errorMessage}"));
                }
            }
            catch (Exception ex)
            {
                // Handle exceptions
                ClearData();
                // Any exception from the request or the result handling empties the grid and puts
                // the exception message in the error toast.
                InvokeAsync(() => Toast?.ShowError($"{Localizer["verilergetirilemedi"]} Error: {ex.Message}"));
            }
        }

        /// <summary>
        /// Empties the grid on the dispatcher, for the same reason as the fill in LoadGridData.
        /// </summary>
        private void ClearData()
        {
            InvokeAsync(() =>
            {
                StokFiyatListesiDataSource.Clear();
                StateHasChanged();
            });
        }

        /// <summary>
        /// Public reload entry, used when the already-open page is opened again.
        /// </summary>
        public async Task RefreshDataAsync()
        {
            await LoadDataAsync();
        }

        /// <summary>
        /// Checks the edit permission first. The row is looked up by visible index, and the exact
        /// type check means a derived type or a null item is ignored.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            if (!permissionManager.HasPermission("Stok.Stok.FiyatListesi.Duzenle"))
                return;
            await Task.Delay(0);
            var item = grid?.GetDataItem(e.VisibleIndex);
            if (item != null && item.GetType() == typeof(FListemModel))
                await SelectItem(item as FListemModel);
        }

        /// <summary>
        /// Overload used by the mobile list's "open" action. The permission and type rules are the
        /// same as for the grid double-click.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(FListemModel fiyatlistesi)
        {
            if (!permissionManager.HasPermission("Stok.Stok.FiyatListesi.Duzenle"))
                return;
            await Task.Delay(0);
            var item = fiyatlistesi;
            if (item != null && item.GetType() == typeof(FListemModel))
                await SelectItem(item);
        }

        /// <summary>
        /// In popup mode the row goes back to the caller and the popups are closed; otherwise the
        /// edit page opens with the row's id. The JSON round trip hands over a separate
        /// FListemModel instead of the grid's own instance. If deserialising yields null, an empty
        /// model is sent.
        /// </summary>
        protected virtual async Task SelectItem(FListemModel model)
        {
            if (FromPopup)
            {
                var layoutf = TabPageManager.GetTabLayout();
                if (layoutf != null)
                {
                    string json = JsonConvert.SerializeObject(model);
                    await layoutf.ClosePopups();
                    await layoutf.SendPopupData<FListemModel>(JsonConvert.DeserializeObject<FListemModel>(json) ?? new FListemModel());
                }
                
            }
            else
            {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                var json = JsonConvert.SerializeObject(model);
                var data = JsonConvert.DeserializeObject<FListemModel>(json);

                // If the copy came back null, the edit page opens with id 0.
                await layout.OpenPage<Pages.Stok.FiyatListesiKayitlariYeniKayit>(
                    ("id", data?.id ?? 0)
                );
            }
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes only the first selected row. The grid allows
        /// single-row selection, so there is at most one.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            var answer = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value);
            if (answer == DialogResult.Yes)
            {
                var selectedRows = grid?.GetSelectedDatas<FListemModel>();
                if (selectedRows == null || !selectedRows.Any())
                {
                    Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
                    return;
                }

                // The id goes as a string name/value pair. Example: a selected row with id 42
                // sends ("id", "42").
                var result = Api.Send<bool>(EndPoints.DeleteStokFiyatListesi, new[] { ("id", selectedRows.First().id.ToString()) }
             );
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KAYIT_BASARILI))
                {
                    // A null ICERIK counts as success, so the toast shows for true or null and not
                    // for false. Nothing is shown on any failure path.
                    if (result.Response?.ICERIK ?? true)
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                }
            }
            // Reloads whatever the delete result was, so the grid shows the server's current
            // state.
            LoadGridData();
            grid?.Reload();
                StateHasChanged();
            }
        }
        /// <summary>
        /// Mobile-list overload. It deletes the given item and refreshes the mobile list instead of
        /// the grid.
        /// </summary>
        protected virtual async Task ClickedDeleteButton(FListemModel fiyatlistesi)
        {
            var answer = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value);
            if (answer == DialogResult.Yes)
            {
                var selectedRows = fiyatlistesi;
                if (selectedRows == null)
                {
                    Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
                    return;
                }

                var result = Api.Send<bool>(EndPoints.DeleteStokFiyatListesi, new[] { ("id", selectedRows.id.ToString()) }
            );
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KAYIT_BASARILI))
                {
                    if (result.Response?.ICERIK ?? true)
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                }
            }
                fiyatListesiMobil?.LoadMobileData();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Opens the copy page for the given item; a null item passes id 0.
        /// </summary>
        private async Task CopySelectedItem(FListemModel fiyatlistesi)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                var data = fiyatlistesi;
                    await layout.OpenPage<FiyatListesiKayitlariKopyala>(
                    ("id", data?.id ?? 0)
                    );
            }
        }

        /// <summary>
        /// Dispatches actions raised by the mobile list. An action string other than open, delete
        /// or copy does nothing.
        /// </summary>
        private async Task HandleItemClick((string Action, FListemModel Model) e)
        {
            switch (e.Action)
            {
                case "open":
                    await gridDoubleClickedRow(e.Model);
                    break;
                case "delete":
                    await ClickedDeleteButton(e.Model);
                    break;
                case "copy":
                    await CopySelectedItem(e.Model);
                    break;
            }
        }

        /// <summary>
        /// Reference to the mobile list component. It can be null, and every use in this class
        /// checks for null first.
        /// </summary>
        private FiyatListesiMobil.FiyatListesiMobil fiyatListesiMobil;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public string Title { get; set; } = "Fiyat Liste Kayıtları";
        public string Id { get; set; } = "stok_fiyatlistekayitlari";
        /// <summary>
        /// Marks the page as single-instance; OnSinglePageAlreadyOpenOpened below reloads the data
        /// when it is opened again.
        /// </summary>
        public bool SinglePage { get { return true; } }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.SaveClose;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        protected List<AcikHesapSatislarList> GridData { get; set; } = new List<AcikHesapSatislarList>();
        private RenderFragment<Client.Components.Models.TabPageLayoutFooterCreatingContext> _footerFragment;

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        /// <summary>
        /// Switches three things: SelectItem returns the row instead of opening the edit page, the
        /// grid height changes, and the footer gets a select button.
        /// </summary>
        public bool FromPopup { get; set; }
        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            await RefreshDataAsync();
        }

        protected List<SubeModel> Filter_SubeList { get; set; } = new List<SubeModel>();
        private List<SubeModel> SubeList { get; set; } = new();
        /// <summary>
        /// Maps the aktif_pasif codes 0, 1 and 2 to their labels. The request defaults to 1.
        /// </summary>
        private Dictionary<int?, string> Filtre_Durum { get; set; } = new Dictionary<int?, string>();
        /// <summary>
        /// Bridges the branch select box and model.islem_subesi. The getter maps the stored ids
        /// back to SubeModel objects. The setter accepts only a List&lt;SubeModel&gt; and ignores
        /// any other value. Example: SubeList ids {1,2,3} and islem_subesi [2] make the getter
        /// return the branch with id 2.
        /// </summary>
        public object selectedsubelist
        {
            get
            {
                return SubeList.Where(l => model.islem_subesi.Contains(l.id)).Cast<object>().ToList();
            }
            set
            {
                if (value is List<SubeModel>)
                {
                    model.islem_subesi = (value as List<SubeModel>).Select(l => l.id).ToList();
                }
            }
        }
        public void Dispose()
        {
        }

        /// <summary>
        /// Column configs must exist before the grid renders. The footer and the request defaults
        /// are set here, before any load reads them.
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeColumnConfigs();

            Title = Localizer["fiyatlistekayitlari"];
            // Sequence numbers are constant at each call site so the renderer can diff the
            // toolbar. The select button keeps its own numbers, 35 to 39, whether it is present or
            // not. FromPopup is read each time the fragment renders, not once here.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", Localizer["yeni"].Value);
                builder.AddComponentParameter(4, "CssClass", "btn btn-icon btn-light-primary hover-elevate-up me-2 w-35px h-35px");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-plus fs-4");
                builder.AddComponentParameter(6, "Permission", "Stok.Stok.FiyatListesi.Ekle");
                builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.OpenPage<FiyatListesiKayitlariYeniKayit>(this);
                    }
                }));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(8);
                builder.AddComponentParameter(9, "TooltipText", Localizer["duzenle"].Value);
                builder.AddComponentParameter(10, "Permission", "Stok.Stok.FiyatListesi.Duzenle");
                builder.AddComponentParameter(11, "CssClass", "btn btn-icon btn-light-primary hover-elevate-up me-2 w-35px h-35px");
                builder.AddComponentParameter(12, "IconCssClass", "fas fa-edit fs-4");
                builder.AddComponentParameter(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {

                        var grid = this.grid;
                        // Edit uses the last selected row and opens only when it is exactly an
                        // FListemModel; with no selection nothing happens.
                        if(grid?.GetSelectedDatas<FListemModel>()?.LastOrDefault()?.GetType() == typeof(FListemModel))
                        {
                            await layout.OpenPage<FiyatListesiKayitlariYeniKayit>(
                                ("id", grid?.GetSelectedDatas<FListemModel>()?.LastOrDefault()?.id ?? 0));
                        }
                    }
                }));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(14);
                builder.AddComponentParameter(15, "TooltipText", (string)Localizer["kopyala"]);
                builder.AddComponentParameter(16, "CssClass", "btn btn-icon btn-light-primary hover-elevate-up me-2 w-35px h-35px");
                builder.AddComponentParameter(17, "IconCssClass", "fas fa-copy fs-4");
                builder.AddComponentParameter(18, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        // Copy uses the first selected item. With no selection, or a
                        // non-FListemModel item, the copy page opens with id 0.
                        var data = grid?.SelectedDataItems.FirstOrDefault();
                        await layout.OpenPage<FiyatListesiKayitlariKopyala>(
                            ("id", (data as FListemModel)?.id ?? 0)
                        );
                    }
                }));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(19);
                builder.AddComponentParameter(20, "TooltipText", Localizer["yenile"].Value);
                builder.AddComponentParameter(21, "CssClass", "btn btn-icon btn-light-primary hover-elevate-up me-2 w-35px h-35px");
                builder.AddComponentParameter(22, "IconCssClass", "fas fa-repeat fs-4");
                // Refresh calls LoadGridData directly, so it does not toggle the loading panel the
                // way LoadDataAsync does.
                builder.AddComponentParameter(23, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(24);
                builder.AddComponentParameter(25, "TooltipText", Localizer["sil"].Value);
                builder.AddComponentParameter(26, "CssClass", "btn btn-icon btn-light-primary hover-elevate-up me-2 w-35px h-35px");
                builder.AddComponentParameter(27, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddComponentParameter(28, "Permission", "Stok.Stok.FiyatListesi.Sil");
                builder.AddComponentParameter(29, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await ClickedDeleteButton();
                }));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(30);
                builder.AddComponentParameter(31, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(32, "CssClass", "btn btn-icon btn-light-primary hover-elevate-up me-2 w-35px h-35px");
                builder.AddComponentParameter(33, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(34, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        // Closes this page through the tab layout.
                        await layout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                if (FromPopup)
                {
                    builder.OpenComponent<QuavinexTooltipButton>(35);
                    builder.AddComponentParameter(36, "TooltipText", (string)Localizer["sec"]);
                    builder.AddComponentParameter(37, "CssClass", "btn btn-icon btn-light-primary hover-elevate-up me-2 w-35px h-35px");
                    builder.AddComponentParameter(38, "IconCssClass", "fas fa-check-double fs-4");
                    builder.AddComponentParameter(39, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        // Passes the selected row back to the popup's caller through SelectItem;
                        // an item that is not an FListemModel is ignored.
                        if (grid?.SelectedDataItem != null)
                        {
                            var fiyatListesi = grid?.SelectedDataItem as FListemModel;

                            if (fiyatListesi != null)
                                await SelectItem(fiyatListesi);
                        }
                    }));
                    builder.CloseComponent();
                }
                builder.CloseElement();
            };

            Filtre_Durum = new Dictionary<int?, string>
            {
                { 0, "TUMU" },
                { 1, "AKTIF" },
                { 2, "PASIF" }
            };

            model.baslangic_tarih = new DateTime(DateTime.Now.Year, 1, 1);   // Start of year
            model.bitis_tarih = DateTime.Now.AddDays(1);      // Tomorrow
            model.aktif_pasif = 1; //Aktif
            // The branch list starts empty; OnCreatingPage later selects every branch. Example:
            // fetched branches with ids 1 and 2 make islem_subesi [1, 2].
            model.islem_subesi = new List<int>();

            base.OnInitialized();
        }
        /// <summary>
        /// The branch fetch runs on a separate task that is not awaited, so the load below can
        /// start before islem_subesi has been filled.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                SubeList = ApiManager.GetSubeList(Api);
                // Assigning the full list through the setter selects every branch's id in the
                // request.
                selectedsubelist = SubeList;

            });
            await LoadDataAsync();
        }

        // Column Configuration Initialization
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        /// <summary>
        /// order counts up from 0, so the eleven columns get orders 0 to 10 in the sequence they
        /// are added. Kod is first and kdv_dahil is last.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int order = 0;

            builder.AddReadOnlyColumn(Localizer["fiyatlistesikodu"], nameof(FListemModel.kod), order++).MinWidth(90).Width("auto");
            
            builder.AddReadOnlyColumn(Localizer["fiyatlistesiadi"], nameof(FListemModel.adi), order++).MinWidth(90).Width("auto");
            
            builder.AddReadOnlyColumn(Localizer["listenotu"], nameof(FListemModel.not), order++).MinWidth(90).Width("auto");
            
            builder.AddReadOnlyColumn(Localizer["baslangictarihi"], nameof(FListemModel.baslangic_tarih), order++).MinWidth(90).Width("auto");
            
            builder.AddReadOnlyColumn(Localizer["bitistarihi"], nameof(FListemModel.bitis_tarih), order++).MinWidth(90).Width("auto");
            
            // The durum field shows as a centred checkbox instead of text.
            builder.AddCheckboxColumn(Localizer["aktifpasif"], nameof(FListemModel.durum), order++).MinWidth(90).Width("auto").AlignCenter();
            
            builder.AddReadOnlyColumn(Localizer["carihesapgrubu"], nameof(FListemModel.hareket_grup), order++).MinWidth(90).Width("auto");
            
            builder.AddReadOnlyColumn(Localizer["acikkapali"], nameof(FListemModel.ak), order++).MinWidth(90).Width("auto");

            builder.AddReadOnlyColumn(Localizer["carikodu"], nameof(FListemModel.cari_kodu), order++).MinWidth(90).Width("auto");

            builder.AddReadOnlyColumn(Localizer["cariadi"], nameof(FListemModel.cari_adi), order++).MinWidth(90).Width("auto");

            builder.AddReadOnlyColumn(Localizer["kdvdh"], nameof(FListemModel.kdv_dahil), order++).MinWidth(90).Width("auto");
            


            GridColumns = builder.Build();
        }

        /// <summary>
        /// A new config is built on each read, so the height follows FromPopup at that moment.
        /// Single-row selection is what the grid delete relies on when it takes the first selected
        /// row.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-fiyatlistesi-ara",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.SingleRow
        };
    }
}
