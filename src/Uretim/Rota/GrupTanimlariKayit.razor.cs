/*
 * Loads, edits and saves an operation rule group (OperasyonKuralModel) through the API inside a
 * tab layout page. On first render it reads an "id" from PageParameters, fetches the group and
 * replaces model. The footer built in OnInitializedAsync wires its save button to Save and its
 * close button to the tab layout. Save updates when model.id is nonzero and inserts otherwise;
 * after an insert it puts the returned id into PageParameters and reruns the first-render load so
 * the page shows the stored record. PopupSave validates a master rule item and merges it into
 * model.kural_master_list.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Enums.Uretim.Rota;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Client.Models.Results;
using System.Net.Http;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using System.Net;
using Microsoft.JSInterop;

namespace Client.Pages.Uretim.Rota
{
    public partial class GrupTanimlariKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        private PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        
        #region Core Dependency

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
        #endregion Core Dependency

        #region Parametreler
        /// <summary>
        /// Backing field for FooterFragment; it is filled in OnInitializedAsync, so it is null
        /// before initialization runs.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public string Title { get; set; } = "Kural Grup Tanımları Kayıt";
        public string Id { get; set; } = "uretim_rota_gruptanimlarikayit";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.CustomDockFooter;
        public Dictionary<string, object> PageParameters { get; set; } = new();
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }
        #endregion Parametreler

        #region Core

        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["kuralgruptanimlarikayit"];
            // The fragment builds a flex div holding three tooltip buttons: save, delete and
            // close. Sequence numbers 0–15 are fixed literals so Blazor's diffing can match each
            // element and parameter across renders.
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", Localizer["kaydet"].Value);
                __builder.AddComponentParameter(4, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(7);
                __builder.AddComponentParameter(8, "TooltipText", Localizer["sil"].Value);
                __builder.AddComponentParameter(9, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(10, "IconCssClass", "fas fa-trash-alt fs-4");
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(11);
                __builder.AddComponentParameter(12, "TooltipText", Localizer["kapat"].Value);
                __builder.AddComponentParameter(13, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(14, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(15, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // When a tab layout is available, this page is asked to close with getnext:
                    // true. If GetTabLayout returns null, the click does nothing.
                    var panel = TabPageManager.GetTabLayout();
                    if (panel != null) await panel.ClosePage(this, getnext: true);
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };
        }

        protected async Task Save()
        {
            // A nonzero id means the record already exists, so the update endpoint is used and a
            // bool comes back. An id of 0 goes to insert, which returns the new id.
            if (model.id != 0)
            {
                var data = Api.Send<bool>(EndPoints.UretimOperasyonKuralUpdate, model);
                if (data.Status == HttpStatusCode.OK)
                {
                    // Success needs an OK status, a DURUM equal to the Basarili message and ICERIK
                    // true. Any other outcome, including a non-OK status, reaches the error toast
                    // below.
                    if (data.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili)
                        && data.Response.ICERIK)
                    {
                        Toast?.ShowSuccess(Localizer["islemkaydedildi"]);
                        // Calling OnAfterRenderAsync with true reruns the load branch, so model is
                        // fetched again from the server after the save.
                        await OnAfterRenderAsync(true);
                        return;
                    }
                }
                Toast?.ShowError(Localizer["kayitislemisirasindabirhataolustu"]);
            }
            else
            {
                var data = Api.Send<int>(EndPoints.UretimOperasyonKuralInsert, model);
                if (data.Status == HttpStatusCode.OK)
                {
                    if (data.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili)
                        && data.Response.ICERIK != 0)
                    {
                        // PageParameters is replaced so that it holds only the new id, which the
                        // reload reads. For example, if insert returns 42, PageParameters becomes
                        // {"id": 42} and the Get call is sent with "42".
                        PageParameters = new Dictionary<string, object>();
                        PageParameters.Add("id", data.Response.ICERIK);
                        Toast?.ShowSuccess("İşlem kaydedildi.");
                        await OnAfterRenderAsync(true);
                        return;
                    }
                }
                Toast?.ShowError(Localizer["kayitislemisirasindabirhataolustu"]);
            }
        }
        #endregion Core
        #region Inputs

        /// <summary>
        /// Starts as an empty model, so the page can render before the first-render load replaces
        /// it.
        /// </summary>
        protected OperasyonKuralModel model { get; set; } = new();

        #endregion Inputs

        #region Init and Close
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // If PageParameters is null, the key is missing or the value is not a number,
                // TryParse leaves id at 0 and the Get call is sent with "0".
                long.TryParse(PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out var id);
                var modelResult = Api.Send<OperasyonKuralModel>(EndPoints.UretimOperasyonKuralGet, ("id", id.ToString()));
                if (modelResult.Status == HttpStatusCode.OK)
                {
                    if (modelResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili)
                        && modelResult.Response?.ICERIK != null)
                    {
                        // model is replaced only when the call succeeded and returned content;
                        // otherwise the earlier model stays. StateHasChanged is needed because
                        // work done in OnAfterRenderAsync does not trigger a new render by itself.
                        model = modelResult.Response?.ICERIK ?? new OperasyonKuralModel();
                        StateHasChanged();
                    }
                }
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        public void Dispose()
        {
        }
        #endregion Init and Close
        private GrupTanimlariDetayPopupComponent popupComponent { get; set; }
        /// <summary>
        /// Every use goes through ?., so messages are skipped while this is unset.
        /// </summary>
        ToastProvider Toast { get; set; }

        /// <summary>
        /// Returns false and shows a toast at the first check that fails; returns true once the
        /// item has been merged into kural_master_list.
        /// </summary>
        protected bool PopupSave(OperasyonKuralMasterModel savedItem, bool editMode)
        {
            if (savedItem.operasyon_id == null)
            {
                Toast?.ShowError(Localizer["gecerlibiroperasyonseciniz"]);
                return false;
            }

            // At least one detail row must have an operation selected.
            if (savedItem.kural_detay_list.Where(l => l.operasyon_id != null).Count() == 0)
            {
                Toast?.ShowError(Localizer["kuraloperasyonuseciniz"]);
                return false;
            }
            // The master operation may not also appear among its own detail rows.
            if (savedItem.kural_detay_list.Select(l => l.operasyon_id).ToList().Contains(savedItem.operasyon_id))
            {
                Toast?.ShowError(Localizer["secilenoperasyonkurallaricindetekrandansecilmez"]);
                return false;
            }

            // When adding, the operation must not already be a master in this group. In edit mode
            // this check is skipped, because the item being edited is already in the list.
            if (model
                .kural_master_list
                .Select(l => l.operasyon_id)
                .Contains(savedItem.operasyon_id) && !editMode)
            {
                Toast?.ShowError(Localizer["secilenoperasyondahaoncedenbugrupicindekullanilmis"]);
                return false;
            }

            // An item with a nonzero id that already exists in the list replaces that entry in
            // place, so its position is kept. New items (id 0) and ids not found in the list are
            // appended. For example, an edited item with id 7 overwrites the entry with id 7,
            // while an unsaved item with id 0 is added at the end.
            if(savedItem.id != 0 && model.kural_master_list.Any(l => l.id == savedItem.id))
            {
                var editedItem = model.kural_master_list.First(l => l.id == savedItem.id);
                model
                   .kural_master_list[model.kural_master_list.IndexOf(editedItem)] = savedItem;
            }
            else
            {
                model
                .kural_master_list
                .Add(savedItem);
            }

            // The list is changed in place, so a re-render is requested to show the change.
            StateHasChanged();

            return true;
        }
    }
}
