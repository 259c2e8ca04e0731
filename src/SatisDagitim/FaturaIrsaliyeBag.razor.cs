/*
 * A popup that lists the documents linked to a given record and opens a selected one in a new tab.
 * Init fetches the list from the FaturaIrsaliyeBag endpoint, stores it in DataSource for the grid
 * and shows the popup. A row double-click takes the row's data item from the grid, closes the
 * popup and picks an alis or satis waybill page from the row's document type. Init needs the Popup
 * reference to be set, or the list loads but nothing is shown.
 */
using Client.Components.General;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Drawing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.Enums;
using Client.Pages.SatinAlma.İrsaliye;
using Client.Pages.SatisDagitim.İrsaliye;
namespace Client.Pages.SatisDagitim
{


    public partial class FaturaIrsaliyeBag : ComponentBase
    {
        [Inject] IStringLocalizer<global::Client.Components.Resources.Resource>? Localizer { get; set; }
        [Inject] global::Client.Components.Utilities.PermissionManager permissionManager { set; get; } = default!;
        [Inject] Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { set; get; } = default!;

        [Inject] Services.MessageBoxManager messageBoxManager { set; get; } = default!;
        [Inject] AuthenticationStateProvider authProvider { set; get; } = default!;
        [Inject] HttpClient HttpClient { set; get; } = default!;
        [Inject] global::Client.Components.Utilities.TabLayoutManager TabPageManager { set; get; } = default!;

        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; } = default!;
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] Services.ParametreService parametreler { get; set; } = default!;
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] global::Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] Services.ApiService Api { get; set; } = default!;
        [Inject] Services.LoadingManager LoadingManager { get; set; } = default!;

        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;

        protected Client.Components.General.Popup? Popup { get; set; }
        protected Client.Components.General.GridView? Grid { get; set; }
        /// <summary>
        /// Starts empty and is only replaced by Init when a call succeeds, so a failed call leaves
        /// the previous rows in place.
        /// </summary>
        protected List<FaturaIrsaliyeModel> DataSource { get; set; } = [];


        /// <summary>
        /// Both arguments go to the endpoint as strings in the query pairs "id" and "tur", for
        /// example id 42 and tur 3 become "42" and "3".
        /// </summary>
        public void Init(int id, int tur)
        {
            var response = Api.Send<List<FaturaIrsaliyeModel>>(EndPoints.FaturaIrsaliyeBag, [("id", id.ToString()), ("tur", tur.ToString())]);
            if (response.Status == HttpStatusCode.OK)
            {
                // Rows are taken only when the HTTP status is OK, DURUM equals the message text
                // returned by EnumsHelper.GetMessage for NUMARATOR.MERKEZ, and ICERIK is not null.
                // Otherwise nothing changes and the popup stays hidden.
                if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.MERKEZ) && response.Response.ICERIK != null)
                {
                    DataSource = response.Response.ICERIK;
                    // The re-render is queued through InvokeAsync and not awaited, so the popup
                    // may be shown before the grid draws the new rows.
                    _ = InvokeAsync(StateHasChanged);
                    Popup?.Show();
                }
            }
        }

        protected async Task Grid_RowDoubleClick(GridRowClickEventArgs e)
        {
            int? visibleIndex = e.VisibleIndex;
            // The visible index points at the grid's current sorted and filtered view, not at a
            // position in DataSource.
            var obj = (Grid as DxGrid)?.GetDataItem((int)visibleIndex) as FaturaIrsaliyeModel;
            // The popup closes on every double-click, even when the row opens no page.
            Popup?.Close();
            if (obj != null)
            {
                if (obj.evrak_id.HasValue)
                {
                    if (obj.evrak_tur.HasValue)
                    {
                        var items = TabPageManager.GetTabLayout() ;
                        if (items != null)
                        {
                            // Types in this list open the purchase waybill page with the row's id
                            // and type. Types in neither list open nothing.
                            if (obj.evrak_tur == (int)TEKLIFTURU.ALIS || obj.evrak_tur == (int)TEKLIFTURU.ALISIADE || obj.evrak_tur == (int)EIRSALIYETURU.ALISTAN_IADE_ALIS || obj.evrak_tur == (int)EIRSALIYETURU.IRSALIYE_TIP_ENVANTER_GIRIS)
                            {
                                await items.OpenPage<AlisIrsaliyesiYeni>(("id", (object)obj.evrak_id), ("tur", (object)obj.evrak_tur));
                            }
                            else if (obj.evrak_tur == (int)TEKLIFTURU.SATIS || obj.evrak_tur == (int)TEKLIFTURU.SATISIADE || obj.evrak_tur == (int)EIRSALIYETURU.SATIS || obj.evrak_tur == (int)EIRSALIYETURU.CIKIS_IADE || obj.evrak_tur == (int)EIRSALIYETURU.IRSALIYE_TIP_FATURASIZ_SATIS || obj.evrak_tur == (int)EIRSALIYETURU.IRSALIYE_TIP_ENVANTER_CIKIS)
                            {
                                await items.OpenPage<SatisIrsaliyesiYeni>(("id", (object)obj.evrak_id), ("tur", (object)obj.evrak_tur));
                            }
                        }
                    }
                }
            }

        }

    }
}
