/*
 * Manages status definitions in two DevExpress grids that share one model and one set of
 * endpoints, with each list told apart by its tur value: 1 for the Uretim grid and 2 for the
 * Operasyon grid. The first render loads the tur 1 list through ChangeTab(0), and the tur 2 list
 * loads only when ChangeTab(1) runs. The save and delete handlers call the API first and then
 * change the matching in-memory list, so the grid's data source follows the server without a
 * reload. Each API call counts as successful only when it returns HTTP 200 and its DURUM equals
 * the message for NUMARATOR.BASARILI.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net;

namespace Client.Pages.Uretim;

public partial class StatuTanimlari : ComponentBase, ITabLayoutPage, IDisposable
{
    [Inject]
    IStringLocalizer<Resource> Localizer { get; set; }

    [Inject]
    PermissionManager permissionManager { get; set; }
    [Inject]
    ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject]
    MessageBoxManager messageBoxManager { get; set; }
    [Inject]
    AuthenticationStateProvider authProvider { get; set; }
    [Inject]
    HttpClient HttpClient { get; set; }
    [Inject]
    TabLayoutManager TabPageManager { get; set; }
    [Inject]
    EnumService EnumService { get; set; }
    [Inject]
    DateTimeService DateTimeService { get; set; }
    [Inject]
    IJSRuntime JsRuntime { get; set; }
    [Inject]
    AuthStateMonitorService AuthMonitor { get; set; }
    [Inject]
    ParametreService parametreler { get; set; }
    [Inject]
    NavigationManager Navigation { get; set; }
    [Inject]
    ShortcutManager ShortcutManager { get; set; }
    [Inject]
    ApiService Api { get; set; }
    [Inject]
    LoadingManager LoadingManager { get; set; }
    [Inject]
    Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Every call on Toast and MessageBox goes through ?., so while Toast is unset, error messages
    /// are silently not shown.
    /// </summary>
    private ToastProvider Toast { get; set; }
    private MessageBox MessageBox { get; set; }
    protected GridView? UretimGrid { get; set; }
    protected GridView? OperasyonGrid { get; set; }
    /// <summary>
    /// Both loading flags start as true, so each grid shows its loading panel until ChangeTab has
    /// fetched that grid's list once.
    /// </summary>
    protected bool UretimDataLoadingPanel { get; set; } = true;
    protected bool OperasyonDataLoadingPanel { get; set; } = true;
    protected List<UretimEmriStatuModel> UretimDataSource { get; set; } = new();
    protected List<UretimEmriStatuModel> OperasyonDataSource { get; set; } = new();
    /// <summary>
    /// This Turkish default is overwritten with the localized text in OnInitializedAsync.
    /// </summary>
    public string Title { get; set; } = "Üretim Statü Tanımları";
    public string Id { get; set; } = "uretim_statu_tanimlari";

    /// <summary>
    /// For the aktif column only, this replaces the filter row combo box items with two localized
    /// entries (true as yes, false as no), so the boolean is filtered with words rather than raw
    /// values.
    /// </summary>
    void Grid_CustomizeFilterRowEditor(GridCustomizeFilterRowEditorEventArgs e)
    {
        if (e.FieldName == nameof(UretimEmriStatuModel.aktif))
        {
            DxComboBoxSettings? settings = e.EditSettings as DxComboBoxSettings;
            settings.Data = new List<ComboBoxDataItem>() {
                     new ComboBoxDataItem(true, Localizer["evet"]),
                     new ComboBoxDataItem(false, Localizer["hayir"])
                }.AsReadOnly();
        }
    }

    /// <summary>
    /// Only the first render triggers a load, and it loads only index 0, the tur 1 list. Later
    /// renders only call the base method.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await InvokeAsync(StateHasChanged);
            await ChangeTab(0);
        }
        await base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Index 0 sends tur "1" and fills UretimDataSource, index 1 sends tur "2" and fills
    /// OperasyonDataSource, and any other index does nothing. StateHasChanged runs before the call
    /// to show the loading panel and after it to hide the panel. On failure the previous list stays
    /// in place and a toast is shown. A null ICERIK on success becomes an empty list.
    /// </summary>
    private async Task ChangeTab(int index)
    {
        if (index == 0)
        {
            UretimDataLoadingPanel = true;
            StateHasChanged();
            var res = Api.Send<List<UretimEmriStatuModel>>(EndPoints.UretimStatuGetList, ("tur", "1"));

            if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                // The null fallback keeps the grid bound to a list, not to null, when the server
                // returns no content.
                UretimDataSource = res.Response.ICERIK ?? new List<UretimEmriStatuModel>();
            }
            else
            {
                Toast?.ShowError(Localizer["verilergetirilemedilutfendahasonraterkaradeneyiniz"]);
            }
            UretimDataLoadingPanel = false;
            StateHasChanged();
        }
        else if (index == 1)
        {
            OperasyonDataLoadingPanel = true;
            StateHasChanged();
            var res = Api.Send<List<UretimEmriStatuModel>>(EndPoints.UretimStatuGetList, ("tur", "2"));

            if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                OperasyonDataSource = res.Response.ICERIK ?? new List<UretimEmriStatuModel>();
            }
            else
            {
                Toast?.ShowError(Localizer["verilergetirilemedilutfendahasonraterkaradeneyiniz"]);
            }
            OperasyonDataLoadingPanel = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// A new row is inserted, and the int that comes back is taken as its id and set on the edit
    /// model before the model is appended. An existing row is updated, and on success the edit
    /// model takes the original item's place in the list. On failure e.Cancel is set, which marks
    /// the save as canceled, and the list is left unchanged.
    /// </summary>
    private async Task UretimGrid_EditModelSaving(GridEditModelSavingEventArgs e)
    {
        var dataItem = e.EditModel as UretimEmriStatuModel;
        if (e.IsNew)
        {
            var res = Api.Send<int>(EndPoints.UretimEmriStatuInsert, dataItem);
            if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                dataItem.id = res.Response.ICERIK;
                UretimDataSource.Add(dataItem);
            }
            else
            {
                e.Cancel = true;
                Toast?.ShowError(Localizer["kayitisleminizyapilamadilutfentekrardeneyiniz"]);
            }
        }
        else
        {
            var res = Api.Send<bool>(EndPoints.UretimEmriStatuUpdate, dataItem);
            if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                // IndexOf looks up the original bound object (e.DataItem), not the edit model, so
                // the edited copy replaces it at the same position.
                UretimDataSource[UretimDataSource.IndexOf(e.DataItem as UretimEmriStatuModel)] = dataItem;
            }
            else
            {
                e.Cancel = true;
                Toast?.ShowError(Localizer["guncellemeisleminizyapilamadilutfentekrardeneyiniz"]);
            }
        }
    }
    /// <summary>
    /// Any answer other than No goes ahead with the delete. The index is resolved through
    /// UretimGrid.GetDataItem, and if no model is found there, nothing happens. The row is removed
    /// only when ICERIK is also true. On failure the server's MESAJ is shown when present, and
    /// otherwise a localized fallback.
    /// </summary>
    protected virtual async Task DeleteUretimStatu(int index)
    {
        var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
        if (result == DialogResult.No) return;

        if (UretimGrid?.GetDataItem(index) is UretimEmriStatuModel dataItem)
        {
            var res = Api.Send<bool>(EndPoints.UretimEmriStatuDelete, ("id", dataItem.id.ToString()));
            if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && res.Response?.ICERIK == true)
            {
                UretimDataSource.Remove(dataItem);
            }
            else
            {
                Toast?.ShowError(res.Response?.MESAJ ?? Localizer["statusilinirkenbirehataolustu"]);
            }
        }
    }

    /// <summary>
    /// New rows start with aktif set to true and tur set to 1, so a record inserted from this grid
    /// belongs to the list that ChangeTab(0) fetches with tur "1".
    /// </summary>
    protected virtual void UretimGrid_CustimizeEditModel(GridCustomizeEditModelEventArgs e)
    {
        if (e.IsNew)
        {
            var newItem = (UretimEmriStatuModel)e.EditModel;
            newItem.aktif = true;
            newItem.tur = 1;
        }
    }

    /// <summary>
    /// Same insert and update flow as the Uretim grid, but it works on OperasyonDataSource.
    /// </summary>
    private async Task OperasyonGrid_EditModelSaving(GridEditModelSavingEventArgs e)
    {
        var dataItem = e.EditModel as UretimEmriStatuModel;
        if (e.IsNew)
        {
            var res = Api.Send<int>(EndPoints.UretimEmriStatuInsert, dataItem);
            if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                dataItem.id = res.Response.ICERIK;
                OperasyonDataSource.Add(dataItem);
            }
            else
            {
                e.Cancel = true;
                Toast?.ShowError(Localizer["kayitisleminizyapilamadilutfentekrardeneyiniz"]);
            }
        }
        else
        {
            var res = Api.Send<bool>(EndPoints.UretimEmriStatuUpdate, dataItem);
            if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                OperasyonDataSource[OperasyonDataSource.IndexOf(e.DataItem as UretimEmriStatuModel)] = dataItem;
            }
            else
            {
                e.Cancel = true;
                Toast?.ShowError(Localizer["guncellemeisleminizyapilamadilutfentekrardeneyiniz"]);
            }
        }
    }
    /// <summary>
    /// Mirrors DeleteUretimStatu but reads the row from OperasyonGrid and removes it from
    /// OperasyonDataSource.
    /// </summary>
    protected virtual async Task DeleteOperasyonStatu(int index)
    {
        var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
        if (result == DialogResult.No) return;

        if (OperasyonGrid?.GetDataItem(index) is UretimEmriStatuModel dataItem)
        {
            var res = Api.Send<bool>(EndPoints.UretimEmriStatuDelete, ("id", dataItem.id.ToString()));
            if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && res.Response?.ICERIK == true)
            {
                OperasyonDataSource.Remove(dataItem);
            }
            else
            {
                Toast?.ShowError(res.Response?.MESAJ ?? Localizer["statusilinirkenbirehataolustu"]);
            }
        }
    }

    /// <summary>
    /// Here tur is set to 2, which keeps new records in the list that ChangeTab(1) fetches with tur
    /// "2".
    /// </summary>
    protected virtual void OperasyonGrid_CustimizeEditModel(GridCustomizeEditModelEventArgs e)
    {
        if (e.IsNew)
        {
            var newItem = (UretimEmriStatuModel)e.EditModel;
            newItem.aktif = true;
            newItem.tur = 2;
        }
    }

    #region Interface
    public ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; }
    /// <summary>
    /// This member is get-only and always true. The other interface members are plain settable
    /// properties and are not read anywhere in this class.
    /// </summary>
    public bool SinglePage { get; } = true;
    public TabPageFooterType FooterType { get; set; }
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; }
    private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
    public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }
    public bool FromPopup { get; set; }
    /// <summary>
    /// Dispose is empty because the class creates no subscriptions or resources of its own that it
    /// has to release.
    /// </summary>
    public void Dispose() { }
    #endregion
    #region Overrided methods
    /// <summary>
    /// This runs before the first render, so the localized Title is already set by the time
    /// OnAfterRenderAsync loads the first list.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        Title = Localizer["uretimstatutanimlari"];
    }

    #endregion

}
