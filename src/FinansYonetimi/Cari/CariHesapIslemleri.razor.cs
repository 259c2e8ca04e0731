/*
 * Code-behind for a Blazor tab page that lists cari hesap transactions in a DevExpress grid, which
 * loads its rows page by page from the server. OnInitialized builds the column list and a
 * hand-written footer with add, refresh, delete, backup and close buttons. It also loads the
 * filter values into FilterCache, which OnCreatingPage reads together with the incoming page
 * parameters to set DefaultDate and TurSelected. After the first render, LoadGridData creates the
 * data source, whose loader sends the user token and the grid filters and then updates the item
 * count and the loading panel. Row actions call Api.Send, count only HTTP 200 with a successful
 * DURUM as success, and report through Toast; the tracking link then offers copy, mail or a
 * WhatsApp dialog.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using QUAVINEXModels.Utilities;
using Client.Pages.Comps;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using Newtonsoft.Json.Linq;
using Client.Providers;
using Client.Models.Results;
using Enums = QUAVINEXModels.Enums;

namespace Client.Pages.FinansYonetimi.Cari;

public partial class CariHesapIslemleri : ComponentBase, ITabLayoutPage, IDisposable
{
    /// <summary>
    /// JSRuntime is the runtime this class uses for the clipboard, mailto and WhatsApp window
    /// calls.
    /// </summary>
    [Inject] private IJSRuntime JSRuntime { get; set; }
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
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
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] ShortcutManager ShortcutManager { get; set; }
    [Inject] ApiService Api { get; set; }
    [Inject] LoadingManager LoadingManager { get; set; }
    [Inject] private IKTTheme KTTheme { get; set; }


    /// <summary>
    /// Starts true so the panel shows before the first load; the grid loader sets it true on every
    /// request and false only when GridHelper.CheckRequestLoadingState accepts the request url.
    /// </summary>
    protected bool LoadingPanelVisible { get; set; } = true;
    /// <summary>
    /// Filled once in OnInitialized and left empty when that request fails; OnCreatingPage looks up
    /// its entry whose adi is "tur".
    /// </summary>
    protected List<FiltreDegerListesi> FilterCache { get; set; } = [];
    protected List<MaxIdModel> Filter_FaturaTurId { get; set; } = [];

    /// <summary>
    /// Checked by SendWhatsapp, which accepts only a non-blank value of exactly 12 characters
    /// before building the wa.me link.
    /// </summary>
    private string whatsappNumber = string.Empty;

    /// <summary>
    /// Mobile view reference; OnAfterRender asks it to load its data on the first render only, and
    /// only when the reference is set.
    /// </summary>
    private CariHesapIslemleriMobil.CariHesapIslemleriMobil cariHesapIslemleriMobil;
    /// <summary>
    /// Data loading is set up here rather than in OnInitialized, so the grid and gridView
    /// references used by the loader are captured by the time the first request runs. Later renders
    /// do nothing extra.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            StateHasChanged();
            LoadGridData();
            // Mobil component'ini güncelle (artık ref'ler hazır)
            if (firstRender && cariHesapIslemleriMobil != null)
            {
                cariHesapIslemleriMobil?.LoadMobileData();
            }
        }
        base.OnAfterRender(firstRender);
    }
    /// <summary>
    /// Replaces DataSource with a new one for base address + "/carihesap/pagerlist", made absolute
    /// by NavigationManager. The refresh button calls this method too, so a refresh swaps the data
    /// source instead of calling Reload. The lambda runs for each request the grid makes, not once.
    /// </summary>
    protected virtual void LoadGridData()
    {
        var webApi = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/carihesap/pagerlist");
        DataSource = new GridDevExtremeDataSource<CariHesapIslemiListModel>(async (url, cancellationToken) =>
        {
            LoadingPanelVisible = true;
            await InvokeAsync(StateHasChanged);
            // The hard cast requires the registered AuthenticationStateProvider to be a
            // CustomAuthStateProvider; any other type throws InvalidCastException inside the
            // loader, which reaches the ExceptionHandler set below.
            var token = ((CustomAuthStateProvider)authProvider).UserToken;

            var client = Api.GetHttpClient(token);

            // Filters are read when each request runs, so filter changes made in gridView apply to
            // the next page load without rebuilding the data source.
            var filters = gridView?.GetFilters();

            var (res, count) = await GridHelper.ExecuteDataSourceHttpRequest<CariHesapIslemiListModel>(url, cancellationToken, client, filters, grid?.GridRef);

            // A count of -1 leaves ItemCount as it was; any other count is written to the grid
            // reference, which must already be captured.
            if (count != -1 && grid != null && grid.GridRef != null)
            {
                grid.GridRef.ItemCount = count;
            }
            // The panel is hidden only for requests that the helper recognises by url; for other
            // requests it stays visible after this one finishes.
            if (GridHelper.CheckRequestLoadingState(url))
            {
                LoadingPanelVisible = false;
            }
            await InvokeAsync(StateHasChanged);

            return res;
        }, webApi);
        // Load failures are passed to GridHelper.GridException together with Navigation, instead
        // of being thrown into the grid.
        DataSource.ExceptionHandler = e => GridHelper.GridException(this.Navigation, e);
    }
    #region Grid Config
    protected List<GridColumnConfig> GridColumns { get; set; } = new();
    /// <summary>
    /// Kolon konfigürasyonlarını oluşturur
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        // m gives each column its position in the order added, 0 through 14 for the 15 columns, so
        // inserting a column here shifts the index of every later one. The field strings must
        // match CariHesapIslemiListModel property names. id, belge_adi, tur and proje_adi are
        // built hidden.
        var builder = new GridColumnsBuilder();
        var m = 0;
        builder.AddReadOnlyColumn(Localizer["id"], "id", m++).MinWidth(50).Width("auto").Hidden();
        builder.AddReadOnlyColumn(Localizer["tarih"], "tarih", m++).MinWidth(150).Width("auto");
        builder.AddReadOnlyColumn(Localizer["islemno"], "islem_no", m++).MinWidth(150).Width("auto");
        builder.AddReadOnlyColumn(Localizer["belgeno"], "belge_no", m++).MinWidth(150).Width("auto");
        builder.AddReadOnlyColumn(Localizer["cariadi"], "adi", m++).MinWidth(150).Width("auto");
        builder.AddReadOnlyColumn(Localizer["carikodu"], "kod", m++).MinWidth(150).Width("auto");
        builder.AddReadOnlyColumn(Localizer["belgeadi"], "belge_adi", m++).MinWidth(150).Width("auto").Hidden();
        builder.AddReadOnlyColumn(Localizer["evrakaciklamasi"], "aciklama", m++).MinWidth(250).Width("auto");
        // mebla is the only column aligned to the right.
        builder.AddReadOnlyColumn(Localizer["tutar"], "mebla", m++).MinWidth(150).Width("auto").AlignRight();
        builder.AddReadOnlyColumn(Localizer["vadetarihi"], "vade_tarihi", m++).MinWidth(150).Width("auto");
        builder.AddReadOnlyColumn(Localizer["islemtipi"], "tip", m++).MinWidth(150).Width("auto");
        builder.AddReadOnlyColumn(Localizer["islemyeri"], "yer", m++).MinWidth(150).Width("auto");
        builder.AddReadOnlyColumn(Localizer["subeadi"], "sube_adi", m++).MinWidth(150).Width("auto");
        builder.AddReadOnlyColumn(Localizer["tur"], "tur", m++).MinWidth(150).Width("auto").Hidden();
        builder.AddReadOnlyColumn(Localizer["projeadi"], "proje_adi", m++).MinWidth(150).Width("auto").Hidden();

        GridColumns = builder.Build();
    }
    #endregion
    #region ITabLayoutPage Implementation

    public ITabLayoutPage? Parent { get; set; }
    public Guid GUID { get; set; }
    public string Title { get; set; } = "Cari Hesap İşlemleri";
    /// <summary>
    /// Fixed identifier of this page in the tab layout, while Title is replaced in OnInitialized
    /// with the localized text.
    /// </summary>
    public string Id { get; set; } = "finansyonetimi_cari_carihesapislemlerilist";
    public bool SinglePage => true;
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.SingleFooter;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    #region DefaultDate
    /// <summary>
    /// The key -1 with the label "Özel" marks a custom range taken from page parameters; otherwise
    /// OnCreatingPage sets it from Constants.GetDefaultSelectedDate.
    /// </summary>
    public KeyValuePair<int, Tuple<string, DateTime, DateTime>> DefaultDate { get; set; }
    #endregion

    #region Parameters
    public Dictionary<string, object> PageParameters { get; set; }
    #endregion
    #region Handle Selected Possition
    /// <summary>
    /// Defaults to every "tur" value in FilterCache; a "tur" page parameter narrows it to the
    /// listed ids.
    /// </summary>
    protected List<MaxIdModel> TurSelected { get; set; }
    #endregion
    /// <summary>
    /// Runs the column setup first, then the footer fragment, then a synchronous filter-values
    /// request that blocks initialization until the reply arrives.
    /// </summary>
    protected override void OnInitialized()
    {
        InitializeColumnConfigs();
        Title = Localizer["carihesapislemleri"];
        #region Footer
        // The footer is built directly with RenderTreeBuilder. The sequence numbers are fixed
        // constants tied to each position, which lets the Blazor diff match frames between
        // renders, so they must stay unique and must not be computed. It holds a context menu with
        // two items, followed by the button row.
        _footerFragment = context => builder =>
        {
            builder.OpenComponent<DxContextMenu>(0);
            builder.AddComponentParameter(1, "CssClass", "fs-4 mb-6");
            builder.AddComponentParameter(2, "PositionTarget", ".carihesapislemleri-dropdown-focus-element");
            builder.AddAttribute(3, "Items", (RenderFragment)((builder2) =>
            {
                builder2.OpenComponent<DxContextMenuItem>(9);
                builder2.AddComponentParameter(10, "Text", (string)(Localizer["carihesapalacakdekontu"]));
                builder2.AddComponentParameter(11, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () =>
                {
                    // Opens the entry component with a fixed number for this menu item; when
                    // CariHesapIslemiComponent is null, nothing happens.
                    CariHesapIslemiComponent?.Init(23);
                }));
                builder2.AddComponentParameter(12, "IconCssClass", "menu-icon-sort-by menu-icon");
                builder2.CloseComponent();
                builder2.AddMarkupContent(13, "\r\n                    ");
                builder2.OpenComponent<DxContextMenuItem>(14);
                builder2.AddComponentParameter(15, "Text", (string)(Localizer["carihesapborcdekontu"]));
                builder2.AddComponentParameter(16, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () =>
                {
                    CariHesapIslemiComponent?.Init(24);
                }));
                builder2.AddComponentParameter(17, "IconCssClass", "menu-icon-sort-by menu-icon");
                builder2.CloseComponent();
            }));
            // Captures the rendered menu instance so both add buttons can show it at the click
            // position through ShowAsync.
            builder.AddComponentReferenceCapture(18, __value => ContextMenu_FaturaOlustur = (DxContextMenu)__value);
            builder.CloseComponent();
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "d-flex align-items-center mt-2 py-2 me-2 mb-6");
            builder.OpenElement(21, "div");
            builder.AddAttribute(23, "class", "d-flex flex-nowrap flex-row input-group pe-2 w-60px");
            builder.OpenComponent<Client.Components.General.QUAVINEXTooltipButton>(25);
            builder.AddComponentParameter(26, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control p-2");
            builder.AddComponentParameter(27, "IconCssClass", "fas fa-plus fs-4");
            builder.AddComponentParameter(28, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async e => await ContextMenu_FaturaOlustur?.ShowAsync(e)));
            // Both add buttons carry the Ekle permission; the refresh, backup and close buttons
            // are created without a Permission parameter.
            builder.AddComponentParameter(29, "Permission", "Finans.Cari.HesapIslemleri.Ekle");
            builder.CloseComponent();
            builder.AddMarkupContent(30, "\r\n                    ");
            builder.OpenComponent<Client.Components.General.QUAVINEXTooltipButton>(31);
            builder.AddComponentParameter(32, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control p-2");
            builder.AddComponentParameter(33, "IconCssClass", "fas fa-angle-down fs-4");
            builder.AddComponentParameter(34, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async e => await ContextMenu_FaturaOlustur?.ShowAsync(e)));
            builder.AddComponentParameter(35, "Permission", "Finans.Cari.HesapIslemleri.Ekle");
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(36, "\r\n                ");
            builder.OpenComponent<Client.Components.General.QUAVINEXTooltipButton>(37);
            builder.AddComponentParameter(38, "TooltipText", (string)(Localizer["yenile"]));
            builder.AddComponentParameter(39, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(40, "IconCssClass", "fas fa-repeat fs-4");
            // Refresh rebuilds the data source through LoadGridData rather than calling
            // grid.Reload.
            builder.AddComponentParameter(41, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
            builder.CloseComponent();
            builder.AddMarkupContent(42, "\r\n                ");
            builder.OpenComponent<Client.Components.General.QUAVINEXTooltipButton>(43);
            builder.AddComponentParameter(44, "TooltipText", (string)(Localizer["sil"]));
            builder.AddComponentParameter(45, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(46, "IconCssClass", "fas fa-trash-alt fs-4");
            // Deletes every selected row after confirmation. The d-none d-md-inline-flex classes
            // hide this button below the md breakpoint; the backup button uses the same classes.
            builder.AddComponentParameter(47, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedItems));
            builder.AddComponentParameter(48, "Permission", "Finans.Cari.HesapIslemleri.Sil");
            builder.CloseComponent();
            builder.AddMarkupContent(49, "\r\n                ");
            builder.OpenComponent<Client.Components.General.QUAVINEXTooltipButton>(50);
            builder.AddComponentParameter(51, "TooltipText", (string)(Localizer["yedekle"]));
            builder.AddComponentParameter(52, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(53, "IconCssClass", "fa-solid fa-code-compare fs-4");
            // Calls the parameterless backup overload, which works on all selected rows.
            builder.AddComponentParameter(54, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => BelgeYedekle()));
            builder.CloseComponent();
            builder.AddMarkupContent(55, "\r\n                ");
            builder.OpenComponent<Client.Components.General.QUAVINEXTooltipButton>(56);
            builder.AddComponentParameter(57, "TooltipText", (string)(Localizer["kapat"]));
            builder.AddComponentParameter(58, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(59, "IconCssClass", "fas fa-times fs-4");
            // Asks the current tab layout to close this page; when GetTabLayout returns null, the
            // click does nothing.
            builder.AddComponentParameter(60, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var tabLayout = TabPageManager.GetTabLayout(); if (tabLayout != null) { await tabLayout.ClosePage(this); } }));
            builder.CloseComponent();
            builder.CloseElement();
        };
        #endregion
        #region Filter DataFill
        // FilterCache is replaced only when the status is 200, DURUM equals the success message
        // and ICERIK is non-null; in every other case it keeps its empty initial list.
        RequestResultModel<List<FiltreDegerListesi>> reqFilterVals = Api.Send<List<FiltreDegerListesi>>(EndPoints.CariHesapIslemiFilterValues);
        if (reqFilterVals.Status == System.Net.HttpStatusCode.OK)
        {
            if (reqFilterVals.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.BASARILI) &&
                reqFilterVals.Response.ICERIK != null)
            {
                FilterCache = reqFilterVals.Response.ICERIK ?? new List<FiltreDegerListesi>();
            }
        }
        #endregion
        base.OnInitialized();
    }

    #region Popup Select
    /// <summary>
    /// Callbacks registered by popup select boxes; OnPopupItemSelected passes the chosen item to
    /// each of them in order.
    /// </summary>
    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();
    public Task ClearPopupSelectedFunctions()
    {
        PageSelectBox_PopupSelectFunctions.Clear();
        return Task.CompletedTask;
    }

    public async Task OnPopupItemSelected<TData>(TData data)
    {
        // Callbacks are awaited one after another, so an exception in one stops the rest and also
        // skips the Clear below.
        foreach (var func in PageSelectBox_PopupSelectFunctions)
        {
            await func(data);
        }
        // Fonksiyonları temizle, memory leak'i önle
        PageSelectBox_PopupSelectFunctions.Clear();
    }
    #endregion
    #region FromPopup
    /// <summary>
    /// Switches the grid height between the popup and full-page calc values in GridConfig.
    /// </summary>
    public bool FromPopup { get; set; }
    #endregion

    /// <summary>
    /// Sets the defaults first, then lets e.Parameters override them. FilterCache is read here, so
    /// if this runs before OnInitialized has filled it, TurSelected ends up as an empty list.
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        DefaultDate = Client.Utilities.Constants.GetDefaultSelectedDate();
        // Each "tur" value is stored as a JObject and converted to MaxIdModel; Cast throws if an
        // entry is some other type.
        TurSelected =
            FilterCache?.FirstOrDefault(l => l.adi == "tur")?.degerleri?
                    .Cast<JObject>()?.Select(l => l.ToObject<MaxIdModel>())?.ToList() ??
                new List<MaxIdModel>();

        #region Default Values
        if (e.Parameters.Any(l => l.Key == "baslangic_tarih"))
        {
            if (e.Parameters.Any(l => l.Key == "bitis_tarih"))
            {
                // Both dates must be present and both must be boxed DateTime values; if either one
                // is missing or of another type, the default range stays in place.
                if (e.Parameters["baslangic_tarih"] is DateTime && e.Parameters["bitis_tarih"] is DateTime)
                {
                    DateTime? baslangic = e.Parameters["baslangic_tarih"] as DateTime?;
                    DateTime? bitis = e.Parameters["bitis_tarih"] as DateTime?;
                    if (baslangic.HasValue && bitis.HasValue)
                    {
                        // Times are dropped by rebuilding each date from its year, month and day,
                        // so a start at 14:30 becomes 00:00 of the same day.
                        DefaultDate = new KeyValuePair<int, Tuple<string, DateTime, DateTime>>(-1,
                            Tuple.Create("Özel", new DateTime(baslangic.Value.Year, baslangic.Value.Month, baslangic.Value.Day),
                                new DateTime(bitis.Value.Year, bitis.Value.Month, bitis.Value.Day))
                        );
                    }
                }
            }
        }
        #region Turler
        if (e.Parameters.Any(l => l.Key == "tur"))
        {
            // Only a List<int> is accepted; an array or a list of another element type is ignored,
            // and the default from above stays.
            if (e.Parameters["tur"] is List<int> turler)
            {
                var allTurler = FilterCache?.FirstOrDefault(l => l.adi == "tur")?.degerleri?
                    .Cast<JObject>()?.Select(l => l.ToObject<MaxIdModel>())?.ToList();
                if (allTurler != null)
                {
                    // Once the tur list is known, TurSelected is rebuilt from the parameter alone,
                    // so ids that match nothing leave it empty rather than falling back to all
                    // values.
                    TurSelected = new();
                    foreach (int item in turler)
                    {
                        // Order follows the parameter, and duplicates are kept: with parameter ids
                        // [5, 99, 5] and known ids {5}, TurSelected holds the id 5 entry twice and
                        // skips 99.
                        if (allTurler.Any(l => l?.Id == item))
                        {
                            TurSelected.Add(allTurler.FirstOrDefault(l => l?.Id == item));
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
    }
    #endregion
    protected DevExpress.Blazor.GridDevExtremeDataSource<CariHesapIslemiListModel> DataSource { get; set; }
    protected Client.Pages.SatisDagitim.Components.KayitSayisi KayitSayisi { get; set; }
    protected Client.Components.General.MessageBox MessageBox { get; set; }
    protected Client.Components.General.ToastProvider Toast { get; set; }
    /// <summary>
    /// Read by the loader, by the delete and backup actions and by the double-click handler, each
    /// through a null check, so actions that read it do nothing while it is null.
    /// </summary>
    protected Client.Components.Grid.YGrid<QUAVINEXModels.Models.Api.CariHesapIslemiListModel> grid { get; set; }
    protected Client.Pages.Comps.SelectCompanyList SelectCompanyList { get; set; }
    protected Client.Components.General.GridViewTemplate gridView { get; set; }
    /// <summary>
    /// A new config object is created on every read; multiple selection is what allows the delete
    /// and backup actions to act on several rows at once.
    /// </summary>
    protected GridConfig GridConfig
    {
        get
        {
            return new GridConfig
            {
                Id = $"grid-carihesapislemi-ara",
                Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
                EnablePaging = true,
                ShowSelectionColumn = true,
                ShowRowContextMenu = true,
                SelectionMode = GridSelectionMode.Multiple
            };
        }
    }
    /// <summary>
    /// A user without the Duzenle permission is returned from silently, with no message; the row is
    /// looked up by its visible index in the grid.
    /// </summary>
    protected virtual async Task gridDoubleClickedRow(DevExpress.Blazor.GridRowClickEventArgs e)
    {
        if (!permissionManager.HasPermission("Finans.Cari.HesapIslemleri.Duzenle"))
        {
            return;
        }
        var item = grid?.GetDataItem(e.VisibleIndex) as CariHesapIslemiListModel;
        if (item == null)
        {
            return;
        }
        await IslemAc(item);
    }
    #region işlemler
    /// <summary>
    /// Only rows whose yer is CARI, GETAKSIT or CARI-DEVIR open in the entry component; every other
    /// yer gets an error toast. The component receives the row's tur and id.
    /// </summary>
    protected async Task IslemAc(CariHesapIslemiListModel item)
    {
        if (item.yer != "CARI" && item.yer != "GETAKSIT" && item.yer != "CARI-DEVIR")
        {
            Toast?.ShowError(Localizer["islemcariislemlerindenyapilmamistir"]);
            return;
        }
        await CariHesapIslemiComponent?.Init(item.tur, item.id);
    }
    #region Sil
    /// <summary>
    /// Asks for confirmation, then sends one synchronous delete per selected row using its tur and
    /// id. A null selection shows an error. An empty but non-null list sends nothing and reports
    /// success, because 0 equals items.Count.
    /// </summary>
    protected virtual async Task DeleteSelectedItems()
    {
        var res = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
        if (res == DialogResult.Yes)
        {
            List<CariHesapIslemiListModel> items = grid?.GetSelectedDatas<CariHesapIslemiListModel>();
            if (items == null)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                return;
            }
            #region  Sil
            int silBasari = 0;
            string silHatali = "";
            foreach (var item in items)
            {
                RequestResultModel<bool> sonuc = Api.Send<bool>(EndPoints.CariHesapIslemiDelete,
                        ("tur", item.tur.ToString()),
                        ("id", item.id.ToString())
                );


                // A row counts as deleted only with status 200, a non-null response and the
                // success DURUM; any other result adds its belge_no and the server message to the
                // error text.
                if (sonuc.Status == System.Net.HttpStatusCode.OK && sonuc.Response != null && sonuc.Response.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.BASARILI))
                {
                    silBasari++;
                }
                else
                {
                    silHatali += item.belge_no + " - " +
                        (sonuc.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"].Value) + "<br />";
                }
            }
            if (silBasari == items.Count)
            {
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
            }
            else
            {
                // Example: with 3 selected rows where one fails, the message is formatted with 2,
                // followed by one "belge_no - message" line. The rows are joined with <br />
                // markup.
                Toast?.ShowError(string.Format(Localizer["silmebasarisizoldu"].Value, silBasari) + "<br />" + silHatali);
            }
            #endregion
            // The grid reloads after every confirmed delete run, whether it succeeded or not.
            grid?.Reload();
        }
    }

    /// <summary>
    /// Single-row delete used from the row menu. The null check comes before the question, so a
    /// missing row never asks for confirmation.
    /// </summary>
    protected virtual async Task DeleteItem(CariHesapIslemiListModel item)
    {
        if (item == null)
        {
            Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
            return;
        }
        var res = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
        if (res == DialogResult.Yes)
        {
            RequestResultModel<bool> sonuc = Api.Send<bool>(EndPoints.CariHesapIslemiDelete,
                        ("tur", item.tur.ToString()),
                        ("id", item.id.ToString())
                );
            if (sonuc.Status == System.Net.HttpStatusCode.OK && sonuc.Response != null && sonuc.Response.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.BASARILI))
            {
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);

            }
            else
            {
                string hata = sonuc.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"].Value;
                Toast?.ShowError(item.belge_no + " - " + hata);
            }
            grid?.Reload();

        }
    }
    #endregion
    #region Yedekle
    /// <summary>
    /// Builds one backup request for each pair of selected row and chosen target. For example, 2
    /// rows and 3 targets give 6 models. Null targets are skipped. If Show returns null nothing is
    /// sent, while an empty target list still sends an empty request list.
    /// </summary>
    protected virtual async Task BelgeYedekle()
    {
        (List<(int databaseOrSubCampanyId, int campanyId)?> res, List<YedeklemeRequestModelWithTur> yedeklemeRequestModel) values = (null, new());
        List<CariHesapIslemiListModel> selectedItems = grid?.GetSelectedDatas<CariHesapIslemiListModel>();
        if (selectedItems != null)
        {
            values.res = await (SelectCompanyList?.Show());
            if (values.res != null)
            {
                selectedItems.ForEach(l =>
                {
                    values.res.ForEach(f =>
                    {
                        if (f != null)
                        {
                            values.yedeklemeRequestModel.Add(new YedeklemeRequestModelWithTur() { target_company = f.Value.campanyId, resource_id = l.id, resource_tur = l.tur, target_database = f.Value.databaseOrSubCampanyId });
                        }
                    });
                });
                RequestResultModel<bool> model = Api.Send<bool>(EndPoints.CariHesapIslemiYedekle, values.yedeklemeRequestModel);
                // Success needs status 200, the success DURUM and ICERIK true; a missing or false
                // ICERIK is shown as an error with the server message appended.
                if (model.Status == System.Net.HttpStatusCode.OK &&
                    model.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.BASARILI) &&
                    (model.Response?.ICERIK ?? false))
                {
                    Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                }
                else
                {
                    string hata = model.Response?.MESAJ;
                    Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {hata}");
                }
            }
        }
    }

    /// <summary>
    /// Single-row form of the backup: one request model for each non-null target, with the same
    /// success rule as the multi-row version.
    /// </summary>
    protected virtual async Task BelgeYedekle(CariHesapIslemiListModel hesapislem)
    {
        (List<(int databaseOrSubCampanyId, int campanyId)?> res, List<YedeklemeRequestModelWithTur> yedeklemeRequestModel) values = (null, new());
        if (hesapislem != null)
        {
            values.res = await (SelectCompanyList?.Show());
            if (values.res != null)
            {
                foreach (var item in values.res)
                {
                    if (item != null)
                    {
                        values.yedeklemeRequestModel.Add(new YedeklemeRequestModelWithTur() { target_company = item.Value.campanyId, target_database = item.Value.databaseOrSubCampanyId, resource_id = hesapislem.id, resource_tur = hesapislem.tur });
                    }
                }
                RequestResultModel<bool> model = Api.Send<bool>(EndPoints.CariHesapIslemiYedekle, values.yedeklemeRequestModel);
                if (model.Status == System.Net.HttpStatusCode.OK &&
                    model.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.BASARILI) &&
                    (model.Response?.ICERIK ?? false))
                {
                    Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                }
                else
                {
                    string hata = model.Response?.MESAJ;
                    Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {hata}");
                }
            }
        }
    }
    #endregion
    #endregion
    #region takip linki
    /// <summary>
    /// Works on SelectedDataItem, a single row, rather than the multi-row selection. A null cari_id
    /// becomes 0, which fails the check below and shows the "cannot be created" message instead of
    /// calling the server.
    /// </summary>
    protected virtual async Task TakipLinki()
    {
        var item = grid?.SelectedDataItem as CariHesapIslemiListModel;
        if (item == null)
        {
            Toast?.ShowError(Localizer["linkolusturmakicinsatirseciniz"]);
            return;
        }
        var customer = item.adi;
        var req = new CariLinkMRequestModel()
        {
            CariId = item.cari_id ?? 0,
            FatId = item.id,
            TurId = item.tur
        };
        // All three ids must be positive, and TurId and FatId must also be non-null, before the
        // link request is sent.
        if (req.CariId > 0 && req.TurId != null && req.TurId > 0 && req.FatId != null && req.FatId > 0)
        {
            var res = Api.Send<CariLinkModel>(EndPoints.CariTakipLinki, req);
            if (res.Status == System.Net.HttpStatusCode.OK &&
                res.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.BASARILI))
            {
                // ICERIK may be null, so the link can be null; ShowCariLinkMessageBox then returns
                // without showing anything.
                string link = res.Response.ICERIK?.CariUrl;
                await ShowCariLinkMessageBox(link, customer);
            }
            else
            {
                Toast?.ShowError($"{Localizer["takiplinkiolusturulurkenhatameydanageldi"]} {res.Response?.MESAJ}");
            }
        }
        else
        {
            Toast?.ShowError(Localizer["takiplinkiolusturulamaz"]);
        }
    }
    #region MessageBox
    /// <summary>
    /// Stores the link and the cari name for SendWhatsapp and opens the dialog; the number is
    /// entered separately into whatsappNumber.
    /// </summary>
    private void OpenWhatsappDialog(string link, string cari)
    {
        pendingLink = link;
        pendingCari = cari;
        showWhatsappDialog = true;
    }
    private async Task ShowCariLinkMessageBox(string link, string toCari)
    {
        // An empty link ends here with no dialog and no message.
        if (string.IsNullOrEmpty(link)) return;

        var result =
            await MessageBox?.ShowCariLink(
                link: link,
                caption: "Cari Hesap İşlemleri Takip Linki");

        // Results other than Copy, Mail and WhatsApp, such as closing the box, do nothing.
        switch (result)
        {
            case DialogResult.Copy: // Kopyala
                await CopyLinkToClipboard(link);
                break;
            case DialogResult.Mail: // Mail gönder
                await SendLinkByMail(link, toCari);
                break;
            case DialogResult.WhatsApp: // WhatsApp
                OpenWhatsappDialog(link, toCari);
                break;
        }
    }

    private bool showWhatsappDialog = false;
    private string pendingLink;
    private string pendingCari;

    private async Task SendWhatsapp()
    {
        // The number must be non-blank and exactly 12 characters long, the placeholder's form
        // with its country code (905xxxxxxxxx), as wa.me needs it. No other format check is made.
        if (string.IsNullOrWhiteSpace(whatsappNumber))
        {
            Toast?.ShowError("Numara giriniz");
            return;
        }
        else if (whatsappNumber.Length != 12)
        {
            Toast?.ShowError("lutfen11hanelitelefonnumarasıgiriniz");
            return;
        }
        // The %0A sequences are newlines already written in URL-encoded form for the text query,
        // and the cari name and link are inserted as they are.
        var message =
        $"Merhaba {pendingCari},%0A%0ACari Hesap İşlemleri takip linkiniz aşağıdadır:%0A{pendingLink}%0A%0Aİyi günler.";

        var whatsappUrl = $"https://wa.me/{whatsappNumber}?text={message}";
        await JSRuntime.InvokeVoidAsync("open", whatsappUrl, "_blank");
        // The dialog closes only after the window has been opened; when validation fails above, it
        // stays open so the number can be corrected.
        showWhatsappDialog = false;

    }

    private async Task CloseWhatsappDialog()
    {
        showWhatsappDialog = false;
    }
    /// <summary>
    /// If the browser refuses clipboard access, the JS call throws and an info toast asks the user
    /// to copy the link by hand.
    /// </summary>
    private async Task CopyLinkToClipboard(string link)
    {
        try
        {
            await JSRuntime.InvokeVoidAsync("navigator.clipboard.writeText", link);
            Toast?.ShowSuccess("Link panoya kopyalandı!");
        }
        catch
        {
            Toast?.ShowInfo("Link'i manuel olarak kopyalayabilirsiniz.");
        }
    }
    private async Task SendLinkByMail(string link, string customerName)
    {
        try
        {
            string subject = "Cari Hesap İşlemleri Takip Linki";
            string body =
                $"Merhaba, {customerName}" +
                $"%0A%0ACari Hesap İşlemleri takibiniz için gerekli bağlantıyı aşağıda bulabilirsiniz:" +
                $"%0A{link}%0A%0Aİyi çalışmalar dileriz.";

            // Only the subject goes through Uri.EscapeDataString; the body carries its own %0A
            // line breaks, and the empty recipient leaves the address to the mail program.
            string mailtoUri = $"mailto:?subject={Uri.EscapeDataString(subject)}&body={body}";

            // Varsayılan mail programı açılır
            await JSRuntime.InvokeVoidAsync("open", mailtoUri, "_self");
        }
        catch (Exception ex)
        {
            // Any failure to open the mail program is shown with the exception message.
            Toast?.ShowError($"Mail uygulaması açılamadı: {ex.Message}");
        }
    }


    #endregion

    #endregion
    #region Handle Item Clicked
    /// <summary>
    /// Dispatches row menu actions by string. Only "open" checks the Duzenle permission, and
    /// silently; "backup" and "delete" are passed on without a permission check here, and unknown
    /// actions are ignored.
    /// </summary>
    private async Task HandleItemClick((string Action, CariHesapIslemiListModel Item) e)
    {
        switch (e.Action)
        {
            case "open":
                if (permissionManager.HasPermission("Finans.Cari.HesapIslemleri.Duzenle"))
                    await IslemAc(e.Item);
                break;
            case "backup":
                await BelgeYedekle(e.Item);
                break;
            case "delete":
                await DeleteItem(e.Item);
                break;
        }
    }
    #endregion

    public void Dispose()
    {
    }
}
