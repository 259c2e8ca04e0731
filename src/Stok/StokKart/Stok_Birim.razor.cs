/*
 * Manages the unit rows of one stock card: it loads the catalogue of selectable units and the
 * stock's own unit rows from the API, lets the user add or remove unit rows, and lets them edit
 * each row's barcode list in a popup grid. The unit rows live in BirimData, which the parent binds
 * two-way. Replacing that list is reported through BirimDataChanged, while adding or removing a
 * row changes the same list in place. The catalogue is requested during initialisation and the
 * stock's rows after the first render. The parent page's loader is closed at the end of that first
 * render.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using System.Net;
using static Client.Services.LoadingManager;

namespace Client.Pages.Stok.StokKart
{
    public partial class Stok_Birim : ComponentBase
    {
        /// <summary>
        /// Backing field for BirimData; the setter compares against it by reference.
        /// </summary>
        private List<StokBirimListModel> _birimData;
        [Parameter] public QUAVINEXModels.Models.Api.StokModel Stok { get; set; } = new QUAVINEXModels.Models.Api.StokModel();
        [Parameter] public QUAVINEXModels.Models.Api.StokInsertModel StokInsertModel { get; set; } = new QUAVINEXModels.Models.Api.StokInsertModel();
        [Parameter] public Client.Pages.Stok.StokKart.Stok StokPage { get; set; }
        [Parameter]
        public List<StokBirimListModel> BirimData
        {
            get => _birimData;
            set
            {
                // Only a different list reference raises the callback. Adding to or removing from
                // the current list does not.
                if (_birimData != value)
                {
                    _birimData = value;
                    // The callback is started on Task.Run and not awaited, so the setter returns
                    // before the parent has handled the new list.
                    Task.Run(async () => await BirimDataChanged.InvokeAsync(value));
                }
            }
        }
        [Parameter]
        public EventCallback<List<StokBirimListModel>> BirimDataChanged { get; set; }
        [Inject] private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private Client.Services.EnumService EnumService { get; set; }
        [Inject] private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] Client.Services.ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject] private Client.Services.ApiService Api { get; set; }
        [Inject] Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        protected Components.General.GridViewTemplate GridViewTemplate { get; set; }
        protected Components.General.GridView grid { get; set; }
        protected Components.General.ToastProvider Toast { get; set; }
        protected override async Task OnInitializedAsync()
        {
            // The catalogue request runs on Task.Run and is not awaited, so initialisation
            // finishes while _BirimList may still be empty. A non-OK status or a DURUM other than
            // the success message leaves it unchanged.
            Task.Run(() =>
            {
                Models.Results.RequestResultModel<List<StokBirimModel>> birimList = Api.Send<List<StokBirimModel>>(Utilities.EndPoints.StokBirimGetList);
                if (birimList.Status == HttpStatusCode.OK)
                {
                    if (birimList.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.SUCCESS))
                    {
                        _BirimList = birimList.Response.ICERIK ?? new List<StokBirimModel>();
                    }

                }
            });
            await base.OnInitializedAsync();
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // A list already supplied by the parent is kept and no request is made. A null
                // Stok also skips the request.
                if (Stok != null && BirimData == null)
                {
                    try
                    {
                        // The stock's unit rows are requested from StokLotGet, passing the stock
                        // id as the "id" argument.
                        Models.Results.RequestResultModel<List<StokBirimListModel>> stok_birim = Api.Send<List<StokBirimListModel>>(Utilities.EndPoints.StokLotGet, ("id", Stok.id.ToString()));
                        if (stok_birim.Status == HttpStatusCode.OK)
                        {
                            if (stok_birim.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.SUCCESS))
                            {
                                BirimData = stok_birim.Response.ICERIK ?? new List<StokBirimListModel>();
                                // The assignment above has already raised BirimDataChanged through
                                // the setter, without awaiting it; this call raises it again and
                                // awaits it.
                                await BirimDataChanged.InvokeAsync(BirimData);
                                StateHasChanged();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception text is appended directly to the localized message.
                        Toast?.ShowError(Localizer["birimleryuklenirkenhataolustu"] + ex.Message);
                    }

                }
                // Runs on every first render, whether the rows were loaded, skipped, rejected by
                // the API or failed with an exception.
                StokPage.CloseLoader();
            }
        }

        protected Components.General.Popup BarkodPopup { get; set; }
        protected Components.General.Popup BarkodEklePopup { get; set; }
        protected StokBirimListModel ActiveData { get; set; } = new StokBirimListModel();
        protected Components.General.GridView BarkodGrid { get; set; }
        /// <summary>
        /// Barcode type choices for the barcode grid; each entry uses the same text as key and
        /// display value.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> BarkodList { get; set; } = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("EAN8", "EAN8"),
            new KeyValuePair<string, string>("EAN13", "EAN13"),
            new KeyValuePair<string, string>("TERAZİ", "TERAZİ"),
            new KeyValuePair<string, string>("CODE39", "CODE39"),
            new KeyValuePair<string, string>("CODE128", "CODE128"),
            new KeyValuePair<string, string>("UPC E", "UPC E"),
            new KeyValuePair<string, string>("UPC A", "UPC A"),
            new KeyValuePair<string, string>("INTof5", "INTof5"),
            new KeyValuePair<string, string>("PLU", "PLU"),
        }.AsEnumerable();
        /// <summary>
        /// Full unit catalogue filled by OnInitializedAsync; BirimList is the filtered copy offered
        /// in the add popup.
        /// </summary>
        protected List<StokBirimModel> _BirimList { get; set; } = new();
        protected List<StokBirimModel> BirimList { get; set; } = new();
        protected string SelectedBirim { get; set; }
        /// <summary>
        /// "*" means the entered factor multiplies the main unit; any other value makes
        /// YeniBirimEkle use its reciprocal.
        /// </summary>
        protected string SelectedCarpanTur { get; set; } = "*";
        protected double SelectedCarpan { get; set; }
        protected void ShowBarkodEklePopup()
        {
            // Offers only units that are neither the stock's main unit nor already present in
            // BirimData. For example, with main unit ADET and an existing KOLI row, both are left
            // out of the choices.
            BirimList = _BirimList.Where(l => l.adi != Stok.a_birim && !BirimData.GroupBy(f => f.birim).Select(f => f.Key).Contains(l.adi)).ToList();
            BarkodEklePopup?.Show();
        }
        protected void ShowBarkodPopup(object DataItem)
        {
            // Anything that is not a StokBirimListModel opens the popup on a new empty row
            // instead.
            ActiveData = DataItem as StokBirimListModel ?? new StokBirimListModel();
            BarkodPopup?.Show();
        }
        protected async Task Grid_EditModelSaving(DevExpress.Blazor.GridEditModelSavingEventArgs e)
        {
            StokBirimBarkodListModel model = (StokBirimBarkodListModel)e.EditModel;
            if (e.IsNew)
                ActiveData.barkod_list.Add(model);
            else
            {
                // Finds the row being edited in the active unit's barcode list; if it is not
                // found, the edited values are discarded.
                var index = ActiveData.barkod_list.IndexOf(e.DataItem as StokBirimBarkodListModel);
                if (index >= 0)
                    ActiveData.barkod_list[index] = model;
            }
        }
        protected virtual void Grid_CustomizeEditModel(DevExpress.Blazor.GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew)
            {
                // New barcode rows inherit the active unit and start as EAN13 with a price of 0.
                StokBirimBarkodListModel newItem = (StokBirimBarkodListModel)e.EditModel;
                newItem.birim = ActiveData.birim;
                newItem.barkod_tip = "EAN13";
                newItem.fiyat = 0;
            }
        }
        protected virtual async Task Grid_NewLine()
        {
            if (grid == null) return;

            // BeginUpdate and EndUpdate wrap the save and the new row so the grid refreshes once
            // for both.
            BarkodGrid.BeginUpdate();
            try
            {
                // A pending edit is committed first, so starting a new row does not lose it.
                if (BarkodGrid.IsEditingNewRow() || BarkodGrid.IsEditing())
                {
                    await BarkodGrid.SaveChangesAsync();
                }
                await BarkodGrid.StartEditNewRowAsync();
            }
            finally
            {
                BarkodGrid.EndUpdate();
            }
        }
        protected virtual async Task Grid_DeleteLine(int index)
        {
            // Pending edits are saved before reading the row at index, so the index refers to
            // committed rows.
            if (BarkodGrid.IsEditingNewRow() || BarkodGrid.IsEditing())
            {
                await BarkodGrid?.SaveChangesAsync();
            }
            StokBirimBarkodListModel item = (StokBirimBarkodListModel)BarkodGrid.GetDataItem(index);
            ActiveData.barkod_list.Remove(item);
            // Selection is cleared item by item, on the page and then grid-wide, so the removed
            // row does not stay selected.
            BarkodGrid.DeselectDataItem(item);
            BarkodGrid.DeselectAllOnPage();
            await BarkodGrid.DeselectAllAsync();
        }
        protected void GetBarkod(StokBirimBarkodListModel model)
        {
            // The ??= writes EAN13 back into the model when its type is null, so the generated
            // barcode and the stored type agree.
            string? barkod_tip = model.barkod_tip ??= "EAN13";
            model.barkod = Utilities.Extensions.BARKOD_URET(model.barkod_tip);
        }
        protected void YeniBirimEkle()
        {
            if (string.IsNullOrEmpty(SelectedBirim))
            {
                Toast?.ShowError("Geçerli bir birim seçiniz.");
                return;
            }

            if (SelectedCarpan == 0)
            {
                Toast?.ShowError("Birim çarpanı 0 olamaz.");
                return;
            }
            // With a factor of 12 and "*", the factor stays 12 and the price becomes twelve times
            // a_sfiyat. With any other type it becomes 1/12 ≈ 0.0833 of the price.
            double birim_carpan = SelectedCarpanTur == "*" ? SelectedCarpan : (1 / SelectedCarpan);
            // Each new row gets a fresh GUID as lot_adi, zero stock movements, an empty barcode
            // list, and a flag that allows deleting it.
            BirimData.Add(new StokBirimListModel
            {
                stok_id = Stok.id,
                lot_adi = Guid.NewGuid().ToString(),
                giren = 0,
                cikan = 0,
                kalan = 0,
                barkod_list = new List<StokBirimBarkodListModel>(),
                barkod_tip = "EAN13",
                birim = SelectedBirim,
                birim_carpan = birim_carpan,
                ekbirim = 1,
                fiyat = Stok.a_sfiyat * birim_carpan,
                stok_ana_birim = Stok.a_birim,
                silinebilir_mi = true
            });
            // The popup inputs are reset so the next add starts blank, with the multiplier type
            // selected.
            SelectedCarpanTur = "*";
            SelectedCarpan = 0;
            SelectedBirim = null;
            grid?.Reload();
            BarkodEklePopup?.Close();
            StateHasChanged();
        }
        protected void DeleteBirim(int index)
        {
            StokBirimListModel item = (StokBirimListModel)grid.GetDataItem(index);
            // The main unit row is refused first, before the in-use check, even when it is flagged
            // as deletable.
            if (item.birim == item.stok_ana_birim)
            {
                Toast?.ShowError("Stoğun ana birimi silinemez.");
                return;
            }
            if (!item.silinebilir_mi)
            {
                Toast?.ShowError("Seçilen birim kullanılmaktadır, silinemez.");
                return;
            }
            // Removal changes BirimData in place, so the setter and BirimDataChanged are not
            // triggered.
            BirimData.Remove(item);
            grid?.Reload();
            StateHasChanged();
        }
    }
}
