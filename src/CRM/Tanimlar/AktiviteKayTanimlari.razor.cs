/*
 * Implements a tab page that lists activity resource records from an API in a read-only grid and
 * lets the user add, edit, delete and reload them through a popup form. The tab layout calls
 * OnCreatingPage, which builds the footer toolbar and the column set and then loads the list. Add,
 * edit and delete actions share ModelObject as the popup's editing buffer, and ModelObject.id
 * decides between insert and update on submit. Every API call is judged by ApiBasarili, and
 * failures are reported through the toast with text from ApiHataMesaji. Each successful write
 * reloads the whole list from the server.
 */
using QUAVINEXModels;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;

using Client.Components.Attributes;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;

using DevExpress.Blazor;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Client.Pages.CRM.Tanimlar
{
    /// <summary>
    /// Joins the host tab system through ITabLayoutPage, so the layout reads Title, Id,
    /// FooterFragment and FooterType from it and calls OnCreatingPage to start it.
    /// </summary>
    public class AktiviteKayTanimlari : ComponentBase, Components.Interface.ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] System.Net.Http.HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Shown as the tab caption; OnCreatingPage sets the same text again.
        /// </summary>
        public string Title { get; set; } = "Kaynak Tanımları";
        /// <summary>
        /// Identifies the page to the tab layout and is also passed as pageId to the grid view
        /// template.
        /// </summary>
        public string Id { get; set; } = "crm_aktivitekay_list";

        /// <summary>
        /// Stays null until SetFooterButtons assigns the toolbar fragment; FooterFragment reads and
        /// writes this same field.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = null;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.FooterButtonsOnTop;
        public Dictionary<string, object> PageParameters { get; set; } = new Dictionary<string, object>();
        public Components.Interface.ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true, because the property has no setter.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        /// <summary>
        /// Two-way bound to the loading panel that wraps the grid; LoadGridDataAsync sets it around
        /// each fetch.
        /// </summary>
        private bool LoadingPanelVisible { get; set; }
        public bool FromPopup { get; set; } = false;

        /// <summary>
        /// Replaced as a whole by each successful load rather than changed in place, so the grid
        /// receives a new list reference after every reload.
        /// </summary>
        private List<CrmAktiviteKayModel> DataSource { get; set; } = new List<CrmAktiviteKayModel>();
        /// <summary>
        /// Holds the record open in the popup. The kod and adi inputs write straight into it, and
        /// an id of 0 marks it as new.
        /// </summary>
        private CrmAktiviteKayModel ModelObject { get; set; } = new CrmAktiviteKayModel();

        /// <summary>
        /// Set by the component reference capture in BuildRenderTree, so it stays null until the
        /// grid first renders; every use goes through ?. for that reason.
        /// </summary>
        private YGrid<CrmAktiviteKayModel> grid { get; set; }
        private GridViewTemplate gridViewTemplate { get; set; }
        /// <summary>
        /// Also captured on render, which is why each error and success message is sent through
        /// Toast?. and is skipped while it is still null.
        /// </summary>
        private ToastProvider Toast { get; set; }
        private Client.Components.General.MessageBox MessageBox { get; set; }

        /// <summary>
        /// Renders four blocks in order: a loading panel that wraps the grid template and grid, a
        /// toast provider, a message box, and the edit popup. The popup has two inputs and a
        /// cancel/submit footer. The sequence numbers given to the builder are fixed per call site
        /// and must stay unique within this method.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder) {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            __builder.OpenComponent<Client.Components.General.LoadingPanelComponent>(2);
            __builder.AddComponentParameter(3, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(this.LoadingPanelVisible));
            __builder.AddComponentParameter(4, "VisibleChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.LoadingPanelVisible = __value, this.LoadingPanelVisible))));
              __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                  __builder2.OpenComponent<Client.Components.General.GridViewTemplate>(6);
                  // On the first render grid is still null, so the template gets a null grid;
                  // later renders pass the captured grid's GridRef.
                  __builder2.AddComponentParameter(7, "grid", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Client.Components.General.GridView>(this.grid?.GridRef));
                  __builder2.AddComponentParameter(8, "pageId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.Id));
                  __builder2.AddComponentParameter(9, "gridId", "CrmAktiviteKayModel");
                  __builder2.AddAttribute(10, "GridBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                      // Receives GridConfig and GridColumns. GridConfig builds a new object on
                      // every read, while GridColumns is filled by InitializeColumnConfigs before
                      // the first load.
                      __builder3.OpenComponent<Client.Components.Grid.YGrid<Client.Pages.CRM.Tanimlar.AktiviteKayTanimlari.CrmAktiviteKayModel>>(11);
                      __builder3.AddComponentParameter(12, "Config", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Client.Components.General.Y_Grid.GridConfig>(this.GridConfig));
                      __builder3.AddComponentParameter(13, "Columns", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Client.Components.General.Y_Grid.GridColumnConfig>>(this.GridColumns));
                      // Inline editing is off; any change to a record goes through the popup and
                      // SubmitAsync.
                      __builder3.AddComponentParameter(14, "IsReadOnly", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                      __builder3.AddComponentParameter(15, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Client.Pages.CRM.Tanimlar.AktiviteKayTanimlari.CrmAktiviteKayModel>>(this.DataSource));
                      // A double-click opens the clicked row for editing through
                      // gridDoubleClickedRow.
                      __builder3.AddComponentParameter(16, "RowDoubleClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<DevExpress.Blazor.GridRowClickEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.GridRowClickEventArgs>(this, this.gridDoubleClickedRow)));
                      __builder3.AddComponentParameter(17, "OnRowContextMenu", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Client.Components.Models.RowContextMenuArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Client.Components.Models.RowContextMenuArgs>(this, e =>
                      {
                          // Selects the row under the cursor first, so the context menu and the
                          // footer buttons act on the same record.
                          grid?.SelectRow(e.VisibleIndex, true);
                          // The reload item calls TriggerReload, which starts the load without
                          // waiting for it.
                          e.AddCustomItem(this.Localizer["yenile"], () =>
                              {
                                  this.TriggerReload();
                              }, "fas fa-arrows-rotate", true);
                          e.AddCustomItem(this.Localizer["duzenle"], () =>
                          {
                              // Resolves the row from the menu's VisibleIndex when the item is
                              // chosen. If no data item is found at that index, nothing happens.
                              if (grid?.GetDataItem(e.VisibleIndex) is CrmAktiviteKayModel model)
                              {
                                  this.Edit(model);
                              }
                          }, "fas fa-edit", true);
                      })));
                      // Stores the grid instance for later calls to SelectRow, GetDataItem and
                      // SelectedDataItem.
                      __builder3.AddComponentReferenceCapture(18, __value => this.grid = (Client.Components.Grid.YGrid<Client.Pages.CRM.Tanimlar.AktiviteKayTanimlari.CrmAktiviteKayModel>)__value);
                      __builder3.CloseComponent();
                      }));
                      __builder2.AddComponentReferenceCapture(19, __value => this.gridViewTemplate = (Client.Components.General.GridViewTemplate)__value);
                      __builder2.CloseComponent();
                      }));
              __builder.CloseComponent();
              __builder.CloseElement();
              __builder.AddMarkupContent(20, "\r\n\r\n");
              __builder.OpenComponent<Client.Components.General.ToastProvider>(21);
              // Captured so code outside the markup can call ShowError and ShowSuccess.
              __builder.AddComponentReferenceCapture(22, __value => this.Toast = (Client.Components.General.ToastProvider)__value);
            __builder.CloseComponent();
              __builder.AddMarkupContent(23, "\r\n");
              __builder.OpenComponent<Client.Components.General.MessageBox>(24);
              // Captured for the delete confirmation in ClickedDeleteButtonAsync. That method
              // calls it without a null check, so it relies on the page having rendered once.
              __builder.AddComponentReferenceCapture(25, __value => this.MessageBox = (Client.Components.General.MessageBox)__value);
            __builder.CloseComponent();
              __builder.AddMarkupContent(26, "\r\n\r\n");
              // Shown when IsPopupVisible is true. Closing it by the header or by cancel sets the
              // flag back to false through the two-way binding, while ModelObject keeps any edits
              // until add or edit replaces it.
              __builder.OpenComponent<DevExpress.Blazor.DxPopup>(27);
            __builder.AddComponentParameter(28, "HeaderText", "Kaynak");
              __builder.AddComponentParameter(29, "Scrollable", true);
              __builder.AddComponentParameter(30, "ShowFooter", true);
              __builder.AddComponentParameter(31, "Width", "500px");
              __builder.AddComponentParameter(32, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(this.IsPopupVisible));
              __builder.AddComponentParameter(33, "VisibleChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.IsPopupVisible = __value, this.IsPopupVisible))));
              __builder.AddAttribute(34, "BodyContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.IPopupElementInfo>)((context) => (__builder2) => {
                  // The code field is a single-line text input capped at 30 characters and bound
                  // two-way to ModelObject.kod.
                  global::__Blazor.Client.Pages.CRM.Tanimlar.AktiviteKayTanimlari.TypeInference.CreateQUAVINEXInput_0(__builder2, 35, 36, 
                                    InputGroupType.Text
                  , 37, 
                                                             30
                  , 38, 
                                           Localizer["kodu"]
                  , 39, 
                                                                        ModelObject.kod
                  , 40, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelObject.kod = __value, ModelObject.kod))
                  , 41, (
                                                                        () => ModelObject.kod
                  )
                  );
                  __builder2.AddMarkupContent(42, "\r\n        ");
                  // The name field is a text area capped at 100 characters and bound to
                  // ModelObject.adi, which SubmitAsync requires to be non-blank.
                  global::__Blazor.Client.Pages.CRM.Tanimlar.AktiviteKayTanimlari.TypeInference.CreateQUAVINEXInput_1(__builder2, 43, 44, 
                                    InputGroupType.TextArea
                  , 45, 
                                                                  100
                  , 46, 
                                           Localizer["adi"]
                  , 47, 
                                                                      ModelObject.adi
                  , 48, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelObject.adi = __value, ModelObject.adi))
                  , 49, (
                                                                      () => ModelObject.adi
                  )
                  );
              }
              ));
              // The footer holds two buttons: cancel hides the popup without saving, and the
              // primary button runs SubmitAsync.
              __builder.AddAttribute(50, "FooterContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.IPopupElementInfo>)((context) => (__builder2) => {
                  __builder2.OpenComponent<DevExpress.Blazor.DxButton>(51);
                  __builder2.AddComponentParameter(52, "RenderStyle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(
                                                   ButtonRenderStyle.Danger
                  ));
                  __builder2.AddComponentParameter(53, "Text", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                          Localizer["vazgec"]
                  ));
                  __builder2.AddComponentParameter(54, "style", "margin-right:5px;");
                  // Only hides the popup; ModelObject is left as it is and is not sent anywhere.
                  __builder2.AddComponentParameter(55, "Click", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                                               () => IsPopupVisible = false
                  )));
                  __builder2.CloseComponent();
                  __builder2.AddMarkupContent(56, "\r\n        ");
                  __builder2.OpenComponent<DevExpress.Blazor.DxButton>(57);
                  __builder2.AddComponentParameter(58, "RenderStyle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(
                                                   ButtonRenderStyle.Primary
                  ));
                  __builder2.AddComponentParameter(59, "Text", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                          ModelObject.id == 0 ? Localizer["ekle"] : Localizer["guncelle"]
                  ));
                  __builder2.AddComponentParameter(60, "Click", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                                           SubmitAsync
                  )));
                  __builder2.CloseComponent();
              }
              ));
              __builder.CloseComponent();
        }

        /// <summary>
        /// Empty until InitializeColumnConfigs replaces it during OnCreatingPage.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();

        /// <summary>
        /// An expression-bodied property, so each read returns a fresh GridConfig with the same
        /// settings. The config allows multiple selection on click, and SelectedDataItem drives
        /// edit and delete.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "crm_aktivitekay_grid",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            ShowCommandColumn = true,
            SelectionMode = GridSelectionMode.MultipleSelectedDataRowOnClick
        };

        /// <summary>
        /// Treats a call as successful only when the HTTP status is 200 OK and the response's DURUM
        /// equals the message for NUMARATOR.Basarili. A missing Response makes DURUM null, so the
        /// call counts as failed.
        /// </summary>
        private bool ApiBasarili<T>(RequestResultModel<T> result) =>
            result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili);

        /// <summary>
        /// Chooses the error text in three steps. A non-blank server MESAJ is used as is. Otherwise
        /// a status of zero or below gives the plain fallback, and any other status appends its
        /// code. Example: fallback "Kaynak eklenemedi." with status 400 and empty MESAJ gives
        /// "Kaynak eklenemedi. [HTTP 400]".
        /// </summary>
        private string ApiHataMesaji<T>(RequestResultModel<T> result, string fallback) =>
            !string.IsNullOrWhiteSpace(result.Response?.MESAJ) ? result.Response.MESAJ
                : result.Status <= 0 ? fallback
                : $"{fallback} [HTTP {(int)result.Status}]";

        /// <summary>
        /// Entry point called by the tab layout. The footer is built first, then the columns, and
        /// the data is fetched last so the grid has its columns before rows arrive.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            Title = "Kaynak Tanımları";
            // Assigns the toolbar fragment the layout renders under the page.
            SetFooterButtons();
            InitializeColumnConfigs();
            await LoadGridDataAsync();
        }

        /// <summary>
        /// Builds the grid's columns: a command column first, then id, kod and adi. The order
        /// counter gives these three the values 0, 1 and 2.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            var order = 0;
            builder.AddOpenDocumentCommandColumn(0);
            // The id column is hidden and formatted as a whole number with "D"; it stays in the
            // column set even though users don't see it.
            builder.AddReadOnlyColumn("Id", "id", order++).MinWidth(130).Width("auto").Hidden().Format("D");
            builder.AddReadOnlyColumn("Kod", "kod", order++).MinWidth(180).Width("auto");
            builder.AddReadOnlyColumn("Adı", "adi", order++).MinWidth(180).Width("auto");
            GridColumns = builder.Build();
        }

        /// <summary>
        /// Builds the toolbar with add, edit, delete, reload and close buttons, each tied to a
        /// handler on this page. It then requests a re-render so a layout already showing the page
        /// picks up the new fragment.
        /// </summary>
        protected virtual void SetFooterButtons()
        {
            _footerFragment = (context) => __builder =>
            {
                __builder.OpenElement(61, "div");
                __builder.AddAttribute(62, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(63);
                __builder.AddComponentParameter(64, "TooltipText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ekle"]));
                __builder.AddComponentParameter(65, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(66, "IconCssClass", "fas fa-plus fs-4");
                __builder.AddComponentParameter(67, "Click", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(this.ClickedAddButton))));
                __builder.CloseComponent();
                __builder.AddMarkupContent(68, "\r\n                ");
                __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(69);
                __builder.AddComponentParameter(70, "TooltipText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["duzenle"]));
                __builder.AddComponentParameter(71, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(72, "IconCssClass", "fas fa-edit fs-4");
                __builder.AddComponentParameter(73, "Click", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(this.ClickedEditButton))));
                __builder.CloseComponent();
                __builder.AddMarkupContent(74, "\r\n                ");
                __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(75);
                __builder.AddComponentParameter(76, "TooltipText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["sil"]));
                __builder.AddComponentParameter(77, "CssClass", "w-35px h-35px btn btn-icon btn-light-danger hover-elevate-up me-2");
                __builder.AddComponentParameter(78, "IconCssClass", "fas fa-trash-alt fs-4");
                // Passes the async handler directly, so the callback waits for the confirmation
                // dialog and the delete call.
                __builder.AddComponentParameter(79, "Click", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, this.ClickedDeleteButtonAsync)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(80, "\r\n                ");
                __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(81);
                __builder.AddComponentParameter(82, "TooltipText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["yenile"]));
                __builder.AddComponentParameter(83, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(84, "IconCssClass", "bi bi-repeat fs-4");
                // Reload awaits LoadGridDataAsync directly, unlike the context menu item, which
                // goes through TriggerReload.
                __builder.AddComponentParameter(85, "Click", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, this.LoadGridDataAsync)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(86, "\r\n                ");
                __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(87);
                __builder.AddComponentParameter(88, "TooltipText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["kapat"]));
                __builder.AddComponentParameter(89, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(90, "IconCssClass", "fas fa-times fs-4");
                // Closes this page's tab through the layout returned by TabPageManager; if no
                // layout is returned, the click does nothing.
                __builder.AddComponentParameter(91, "Click", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.ClosePage(this, true);
                    }
                })));
                __builder.CloseComponent();
                __builder.CloseElement();
            };

            StateHasChanged();
        }

        /// <summary>
        /// Fetches the full list, with no request body, and replaces DataSource when the call
        /// succeeds. On failure the old rows stay and an error toast is shown.
        /// </summary>
        protected async Task LoadGridDataAsync()
        {
            try
            {
                LoadingPanelVisible = true;
                var result = Api.Send<List<CrmAktiviteKayModel>>(EndPoints.CrmAktiviteKayGetList, null);
                if (ApiBasarili(result))
                {
                    // A successful reply with null ICERIK yields an empty grid. Rows are sorted by
                    // id ascending, for example ids 7, 2, 5 become 2, 5, 7.
                    DataSource = (result.Response?.ICERIK ?? new List<CrmAktiviteKayModel>()).OrderBy(x => x.id).ToList();
                }
                else
                {
                    Toast?.ShowError(ApiHataMesaji(result, "Kaynak listesi yüklenemedi."));
                }
            }
            finally
            {
                // Runs in finally, so the loading panel is hidden and the page re-rendered even if
                // the call or the sort throws.
                LoadingPanelVisible = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Discards the returned task so the synchronous context-menu action can start a reload
        /// without waiting for it.
        /// </summary>
        private void TriggerReload()
        {
            _ = LoadGridDataAsync();
        }

        /// <summary>
        /// Resolves the double-clicked row by its visible index and loads it afresh by id instead
        /// of editing the grid's copy.
        /// </summary>
        protected async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            if (grid?.GetDataItem(e.VisibleIndex) is CrmAktiviteKayModel data)
            {
                await EditAsync(data.id);
            }
        }

        /// <summary>
        /// Fetches the record by id so the popup edits the server's current data, including fields
        /// the grid doesn't show. On failure or null content it shows an error and leaves both the
        /// popup and ModelObject unchanged.
        /// </summary>
        private async Task EditAsync(int id)
        {
            var result = Api.Send<CrmAktiviteKayModel>(EndPoints.CrmAktiviteKayGet, new { id });
            if (!ApiBasarili(result) || result.Response?.ICERIK is null)
            {
                Toast?.ShowError(ApiHataMesaji(result, "Kaynak bilgisi alınamadı."));
                return;
            }

            // The fetched object becomes the editing buffer, and the object it replaces is
            // discarded.
            ModelObject = result.Response.ICERIK;
            IsPopupVisible = true;
            // Re-renders through InvokeAsync because this method can run without being awaited,
            // from Edit, outside the usual event-callback re-render.
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Synchronous wrapper for the context menu and the edit button; it discards EditAsync's
        /// task, so the popup opens once the fetch completes.
        /// </summary>
        private void Edit(CrmAktiviteKayModel m)
        {
            _ = EditAsync(m.id);
        }

        /// <summary>
        /// A blank model has id 0, so the popup shows the add label and SubmitAsync takes the
        /// insert branch.
        /// </summary>
        private void ClickedAddButton()
        {
            ModelObject = new CrmAktiviteKayModel();
            IsPopupVisible = true;
        }

        private void ClickedEditButton()
        {
            // Edits the grid's selected data item; with nothing selected it shows a prompt to
            // choose a row.
            if (grid?.SelectedDataItem is CrmAktiviteKayModel d)
            {
                Edit(d);
            }
            else
            {
                Toast?.ShowError(Localizer["duzenlemekistediginizisatirseciniz"]);
            }
        }

        /// <summary>
        /// Deletes the selected record after a yes/no confirmation. Any answer other than Yes
        /// cancels it.
        /// </summary>
        private async Task ClickedDeleteButtonAsync()
        {
            if (grid?.SelectedDataItem is not CrmAktiviteKayModel d)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                return;
            }

            // Waits for the user's answer before any API call is made.
            var dialogResult = await MessageBox.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (dialogResult != Components.Utilities.DialogResult.Yes)
            {
                return;
            }

            // Sends the id as a single name/value pair with the id as a string, for example ("id",
            // "12").
            var result = Api.Send<bool>(EndPoints.CrmAktiviteKayDelete, new[] { ("id", d.id.ToString()) });
            if (!ApiBasarili(result))
            {
                Toast?.ShowError(ApiHataMesaji(result, "Kaynak silinemedi."));
                return;
            }

            // The success toast is shown before the reload, and the grid refreshes once
            // LoadGridDataAsync completes.
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            await LoadGridDataAsync();
        }

        /// <summary>
        /// Saves the popup's record after checking that adi is filled in; kod is not checked here.
        /// Any failure returns early with the popup still open, so the user can correct the data
        /// and submit again.
        /// </summary>
        private async Task SubmitAsync()
        {
            if (string.IsNullOrWhiteSpace(ModelObject.adi))
            {
                Toast?.ShowError(Localizer["adialanizorunludur"]);
                return;
            }

            // An id of 0 means the record came from the add button and is inserted; any other id
            // is updated. The int the insert returns is not read, because the list is reloaded
            // afterwards.
            if (ModelObject.id == 0)
            {
                var insertResult = Api.Send<int>(EndPoints.CrmAktiviteKayInsert, ModelObject);
                if (!ApiBasarili(insertResult))
                {
                    Toast?.ShowError(ApiHataMesaji(insertResult, "Kaynak eklenemedi."));
                    return;
                }
            }
            else
            {
                // Sends the whole ModelObject, including the fields the form doesn't show, as they
                // were loaded by EditAsync.
                var updateResult = Api.Send<bool>(EndPoints.CrmAktiviteKayUpdate, ModelObject);
                if (!ApiBasarili(updateResult))
                {
                    Toast?.ShowError(ApiHataMesaji(updateResult, "Kaynak güncellenemedi."));
                    return;
                }
            }

            // Reached only after a successful insert or update: it closes the popup, confirms,
            // then refreshes the list.
            IsPopupVisible = false;
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            await LoadGridDataAsync();
        }

        /// <summary>
        /// Two-way bound to the popup's Visible state; add and a successful edit fetch set it,
        /// while cancel and a successful submit clear it.
        /// </summary>
        private bool IsPopupVisible { get; set; }

        public void Dispose()
        {

        }
        /// <summary>
        /// Record shape shared by the list, the get, insert and update calls, and the grid columns.
        /// The page reads only id, kod and adi.
        /// </summary>
        public class CrmAktiviteKayModel
        {
            public int id { get; set; }
            public string kod { get; set; }
            public string adi { get; set; }
            /// <summary>
            /// The nullable fields from here on are not shown or edited on this page; they stay on
            /// the model as they were loaded and go back to the server with an update.
            /// </summary>
            public int? silindi { get; set; }
            public int? kayit_kullanici { get; set; }
            public DateTime? kayit_tarihi { get; set; }
            public int? degistiren_kullanici { get; set; }
            public DateTime? degistirilme_tarihi { get; set; }
        }
    }
}
namespace __Blazor.Client.Pages.CRM.Tanimlar.AktiviteKayTanimlari {
    /// <summary>
    /// Creates QUAVINEXInput with TValue inferred from the bound value, here string for both kod and
    /// adi. Both methods pass the same six parameters.
    /// </summary>
    file static class TypeInference
    {
        /// <summary>
        /// Each sequence argument is paired with the value after it and becomes that parameter's
        /// frame number. MaxLength is nullable, so the callers' 30 arrives as a nullable int.
        /// </summary>
        public static void CreateQUAVINEXInput_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, global::System.Nullable<int> __arg1, int __seq2, global::System.String __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.InputType), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.MaxLength), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.Label), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.Value), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.ValueChanged), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.ValueExpression), __arg5);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Same body as the previous method, called by the adi text area with its own sequence
        /// numbers (43 to 49) and a length of 100.
        /// </summary>
        public static void CreateQUAVINEXInput_1<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, global::System.Nullable<int> __arg1, int __seq2, global::System.String __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.InputType), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.MaxLength), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.Label), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.Value), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.ValueChanged), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<TValue>.ValueExpression), __arg5);
        __builder.CloseComponent();
        }
    }
}
