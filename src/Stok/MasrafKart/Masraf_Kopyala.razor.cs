/*
 * Serves as a tab page that copies an existing stock record into the inherited Masraf form.
 * OnInitialized sets the localized title and builds the footer. The footer has a save button, a
 * delete button that is disabled, and a close button. After the first render, the page reads the
 * "id" page parameter and fetches that record through the StokGet endpoint. On a successful reply
 * with a positive id, it places the record into ModelObjectStok.stok with its id cleared to 0,
 * then re-renders. The copy keeps the source's data but carries no id of its own.
 */
using Client.Utilities;
using QUAVINEXModels.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Client.Components.Models;
using QUAVINEXModels.Models.Api;
using Client.Models.Results;
using System.Net;
using Client.Components.Resources;
using Client.Components.Interface;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Services;
using QUAVINEXModels.Utilities;

namespace Client.Pages.Stok.MasrafKart
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout can host the page, and uses the rendering and
    /// save logic inherited from Masraf.
    /// </summary>
    public class Masraf_Kopyala : Masraf, ITabLayoutPage, IDisposable
    {

        /// <summary>
        /// Default only: OnInitialized replaces it with the localized "masrafkopya" text.
        /// </summary>
        public string Title { get; set; } = "Masraf Kopya";
        public string Id { get; set; } = "masraf_masraf_kopyala";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Save;
        /// <summary>
        /// Backing field for FooterFragment; it stays null until OnInitialized assigns the footer
        /// builder.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;

        /// <summary>
        /// Only delegates to the base, so all page markup comes from Masraf.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            base.BuildRenderTree(__builder);
        }

        #region Properties
        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }

        /// <summary> Bir sayfanın kendi içerisinde coklu bir sayfa açmasına izin verilir mi </summary>
        public bool SinglePage => true;

        /// <summary> Tabpage footer'ındaki olmasını istemediğimiz butonları bu enum ile kapatabiliriz </summary>
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }

        /// <summary> PageParameters, sayfaya gelen parametleri içerir, .. : ../cariKart?id=1 : PageParameters["id"] </summary>
        public Dictionary<string, object> PageParameters { get; set; }
        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }

        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject]
        private HttpClient HttpClient { get; set; } = null!;

        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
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
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary> 
        /// Bu sayfanın sadece popup olarak acılıp acılmadığı bilgisini içerir, 
        /// sayfa herhangi bir yerden Popup olarak cagırıldıgında component initialize edilmeden once FromPopup değeri true olmalı 
        /// </summary>
        public bool FromPopup { get; set; } = false;

        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        /// <summary>
        /// Empty body: this class releases nothing of its own on disposal.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        protected override void OnInitialized()
        {
            Title = Localizer["masrafkopya"];

            // The context argument is not used. The sequence numbers 0 to 18 are fixed literals,
            // which Blazor's render-tree diffing needs so each element keeps the same identity
            // across renders.
            _footerFragment = (context) => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex mt-2 py-2 align-items-center");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["kaydet"]);
                builder.AddComponentParameter(4, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-save fs-4");
                // Save routes to the inherited ClickedSaveButton with true.
                builder.AddComponentParameter(6, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () => await ClickedSaveButton(true)));
                builder.CloseComponent();

                builder.AddMarkupContent(7, @"

                ");
                builder.OpenComponent<QuavinexTooltipButton>(8);
                builder.AddComponentParameter(9, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["sil"]);
                builder.AddComponentParameter(10, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(11, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-trash-alt fs-4");
                // Delete is rendered disabled and gets no Click callback, so it never acts on this
                // page.
                builder.AddComponentParameter(12, nameof(QuavinexTooltipButton.Enabled), false);
                builder.CloseComponent();

                builder.AddMarkupContent(13, @"

                ");
                builder.OpenComponent<QuavinexTooltipButton>(14);
                builder.AddComponentParameter(15, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["kapat"]);
                builder.AddComponentParameter(16, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(17, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-times fs-4");
                // Close looks up the current tab layout; if none is found, the click does nothing.
                builder.AddComponentParameter(18, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () => { TabPageLayout? tabLayout = TabPageManager.GetTabLayout(); if (tabLayout != null) await tabLayout.ClosePage(this, true); }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            // The base runs only after the footer fragment is assigned.
            base.OnInitialized();
        }

        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            // Loading is limited to the first render, so the record is fetched once per page
            // instance.
            if (firstRender)
            {
                // If no "id" key exists, FirstOrDefault returns a default pair whose Value is
                // null, so id becomes null and nothing is loaded.
                string? id = (PageParameters.FirstOrDefault(p => p.Key == "id").Value)?.ToString();
                if (!string.IsNullOrEmpty(id))
                {
                    // The request sends the id as an "id" parameter, and the result is used
                    // directly without awaiting.
                    RequestResultModel<StokModel>? apiResponse = Api.Send<StokModel>(EndPoints.StokGet, ("id", id));
                    if (apiResponse.Status == HttpStatusCode.OK)
                    {
                        // Success is judged by comparing DURUM with the message text of
                        // NUMARATOR.Basarili, not by the HTTP status alone.
                        if (apiResponse.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                        {
                            // A missing ICERIK falls back to a fresh StokModel, and the id check
                            // below then decides whether it is used.
                            StokModel? stokModel = apiResponse.Response.ICERIK ?? new StokModel();
                            if (stokModel.id > 0)
                            {
                                this.ModelObjectStok.stok = stokModel;
                                // Clearing the id detaches the copy from its source record, for
                                // example a loaded id of 42 becomes 0.
                                this.ModelObjectStok.stok.id = 0;
                                // The model changed after rendering, so a re-render is requested
                                // through the renderer's dispatcher.
                                await InvokeAsync(StateHasChanged);
                            }
                        }
                    }
                }
            }
            // The base always receives false rather than firstRender, so it treats every call as a
            // later render.
            await base.OnAfterRenderAsync(false);
        }


    }
}
