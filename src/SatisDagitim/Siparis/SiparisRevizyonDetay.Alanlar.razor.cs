/*
 * Holds the injected services, per-instance tab identifiers, order header and detail data, and the
 * members that the tab layout contract requires for an order revision page. During initialization,
 * the default title is replaced with a localized resource value.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Attributes;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor.Internal;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.BarCode.Native;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.SatisDagitim.Siparis
{
    public partial class SiparisRevizyonDetay : ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Blazor fills these [Inject] properties from the DI container after construction and
        /// before OnInitializedAsync runs. They can be used from initialization onward, but not in
        /// field initializers.
        /// </summary>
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
        IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Each tab identifier comes from Extensions.GenerateGuid when the component instance is
        /// constructed, so the values stay fixed for the lifetime of this page instance.
        /// </summary>
        protected string TabGuid_Siparis = Extensions.GenerateGuid();
        protected string TabGuid_Detay = Extensions.GenerateGuid();
        protected string TabGuid_Cari = Extensions.GenerateGuid();
        protected string TabGuid_Firma = Extensions.GenerateGuid();
        protected string TabGuid_BelgeBag = Extensions.GenerateGuid();
        protected string TabGuid_Sevkiyat = Extensions.GenerateGuid();
        #region Header Properties
        /// <summary>
        /// Both start as empty objects, so markup that renders before any data is loaded sees an
        /// empty list and a blank model instead of null.
        /// </summary>
        protected List<AlinanSiparisDetayResultModel> SiparisDetDataSource { get; set; } = new();
        protected SiparisRevBilgiMasterModel Siparis { get; set; } = new();

        /// <summary>
        /// All three integers default to 2 for each new instance.
        /// </summary>
        protected int KBS = 2;
        protected int BRF_BASAMAK = 2;
        protected int BASAMAK = 2;
        #endregion
        public string Title { get; set; } = "Sipariş Revizyonu";
        public string Id { get; set; } = "siparis_revizyon";
        /// <summary>
        /// Tells the tab layout to show approve, reject and close buttons in this page's footer.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.ApproveRejectClose;
        public ITabLayoutPage Parent { get; set; }

        public Guid GUID { get; set; }

        /// <summary>
        /// Read-only and always true; because it has no setter, the tab layout can read it but
        /// cannot change it.
        /// </summary>
        public bool SinglePage { get { return true; } }

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public Dictionary<string, object> PageParameters { get; set; } = new();

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// A direct pass-through to the backing field: setting it stores the fragment and does
        /// nothing else, with no re-render triggered.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get { return _footerFragment; } set { _footerFragment = value; } }

        public bool FromPopup { get; set; }

        /// <summary>
        /// There is no await here, so this completes synchronously. If the resource key is missing,
        /// IStringLocalizer returns the key name itself, and that becomes the title.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["siparisrevizyon"];
        }

      
        public void Dispose()
        {

        }
    }
}
