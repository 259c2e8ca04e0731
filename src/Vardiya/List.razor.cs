/*
 * Lists VardiyaModel records in a grid inside a tab layout page, with footer buttons to create,
 * refresh, delete and close. Data is fetched once, after the first render, through LoadGridData.
 * That method calls the VardiyaGetList endpoint via Api.Send and replaces DataSource only when the
 * HTTP status is OK and DURUM matches the success message. Double-clicking a row opens the Vardiya
 * page with that row's id, and the new button opens it with no parameter. Deleting asks for
 * confirmation, removes only the first selected row and then reloads the grid.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Net;
using System.Net.Http.Json;
using Client.Utilities;
using System.Net.Http;

namespace Client.Pages.Vardiya
{
    public partial class List : Microsoft.AspNetCore.Components.ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Clears the selection before a reload, supplies the selected rows for deletion and maps a
        /// double-clicked visible index back to its data item; every use goes through a
        /// null-conditional call.
        /// </summary>
        protected GridView grid { get; set; }
        protected MessageBox MessageBox { get; set; }
        /// <summary>
        /// Always called with ?., so when it is null, success and error messages are silently
        /// skipped.
        /// </summary>
        protected ToastProvider Toast { get; set; }
        protected GridViewTemplate gridView { get; set; }

        // Loading Panel Değişkeni
        protected bool LoadingPanelVisible { get; set; } = true;

        // Controller.cs'ten Gelen Liste Data Değişkeni
        protected List<VardiyaModel> DataSource { get; set; } = new List<VardiyaModel>();

        //TabLayout içindeki sayfaların özellikleri
        public string Title { get; set; } = "Vardiya Listesi";
        /// <summary>
        /// Fixed identifier of this page within the tab layout; Title, by contrast, is replaced by
        /// localized text in OnInitialized.
        /// </summary>
        public string Id { get; set; } = "vardiya_list";
        /// <summary>
        /// Set to Custom; the buttons this page shows in its footer are supplied through
        /// FooterFragment.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        #region -> Utilities
        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] Services.EnumService EnumService { get; set; }
        [Inject] Services.DateTimeService DateTimeService { get; set; }
        [Inject] Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] Services.ParametreService parametreler { get; set; } // Parametre servisi
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] Services.ApiService Api { get; set; }
        [Inject] Services.LoadingManager LoadingManager { get; set; }
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        #endregion

        /// <summary>
        /// Loads data only on the first render; later reloads come from the refresh button and from
        /// ClickedDeleteButton.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                StateHasChanged();
                LoadGridData();
            }
            base.OnAfterRender(firstRender);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            await base.OnAfterRenderAsync(firstRender);
        }


        #region -> API den Grid Data getirme
        /// <summary>
        /// Shows the panel and clears the grid selection so no stale rows stay selected once the
        /// list changes. If the status is OK and DURUM is the success text, DataSource is replaced.
        /// Otherwise, whether the status is not OK or DURUM differs, an error toast shows the
        /// server MESAJ, falling back to the localized text.
        /// </summary>
        protected void LoadGridData()
        {
            LoadingPanelVisible = true;
            StateHasChanged();
            grid?.DeselectAllAsync();
            grid?.ClearSelection();

            // Sent with no payload; the result carries the HTTP Status and a Response envelope
            // holding DURUM, MESAJ and ICERIK.
            var result = Api.Send<List<VardiyaModel>>(Client.Utilities.EndPoints.VardiyaGetList, (object?)null);
            if (result.Status == HttpStatusCode.OK)
            {
                // Success is decided by comparing DURUM with the message text of
                // NUMARATOR.Başarılı, not by the HTTP status alone.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                {
                    // A null ICERIK becomes an empty list, so the grid shows no rows instead of
                    // keeping the old ones.
                    DataSource = result.Response?.ICERIK ?? new List<VardiyaModel>();
                    LoadingPanelVisible = false;
                    StateHasChanged();
                }
                else
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["listelenirkenbirhataolustu"]);
            }
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["listelenirkenbirhataolustu"]);
            // Runs after both failure branches as well, so the panel is hidden after every load
            // attempt.
            LoadingPanelVisible = false;
            StateHasChanged();
        }
        #endregion

        #region -> Event lar

        /// <summary>
        /// Satıra çift tıklandığında
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);
            // An exact type check follows, so an item whose runtime type derives from VardiyaModel
            // is ignored and nothing opens.
            var row = grid?.GetDataItem(e.VisibleIndex);
            if (row != null && row.GetType() == typeof(VardiyaModel))
                await SelectItem(row as VardiyaModel);
        }

        #endregion

        #region -> Button İşlemleri

        protected virtual async Task SelectItem(VardiyaModel? model)
        {
            // Nothing happens when no tab layout is available; a null model opens the page with id
            // 0.
            TabPageLayout? layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.OpenPage<Vardiya>(new("id", model?.id ?? 0));
        }

        protected virtual async Task ClickedDeleteButton()
        {
            // The selection is read only after the user answers Yes, so the question appears even
            // when no row is selected.
            var secim = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
            if (secim == DialogResult.Yes)
            {
                var seciliVeriler = grid?.GetSelectedDatas<VardiyaModel>();
                if (seciliVeriler == null || !seciliVeriler.Any())
                {
                    Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
                    return;
                }
                var result = Api
                    .Send<bool>(EndPoints.VardiyaDelete, ("id", seciliVeriler.First().id.ToString()));
                // All three conditions must hold: HTTP OK, DURUM equal to the success text, and
                // ICERIK true. A null ICERIK counts as failure.
                if (result.Status == HttpStatusCode.OK
                    && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                    && (result.Response?.ICERIK ?? false))
                    Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                else
                    Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + result.Response?.MESAJ);
                // The reload runs after both success and failure. It is skipped when the user
                // declines or selects nothing.
                LoadGridData();
            }
        }
        #endregion
        #region -> TabLayout Özellikleri

        /// <summary>
        /// // TabPageLayout tarafından verilir.
        /// </summary>
        public ITabLayoutPage Parent { get; set; }

        /// <summary>
        /// ayar dosyasındaki guidlerle kontrol edilip, parametreleri getirmek için;
        /// </summary>
        public Guid GUID { get; set; }

        /// <summary>
        /// Bu sayfanın tekli sayfa olmasını sağlar.
        /// </summary>
        public bool SinglePage => true;

        /// <summary>
        /// ITabLayoutPage için gerekli. Bu sayfada kullanılmıyor.
        /// </summary>
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        /// <summary>
        /// TabLayouttan sayfana gelen sayfa açılış parametreleri
        /// </summary>
        public Dictionary<string, object?> PageParameters { get; set; }

        /// <summary>
        /// Sayfanın Footerinde kullanılacak butonlar.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Passes straight through to _footerFragment, which OnInitialized assigns unconditionally,
        /// so a value set before initialization is replaced there.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get { return _footerFragment; }
            set
            {
                _footerFragment = value;
            }
        }

        public bool FromPopup { get; set; }

        public void Dispose()
        {
        }

        protected override void OnInitialized()
        {

            // Replaces the default Title literal with the localized text.
            Title = Localizer["vardiyalistesi"];
            // The lambdas capture this, so every button callback acts on this page instance; the
            // context argument is not used.
            _footerFragment = context => builder =>
            {
                // Blazor's diffing matches elements by these sequence numbers, so each call keeps
                // a fixed number tied to its position in the source.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", Localizer["yeni"].Value);
                builder.AddComponentParameter(4, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-plus fs-4");
                // Opens Vardiya with no parameters, unlike SelectItem, which always passes an id.
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    TabPageLayout? layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                        await layout.OpenPage<Vardiya>();
                }));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(8);
                builder.AddComponentParameter(9, "TooltipText", Localizer["yenile"].Value);
                builder.AddComponentParameter(10, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(11, "IconCssClass", "fas fa-repeat fs-4");
                // Calls LoadGridData directly, which shows the panel again and replaces DataSource
                // on success.
                builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(13);
                builder.AddComponentParameter(14, "TooltipText", Localizer["sil"].Value);
                builder.AddComponentParameter(15, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(16, "IconCssClass", "fas fa-trash-alt fs-4");
                // Routes to ClickedDeleteButton, which confirms, deletes and then reloads.
                builder.AddComponentParameter(17, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(18);
                builder.AddComponentParameter(19, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(20, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(21, "IconCssClass", "fas fa-times fs-4");
                // Closes this page through the tab layout; nothing happens when no layout is
                // found.
                builder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    TabPageLayout? layout = TabPageManager.GetTabLayout();
                    if(layout != null)
                        await layout.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            base.OnInitialized();
        }
        #endregion
    }
}
