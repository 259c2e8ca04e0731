/*
 * Backs a popup that shows one service record, identified by a cid and sira pair, as three lists:
 * entry and exit rows, staff work, and parts or labour lines. Init remembers that pair, shows the
 * popup and fills each list from its own Api.Send call, keeping a result only when the HTTP status
 * is OK and DURUM matches the success message. The delete handlers confirm through MessageBox,
 * call a delete endpoint and then call Init again with the remembered pair, so the grids are
 * refreshed from the server. Parts and labour lines are edited only in memory: IscilikSatirEkle
 * fills a row from a stock item, IscilikSatirHesapla recomputes its totals, and
 * Grid_EditModelSaving adds or replaces it in the list. The generic key and click handlers commit
 * any pending edit and drop rows whose id is null or zero before opening a row for editing.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Utils;
using DevExpress.Utils.Filtering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.Win32;
using Serilog;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Threading.Tasks;
namespace Client.Pages.ServisYonetimi;

public partial class ServisIslemleriPopup : ComponentBase
{
    protected virtual ServisIslemGetModel ModelObject { get; set; } = new ServisIslemGetModel();
    protected virtual Servisparca ModelObjectServis { get; set; } = new Servisparca();
    protected virtual ServisIslemModel ServisIslem { get; set; } = new ServisIslemModel();
    protected List<ServisIslemGetModel> HareketDataSource = new List<ServisIslemGetModel>();
    protected List<ServisIslemGetModel> ServiseGirisDataSource = new List<ServisIslemGetModel>();
    protected List<ServisIslemGetModel> YapilanIslemlerArizalarDataSource = new List<ServisIslemGetModel>();
    /// <summary>
    /// Holds every staff row returned for the record; YapilanIslemlerDataSource is the subset shown
    /// for the selected fault entry.
    /// </summary>
    protected List<ServisPersonel> YapilanIslemler = new List<ServisPersonel>();
    protected List<ServisPersonel> YapilanIslemlerDataSource = new List<ServisPersonel>();
    protected List<Servisparca> KullanilanMalzemelerIscilikDataSource = new List<Servisparca>();
    [Parameter] public EventCallback onClose { get; set; }
    public Dictionary<string, object>? PageParameters { get; set; }
    protected Popup popup { get; set; }
    protected MessageBox MessageBox;
    /// <summary>
    /// Default grid for DeleteServisData when no grid is passed.
    /// </summary>
    protected GridView ServiseGirisGrid;
    protected GridView PersonelİslemGrid;
    protected GridView KullanilanMalzemelerIscilikGrid;
    public int? personelId { get; set; }
    public int? getirenPersonelId { get; set; }
    private string TextValue = "";
    private string GelisTuru = "", GelisNedeni = "";
    private DateTime DateTimeValue = DateTime.Now;
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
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
    private void Submit()
    {

    }
    // The record shown, kept so that a delete reloads the same record.
    private int servisCid, servisSira;
    /// <summary>
    /// Each of the three requests stands alone: a non-OK status or a different DURUM leaves that
    /// list as it was, so rows from an earlier call remain rather than being cleared.
    /// StateHasChanged follows each assignment so a grid repaints as soon as its list arrives.
    /// </summary>
    public async Task Init(int cid, int sira)
    {
        servisCid = cid;
        servisSira = sira;
        popup.Show();
        var getir = Api.Send<List<ServisIslemGetModel>>(EndPoints.ServisGirisGet, ("id", cid.ToString()), ("sira", sira.ToString()));
        if (getir.Status == HttpStatusCode.OK)
        {
            if (getir.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.basarili))
            {
                ServiseGirisDataSource = (getir.Response?.ICERIK ?? new List<ServisIslemGetModel>());
                StateHasChanged();
            }
        }
        var getirpersonel = Api.Send<List<ServisPersonel>>(EndPoints.ServisPersonelGet, ("cid", cid.ToString()), ("sira", sira.ToString()));
        if (getirpersonel.Status == HttpStatusCode.OK)
        {
            if (getirpersonel.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.basarili))
            {
                YapilanIslemler = (getirpersonel.Response?.ICERIK ?? new List<ServisPersonel>());
                // Staff work is filtered to the entry selected in ArizalarGrid, the fault grid beside
                // it. With no selection the id falls back to 0, so only records whose a_aid is 0 are
                // shown.
                YapilanIslemlerDataSource = YapilanIslemler.ToList().Where(l => l.a_aid == (((ServisIslemGetModel)ArizalarGrid?.SelectedDataItem)?.a_id ?? 0)).ToList();
                StateHasChanged();
            }
        }
        var getirmalzeme = Api.Send<List<Servisparca>>(EndPoints.ServisMalzemeGet, ("id", cid.ToString()), ("sira", sira.ToString()));
        if (getirmalzeme.Status == HttpStatusCode.OK)
        {
            if (getirmalzeme.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.basarili))
            {
                KullanilanMalzemelerIscilikDataSource = (getirmalzeme.Response?.ICERIK ?? new List<Servisparca>());
                StateHasChanged();
            }
        }
    }
    private void Dispose()
    {

    }
    /// <summary>
    /// Fills a parts or labour row from a stock item: id, code, name, unit, discount, tax rate and
    /// sale price come from the stock, and the note is cleared. A stock id of zero or less shows an
    /// error and leaves the row untouched; a quantity of zero or less is raised to 1.
    /// </summary>
    private void IscilikSatirEkle(Servisparca model, StokModel stok, int miktar)
    {
        if (stok.id <= 0)
        {
            MessageBox?.ShowError("Stok Bulunamadı", "Hata");
            return;
        }
        if (miktar <= 0)
        {
            miktar = 1;
        }
        model.a_id = stok.id;
        model.a_kod = stok.kod;
        model.a_adi = stok.adi;
        model.a_miktar = miktar;
        model.a_birim = stok.a_birim;
        model.a_aciklama = "";
        model.a_iskonto = stok.a_sisk;
        model.a_kdv = stok.a_sakdvor;
        model.a_fiyat = stok.a_sfiyat;
        // The discounted unit price times the quantity, as IscilikSatirHesapla computes it. For
        // example, price 200 with a 10 percent discount and quantity 2 gives 360.
        model.a_tutar = ((stok.a_sfiyat - (stok.a_sfiyat * stok.a_sisk) / 100) * miktar) ?? 0;
    }
    /// <summary>
    /// Recomputes the three totals of a row after its price, quantity, discount or tax rate
    /// changes. a_tutar is the discounted net: price 200, quantity 2 and discount 10 give 400 -
    /// (400 / 100) * 10 = 360. satir_tutar applies the tax rate to the discounted unit price and
    /// multiplies by quantity, and kdv_tutar subtracts the untaxed discounted total from it,
    /// leaving only the tax part. Any null operand makes an expression null, which ?? turns into 0.
    /// </summary>
    private void IscilikSatirHesapla(Servisparca model)
    {
        model.a_tutar = (model.a_fiyat * model.a_miktar) - ((model.a_fiyat * model.a_miktar) / 100) * model.a_iskonto ?? 0;

        model.satir_tutar = model.a_miktar * ((model.a_fiyat - (model.a_fiyat * model.a_iskonto) / 100) * (1 + (model.a_kdv / 100))) ?? 0;
        model.kdv_tutar = model.satir_tutar - ((model.a_fiyat - (model.a_fiyat * model.a_iskonto) / 100) * model.a_miktar * 1) ?? 0;
        StateHasChanged();
    }
    /// <summary>
    /// Removes a parts row from the in-memory list only; nothing is sent to the server. A pending
    /// edit is saved first so the row being edited is committed before the index is read.
    /// </summary>
    protected virtual async void DeleteIscilikData(int index)
    {
        if (KullanilanMalzemelerIscilikGrid.IsEditingNewRow() || KullanilanMalzemelerIscilikGrid.IsEditing())
            await KullanilanMalzemelerIscilikGrid?.SaveChangesAsync();

        var selectedItem = KullanilanMalzemelerIscilikGrid.GetDataItem(index) as Servisparca;

        KullanilanMalzemelerIscilikDataSource.Remove(selectedItem);
        StateHasChanged();
    }
    protected virtual async void DeleteServisData(int index, GridView grid = null)
    {
        // Only a Yes answer deletes; any other result leaves the row and skips the reload.
        DialogResult result = await MessageBox?.ShowQuestion("Silmek istediğinize emin misiniz?", "Soru");

        if (result == DialogResult.Yes)
        {
            // The row is read from the grid it was clicked in: the entry and exit tabs' fault grids
            // filter and sort apart, so one grid's index may be another row in the other.
            var selectedItem = (grid ?? ServiseGirisGrid)?.GetDataItem(index) as ServisIslemGetModel;

            // The delete is keyed by the row's own a_sira and a_id, not by the popup's servisCid
            // and servisSira.
            var responseDelete = Api.Send<bool>(EndPoints.DeleteGirisCıkıs, ("sira", selectedItem.a_sira.ToString()), ("id", selectedItem.a_id.ToString()));
            if (responseDelete.Status == HttpStatusCode.OK && responseDelete.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.basarili))
                await MessageBox?.ShowSuccess("İşleminiz başarıyla gerçekleştirildi.", "Başarılı");
            else
                await MessageBox?.ShowError("İşleminiz gerçekleştirilemedi lütfan daha sonra tekrar deneyiniz.", "Hata");
            // Reloads whether the delete succeeded or not, so the grids show what the server now
            // holds.
            await Init(servisCid, servisSira);
            StateHasChanged();
        }
    }
    /// <summary>
    /// Same flow as DeleteServisData, but the row always comes from PersonelİslemGrid and the staff
    /// delete endpoint is called.
    /// </summary>
    protected virtual async void DeletePersonelData(int index)
    {
        DialogResult result = await MessageBox?.ShowQuestion("Silmek istediğinize emin misiniz?", "Soru");

        if (result == DialogResult.Yes)
        {
            var selectedItem = PersonelİslemGrid?.GetDataItem(index) as ServisPersonel;

            var responseDelete = Api.Send<bool>(EndPoints.ServisPersonelDelete, ("sira", selectedItem.a_sira.ToString()), ("id", selectedItem.a_id.ToString()));
            if (responseDelete.Status == HttpStatusCode.OK && responseDelete.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.basarili))
                await MessageBox?.ShowSuccess("İşleminiz başarıyla gerçekleştirildi.", "Başarılı");
            else
                await MessageBox?.ShowError("İşleminiz gerçekleştirilemedi lütfan daha sonra tekrar deneyiniz.", "Hata");
            await Init(servisCid, servisSira);
            StateHasChanged();
        }
    }
    /// <summary>
    /// LoadGridData only waits 100 ms and is not awaited here, so selecting a person changes no
    /// data.
    /// </summary>
    protected virtual async void SelectboxSelected(PersonelModel value)
    {
        LoadGridData();
    }
    protected virtual async Task LoadGridData()
    {
        await Task.Delay(100);
    }
    protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
    {
        // Every grid of the popup saves through here; only the parts grid's rows are kept.
        var yapilanislem = e.EditModel as Servisparca;
        // Rows whose a_id is null or 0 have no stock item chosen and are dropped. A new row is
        // appended; an edited row replaces the original at the index of e.DataItem in the list.
        if (yapilanislem?.a_id != null && yapilanislem.a_id != 0)
        {
            if (e.IsNew)
                KullanilanMalzemelerIscilikDataSource.Add(yapilanislem);
            else
                KullanilanMalzemelerIscilikDataSource[KullanilanMalzemelerIscilikDataSource.IndexOf(e.DataItem as Servisparca)] = yapilanislem;
        }
    }
    protected virtual async Task Grid_KeyUp<TList>(
    KeyboardEventArgs e,
    List<TList> dataSource,
    GridView grid,
    string idPropertyName,
    Type type)
    {
        // Shift+Enter or Insert opens a new row; other keys do nothing.
        if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
        {
            if (grid != null)
            {
                // BeginUpdate batches the save, the removals and the new row into one refresh; the
                // finally block calls EndUpdate even when saving throws.
                grid.BeginUpdate();
                try
                {
                    if (grid.IsEditingNewRow() || grid.IsEditing())
                        await grid.SaveChangesAsync();

                    var idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Public | BindingFlags.Instance);

                    if (idProperty != null)
                    {
                        // Drops rows whose id is null or zero, such as an unfilled new row. The
                        // test is Equals(0) on the boxed id, so only an int zero matches and a
                        // zero of another numeric type stays. When the property name is not found,
                        // nothing is removed but a new row still opens.
                        var itemsToRemove = dataSource.Where(p1 =>
                        idProperty.GetValue(p1) is null
                        || (idProperty.GetValue(p1)?.Equals(0) ?? false)
                        ).ToArray();

                        foreach (var item in itemsToRemove)
                        {
                            dataSource.Remove(item);
                        }
                    }

                    await grid.StartEditNewRowAsync(null);
                }
                finally
                {
                    grid.EndUpdate();
                }
            }
        }
    }
    /// <summary>
    /// Opens the clicked row for editing after committing any pending edit and clearing rows whose
    /// id is null or zero.
    /// </summary>
    protected virtual async Task Grid_OnClickItem<TList>(
        List<TList> dataSource,
        GridView grid,
        string idPropertyName,
        Type type,
int visibleIndex)
    {
        if (grid != null)
        {
            try
            {
                if (grid.IsEditingNewRow() || grid.IsEditing())
                    await grid.SaveChangesAsync();

                var idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Public | BindingFlags.Instance);

                if (idProperty != null)
                {
                    var itemsToRemove = dataSource.Where(p1 =>
                    {
                        var idValue = idProperty.GetValue(p1);
                        if (idValue == null)
                            return true;

                        // Unlike Grid_KeyUp, the id's runtime type must equal type before it can
                        // count as zero; a value of any other type is kept. Convert.ToInt32 then
                        // reads it, so only an id of 0 of that type is removed.
                        if (idValue.GetType() != type)
                            return false;

                        int idValueConvertedToInt = Convert.ToInt32(idValue);
                        return idValueConvertedToInt == 0;
                    }).ToList();

                    foreach (var item in itemsToRemove)
                    {
                        dataSource.Remove(item);
                    }

                    // Editing starts only when the id property exists; otherwise the click only
                    // saves the pending edit.
                    await grid.StartEditRowAsync(visibleIndex);
                }
            }
            catch (Exception ex)
            {
                // Errors from saving, reflection or starting the edit are written to the console
                // and not rethrown, so the grid stays in whatever state it reached.
                Console.WriteLine("An error occurred: " + ex.Message);
            }
        }
    }
}
