/*
 * A Blazor tab page that shows the e-commerce order integrations and marks which ones are active.
 * During initialization it localizes the tab title, requests the marketplace list from the API,
 * and sets the flag on each local integration entry whose code appears in that list. Popup
 * selection callbacks are collected in a list, run in order with the selected item, and then
 * discarded.
 */
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Models.Api;
using Timer = System.Timers.Timer;

namespace Client.Pages.ETicaret.Siparisler;

public partial class ETicaretSiparisler : ComponentBase, ITabLayoutPage, IDisposable
{
    // parametreler
    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject]
    private PermissionManager permissionManager { get; set; }
    [Inject]
    private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject]
    private MessageBoxManager messageBoxManager { get; set; }
    [Inject]
    private AuthenticationStateProvider authProvider { get; set; }
    [Inject]
    private HttpClient HttpClient { get; set; }
    [Inject]
    private TabLayoutManager TabPageManager { get; set; }

    [Inject]
    private EnumService EnumService { get; set; }
    [Inject]
    private DateTimeService DateTimeService { get; set; }
    [Inject]
    private IJSRuntime JsRuntime { get; set; }
    [Inject]
    private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject]
    private ParametreService parametreler { get; set; }
    [Inject]
    private NavigationManager Navigation { get; set; }
    [Inject]
    private ShortcutManager ShortcutManager { get; set; }

    [Inject]
    private ApiService Api { get; set; }

    [Inject]
    private LoadingManager LoadingManager { get; set; }
    [Inject]
    private IKTTheme KTTheme { get; set; }

    public ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; }
    public string Title { get; set; } = "E-Ticaret Siparişler";
    public string Id { get; set; } = "eticaretsiparisler";
    /// <summary>
    /// The getter always returns true, so nothing assigned elsewhere can change it.
    /// </summary>
    public bool SinglePage { get { return true; } }
    public Client.Components.Models.TabPageFooterType FooterType { get; set; } = Client.Components.Models.TabPageFooterType.None;
    public Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; }
    
    private RenderFragment<Client.Components.Models.TabPageLayoutFooterCreatingContext> _footerFragment;
    public RenderFragment<Client.Components.Models.TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment;set => _footerFragment = value; }
    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
    public bool FromPopup { get; set; }
    /// <summary>
    /// The default of 0 matches no key in Entegrations, whose keys run from 1 to 6.
    /// </summary>
    public int activeEntegration { get; set; } = 0;

    protected string TabGuid_Active = Client.Utilities.Extensions.GenerateGuid();
    protected string TabGuid_Deactive = Client.Utilities.Extensions.GenerateGuid();

    /// <summary>
    /// Each tuple holds a display name, a code that is compared with the API's a_kod values, a logo
    /// path, and a flag. The flag starts at 0 and is set to 1 in OnInitializedAsync when the API
    /// returns that code.
    /// </summary>
    public Dictionary<int, Tuple<string,string,string,int>> Entegrations { get; set; } = new()
    {
        {1, Tuple.Create("QUAVINEX Pazaryeri", "JTSTK", "/assets/images/eticaret/quavinex_pazaryeri_logo.png", 0) },
        {2, Tuple.Create("Trendyol Market", "TRNDMRKT", "/assets/images/eticaret/trendyol_hizli_market_logo.png", 0) },
        {3, Tuple.Create("Pobol", "POBOL", "/assets/images/eticaret/pobol_logo.jpg", 0) },
        {4, Tuple.Create("Şarj.Net", "TURPAK", "/assets/images/eticaret/sarj_net_logo.jpg", 0) },
        {5, Tuple.Create("Ticimax", "TCMX", "/assets/images/eticaret/ticimax_logo.png", 0) },
        {6, Tuple.Create("Ideasoft", "IDEASOFT", "/assets/images/eticaret/ideasoft_logo.png", 0) },
    };
    /// <summary>
    /// The method is marked async but contains no await, so it clears the list synchronously and
    /// returns a completed task.
    /// </summary>
    public async Task ClearPopupSelectedFunctions()
    {
        PageSelectBox_PopupSelectFunctions.Clear();
    }
    /// <summary>
    /// The callbacks run one after another, and each is awaited before the next starts. If a
    /// callback throws, the exception propagates before the Clear call below, so the list keeps its
    /// entries.
    /// </summary>
    public async Task OnPopupItemSelected<TData>(TData data)
    {
        // İlgili tüm metotları sırayla çalıştırıyoruz.
        foreach (var function in PageSelectBox_PopupSelectFunctions)
        {
            await function(data);
        }

        // Çalıştırdıktan sonra listeyi temizliyoruz.
        PageSelectBox_PopupSelectFunctions.Clear();
    }
    protected override async Task OnInitializedAsync()
    {
        await Task.Delay(0);
        Title = Localizer["eticaretsiparisler"];
        // The call result is used directly, without await. Its Status and Response are read
        // synchronously.
        var entegrasyonlar = Api.Send<List<PazarYeriModel>>(Client.Utilities.EndPoints.PazarYeriGetList);
        if (entegrasyonlar.Status == System.Net.HttpStatusCode.OK)
        {
            // Flags are updated only when the HTTP status is OK and DURUM matches the success
            // message. In any other case every flag stays 0.
            if (entegrasyonlar.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI))
            {
                // A null ICERIK is treated as an empty list, so no entry changes.
                foreach (var x in entegrasyonlar.Response?.ICERIK ?? new())
                {
                    if (Entegrations.Any(l => l.Value.Item2 == x.a_kod))
                    {
                        var kay = Entegrations.First(l => l.Value.Item2 == x.a_kod);
                        // Tuples are immutable, so the whole entry is replaced with a copy whose
                        // last item is 1. For example, when an a_kod of "TCMX" is returned, key 5
                        // becomes ("Ticimax", "TCMX", its logo path, 1). Codes with no matching
                        // entry are ignored.
                        Entegrations[kay.Key] = Tuple.Create(kay.Value.Item1, kay.Value.Item2, kay.Value.Item3, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The body is empty, so disposing the component releases nothing.
    /// </summary>
    public void Dispose()
    {
    }
}
