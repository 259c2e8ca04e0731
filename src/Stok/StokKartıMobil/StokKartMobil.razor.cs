/*
 * Code-behind for a mobile stock card view that shows one StokModel across four tabs, records
 * which tabs have been opened, and passes card clicks, tab changes and unit list edits up to the
 * parent through event callbacks. On initialization it sets the footer of each host page that was
 * passed in to none and asks the tab layout to refresh that page. ChangeTab raises a loading flag,
 * marks the tab visited, awaits the parent's OnTabChanged handler, then clears the flag and
 * re-renders. CloseLoader and SetActiveTab let the parent clear the flag or move the tab from
 * outside without raising OnTabChanged.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.Stok.HizmetKart;
using Client.Pages.Stok.StokKart;
using Client.Pages.Stok.StokKartıMobil;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
namespace Client.Pages.Stok.StokKartıMobil
{
    public partial class StokKartMobil
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] private HttpClient HttpClient { get; set; } = default!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] private EnumService EnumService { get; set; } = default!;
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; } = default!;
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private ApiService Api { get; set; } = default!;
        [Inject] private LoadingManager LoadingManager { get; set; } = default!;
        [Inject] private IKTTheme KTTheme { get; set; } = default!;
        [Parameter] public StokModel StokData { get; set; }
        [Parameter] public Client.Pages.Stok.StokKart.Stok StokPage { get; set; }
        [Parameter] public Client.Pages.Stok.MasrafKart.Masraf MasrafPage { get; set; }
        [Parameter] public Client.Pages.Stok.HizmetKart.Hizmet HizmetPage { get; set; }
        /// <summary>
        /// The tuple carries an action string chosen by the markup together with the clicked item,
        /// so one handler in the parent can serve several card actions.
        /// </summary>
        [Parameter] public EventCallback<(string action, StokModel item)> OnItemClick { get; set; }
        [Parameter] public EventCallback<TabType> OnTabChanged { get; set; }
        [Parameter] public List<StokBirimListModel> BirimData { get; set; }
        [Parameter] public EventCallback<List<StokBirimListModel>> BirimDataChanged { get; set; }
        [Parameter] public string StokHizmetMasraf { get; set; }

        /// <summary>
        /// Defaults to true, so the form counts as valid unless the parent binds another value.
        /// </summary>
        [Parameter] public bool IsFormValid { get; set; } = true;

        private TabType activeTab;
        private bool isLoading = false;
        private bool disposed = false;

        /// <summary>
        /// Genel starts as visited because it is the first tab shown. The other flags turn true on
        /// their first visit, and nothing in this class sets them back to false.
        /// </summary>
        private bool tabVisited_Genel = true;
        private bool tabVisited_Fiyat = false;
        private bool tabVisited_Hareket = false;
        private bool tabVisited_Birimler = false;

        public enum TabType
        {
            Genel,
            Fiyat,
            Hareket,
            Birimler
        }

        protected override void OnInitialized()
        {
            // This sets the same state that ChangeTab would set for Genel, without raising
            // OnTabChanged during initialization.
            activeTab = TabType.Genel;
            tabVisited_Genel = true;

            // Footer'ı gizle ve yenile
            if (StokPage != null)
            {
                StokPage.FooterType = Client.Components.Models.TabPageFooterType.None;
                TabPageManager.GetTabLayout()?.RefreshPage(StokPage);
            }
            if (MasrafPage != null)
            {
                MasrafPage.FooterType = Client.Components.Models.TabPageFooterType.None;
                TabPageManager.GetTabLayout()?.RefreshPage(MasrafPage);
            }
            if (HizmetPage != null)
            {
                HizmetPage.FooterType = Client.Components.Models.TabPageFooterType.None;
                TabPageManager.GetTabLayout()?.RefreshPage(HizmetPage);
            }
        }

        private async Task HandleCardClick(string action, StokModel item)
        {
            // When the parent binds no handler, the click is ignored.
            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        private async Task ChangeTab(TabType tab)
        {
            // Returning early when the tab is already active means the loader does not show and
            // the parent is not notified again.
            if (tab == activeTab) return;

            isLoading = true;
            activeTab = tab;

            // Ziyaret edilen tab'ı işaretle
            MarkTabVisited(tab);

            // The loading flag stays true while this call is awaited, so the parent's tab handler
            // runs while the loader is shown.
            await OnTabChanged.InvokeAsync(tab);

            isLoading = false;
            StateHasChanged();
        }

        private void MarkTabVisited(TabType tab)
        {
            switch (tab)
            {
                case TabType.Genel:
                    tabVisited_Genel = true;
                    break;
                case TabType.Fiyat:
                    tabVisited_Fiyat = true;
                    break;
                case TabType.Hareket:
                    tabVisited_Hareket = true;
                    break;
                case TabType.Birimler:
                    tabVisited_Birimler = true;
                    break;
            }
        }

        private void ToggleDurum()
        {
            if (StokData != null)
            {
                // The result is 0 when the value is 1 and 1 for any other value, so 0 becomes 1
                // and 2 also becomes 1. Nothing happens when StokData is null.
                StokData._akpas = StokData._akpas == 1 ? (short)0 : (short)1;
                StateHasChanged();
            }
        }

        // Dışarıdan çağırılabilir loader close
        public void CloseLoader()
        {
            isLoading = false;
            StateHasChanged();
        }

        // Dışarıdan aktif tab'ı set etmek için
        public void SetActiveTab(TabType tab)
        {
            // The tab is not marked as visited here, and OnTabChanged is not raised.
            activeTab = tab;
            StateHasChanged();
        }

        public void Dispose()
        {
            // Sets the flag only. No subscriptions or resources are released here.
            disposed = true;
        }

        /// <summary>
        /// BirimData değiştiğinde parent'a bildir
        /// </summary>
        private async Task OnBirimDataChanged(List<StokBirimListModel> newData)
        {
            // Assigning the list locally lets this component show the new list at once. The
            // parent's next render may overwrite it with whatever value the parent passes down.
            BirimData = newData;
            // BirimData and BirimDataChanged follow Blazor's Value/ValueChanged naming pattern, so
            // a parent can bind the list two ways.
            if (BirimDataChanged.HasDelegate)
            {
                await BirimDataChanged.InvokeAsync(newData);
            }
        }
    }
}
