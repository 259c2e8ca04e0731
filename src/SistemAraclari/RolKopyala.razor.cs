/*
 * Shows a copy of an existing role inside a tab layout. It reuses the Rol page's markup and
 * editing state, and adds a custom footer with save, select-all and close buttons. After the first
 * render it reads the source role's "id" from PageParameters and fetches that role from the API.
 * The fetched role goes into the inherited rol field with its id cleared and a fresh kod, and the
 * page then redraws. The footer is built in OnInitialized, so it exists before the tab layout
 * first draws the page, while the role data only arrives once the first render has finished.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net;

namespace Client.Pages.SistemAraclari
{
    public class RolKopyala : Rol, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Sayfa Verileri
        /// </summary>
        public string Title { get; set; } = "Rol Kopyala";
        /// <summary>
        /// Fixed key for this page within the tab layout, unlike Title, which OnInitialized
        /// replaces with the localized "rol" text.
        /// </summary>
        public string Id { get; set; } = "rol_kopyala";

        /// <summary>
        /// Sayfa Değerleri
        /// </summary>
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true; // Çoklu sayfalarda tek seferlik gösterim
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom; // Sayfanın footer görünümü

        /// <summary>
        /// Backing field for FooterFragment; it stays null until OnInitialized assigns the footer.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// ITabLayoutPage Verileri
        /// </summary>

        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
        [Inject] Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; } = null!;
        [Inject] Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; } = null!;
        [Inject] DateTimeService DateTimeService { get; set; } = null!;
        [Inject] IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] AuthStateMonitorService? AuthMonitor { get; set; } = null!;
        [Inject] ParametreService parametreler { get; set; } = null!;
        [Inject] NavigationManager Navigation { get; set; } = null!;
        [Inject] Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] ApiService Api { get; set; } = null!;
        [Inject] LoadingManager LoadingManager { get; set; } = null!;
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;

        /// <summary>
        /// Aktifken hangi Footer Buttonların görüneceğini ayarlamak için kullanılır
        /// Ör ; bu sayfa açık tabPageda ise Yeni Kaydet ve iptal gözükmez
        /// </summary>
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        /// <summary>
        /// TabLayout ile başka sayfalara parametre aktarmak için kullanılır
        /// Bu sayfadan Ust kısmındaki verileri alır
        /// </summary>
        public Dictionary<string, object?> PageParameters { get; set; }

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Adds no markup of its own, so the page draws exactly what Rol draws.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            base.BuildRenderTree(__builder);
        }

        protected override void OnInitialized()
        {
            // Sets the inherited activeGuid to TabGuid_IslemYetkileri before the columns are
            // configured and the base initializer runs.
            activeGuid = TabGuid_IslemYetkileri;

            /// sütunlarda ki özellikleri ayarla
            InitializeColumnConfigs();

            Title = Localizer["rol"];
            // Because FooterType is Custom, the tab layout draws this fragment in place of its
            // standard footer buttons. The sequence numbers are fixed literals, so the renderer
            // can match the three buttons from one render to the next.
            FooterFragment = context => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", (string)Localizer["kaydet"]);
                __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(8);
                __builder.AddComponentParameter(9, "TooltipText", (string)Localizer["tumunusec"]);
                __builder.AddComponentParameter(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(11, "IconCssClass", "fas fa-check fs-4");
                __builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, TumunuSec));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(14);
                __builder.AddComponentParameter(15, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(16, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(17, "IconCssClass", "fas fa-times fs-4");
                // Looks up the enclosing tab layout and, only when one is found, asks it to close
                // this page. With no layout present, the click does nothing.
                __builder.AddComponentParameter(18, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var parentPage = TabPageManager.GetTabLayout(); if (parentPage != null) { await parentPage.ClosePage(this, true); } }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };
            base.OnInitialized();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // A missing "id" key yields a default pair with a null value, so id becomes null
                // and the whole load is skipped.
                var id = PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
                if (!string.IsNullOrEmpty(id))
                {
                    // Send returns its result directly, without an await. The role is only used
                    // when the HTTP status is OK and DURUM matches the success message.
                    var res = Api.Send<RolModel>(EndPoints.RolGet, new System.ValueTuple<string, string>("id", id));
                    if (res.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                        {
                            // A null ICERIK is swapped for a new RolModel. The id check below then
                            // decides whether anything is copied.
                            RolModel rolModel = res.Response.ICERIK ?? new RolModel();
                            if (rolModel.id > 0)
                            {
                                rol = rolModel;
                                // Clearing id keeps every copied field but drops the source
                                // record's key from the object being edited.
                                rol.id = 0;
                                // The new code is the next a_id in quavinex_roles as GetMaxSayi
                                // answers it (the largest plus one, as its other callers take it);
                                // a maximum of 41 gives "42".
                                rol.kod = ApiManager.GetMaxSayiTablo(Api, "quavinex_roles", "a_id");
                                // Changes made in OnAfterRenderAsync do not trigger a render on
                                // their own. This call redraws the page with the copied role.
                                await InvokeAsync(StateHasChanged);
                            }
                        }
                    }
                }
            }
            // This runs on every render, whether or not a role was loaded.
            await base.OnAfterRenderAsync(false);
        }

        public void Dispose()
        {
        }
    }
}
