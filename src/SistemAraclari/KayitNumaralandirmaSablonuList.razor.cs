/*
 * Blazor code-behind for a page that lists record-numbering templates. On initialisation it
 * fetches MaxIdModel entries and groups them by Tur into MaxIdGroup nodes, which it keeps in
 * maxIdModels. Selecting a node fetches that node's NumaratorMasterModel list into Data and
 * remembers the node in selected. Double-clicking a grid row opens the edit page in the tab layout
 * for users with edit permission. A response is used only when the status is OK, DURUM equals the
 * success message and ICERIK is not null.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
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
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;
using System.Net.Http.Headers;
using Data = Client.Components.Resources.Data;

namespace Client.Pages.SistemAraclari
{
    public partial class KayitNumaralandirmaSablonuList : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Workflow
        #region Services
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

        private GridView grid { get; set; }
        private List<NumaratorMasterModel> Data { get; set; }
        private Components.FilterComponent.FilterComponent filterComponent { get; set; }
        protected MaxIdModel selected { get; set; }
        /// <summary>
        /// The node's data is cast directly to MaxIdModel, so any other data type throws. The
        /// request sends the node's Id as "tur" and its FP as "fp".
        /// </summary>
        private void SelectionChanged(TreeViewNodeEventArgs e)
        {
            var item = (MaxIdModel)e.NodeInfo.Data;
            var sonuc = Api.Send<List<NumaratorMasterModel>>(EndPoints.NumaratorGetList, new("tur", item.Id.ToString()), new("fp", item.FP.ToString()));
            // selected is assigned before the result is checked, so it changes even when the
            // request fails.
            selected = item;
            if (sonuc.Status == System.Net.HttpStatusCode.OK)
            {
                // If any check fails, Data is left unchanged and the grid keeps showing the
                // previous node's list.
                if (sonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && sonuc.Response.ICERIK != null)
                {
                    Data = sonuc.Response.ICERIK;
                    StateHasChanged();
                }
            }
        }
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["kayitnumaratanimlari"];
            // There is no await in this method, so the request completes before the method
            // returns.
            var sonuc = Api.Send<List<MaxIdModel>>(EndPoints.NumaratorMaxIdList);
                if (sonuc.Status == System.Net.HttpStatusCode.OK)
                {
                    if (sonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && sonuc.Response.ICERIK != null)
                    {
                        // Example: entries whose Tur values are "A", "A", "B" give two groups, "A"
                        // with two entries and "B" with one, in order of first appearance.
                        maxIdModels = sonuc.Response.ICERIK.GroupBy(x => x.Tur).Select(x => new MaxIdGroup(x.Key, x.ToList())).ToList();
                        StateHasChanged();
                    }
                }
        }
        #endregion

        #region Properties
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public string Id { get; set; }
        public bool SinglePage { get; }
        public TabPageFooterType FooterType { get; set; }
        /// <summary>
        /// This default is replaced by the localized title when the page initialises.
        /// </summary>
        public string Title { get; set; } = "Kayıt Numara Tanımları";
        /// <summary>
        /// Starts empty, so the tree has a valid source before loading finishes and keeps it if
        /// loading fails.
        /// </summary>
        private List<MaxIdGroup> maxIdModels { get; set; } = new List<MaxIdGroup>();

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, dynamic> PageParameters { get; set; }
        public bool FromPopup { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get; set; }
        #endregion

        #region Dispose
        public void Dispose()
        {
        }
        #endregion
        #endregion

        #region OnGridDoubleClicked
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Without the edit permission the double-click does nothing and shows no message.
            if (!permissionManager.HasPermission("SistemAraclari.KayitNumaraTanimlari.Duzenle")) return;
            await Task.Delay(0);
            // If the grid reference is not set yet, or the row is not a NumaratorMasterModel, data
            // is null and nothing opens.
            var data = grid?.GetDataItem(e.VisibleIndex) as NumaratorMasterModel;
            if (data != null)
            {
                var page = TabPageManager.GetTabLayout();
                if (page != null)
                {
                    // The opened page receives the row's id, tur and firma_peryot under the keys
                    // "id", "tur" and "fp".
                    await page.OpenPage<KayitNumaralandimaSablonuKayit>(new("id", data?.id ?? 0), new("tur", data?.tur ?? 0), new("fp", data?.firma_peryot));
                }
            }
        }
        #endregion

        /// <summary>
        /// Tree node that holds all MaxIdModel entries sharing one Tur value; the group reports
        /// false for both AllowCheck and AllowSelection.
        /// </summary>
        private class MaxIdGroup
        {
            public string Name { get; }
            public List<MaxIdModel> Employees { get; }
            public bool AllowCheck => false;
            public bool AllowSelection => false;

            public MaxIdGroup(string name, IList<MaxIdModel> employees)
            {
                Name = name;
                // Copies the items into a new list, so later changes to the source list do not
                // alter the group.
                Employees = new List<MaxIdModel>(employees);
            }

        }
    }
}
