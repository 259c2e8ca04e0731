/*
 * A Blazor tab page that shows one of four customer group lists in a grid and lets the user
 * refresh, add, edit and delete groups, or pick one when opened as a popup. The render tree wraps
 * the grid in a loading panel and also hosts a message box, a toast provider and the group popup
 * editor, whose references are captured for later calls. On first render the "CariGrup" page
 * parameter chooses which set of five endpoints every later call uses. The same render then builds
 * the custom footer, refreshes the active tab page and loads the grid. Adding and editing go
 * through the popup editor, which gets the current endpoints and reloads the grid through its
 * ItemSaved callback. In popup mode a double-click or the select button sends the chosen row back
 * through the tab layout, converted to the model type for that group number.
 */
#pragma warning disable BL0005 // Component parameter should not be set outside of its component.

using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Signalr;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;
using System.Runtime.CompilerServices;
using DevExpress.Data.Helpers;
using Client.Pages.FinansYonetimi.Cari.CariKart.Grup;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart.Grup
{
    /// <summary>
    /// The members from Title down to SinglePage, together with Dispose, make up the ITabLayoutPage
    /// contract this page is hosted through.
    /// </summary>
    public class CariGrupTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }        
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// This default is only a placeholder, because OnInitializedAsync replaces it with the
        /// localized "carigruptanimlari" text.
        /// </summary>
        public string Title { get; set; } = "Cari Grup Tanımları";
        public string Id { get; set; } = "cari_gruptanimlari";
        /// <summary>
        /// Custom means the footer comes from FooterFragment, and that fragment is only built
        /// during the first OnAfterRenderAsync.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        /// <summary>
        /// This stays null until the first render finishes and OnAfterRenderAsync assigns it.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = default!;
        public ITabLayoutPage Parent { get; set; }
        public Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// This must be non-null by the first render, because OnAfterRenderAsync,
        /// gridDoubleClickedRow and SelectItem call FirstOrDefault on it with no null check.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        /// <summary>
        /// When true, the footer shows a select button and a double-click sends the row back to the
        /// caller instead of opening the editor.
        /// </summary>
        public bool FromPopup { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public void Dispose() { }
        /// <summary>
        /// Assigned by reference capture in BuildRenderTree, so it is null until the first render
        /// completes; callers reach it with the null-conditional operator.
        /// </summary>
        private CariGrupPopupComponent CariGrupPopupComponent { get; set; }
        private MessageBox? MessageBox { get; set; }
        private ToastProvider? Toast { get; set; }

        private GridView grid { get; set; }
        private GridViewTemplate gridViewTemplate { get; set; }
        /// <summary>
        /// LoadGridData replaces this list as a whole instead of changing it in place, and the grid
        /// receives the new reference on the next render.
        /// </summary>
        protected List<CariGrupModel> DataSource = new List<CariGrupModel>();
        /// <summary>
        /// These five operations default to the group 1 endpoints. If the page parameter is
        /// missing, not a number, or outside 1 to 4, group 1 is used.
        /// </summary>
        private Client.Utilities.ApiRequestOption GetListOperation { get; set; } = Client.Utilities.EndPoints.CariGrup1GetList;
        private Client.Utilities.ApiRequestOption GetOperation { get; set; } = Client.Utilities.EndPoints.CariGrup1Get;
        private Client.Utilities.ApiRequestOption InsertOperation { get; set; } = Client.Utilities.EndPoints.CariGrup1Insert;
        private Client.Utilities.ApiRequestOption DeleteOperation { get; set; } = Client.Utilities.EndPoints.CariGrup1Delete;
        private Client.Utilities.ApiRequestOption UpdateOperation { get; set; } = Client.Utilities.EndPoints.CariGrup1Update;
        /// <summary>
        /// Two-way bound to the loading panel: LoadGridData sets it, and the panel's VisibleChanged
        /// callback writes it back.
        /// </summary>
        private bool LoadingPanelVisible { get; set; }

        /// <summary>
        /// Blazor diffs by these sequence numbers, so each call site must keep its literal number.
        /// Any new element needs a new, unused number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "IsContentBlocked", true);
            builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
            builder.AddComponentParameter(6, "Text", Localizer["yukleniyor"].Value);
            builder.AddComponentParameter(7, "ZIndex", (int?)10);
            builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { LoadingPanelVisible = value; }));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<GridViewTemplate>(11);
                // The grid reference is captured further down in this same tree, so on the very
                // first render this parameter receives null.
                childBuilder.AddComponentParameter(12, "grid", grid);
                // Applying a filter in the template reloads the whole list from the server; no
                // filter value is passed to the request.
                childBuilder.AddComponentParameter(13, "FilterApply", EventCallback.Factory.Create(this, LoadGridData));
                childBuilder.AddAttribute(14, "GridBody", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.OpenElement(15, "div");
                    bodyBuilder.AddAttribute(16, "class", "col-12");
                    bodyBuilder.OpenComponent<GridView>(17);
                    bodyBuilder.AddComponentParameter(18, "Data", DataSource);
                    bodyBuilder.AddComponentParameter(19, "style", "height: 70vh;");
                    bodyBuilder.AddComponentParameter(20, "AllowSelectRowByClick", true);
                    bodyBuilder.AddComponentParameter(21, "FocusedRowEnabled", true);
                    bodyBuilder.AddComponentParameter(22, "ShowFilterRow", true);
                    bodyBuilder.AddComponentParameter(23, "ShowRowContextMenu", true);
                    bodyBuilder.AddComponentParameter(24, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    bodyBuilder.AddComponentParameter(25, "TextWrapEnabled", false);
                    // Right-clicking clears the selection and selects only the clicked row, so the
                    // grid selection matches the row the menu was opened on.
                    bodyBuilder.AddComponentParameter(26, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, async (RowContextMenuItemTemplateContext context) =>
                    {
                        await grid?.DeselectAllAsync();
                        grid?.SelectRow(context.VisibleIndex, true);
                    }));
                    // The context menu has a single item, refresh, which calls the same
                    // LoadGridData used by the footer.
                    bodyBuilder.AddAttribute(27, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)(context => menuBuilder =>
                    {
                        menuBuilder.OpenComponent<QuavinexRowContextMenuItem>(28);
                        menuBuilder.AddComponentParameter(29, "Text", Localizer["yenile"].Value);
                        menuBuilder.AddComponentParameter(30, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
                        menuBuilder.CloseComponent();
                    }));
                    // Two columns are defined: "id" is hidden but still bound, so the row models
                    // keep their keys, and "adi" is the visible name column.
                    bodyBuilder.AddAttribute(31, "Columns", (RenderFragment)(columnBuilder =>
                    {
                        columnBuilder.OpenComponent<DxGridDataColumn>(32);
                        columnBuilder.AddComponentParameter(33, "Caption", Localizer["id"].Value);
                        columnBuilder.AddComponentParameter(34, "FieldName", "id");
                        columnBuilder.AddComponentParameter(35, "MinWidth", 100);
                        columnBuilder.AddComponentParameter(36, "Visible", false);
                        columnBuilder.CloseComponent();
                        columnBuilder.OpenComponent<DxGridDataColumn>(38);
                        columnBuilder.AddComponentParameter(39, "Caption", Localizer["adi"].Value);
                        columnBuilder.AddComponentParameter(40, "FieldName", "adi");
                        columnBuilder.AddComponentParameter(41, "MinWidth", 100);
                        columnBuilder.AddComponentParameter(42, "Width", "auto");
                        columnBuilder.CloseComponent();
                    }));
                    bodyBuilder.AddComponentReferenceCapture(43, value => grid = (GridView)value);
                    bodyBuilder.CloseComponent();
                    bodyBuilder.CloseElement();
                }));
                childBuilder.AddComponentReferenceCapture(44, value => gridViewTemplate = (GridViewTemplate)value);
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<MessageBox>(46);
            builder.AddComponentReferenceCapture(47, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(49);
            builder.AddComponentReferenceCapture(50, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            // The popup reports a saved item's int value, but LoadGridData takes no argument, so
            // that value is dropped and the full list is fetched again.
            builder.OpenComponent<CariGrupPopupComponent>(52);
            builder.AddComponentParameter(53, "ItemSaved", EventCallback.Factory.Create<int>(this, LoadGridData));
            builder.AddComponentReferenceCapture(54, value => CariGrupPopupComponent = (CariGrupPopupComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Only sets the localized title. Endpoint selection and data loading wait for the first
        /// OnAfterRenderAsync.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["carigruptanimlari"];
        }
        /// <summary>
        /// All setup runs once, on the first render. The endpoints are chosen before LoadGridData
        /// so the first fetch already targets the right group table.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // For example, a "CariGrup" value of 3, whether stored as an int or as the string
                // "3", becomes "3" through ToString and parses to 3. A missing key gives the
                // default pair with a null Value, so TryParse fails and the defaults stay.
                if (long.TryParse(
            PageParameters.FirstOrDefault(p => p.Key == "CariGrup").Value?.ToString(), out var result))
                {
                    // Case 1 writes the same values as the field defaults. Other numbers match no
                    // case and leave the defaults.
                    switch (result)
                    {
                        case 1:
                            GetListOperation = Client.Utilities.EndPoints.CariGrup1GetList;
                            GetOperation = Client.Utilities.EndPoints.CariGrup1Get;
                            InsertOperation = Client.Utilities.EndPoints.CariGrup1Insert;
                            DeleteOperation = Client.Utilities.EndPoints.CariGrup1Delete;
                            UpdateOperation = Client.Utilities.EndPoints.CariGrup1Update;
                            break;
                        case 2:
                            GetListOperation = Client.Utilities.EndPoints.CariGrup2GetList;
                            GetOperation = Client.Utilities.EndPoints.CariGrup2Get;
                            InsertOperation = Client.Utilities.EndPoints.CariGrup2Insert;
                            DeleteOperation = Client.Utilities.EndPoints.CariGrup2Delete;
                            UpdateOperation = Client.Utilities.EndPoints.CariGrup2Update;
                            break;
                        case 3:
                            GetListOperation = Client.Utilities.EndPoints.CariGrup3GetList;
                            GetOperation = Client.Utilities.EndPoints.CariGrup3Get;
                            InsertOperation = Client.Utilities.EndPoints.CariGrup3Insert;
                            DeleteOperation = Client.Utilities.EndPoints.CariGrup3Delete;
                            UpdateOperation = Client.Utilities.EndPoints.CariGrup3Update;
                            break;
                        case 4:
                            GetListOperation = Client.Utilities.EndPoints.CariGrup4GetList;
                            GetOperation = Client.Utilities.EndPoints.CariGrup4Get;
                            InsertOperation = Client.Utilities.EndPoints.CariGrup4Insert;
                            DeleteOperation = Client.Utilities.EndPoints.CariGrup4Delete;
                            UpdateOperation = Client.Utilities.EndPoints.CariGrup4Update;
                            break;
                    }
                }

                // The fragment reads FromPopup each time it renders, not when it is built, so a
                // change to FromPopup shows up on the next footer render.
                _footerFragment = context => footerBuilder =>
                {
                    footerBuilder.OpenElement(55, "div");
                    footerBuilder.AddAttribute(56, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                    // The select button only exists in popup mode. It sends the first selected
                    // grid row back through SelectItem.
                    if (FromPopup)
                    {
                        footerBuilder.OpenComponent<QuavinexTooltipButton>(57);
                        footerBuilder.AddComponentParameter(58, "TooltipText", Localizer["sec"].Value);
                        footerBuilder.AddComponentParameter(59, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                        footerBuilder.AddComponentParameter(60, "IconCssClass", "bi bi-check2-all fs-4");
                        footerBuilder.AddComponentParameter(61, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SelectItem));
                        footerBuilder.CloseComponent();
                    }
                    footerBuilder.OpenComponent<QuavinexTooltipButton>(62);
                    footerBuilder.AddComponentParameter(63, "TooltipText", Localizer["yenile"].Value);
                    footerBuilder.AddComponentParameter(64, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    footerBuilder.AddComponentParameter(65, "IconCssClass", "fas fa-repeat fs-4");
                    footerBuilder.AddComponentParameter(66, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                    footerBuilder.CloseComponent();
                    footerBuilder.OpenComponent<QuavinexTooltipButton>(68);
                    footerBuilder.AddComponentParameter(69, "TooltipText", Localizer["ekle"].Value);
                    footerBuilder.AddComponentParameter(70, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    footerBuilder.AddComponentParameter(71, "IconCssClass", "fas fa-plus fs-4");
                    footerBuilder.AddComponentParameter(72, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickInsertButton));
                    footerBuilder.CloseComponent();
                    footerBuilder.OpenComponent<QuavinexTooltipButton>(74);
                    footerBuilder.AddComponentParameter(75, "TooltipText", Localizer["sil"].Value);
                    footerBuilder.AddComponentParameter(76, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    footerBuilder.AddComponentParameter(77, "IconCssClass", "fas fa-trash-alt fs-4");
                    footerBuilder.AddComponentParameter(78, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickDeleteButton));
                    footerBuilder.CloseComponent();
                    footerBuilder.OpenComponent<QuavinexTooltipButton>(80);
                    footerBuilder.AddComponentParameter(81, "TooltipText", Localizer["kapat"].Value);
                    footerBuilder.AddComponentParameter(82, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    footerBuilder.AddComponentParameter(83, "IconCssClass", "fas fa-times fs-4");
                    // Closing asks the current tab layout to close this page and does nothing if
                    // no layout is available.
                    footerBuilder.AddComponentParameter(84, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        var tabPageLayout = TabPageManager.GetTabLayout();
                        if (tabPageLayout != null)
                        {
                            await tabPageLayout.ClosePage(this, true);
                        }
                    }));
                    footerBuilder.CloseComponent();
                    footerBuilder.CloseElement();
                };

                // This runs after the footer fragment is assigned, so the active page is refreshed
                // once the fragment exists.
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    var activePage = layout.GetActivePage();
                    if (activePage != null)
                    {
                        await layout.RefreshPage(activePage);
                    }
                }

                // This is the first data load. It uses whichever endpoints the switch above
                // picked.
                await LoadGridData();               

                // Goes through InvokeAsync so the re-render with the loaded rows and the new
                // footer is queued on the renderer's context.
                await InvokeAsync(StateHasChanged);
            }
            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Fetches the list through the synchronous Api.Send with no parameters. It succeeds only
        /// when the HTTP status is OK and the response's DURUM equals the message for
        /// NUMARATOR.True. A null ICERIK becomes an empty list. Any other outcome keeps the old
        /// DataSource and shows an error toast.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            LoadingPanelVisible = true;
            RequestResultModel<List<CariGrupModel>> result = Api.Send<List<CariGrupModel>>(GetListOperation, null);
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.True))
                {
                    await Task.Delay(100);
                    DataSource = result.Response.ICERIK ?? new List<CariGrupModel>();
                    LoadingPanelVisible = false;
                    StateHasChanged();
                    return;
                }
            }
            LoadingPanelVisible = false;
            // Shows the server's MESAJ when there is one, otherwise the status name. For example,
            // a 500 reply with no body shows "InternalServerError".
            Toast?.ShowError(result.Response?.MESAJ ?? result.Status.ToString());
            StateHasChanged();
        }
        /// <summary>
        /// Opening the editor without an id puts it in insert mode. It receives the current insert,
        /// get and update endpoints so it saves to the same group table.
        /// </summary>
        protected virtual async Task ClickInsertButton()
        {
            await CariGrupPopupComponent?.Init(InsertOperation, GetOperation, UpdateOperation);
        }
        /// <summary>
        /// Only rows that resolve to CariGrupModel are handled. In popup mode the row is returned
        /// to the caller, otherwise it is opened for editing.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(DevExpress.Blazor.GridRowClickEventArgs e)
        {
            await Task.Delay(0);
            var doubleClickedRow = grid?.GetDataItem(e.VisibleIndex);
            if (doubleClickedRow is CariGrupModel model)
            {
                if (FromPopup)
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePopups();
                        // The group number is parsed again here instead of being kept from
                        // OnAfterRenderAsync. If parsing fails the result is 0, no case matches,
                        // and nothing is sent after the popups close.
                        long.TryParse(
                        PageParameters.FirstOrDefault(p => p.Key == "CariGrup").Value?.ToString(), out var result);
                        switch (result)
                        {
                            case 1:
                                await layout.SendPopupData<CariGrupModel>(model);
                                break;
                            case 2:
                                // Groups 2 to 4 expect their own model types. They receive a new
                                // instance with the same name and the id cast to int.
                                await layout.SendPopupData<CariGrup2Model>(new CariGrup2Model() { adi = model.adi, id = (int)model.id });
                                break;
                            case 3:
                                await layout.SendPopupData<CariGrup3Model>(new CariGrup3Model() { adi = model.adi, id = (int)model.id });
                                break;
                            case 4:
                                await layout.SendPopupData<CariGrup4Model>(new CariGrup4Model() { adi = model.adi, id = (int)model.id });
                                break;
                        }
                    }
                }
                else
                {
                    // Passing the row's id makes the editor load and update that existing record
                    // through the current group's endpoints.
                    await CariGrupPopupComponent?.Init(InsertOperation, GetOperation, UpdateOperation, model.id);
                }
            }
        }
        /// <summary>
        /// Takes only the first selected row, even if several are selected, and sends it back using
        /// the same group-number dispatch as gridDoubleClickedRow.
        /// </summary>
        protected virtual async Task SelectItem()
        {
            if ((grid != null ? GridHelper.GetSelectedDatas<CariGrupModel>(grid) : null)?.FirstOrDefault() is CariGrupModel model)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    await layout.ClosePopups();
                    long.TryParse(
                    PageParameters.FirstOrDefault(p => p.Key == "CariGrup").Value?.ToString(), out var result);
                    switch (result)
                    {
                        case 1:
                            await layout.SendPopupData<CariGrupModel>(model);
                            break;
                        case 2:
                            await layout.SendPopupData<CariGrup2Model>(new CariGrup2Model() { adi = model.adi, id = (int)model.id });
                            break;
                        case 3:
                            await layout.SendPopupData<CariGrup3Model>(new CariGrup3Model() { adi = model.adi, id = (int)model.id });
                            break;
                        case 4:
                            await layout.SendPopupData<CariGrup4Model>(new CariGrup4Model() { adi = model.adi, id = (int)model.id });
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// After a yes answer, each selected row is deleted with its own request, one after
        /// another. Successes are counted, and one HTML line is collected for each failure.
        /// </summary>
        protected virtual async Task ClickDeleteButton()
        {
            DialogResult result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (result == DialogResult.Yes)
            {
                var selectedDatas = grid != null ? GridHelper.GetSelectedDatas<CariGrupModel>(grid) : null;
                // Only a null selection is rejected here. An empty list skips the loop, and since
                // 0 equals a Count of 0, the success toast is shown.
                if (selectedDatas == null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                int basarili = 0;
                string hatalar = "";

                foreach (var data in selectedDatas)
                {
                    // The row's id is passed as a named "id" value to the delete endpoint chosen
                    // for the current group.
                    RequestResultModel<bool> response = Api.Send<bool>(DeleteOperation, ("id", data.id.ToString()));
                    if (response.Status == HttpStatusCode.OK)
                    {
                        if (response.Response != null)
                        {
                            if (response.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.True))
                            {
                                basarili++;
                            }
                            else
                            {
                                // All three failure branches append the same text. When Response
                                // is null, MESAJ adds nothing after the comma.
                                hatalar += data.adi + " " + Localizer["silinemedi"] + ", " + response.Response?.MESAJ + ".<br />";
                            }
                        }
                        else
                        {
                            hatalar += data.adi + " " + Localizer["silinemedi"] + ", " + response.Response?.MESAJ + ".<br />";
                        }
                    }
                    else
                    {
                        hatalar += data.adi + " " + Localizer["silinemedi"] + ", " + response.Response?.MESAJ + ".<br />";
                    }
                }

                // For example, with 3 rows selected and 2 deleted, the error toast reads "2/3"
                // plus the localized suffix, followed by one line for the row that failed.
                if (basarili == selectedDatas.Count)
                {
                    Toast?.ShowSuccess(Localizer["gruplarbasariylasilindi"]);
                }
                else
                {
                    Toast?.ShowError(basarili + "/" + selectedDatas.Count + " " + Localizer["adetgrupsilindi"] + ".<br />" + hatalar);
                }

                // The grid is reloaded after every confirmed delete, whether or not any deletion
                // failed.
                await LoadGridData();
            }
        }
    }
}
