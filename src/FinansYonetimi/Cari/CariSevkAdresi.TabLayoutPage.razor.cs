/*
 * Injected services, the ITabLayoutPage members the tab layout reads, and the popup-selection
 * callbacks. New opens an empty address tied to the current account. OnPopupItemSelected runs each
 * registered callback once and then clears the list.
 */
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
using DevExpress.CodeParser;
using DevExpress.Data;
using DevExpress.DataAccess.Native.Web;
using DevExpress.XtraReports.Parameters;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net.Http;
using static QUAVINEXModels.Utilities.EnumsHelper;

namespace Client.Pages.FinansYonetimi.Cari
{
    public partial class CariSevkAdresi : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Inject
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
        #endregion

        #region Page Values
        public string Title { get; set; } = "Cari";
        public string Id { get; set; } = "cari_page";
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Reported to the tab layout as a single-instance page.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Crud;
        /// <summary>
        /// LoadGridData and New read the "cariid" key from these parameters.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// OnCreatingPage assigns this; until then FooterFragment returns null.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        /// <summary>
        /// Callbacks run in the order they were added when a popup returns an item.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = [];
        /// <summary>
        /// When true, selecting a row returns it to the caller, and the footer adds a select
        /// button.
        /// </summary>
        public bool FromPopup { get; set; } = false;
        #endregion

        #region Methods
        /// <summary>
        /// With cariid "42", the editor gets a model with a_id 42, a_sira -1 and a_adrestur 1.
        /// Without the key, a_id is 0.
        /// </summary>
        protected void New()
        {
            int id = Convert.ToInt32(this.PageParameters?.FirstOrDefault(l => l.Key == "cariid").Value ?? "0");
            CariSevkAdresiKayit?.Init(new CariAdresModel() { a_sira = -1, a_adrestur = 1, a_id = id });
        }

        /// <summary>
        /// This contains no await, so it runs synchronously and returns a completed task.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Each callback is awaited before the next one starts. If one throws, the later callbacks
        /// are skipped and the list is not cleared.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var item in PageSelectBox_PopupSelectFunctions)
            {
                await item.Invoke(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public void Dispose()
        {

        }

        #endregion
    }
}
