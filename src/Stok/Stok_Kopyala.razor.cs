/*
 * Opens an existing stock record as a copy, reusing the inherited stock editing page and joining
 * the tab layout through ITabLayoutPage. OnInitialized sets the localized title, picks the
 * starting tab and builds a custom footer with working save and close buttons and disabled delete
 * and backup buttons. After the first render, the "id" page parameter is used to fetch that stock
 * record through the API. A valid result is loaded into StokData with its id cleared, and the page
 * is re-rendered.
 */
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.Stok.StokKart;
using Client.Utilities;
using DevExpress.Data.ExpressionEditor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;



#nullable disable
#pragma warning disable 1591

namespace Client.Pages.Stok
{
    public class Stok_Kopyala : StokKart.Stok, Components.Interface.ITabLayoutPage, IDisposable
    {
        #region Properties
        [Inject] private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private Services.EnumService EnumService { get; set; }
        [Inject] private Services.DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Services.ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private Services.ApiService Api { get; set; }
        [Inject] private Services.LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        #endregion Properties

        #region Fields
        /// <summary>
        /// This default is replaced by the localized "stokkopyala" text in OnInitialized.
        /// </summary>
        public string Title { get; set; } = "Stok Kopyala";

        public string Id { get; set; } = "stok_stok_kopyala";

        public Components.Models.TabPageFooterType FooterType { get; set; } = Components.Models.TabPageFooterType.Custom;

        /// <summary>
        /// Only delegates to the base page, so the copy page shows the same markup as the inherited
        /// stock page.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            base.BuildRenderTree(__builder);
        }
        #endregion Fields
        public Components.Interface.ITabLayoutPage Parent { get; set; }

        public Guid GUID { get; set; }

        public bool SinglePage => true;

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public Dictionary<string, object> PageParameters { get; set; }

        /// <summary>
        /// Set in OnInitialized, and FooterFragment's setter can overwrite it from outside.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; } = false;
        public void Dispose()
        {

        }

        protected override void OnInitialized()
        {
            Title = Localizer["stokkopyala"];
            // Makes the tab identified by TabGuid_GenelTanimlar the active one when the page
            // opens.
            activeGuid = TabGuid_GenelTanimlar;

            // The context argument is not used. The sequence numbers 0–24 are fixed constants,
            // which Blazor's diffing needs so each button keeps its identity between renders.
            _footerFragment = (context) => builder =>
            { 
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex mt-2 py-2 align-items-center");
                builder.OpenComponent<QuavinexTooltipButton>(2);

                builder.AddComponentParameter(3, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["kaydet"]);
                builder.AddComponentParameter(4, nameof(QuavinexTooltipButton.CssClass), "w-30px h-25px btn btn-icon btn-light-primary  hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-save fs-2");
                // Save hands off to the inherited ClickedSaveButton, always passing true.
                builder.AddComponentParameter(6, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async (e) => await ClickedSaveButton(true)));
                builder.CloseComponent();

                builder.AddMarkupContent(7, "\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(8);

                builder.AddComponentParameter(9, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["sil"]);
                builder.AddComponentParameter(10, nameof(QuavinexTooltipButton.CssClass), "w-30px h-25px btn btn-icon btn-light-primary  hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(11, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-trash-alt fs-2");
                 // Delete and backup are rendered but disabled, and neither gets a Click handler.
                 builder.AddComponentParameter(12, nameof(QuavinexTooltipButton.Enabled), false);
                builder.CloseComponent(); 

                builder.AddMarkupContent(13, "\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(14);

                builder.AddComponentParameter(15, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["yedekle"]);
                builder.AddComponentParameter(16, nameof(QuavinexTooltipButton.CssClass), "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(17, nameof(QuavinexTooltipButton.IconCssClass), "fa-solid fa-code-compare");
                builder.AddComponentParameter(18, nameof(QuavinexTooltipButton.Enabled), false);
                builder.CloseComponent();

                builder.AddMarkupContent(19, "\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(20);

                builder.AddComponentParameter(21, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["kapat"]);
                builder.AddComponentParameter(22, nameof(QuavinexTooltipButton.CssClass), "w-30px h-25px btn btn-icon btn-light-primary  hover-elevate-up form-control me-2 p-2"); 
                builder.AddComponentParameter(23, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-times fs-2");
                builder.AddComponentParameter(24, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async (e) =>
                {
                    // If the manager returns no tab layout, the close click does nothing.
                    var tabLayout = TabPageManager.GetTabLayout(); 
                    if (tabLayout != null)
                        await tabLayout.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            base.OnInitialized();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // A missing key gives a default KeyValuePair whose Value is null, and a null
                // PageParameters also gives null. In both cases nothing is fetched. For example,
                // {"id": 42} yields "42".
                var value = PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    // Api.Send is called without await and returns its result model directly.
                    RequestResultModel<QUAVINEXModels.Models.Api.StokModel> req = Api.Send<QUAVINEXModels.Models.Api.StokModel>(EndPoints.StokGet, ("id", value));

                    // Both the HTTP status must be OK and DURUM must equal the API_OK message.
                    // Otherwise the page keeps its inherited defaults.
                    if (req.Status == System.Net.HttpStatusCode.OK)  
                        if (req.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.API_OK))
                        {
                            // A null ICERIK becomes a freshly constructed model, which is then
                            // loaded only if its id is above zero.
                            var s = req.Response.ICERIK ?? new QUAVINEXModels.Models.Api.StokModel();
                            if (s.id > 0)
                            {
                                StokData = s;
                                StokData.id = 0; //Önceki id'yi sıfırlıyorum. Çünkü yeni ürün girilecek.

                                // The data changes after a render has already happened, so a
                                // re-render is requested through the renderer's dispatcher.
                                await InvokeAsync(StateHasChanged);
                            }
                        }
                }
            }

            // Always passes false, so the base class never sees a first render from this page.
            await base.OnAfterRenderAsync(false);
        }
    }
}
