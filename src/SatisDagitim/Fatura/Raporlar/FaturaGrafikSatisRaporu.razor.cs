/*
 * Hosts a tabbed sales-chart report page whose whole layout is built by hand in BuildRenderTree: a
 * row of seven tab headers, a filter panel, and a loading overlay around the tab bodies. The
 * filter panel binds directly to the request in model. OnSubmit copies that request, sets the
 * filter-changed flag and asks only the visible tab to reload. Tab bodies are created lazily: a
 * tab's component is first rendered when its header is clicked, then stays mounted but hidden, and
 * its reference is captured so the page can call RefreshDataAsync on it. The loader flag is shared
 * with every rendered tab through Loader and LoaderChanged, and saved filters for this page are
 * read and written through the filtre API, keyed by Id.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;
using ClosedXML.Excel;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting.Models;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.ComponentModel.Design;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using Client.Components.Models;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Fatura.Raporlar.GrafikSatisRaporu;
using Client.Components.FilterComponent;
using Client.Components.Interface;
using Client.Components.InputGroups;
using Starterkit._keenthemes.libs;
using Client.Utilities;
using Starterkit._keenthemes.layout;
using QUAVINEXModels.Models.Tanimlamalar;
using QUAVINEXModels.Models.Results;
using Client.Components.General;

namespace Client.Pages.SatisDagitim.Fatura.Raporlar
{
    public partial class FaturaGrafikSatisRaporu : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Injections

        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private Client.Services.EnumService EnumService { get; set; }
        [Inject]
        private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private Client.Services.ParametreService parametreler { get; set; }
        [Inject]
        NavigationManager Navigation { get; set; }
        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private Client.Services.ApiService Api { get; set; }
        [Inject]
        private Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject]
        IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Context object cascaded to everything inside the filter panel by the CascadingValue
        /// opened in BuildRenderTree.
        /// </summary>
        public FilterContextModel FilterContext { get; set; } = new FilterContextModel();
        List<(string, Func<Task>)> RegisterOpenEvent { get; set; } = new List<(string, Func<Task>)>();
        #endregion

        #region Component References

        /// <summary>
        /// References to the tab components, filled by RenderTabPane's reference capture. Each
        /// stays null until its tab has been rendered at least once, which is why every refresh
        /// path checks for null before calling RefreshDataAsync.
        /// </summary>
        private SubeSatislari subeSatislariRef;
        private UrunGrupluSatislar urunGrupluSatislarRef;
        private SubeTahsilatDagitimDov subeTahsilatDagitimDovRef;
        private SubeOdemeDagilimiDov subeOdemeDagilimDovRef;
        private SatisOrtalamalari satisOrtalamalariRef;
        private AcikHesapSatislar acikHesapSatislarRef;
        private AcikHesapTahsilatlar acikHesapTahsilatlarRef;
        private MessageBox MessageBox;

        #endregion

        #region Saved Filter Properties
        /// <summary>
        /// Name under which SaveFilter stores the current filter; it is matched against master.kod
        /// to decide between update and insert.
        /// </summary>
        public string FiltreAdi { get; set; } = "";
        /// <summary>
        /// Saved filters for this page, loaded in OnInitializedAsync and reloaded after a
        /// successful save.
        /// </summary>
        public List<FiltreModel> FilterList { get; set; } = new List<FiltreModel>();
        /// <summary>
        /// Starts as an empty filter whose master id is -1 until SaveFilter selects the filter it
        /// just stored.
        /// </summary>
        public FiltreModel SelectedFilter { get; set; } = new()
        {
            master = new()
            {
                id = -1
            },
            detayList = new()
        };

        /// <summary>
        /// Code-to-caption lookups for the multi-select and currency filters, filled in
        /// OnInitializedAsync. The integer keys are the values stored in the request's lists and in
        /// doviz_birimi.
        /// </summary>
        private Dictionary<int?, string> Filtre_İslemTurleri { get; set; } = new(); 
        private Dictionary<int?, string> Filtre_StokTurleri { get; set; } = new();
        private Dictionary<int?, string> Filtre_DovizBirimi { get; set; } = new();

        /// <summary>
        /// Request edited in place by the filter controls; the tabs receive this page through
        /// GrafikRaporPage, so they can reach it there.
        /// </summary>
        public FaturaGrafikSatisRaporuRequest model { get; set; } = new();
        /// <summary>
        /// Branch list filled in the background by OnCreatingPage. Until that finishes it is empty,
        /// so the branch filter has nothing to offer.
        /// </summary>
        private List<SubeModel> SubeList { get; set; } = new();

        #region Page Objects
        /// <summary>
        /// Bu değişkenler sayfanın başlık gösterimi, sayfanın id'si, footer tipi,popupdan seçilen satıra ait işlemleri tutan değişkenlere aittir. 
        /// Bu değişkenler kesinlikle değiştirilmemelidir!!!
        /// </summary>
        public string Title { get; set; } = "Grafikli Satış Raporları";

        /// <summary>
        /// Also used as the "sayfa" query value and as sayfaadi when saving, so saved filters are
        /// scoped to this page by this string.
        /// </summary>
        public string Id { get; set; } = "satisdagitim_raporlar_grafiksatisraporlari";

        public Client.Components.Models.TabPageFooterType FooterType { get; set; } = Client.Components.Models.TabPageFooterType.None;
        /// <summary>
        /// Callbacks waiting for a popup selection; OnPopupItemSelected runs and then discards
        /// them.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

        #endregion

        #region OdaSinifi

        /// <summary>
        /// One shared object handed to every tab component as GrafikSatis.
        /// </summary>
        protected virtual FaturaGrafikSatisRaporuModel GrafikSatisData { get; set; } = new FaturaGrafikSatisRaporuModel();
        #endregion

        #endregion

        #region TabLayoutPage

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public bool FromPopup { get; set; }

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        /// <summary>
        /// Drops all pending popup callbacks without running them.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Runs the pending callbacks in registration order, awaiting each with the same selected
        /// item. It then clears the list, so one selection fires each callback once.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var selectFunction in PageSelectBox_PopupSelectFunctions)
            {
                await selectFunction.Invoke(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Holds no resources to release; it is present to satisfy IDisposable.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region TabComponent
        /// <summary>
        /// Per-instance identifiers used both as the active-tab key and as the DOM id and href
        /// anchor of each header and pane. Only the first seven are rendered as tabs.
        /// </summary>
        protected string TabGuid_SubeSatislari = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_UrunGrupluSatislar = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_SubeTahsilatDagilimiDovizli = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_SubeOdemeDagilimiDovizli = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_SatisOrtalamalari = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_AcikHesapSatislar = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_AcikHesapTahsilatlar = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_CokSatanlar = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Satilmayanlar = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_StokEnvanterListesi = Client.Utilities.Extensions.GenerateGuid();

        /// <summary>
        /// Guid of the tab currently shown. OnInitializedAsync sets it to the branch-sales tab, and
        /// changeActiveGuid changes it.
        /// </summary>
        protected string activeGuid = "";

        /// <summary>
        /// Set once a tab has been opened and never reset here. While true, RenderTabPane keeps
        /// that tab's component mounted even when the tab is hidden.
        /// </summary>
        protected bool TabActive_SubeSatislari = false;
        protected bool TabActive_UrunGrupluSatislar = false;
        protected bool TabActive_SubeTahsilatDagilimiDovizli = false;
        protected bool TabActive_SubeOdemeDagilimDovizli = false;
        protected bool TabActive_SatisOrtalamalari = false;
        protected bool TabActive_AcikHesapSatislar = false;
        protected bool TabActive_AcikHesapTahsilatlar = false;
        protected bool TabActive_CokSatanlar = false;
        protected bool TabActive_Satilmayanlar = false;
        protected bool TabActive_StokEnvanterListesi = false;

        #endregion
        #region Additional Properties

        /// <summary>
        /// Set by OnSubmit and cleared only by RefreshAllTabs or ClearFilterChangeFlag. While it is
        /// set, returning to an already opened tab reloads it.
        /// </summary>
        private bool _filterChanged = false;
        public bool HasFilterChanged => _filterChanged;

        /// <summary>
        /// Public so that code holding this page can mark the pending filter change as handled.
        /// </summary>
        public void ClearFilterChangeFlag()
        {
            _filterChanged = false;
        }

        /// <summary>
        /// Bridges the branch dropdown, which works with SubeModel objects, and the request, which
        /// stores only branch ids.
        /// </summary>
        public object selectedsubelist
        {
            // Returns the loaded branches whose id is in model.islem_subesi, boxed as a
            // List<object> for the dropdown. For example, ids [3,5] return the two SubeModel
            // entries with those ids, in SubeList order.
            get => SubeList.Where(l => model.islem_subesi.Contains(l.id)).Cast<object>().ToList();
            set
            {
                // Only a List<SubeModel> is accepted; any other value leaves the request
                // unchanged.
                if (value is List<SubeModel> sub)
                {
                    model.islem_subesi = sub.Select(l => l.id).ToList();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the overlay and re-renders before the await so the overlay is visible while the
        /// active tab reloads.
        /// </summary>
        public async Task OnSubmit()
        {
            loader = true;
            StateHasChanged();
            // Replacing the request with a copy of its six filter fields gives model a new
            // reference and resets any other request properties to their defaults.
            model = new()
            {
                baslangic_tarih = model.baslangic_tarih,
                bitis_tarih = model.bitis_tarih,
                doviz_birimi = model.doviz_birimi,
                islem_subesi = model.islem_subesi,
                islem_turu = model.islem_turu,
                stok_turu = model.stok_turu
            };
            _filterChanged = true; // Mark that tabs need updates
            // Reloads only the tab on screen. Other opened tabs pick up the change when they are
            // next shown, because the flag stays set.
            await RefreshActiveTabData(); 
            loader = false;
            StateHasChanged();
        } 

        /// <summary>
        /// Turns every public property of the request into one detail row, then updates the saved
        /// filter with the same name or inserts a new one. It finally reloads the list and selects
        /// the stored filter. The API calls here are made without awaiting.
        /// </summary>
        private void SaveFilter()
        {
            var list = new List<FiltreDetModel>();
            // Reflection means any property later added to the request type is saved
            // automatically.
            var props = model.GetType().GetProperties();

            foreach (var prop in props)
            {
                // filtre_tur 1 marks a plain value stored via ToString. Lists are JSON-serialised
                // and marked 2: islem_subesi [3,5] becomes deger1 "[3,5]" with filtre_tur 2, a
                // doviz_birimi of 5 becomes "5" with filtre_tur 1, and a null value gives deger1
                // null with filtre_tur 1.
                int filterType = 1;
                var value = prop.GetValue(model);
                if (value != null)
                {
                    if (value is IList)
                    {
                        value = JsonConvert.SerializeObject(value);
                        filterType = 2;
                    }
                }
                list.Add(new()
                {
                    adi = prop.Name,
                    deger1 = value?.ToString(),
                    filtre_tur = filterType
                });
            }

            // Fetches this page's saved filters to find one with the same name. If the call fails,
            // existingFilter stays null and the filter is inserted as new.
            var result = Api.Get<List<FiltreModel>>("filtre", "getlist", ("sayfa", Id.ToString()));

            FiltreModel existingFilter = null;
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                {
                    // Matches by name only, taking the first hit.
                    existingFilter = result.Response?.ICERIK?.FirstOrDefault(f => f.master.kod == FiltreAdi);
                }
            }

            var _new = new FiltreModel()
            {
                master = new FiltreMasModel()
                {
                    kod = FiltreAdi,
                    sayfaadi = Id.ToString(),
                    tur = 2
                },
                detayList = list
            };

            // Carrying the existing master id over makes the update target the same record.
            if (existingFilter != null)
                _new.master.id = existingFilter.master.id;

            bool success = false;
            int? newFilterId = null;

            if (existingFilter != null)
            {
                // The update call reports success through DURUM; the bool payload is not read.
                var resultpost = Api.Put<bool>("filtre", "update", _new);
                if (resultpost.Status == HttpStatusCode.OK)
                {
                    if (resultpost.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                    {
                        success = true;
                    }
                }
            }
            else
            {
                // The insert call returns the new filter's id in ICERIK. It is kept so the new
                // filter can be selected after the list is reloaded.
                var resultpost = Api.Put<int>("filtre", "", _new);
                if (resultpost.Status == HttpStatusCode.OK)
                {
                    if (resultpost.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                    {
                        success = true;
                        // Capture the new filter ID
                        newFilterId = resultpost.Response.ICERIK;
                    }
                }
            }

            if (success)
            {
                // Reloads the list so it contains the stored filter with its server-assigned id.
                var resultget = Api.Get<List<FiltreModel>>("filtre", "getlist", ("sayfa", Id.ToString()));
                if (resultget.Status == HttpStatusCode.OK)
                {
                    if (resultget.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                    {
                        FilterList = resultget.Response?.ICERIK ?? new List<FiltreModel>();
                        if (existingFilter != null)
                        {
                            // Falls back to an empty FiltreModel if the saved id is not found in
                            // the reloaded list.
                            SelectedFilter = FilterList.Where(l => l.master.id == existingFilter.master.id).FirstOrDefault() ?? new();
                        }
                        else if (newFilterId.HasValue)
                        {
                            SelectedFilter = FilterList.Where(l => l.master.id == newFilterId.Value).FirstOrDefault() ?? new();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the one tab whose guid matches activeGuid, provided it has been opened and its
        /// reference captured. If nothing matches, no tab is refreshed. The loader is cleared in
        /// the finally block, so it is cleared even if the tab's refresh throws.
        /// </summary>
        private async Task RefreshActiveTabData()
        {
            try
            {
                // Each branch requires the guid match, the opened flag and a non-null reference; a
                // tab opened but not yet rendered is skipped.
                if (activeGuid == TabGuid_SubeSatislari && TabActive_SubeSatislari && subeSatislariRef != null)
                {
                    await subeSatislariRef.RefreshDataAsync();
                }
                else if (activeGuid == TabGuid_UrunGrupluSatislar && TabActive_UrunGrupluSatislar && urunGrupluSatislarRef != null)
                {
                    await urunGrupluSatislarRef.RefreshDataAsync();
                }
                else if (activeGuid == TabGuid_SubeTahsilatDagilimiDovizli && TabActive_SubeTahsilatDagilimiDovizli && subeTahsilatDagitimDovRef != null)
                {
                    await subeTahsilatDagitimDovRef.RefreshDataAsync();
                }
                else if (activeGuid == TabGuid_SubeOdemeDagilimiDovizli && TabActive_SubeOdemeDagilimDovizli && subeOdemeDagilimDovRef != null)
                {
                    await subeOdemeDagilimDovRef.RefreshDataAsync();
                }
                else if (activeGuid == TabGuid_SatisOrtalamalari && TabActive_SatisOrtalamalari && satisOrtalamalariRef != null)
                {
                    await satisOrtalamalariRef.RefreshDataAsync();
                }
                else if (activeGuid == TabGuid_AcikHesapSatislar && TabActive_AcikHesapSatislar && acikHesapSatislarRef != null)
                {
                    await acikHesapSatislarRef.RefreshDataAsync();
                }
                else if (activeGuid == TabGuid_AcikHesapTahsilatlar && TabActive_AcikHesapTahsilatlar && acikHesapTahsilatlarRef != null)
                {
                    await acikHesapTahsilatlarRef.RefreshDataAsync();
                }
            }
            finally
            {
                // Clearing here as well as in OnSubmit means a throwing refresh does not leave the
                // overlay up, provided the caller re-renders.
                loader = false;
            }
        }

        /// <summary>
        /// Called when switching back to a tab that is already mounted. It refreshes that tab only
        /// while a filter change is pending, and it leaves _filterChanged set. The caller has
        /// already checked the opened flag, so only the guid and the reference are tested here.
        /// </summary>
        private async Task HandleGrafikRaporTabActivation()
        {
            try
            {
                // Only refresh if filter has been changed
                if (_filterChanged)
                {
                    if (activeGuid == TabGuid_SubeSatislari && subeSatislariRef != null)
                    {
                        await subeSatislariRef.RefreshDataAsync();
                    }
                    else if (activeGuid == TabGuid_UrunGrupluSatislar && urunGrupluSatislarRef != null)
                    {
                        await urunGrupluSatislarRef.RefreshDataAsync();
                    }
                    else if (activeGuid == TabGuid_SubeTahsilatDagilimiDovizli && subeTahsilatDagitimDovRef != null)
                    {
                        await subeTahsilatDagitimDovRef.RefreshDataAsync();
                    }
                    else if (activeGuid == TabGuid_SubeOdemeDagilimiDovizli && subeOdemeDagilimDovRef != null)
                    {
                        await subeOdemeDagilimDovRef.RefreshDataAsync();
                    }
                    else if (activeGuid == TabGuid_SatisOrtalamalari && satisOrtalamalariRef != null)
                    {
                        await satisOrtalamalariRef.RefreshDataAsync();
                    }
                    else if (activeGuid == TabGuid_AcikHesapSatislar && acikHesapSatislarRef != null)
                    {
                        await acikHesapSatislarRef.RefreshDataAsync();
                    }
                    else if (activeGuid == TabGuid_AcikHesapTahsilatlar && acikHesapTahsilatlarRef != null)
                    {
                        await acikHesapTahsilatlarRef.RefreshDataAsync();
                    }
                }
            }
            finally
            {
                // Always set loader to false
                loader = false;
            }
        }

        /// <summary>
        /// Starts RefreshDataAsync on every opened tab with a captured reference, so the refreshes
        /// run concurrently, then waits for all of them. If no tab qualifies, it returns without
        /// awaiting.
        /// </summary>
        private async Task RefreshAllLoadedTabs()
        {
            var tasks = new List<Task>();

            if (TabActive_SubeSatislari && subeSatislariRef != null)
            {
                tasks.Add(subeSatislariRef.RefreshDataAsync());
            }
            if (TabActive_UrunGrupluSatislar && urunGrupluSatislarRef != null)
            {
                tasks.Add(urunGrupluSatislarRef.RefreshDataAsync());
            }
            if (TabActive_SubeTahsilatDagilimiDovizli && subeTahsilatDagitimDovRef != null)
            {
                tasks.Add(subeTahsilatDagitimDovRef.RefreshDataAsync());
            }
            if (TabActive_SubeOdemeDagilimDovizli && subeOdemeDagilimDovRef != null)
            {
                tasks.Add(subeOdemeDagilimDovRef.RefreshDataAsync());
            }
            if (TabActive_SatisOrtalamalari && satisOrtalamalariRef != null)
            {
                tasks.Add(satisOrtalamalariRef.RefreshDataAsync());
            }
            if (TabActive_AcikHesapSatislar && acikHesapSatislarRef != null)
            {
                tasks.Add(acikHesapSatislarRef.RefreshDataAsync());
            }
            if (TabActive_AcikHesapTahsilatlar && acikHesapTahsilatlarRef != null)
            {
                tasks.Add(acikHesapTahsilatlarRef.RefreshDataAsync());
            }

            if (tasks.Any())
            {
                // WhenAll completes after every refresh has finished and surfaces their exceptions
                // together.
                await Task.WhenAll(tasks);
            }
        }

        /// <summary>
        /// Refreshes every opened tab at once and then clears the filter-changed flag, so later tab
        /// switches no longer trigger reloads. The flag is not cleared if a refresh throws, because
        /// nothing here catches the exception.
        /// </summary>
        public async Task RefreshAllTabs()
        {
            loader = true;
            StateHasChanged();

            await RefreshAllLoadedTabs();

            _filterChanged = false;
            loader = false;
            StateHasChanged();
        }

        #endregion

        #region ComponentNavigator

        #region Variables
        /// <summary>
        /// Drives the LoadingPanelComponent's Visible parameter and is passed to each tab as
        /// Loader; the tabs can change it back through LoaderChanged.
        /// </summary>
        protected bool loader { get; set; } 
        #endregion

        #region Methods
        /// <summary>
        /// Switches the visible tab. Clicking the current tab only clears the loader. An already
        /// opened tab is reloaded through HandleGrafikRaporTabActivation if the filter has changed.
        /// An unopened tab is flagged as opened so RenderTabPane mounts it on the re-render below.
        /// In that first-open case nothing in this method clears the loader, so it stays visible
        /// until CloseLoader or a tab's LoaderChanged callback turns it off.
        /// </summary>
        private async void changeActiveGuid(string guid)
        {
            if (guid != activeGuid)
            {
                // Rendering before activeGuid changes shows the overlay while the headers still
                // highlight the old tab.
                loader = true;
                StateHasChanged();

                activeGuid = guid;

                if (guid == TabGuid_SubeSatislari)
                {
                    if (TabActive_SubeSatislari)
                    {
                        // The loader is cleared again after the call because the awaited call
                        // finishes after the overlay was shown.
                        await HandleGrafikRaporTabActivation();
                        loader = false;
                    }
                    else
                    {
                        // No refresh call is made here: the component does not exist yet and is
                        // created on the StateHasChanged at the end.
                        TabActive_SubeSatislari = true;
                    }
                }
                else if (guid == TabGuid_UrunGrupluSatislar)
                {
                    if (TabActive_UrunGrupluSatislar)
                    {
                        await HandleGrafikRaporTabActivation();
                        loader = false;
                    }
                    else
                    {
                        TabActive_UrunGrupluSatislar = true;
                    }
                }
                else if (guid == TabGuid_SubeTahsilatDagilimiDovizli)
                {
                    if (TabActive_SubeTahsilatDagilimiDovizli)
                    {
                        await HandleGrafikRaporTabActivation();
                        loader = false;
                    }
                    else
                    {
                        TabActive_SubeTahsilatDagilimiDovizli = true;
                    }
                }
                else if (guid == TabGuid_SubeOdemeDagilimiDovizli)
                {
                    if (TabActive_SubeOdemeDagilimDovizli)
                    {
                        await HandleGrafikRaporTabActivation();
                        loader = false;
                    }
                    else
                    {
                        TabActive_SubeOdemeDagilimDovizli = true;
                    }
                }
                else if (guid == TabGuid_SatisOrtalamalari)
                {
                    if (TabActive_SatisOrtalamalari)
                    {
                        await HandleGrafikRaporTabActivation();
                        loader = false;
                    }
                    else
                    {
                        TabActive_SatisOrtalamalari = true;
                    }
                }
                else if (guid == TabGuid_AcikHesapSatislar)
                {
                    if (TabActive_AcikHesapSatislar)
                    {
                        await HandleGrafikRaporTabActivation();
                        loader = false;
                    }
                    else
                    {
                        TabActive_AcikHesapSatislar = true;
                    }
                }
                else if (guid == TabGuid_AcikHesapTahsilatlar)
                {
                    if (TabActive_AcikHesapTahsilatlar)
                    {
                        await HandleGrafikRaporTabActivation();
                        loader = false;
                    }
                    else
                    {
                        TabActive_AcikHesapTahsilatlar = true;
                    }
                }
            }
            else
            {
                // Clicking the tab that is already shown just hides any overlay.
                loader = false;
            }

            StateHasChanged();
        }

        /// <summary>
        /// Public so that a tab component can hide the shared overlay and re-render the page after
        /// loading.
        /// </summary>
        public void CloseLoader()
        {
            loader = false;
            StateHasChanged();
        }
        #endregion

        #endregion

        #region Layout

        /// <summary>
        /// Builds the page by hand: the tab header list, then the filter panel inside a
        /// CascadingValue that provides FilterContext, then the tab bodies inside the loading
        /// panel, and finally the message box. The helpers open their own regions, so each can
        /// restart its sequence numbers at zero without colliding with these.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mb-0");
            builder.OpenElement(2, "ul");
            builder.AddAttribute(3, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            RenderTabHeader(builder, 4, TabGuid_SubeSatislari, "subesatislaridovizli");
            RenderTabHeader(builder, 5, TabGuid_UrunGrupluSatislar, "urungruplusatislar");
            RenderTabHeader(builder, 6, TabGuid_SubeTahsilatDagilimiDovizli, "subetahsilatdagilimidovizli");
            RenderTabHeader(builder, 7, TabGuid_SubeOdemeDagilimiDovizli, "subeodemedagilimidovizli");
            RenderTabHeader(builder, 8, TabGuid_SatisOrtalamalari, "satisortalamalari");
            RenderTabHeader(builder, 9, TabGuid_AcikHesapSatislar, "acikhesapsatislar");
            RenderTabHeader(builder, 10, TabGuid_AcikHesapTahsilatlar, "acikhesaptahsilatlar");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<CascadingValue<FilterContextModel>>(11);
            builder.AddComponentParameter(12, "Value", FilterContext);
            builder.AddComponentParameter(13, "ChildContent", (RenderFragment)RenderFilterSection);
            builder.CloseComponent();

            // The tab bodies are this panel's child content, so the overlay covers the tabs but
            // not the headers or the filter panel.
            builder.OpenComponent<LoadingPanelComponent>(14);
            builder.AddComponentParameter(15, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(16, "ZIndex", (int?)10);
            builder.AddComponentParameter(17, "Visible", loader);
            // Keeps loader in step when the panel itself changes its visibility.
            builder.AddComponentParameter(18, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { loader = value; }));
            builder.AddComponentParameter(19, "ChildContent", (RenderFragment)RenderTabContent);
            builder.CloseComponent();

            builder.OpenComponent<MessageBox>(20);
            // Captures the rendered MessageBox into the field so code can call it after the first
            // render.
            builder.AddComponentReferenceCapture(21, component => MessageBox = (MessageBox)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one header item. A click on the li switches tabs, and the anchor gets the
        /// "active" class when guid is the current tab. The href "#guid" points at the pane whose
        /// id RenderTabPane sets to the same guid.
        /// </summary>
        private void RenderTabHeader(RenderTreeBuilder builder, int sequence, string guid, string textKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(guid)));
            builder.OpenElement(3, "a");
            builder.AddAttribute(4, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 " + (activeGuid == guid ? "active" : ""));
            builder.AddAttribute(5, "href", "#" + guid);
            builder.AddContent(6, (string)Localizer[textKey]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderFilterSection(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "filter-section filter-animate-in");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "filter-grid");
            // Each filter writes straight into model through its setter lambda; nothing reaches
            // the tabs until the Filtrele button runs OnSubmit.
            RenderDateFilter(builder, 4, "baslangictarihi", "Başlangıç Tarihi", model.baslangic_tarih, e => model.baslangic_tarih = e);
            RenderDateFilter(builder, 5, "bitistarihi", "Bitiş Tarihi", model.bitis_tarih, e => model.bitis_tarih = e);
            RenderSubeFilter(builder, 6);
            // The operation-type and stock-type filters share one helper and differ only in their
            // lookup dictionary and the request list they read and write.
            RenderKeyValueFilter(builder, 7, "islemturu", Filtre_İslemTurleri, () => model.islem_turu, e => model.islem_turu = e);
            RenderKeyValueFilter(builder, 8, "stokturu", Filtre_StokTurleri, () => model.stok_turu, e => model.stok_turu = e);
            RenderDovizFilter(builder, 9);
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "filter-actions");
            builder.OpenElement(12, "button");
            builder.AddAttribute(13, "type", "button");
            builder.AddAttribute(14, "class", "filter-btn filter-btn-primary");
            builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSubmit));
            builder.AddMarkupContent(16, "<i class=\"fas fa-search\"></i> Filtrele");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders a date filter whose collapsed header shows the chosen date as
        /// day.month.four-digit year. DateTime.MinValue is treated as "no date chosen" and shows
        /// the localised "seciniz" text instead. The DateTime input inside writes back through
        /// valueChanged.
        /// </summary>
        private void RenderDateFilter(RenderTreeBuilder builder, int sequence, string captionKey, string label, DateTime value, Action<DateTime> valueChanged)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "filter-item");
            builder.OpenComponent<CustomFilterComponent<int>>(2);
            builder.AddComponentParameter(3, "Caption", (string)Localizer[captionKey]);
            builder.AddComponentParameter(4, "UseHeaderText", true);
            builder.AddComponentParameter(5, "HeaderText", value != DateTime.MinValue ? value.ToString("dd.MM.yyyy") : (string)Localizer["seciniz"]);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<QUAVINEXInput<DateTime>>(7);
                content.AddComponentParameter(8, "Type", InputGroupType.Date);
                content.AddComponentParameter(9, "DivCssClass", "w-100");
                content.AddComponentParameter(10, "Label", label);
                content.AddComponentParameter(11, "Value", value);
                content.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, valueChanged));
                content.AddComponentParameter(13, "CssClass", "form-control");
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the multi-select branch filter. The header lists the selected branch names
        /// joined with ", ", or the localised "tumu" text when none is selected. Changes go through
        /// selectedsubelist, so only ids are stored in the request.
        /// </summary>
        private void RenderSubeFilter(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "filter-item");
            builder.OpenComponent<CustomFilterComponent<int>>(2);
            builder.AddComponentParameter(3, "Caption", (string)Localizer["sube"]);
            builder.AddComponentParameter(4, "UseHeaderText", true);
            var secilenSubeler = selectedsubelist as IEnumerable<object>;
            builder.AddComponentParameter(5, "HeaderText", secilenSubeler != null && secilenSubeler.Cast<SubeModel>().Any()
                ? string.Join(", ", secilenSubeler.Cast<SubeModel>().Select(l => l.adi))
                : (string)Localizer["tumu"]);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<QuavinexDropdownBox<SubeModel>>(7);
                content.AddComponentParameter(8, "ValueFieldName", "id");
                content.AddComponentParameter(9, "TextFieldName", "adi");
                content.AddComponentParameter(10, "ListBoxData", SubeList);
                content.AddComponentParameter(11, "SelectedValues", (selectedsubelist as IEnumerable<object>)?.Cast<SubeModel>());
                // Lists longer than 50 branches switch to virtual rendering; 50 or fewer are
                // rendered in full.
                content.AddComponentParameter(12, "ListboxRenderMode", SubeList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                content.AddComponentParameter(13, "SelectionMode", ListBoxSelectionMode.Multiple);
                content.AddComponentParameter(14, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, e =>
                {
                    // The dropdown's selection is cast to List<SubeModel>, which is the only type
                    // the selectedsubelist setter accepts.
                    selectedsubelist = (List<SubeModel>)e;
                    StateHasChanged();
                }));
                content.AddComponentParameter(15, "CloseOnSelected", false);
                content.AddComponentParameter(16, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                content.AddComponentParameter(17, "ShowDropdownButton", true);
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a multi-select over a code-to-caption dictionary. selected reads the request's
        /// code list and selectedChanged writes a new one. A null dictionary key is treated as 0
        /// through GetValueOrDefault in both directions.
        /// </summary>
        private void RenderKeyValueFilter(RenderTreeBuilder builder, int sequence, string captionKey, Dictionary<int?, string> source, Func<List<int>> selected, Action<List<int>> selectedChanged)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "filter-item");
            builder.OpenComponent<CustomFilterComponent<int>>(2);
            builder.AddComponentParameter(3, "Caption", (string)Localizer[captionKey]);
            builder.AddComponentParameter(4, "UseHeaderText", true);
            // Header text joins captions in the dictionary's order, not in selection order. For
            // example, islem_turu [10,11] shows the caption for 11 first, because 11 was added to
            // Filtre_İslemTurleri before 10.
            builder.AddComponentParameter(5, "HeaderText", selected() != null && selected().Any()
                ? string.Join(", ", source.Where(l => selected().Contains(l.Key.GetValueOrDefault())).Select(l => l.Value))
                : (string)Localizer["tumu"]);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<QuavinexDropdownBox<KeyValuePair<int?, string>>>(7);
                content.AddComponentParameter(8, "ValueFieldName", "Key");
                content.AddComponentParameter(9, "TextFieldName", "Value");
                content.AddComponentParameter(10, "ListBoxData", source);
                // The selected pairs are rebuilt from the current list on each render, so the
                // dropdown reflects the request rather than holding its own state.
                content.AddComponentParameter(11, "SelectedValues", source.Where(l => selected().Contains(l.Key.GetValueOrDefault())));
                content.AddComponentParameter(12, "ListboxRenderMode", ListRenderMode.Entire);
                content.AddComponentParameter(13, "SelectionMode", ListBoxSelectionMode.Multiple);
                content.AddComponentParameter(14, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, e =>
                {
                    // Keeps only the keys of the chosen pairs, so the request stores codes such as
                    // [11,70], not captions.
                    selectedChanged(((IEnumerable<KeyValuePair<int?, string>>)e).Select(l => l.Key.GetValueOrDefault()).ToList());
                    StateHasChanged();
                }));
                content.AddComponentParameter(15, "CloseOnSelected", false);
                content.AddComponentParameter(16, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                content.AddComponentParameter(17, "ShowDropdownButton", true);
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the single-select currency filter bound to model.doviz_birimi. The header shows
        /// the matching caption, or an empty string when the current value is not a key in
        /// Filtre_DovizBirimi.
        /// </summary>
        private void RenderDovizFilter(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "filter-item");
            builder.OpenComponent<CustomFilterComponent<int?>>(2);
            builder.AddComponentParameter(3, "Caption", (string)Localizer["dovizturu"]);
            builder.AddComponentParameter(4, "UseHeaderText", true);
            // The int value converts to int? for the lookup, so a value of 5 matches the key 5.
            builder.AddComponentParameter(5, "HeaderText", Filtre_DovizBirimi.TryGetValue(model.doviz_birimi, out var dovizAdi) ? dovizAdi : string.Empty);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<Client.Components.ComboBoxInput<KeyValuePair<int?, string>, int>>(7);
                content.AddComponentParameter(8, "AllowSearch", false);
                content.AddComponentParameter(9, "DivCssClass", "col-12");
                content.AddComponentParameter(10, "LabelCssClass", "d-none");
                content.AddComponentParameter(11, "TextFieldName", "Value");
                content.AddComponentParameter(12, "ValueFieldName", "Key");
                content.AddComponentParameter(13, "Data", Filtre_DovizBirimi);
                content.AddComponentParameter(14, "CssClass", "w-100 p-2 form-control d-flex");
                content.AddComponentParameter(15, "Value", model.doviz_birimi);
                content.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { model.doviz_birimi = value; }));
                content.AddComponentParameter(17, "ValueExpression", (System.Linq.Expressions.Expression<Func<int>>)(() => model.doviz_birimi));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one pane per tab in the same order as the headers. Each pane gets a lambda that
        /// stores the created component into the matching reference field.
        /// </summary>
        private void RenderTabContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tab-content");
            builder.AddAttribute(2, "id", "myTabContent");
            RenderTabPane<SubeSatislari>(builder, 3, TabGuid_SubeSatislari, "SubeSatislari", TabActive_SubeSatislari, component => subeSatislariRef = component);
            RenderTabPane<UrunGrupluSatislar>(builder, 4, TabGuid_UrunGrupluSatislar, "UrunGrupluSatislar", TabActive_UrunGrupluSatislar, component => urunGrupluSatislarRef = component);
            RenderTabPane<SubeTahsilatDagitimDov>(builder, 5, TabGuid_SubeTahsilatDagilimiDovizli, "SubeTahsilatDagilimiDovizli", TabActive_SubeTahsilatDagilimiDovizli, component => subeTahsilatDagitimDovRef = component);
            RenderTabPane<SubeOdemeDagilimiDov>(builder, 6, TabGuid_SubeOdemeDagilimiDovizli, "SubeOdemeDagilimiDovizli", TabActive_SubeOdemeDagilimDovizli, component => subeOdemeDagilimDovRef = component);
            RenderTabPane<SatisOrtalamalari>(builder, 7, TabGuid_SatisOrtalamalari, "SatisOrtalamalari", TabActive_SatisOrtalamalari, component => satisOrtalamalariRef = component);
            RenderTabPane<AcikHesapSatislar>(builder, 8, TabGuid_AcikHesapSatislar, "AcikHesapSatislari", TabActive_AcikHesapSatislar, component => acikHesapSatislarRef = component);
            RenderTabPane<AcikHesapTahsilatlar>(builder, 9, TabGuid_AcikHesapTahsilatlar, "AcikHesapTahsilatlar", TabActive_AcikHesapTahsilatlar, component => acikHesapTahsilatlarRef = component);
            builder.CloseElement();
        }

        /// <summary>
        /// Emits a pane div for every tab, but only creates the tab component once the tab is the
        /// current one or has been opened before. After that the component stays mounted when
        /// hidden and keeps its state. The component receives the shared data, this page, and the
        /// loader value with a callback that writes changes back.
        /// </summary>
        private void RenderTabPane<TTab>(RenderTreeBuilder builder, int sequence, string guid, string labelledBy, bool tabActive, Action<TTab> captureRef) where TTab : IComponent
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            // Visibility is controlled purely by the "show active" classes; hidden panes stay in
            // the DOM.
            builder.AddAttribute(1, "class", "tab-pane fade mb-sm-5 " + (activeGuid == guid ? "show active" : ""));
            builder.AddAttribute(2, "id", guid);
            builder.AddAttribute(3, "role", "tabpanel");
            builder.AddAttribute(4, "aria-labelledby", labelledBy);
            // The activeGuid check lets the initially active tab render before its opened flag is
            // consulted.
            if (activeGuid == guid || tabActive)
            {
                builder.OpenComponent<TTab>(5);
                builder.AddComponentParameter(6, "GrafikSatis", GrafikSatisData);
                builder.AddComponentParameter(7, "GrafikRaporPage", this);
                builder.AddComponentParameter(8, "Loader", loader);
                builder.AddComponentParameter(9, "LoaderChanged", EventCallback.Factory.Create<bool>(this, value => { loader = value; }));
                // The reference is re-captured on each render of the component, so the field
                // always holds the live instance used by the refresh methods.
                builder.AddComponentReferenceCapture(10, component => captureRef((TTab)component));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        #endregion

        #region Events

        /// <summary>
        /// Sets the title, opens the branch-sales tab by default, fills the filter lookups and
        /// loads this page's saved filters. Everything here runs before the first render, so the
        /// first tab is mounted immediately.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            Title = Localizer["grafikselsatisraporu"];
            // Setting both the active guid and the opened flag lets the first tab mount without
            // going through changeActiveGuid, and it is the only tab that does.
            activeGuid = TabGuid_SubeSatislari;
            TabActive_SubeSatislari = true;

            // Keys are the codes stored in model.islem_turu and model.stok_turu; the values are
            // localised captions shown in the dropdowns and headers.
            Filtre_İslemTurleri = new Dictionary<int?, string>()
            {
                {11,Localizer["toptansatisfaturasi"] },
                {88,Localizer["gidermakbuzu"] },
                {121,Localizer["ihracatfaturasi"] },
                {75,Localizer["onsatisfaturasi"] },
                {10,Localizer["perakendesatisfaturasi"] },
                {12,Localizer["perakendesatisiadefaturasi"] },
                {123,Localizer["possatisfaturasi"] },
                {124,Localizer["possatisfisi"] },
                {70,Localizer["satisfisi"] },
                {13,Localizer["toptansatisiadefaturasi"] },
                {16,Localizer["verilenfiyatfarkifaturasi"] },
                {14,Localizer["verilenhizmetfaturasi"] },
                {15,Localizer["verilenproformafaturasi"] },

            };  
            
            Filtre_StokTurleri = new Dictionary<int?, string>()
            {
                { 1 , Localizer["malzeme"] },
                { 2 , Localizer["mamul"] },
                { 3 , Localizer["yymamul"] },
                { 4 , Localizer["hammadde"] },
                { 6 , Localizer["paket"] },
                { 8 , Localizer["indirim"] },
                { 9 , Localizer["depozit"] },
                { 10 , Localizer["demirbaş"] },
                { 11 , Localizer["eser"] },
            };

            Filtre_DovizBirimi = new Dictionary<int?, string>()
            {
                { 0 , "TRY" },
                { 1 , "GBP" },
                { 2 , "NOK" },
                { 3 , "SAR" },
                { 4 , "TRY" },
                { 5 , "USD" }
            };

            // If the saved-filter call fails, FilterList keeps its empty default.
            var result = Api.Get<List<FiltreModel>>("filtre", "getlist", ("sayfa", Id.ToString()));
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                {
                    FilterList = result.Response?.ICERIK ?? new List<FiltreModel>();
                }
            }

            return base.OnInitializedAsync();
        }

       

        /// <summary>
        /// After every render, if a tab layout is present, the page is handed to it through
        /// RefreshPage.
        /// </summary>
        protected override void OnAfterRender(bool firstrender)
        {
            TabPageLayout page = TabPageManager.GetTabLayout();
            if (page != null)
                page.RefreshPage(this);

            base.OnAfterRender(firstrender);
        }
        /// <summary>
        /// Loads the branch list on a background task and then selects every branch, so the request
        /// starts filtered to all branches. The task is not awaited, so this method returns before
        /// the list arrives. StateHasChanged is not called, so the branch filter shows the loaded
        /// list on a later render.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            var id = e.Parameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            Task.Run(() =>
            {
                SubeList = Client.Utilities.ApiManager.GetSubeList(Api);
                // Assigning the whole list through the setter copies every branch id into
                // model.islem_subesi.
                selectedsubelist = SubeList;
            });


        }

        #endregion
    }
}
