/*
 * A tab page that lists account groups in a grid, reloads them from the API and lets the user add
 * or delete groups. LoadGridData is the central step: the first render, the refresh buttons, the
 * grid's "refresh" context-menu item, the popup's save callback and the end of a delete run all
 * call it. That refresh replaces DataSource and re-renders the component. The footer buttons are
 * built once in OnInitializedAsync and handed to the tab layout through FooterFragment. Deletion
 * works on the grid's current selection, which the row context menu narrows to the right-clicked
 * row.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.ClipboardSource.SpreadsheetML;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart.Grup
{
    public class CariHesapGrubu : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Shown only until OnInitializedAsync replaces it with the localized title.
        /// </summary>
        public string Title { get; set; } = "Cari Hesap Grubu Tanımları";
        /// <summary>
        /// Fixed identifier of this tab page within the tab layout.
        /// </summary>
        public string Id { get; set; } = "cari_hesapgrubu_tanimlari";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.OnlyCloseButton;
        /// <summary>
        /// Grid data; each successful load replaces it with a new list. If a load fails, the
        /// previous list stays bound.
        /// </summary>
        protected List<CariHesapGrubuModel> DataSource = new List<CariHesapGrubuModel>();
        private MessageBox MessageBox { get; set; }
        private ToastProvider Toast { get; set; }
        private GridView grid { get; set; }
        private GridViewTemplate gridViewTemplate { get; set; }
        /// <summary>
        /// Endpoint descriptor passed to Api.Send by LoadGridData.
        /// </summary>
        private ApiRequestOption GetListOperation { get; set; } = EndPoints.CariHesapGrubuGetList;
        private ApiRequestOption GetOperation { get; set; } = EndPoints.CariHesapGrubuGet;
        private ApiRequestOption InsertOperation { get; set; } = EndPoints.CariHesapGrubuInsert;
        /// <summary>
        /// Endpoint descriptor used once per selected row in ClickDeleteButton.
        /// </summary>
        private ApiRequestOption DeleteOperation { get; set; } = EndPoints.CariHesapGrubuDelete;
        private CariHesapGrubuPopupComponent cariHesapGrubuPopupComponent { get; set; }
        /// <summary>
        /// Bound to the loading panel's Visible parameter. LoadGridData sets it to true before a
        /// fetch and to false after it.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = false;

        /// <summary>
        /// Footer markup created in OnInitializedAsync. The tab layout reads it through
        /// FooterFragment.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = null;

        /// <summary>
        /// Builds the page by hand with RenderTreeBuilder: a loading panel wraps the grid template,
        /// followed by the message box, toast and popup components. Each sequence number is tied to
        /// its position in this code so Blazor's diffing can match nodes between renders. Keep
        /// every number unchanged when editing, and give any new node a number of its own.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            __builder.OpenComponent<LoadingPanelComponent>(2);
            __builder.AddComponentParameter(3, "IsContentBlocked", true);
            __builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            __builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
            __builder.AddComponentParameter(6, "Text", (string)Localizer["yukleniyor"]);
            __builder.AddComponentParameter(7, "ZIndex", (int?)10);
            __builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
            // Two-way binding: when the panel reports a visibility change, the field is updated to
            // match, so the next render does not push the old value back.
            __builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => LoadingPanelVisible = value));
            __builder.AddAttribute(10, "ChildContent", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<GridViewTemplate>(11);
                templateBuilder.AddComponentParameter(12, "grid", grid);
                // The template's filter action reloads the whole list from the server rather than
                // filtering DataSource locally.
                templateBuilder.AddComponentParameter(13, "FilterApply", EventCallback.Factory.Create(this, LoadGridData));
                templateBuilder.AddAttribute(14, "GridBody", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.OpenElement(15, "div");
                    bodyBuilder.AddAttribute(16, "class", "col-12");
                    bodyBuilder.OpenComponent<GridView>(17);
                    bodyBuilder.AddComponentParameter(18, "Data", (object)DataSource);
                    bodyBuilder.AddComponentParameter(19, "style", "height: 70vh;");
                    bodyBuilder.AddComponentParameter(20, "AllowSelectRowByClick", true);
                    bodyBuilder.AddComponentParameter(21, "FocusedRowEnabled", true);
                    bodyBuilder.AddComponentParameter(22, "ShowFilterRow", true);
                    bodyBuilder.AddComponentParameter(23, "ShowRowContextMenu", true);
                    bodyBuilder.AddComponentParameter(24, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    bodyBuilder.AddComponentParameter(25, "TextWrapEnabled", false);
                    // On right-click, every other selection is cleared and only the clicked row is
                    // selected. This means a delete started afterwards acts on that single row.
                    bodyBuilder.AddComponentParameter(26, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, new Func<RowContextMenuItemTemplateContext, Task>(async context =>
                    {
                        // The null-conditional operators cover the case where the grid reference
                        // has not yet been captured by AddComponentReferenceCapture.
                        await grid?.DeselectAllAsync();
                        grid?.SelectRow(context.VisibleIndex, true);
                    })));
                    bodyBuilder.AddAttribute(27, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)(context => menuBuilder =>
                    {
                        menuBuilder.OpenComponent<QuavinexRowContextMenuItem>(28);
                        menuBuilder.AddComponentParameter(29, "Text", (string)Localizer["yenile"]);
                        menuBuilder.AddComponentParameter(30, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
                        menuBuilder.CloseComponent();
                    }));
                    bodyBuilder.AddAttribute(31, "Columns", (RenderFragment)(columnBuilder =>
                    {
                        columnBuilder.OpenComponent<DxGridDataColumn>(32);
                        columnBuilder.AddComponentParameter(33, "Caption", (string)Localizer["adi"]);
                        // FieldName values must match the property names of CariHesapGrubuModel
                        // for the grid to find the values.
                        columnBuilder.AddComponentParameter(34, "FieldName", "adi");
                        columnBuilder.AddComponentParameter(35, "MinWidth", 100);
                        columnBuilder.CloseComponent();
                        columnBuilder.OpenComponent<DxGridDataColumn>(37);
                        columnBuilder.AddComponentParameter(38, "Caption", (string)Localizer["oran"]);
                        columnBuilder.AddComponentParameter(39, "FieldName", "oran");
                        columnBuilder.AddComponentParameter(40, "MinWidth", 100);
                        columnBuilder.AddComponentParameter(41, "Width", "auto");
                        columnBuilder.CloseComponent();
                    }));
                    // The captured GridView reference is what ClickDeleteButton reads the
                    // selection from. It is only set once this part of the tree has rendered.
                    bodyBuilder.AddComponentReferenceCapture(42, value => grid = (GridView)value);
                    bodyBuilder.CloseComponent();
                    bodyBuilder.CloseElement();
                }));
                templateBuilder.AddComponentReferenceCapture(43, value => gridViewTemplate = (GridViewTemplate)value);
                templateBuilder.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.OpenComponent<MessageBox>(45);
            __builder.AddComponentReferenceCapture(46, value => MessageBox = (MessageBox)value);
            __builder.CloseComponent();
            __builder.OpenComponent<ToastProvider>(48);
            __builder.AddComponentReferenceCapture(49, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();
            __builder.OpenComponent<CariHesapGrubuPopupComponent>(51);
            // After the popup saves a record, the list is fetched again so the new or changed
            // group appears in the grid.
            __builder.AddComponentParameter(52, "ItemSaved", EventCallback.Factory.Create<bool>(this, new Func<Task>(() => LoadGridData())));
            __builder.AddComponentReferenceCapture(53, value => cariHesapGrubuPopupComponent = (CariHesapGrubuPopupComponent)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Besides setting the localized title, this method only prepares the footer fragment; no
        /// data is fetched here.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["carihesapgrubutanimlari"];

            // The fragment ignores its context argument and always produces the same row of
            // buttons: two refresh buttons, add, delete and close.
            _footerFragment = context =>
            {
                return __builder =>
                {
                    __builder.OpenElement(54, "div");
                    __builder.AddAttribute(55, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                    __builder.OpenComponent<QuavinexTooltipButton>(56);
                    __builder.AddComponentParameter(57, "TooltipText", "Yenile");
                    __builder.AddComponentParameter(58, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(59, "IconCssClass", "fas fa-repeat fs-4");
                    __builder.AddComponentParameter(60, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                    __builder.CloseComponent();
                    __builder.OpenComponent<QuavinexTooltipButton>(62);
                    __builder.AddComponentParameter(63, "TooltipText", (string)Localizer["yenile"]);
                    __builder.AddComponentParameter(64, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(65, "IconCssClass", "fas fa-repeat fs-4");
                    __builder.AddComponentParameter(66, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                    __builder.CloseComponent();
                    __builder.OpenComponent<QuavinexTooltipButton>(68);
                    __builder.AddComponentParameter(69, "TooltipText", (string)Localizer["ekle"]);
                    __builder.AddComponentParameter(70, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(71, "IconCssClass", "fas fa-plus fs-4");
                    __builder.AddComponentParameter(72, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickInsertButton));
                    __builder.CloseComponent();
                    __builder.OpenComponent<QuavinexTooltipButton>(74);
                    __builder.AddComponentParameter(75, "TooltipText", (string)Localizer["sil"]);
                    __builder.AddComponentParameter(76, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(77, "IconCssClass", "fas fa-trash-alt fs-4");
                    __builder.AddComponentParameter(78, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickDeleteButton));
                    __builder.CloseComponent();
                    __builder.OpenComponent<QuavinexTooltipButton>(80);
                    __builder.AddComponentParameter(81, "TooltipText", (string)Localizer["kapat"]);
                    __builder.AddComponentParameter(82, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(83, "IconCssClass", "fas fa-times fs-4");
                    // Closes this page through the current tab layout, passing true as the second
                    // argument. If no layout is available, the click does nothing.
                    __builder.AddComponentParameter(84, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () => { var tabPageLayout = TabPageManager.GetTabLayout(); if (tabPageLayout != null) await tabPageLayout.ClosePage(this, true); })));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                };
            };
        }

        /// <summary>
        /// Data is loaded only on the first render, so later re-renders do not fetch the list
        /// again. InvokeAsync(StateHasChanged) then requests one more render with the loaded rows.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await LoadGridData();
                await InvokeAsync(StateHasChanged);
            }
            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Fetches the full group list with a synchronous Api.Send call. DataSource is replaced
        /// only when the HTTP status is OK and the response's DURUM equals the message text of
        /// NUMARATOR.BASARILI. In every case the panel is hidden again and StateHasChanged is
        /// called at the end.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            LoadingPanelVisible = true;
            RequestResultModel<List<CariHesapGrubuModel>> result = Api.Send<List<CariHesapGrubuModel>>(GetListOperation);
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    // The 100 ms pause happens only on the success path, before the new list is
                    // assigned.
                    await System.Threading.Tasks.Task.Delay(100);
                    // A successful response with a null ICERIK produces an empty grid instead of a
                    // null data source.
                    DataSource = result.Response.ICERIK ?? new List<CariHesapGrubuModel>();
                }
            }
            LoadingPanelVisible = false;
            StateHasChanged();
        }
        /// <summary>
        /// Opens the popup with null, so no existing row model is passed to it. The grid is
        /// refreshed through the popup's ItemSaved callback, not here.
        /// </summary>
        protected virtual async Task ClickInsertButton() =>
            await cariHesapGrubuPopupComponent?.Init(null);

        /// <summary>
        /// Row double-click is wired in the grid parameters. This handler only yields once and
        /// completes without changing any state.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);
        }

        /// <summary>
        /// Asks for confirmation, then sends one delete request per selected row, counts the
        /// successes and reports the outcome in a single toast. The list is reloaded only after a
        /// confirmed delete, whatever the individual results were. Choosing any answer other than
        /// Yes leaves everything unchanged.
        /// </summary>
        protected virtual async Task ClickDeleteButton()
        {
            DialogResult messageBoxResult = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (messageBoxResult == DialogResult.Yes)
            {
                // Selected rows are read as account-group models and the name of each is sent as
                // the "adi" key.
                List<CariHesapGrubuModel>? RecList = grid?.GetSelectedDatas<CariHesapGrubuModel>();
                // A null selection stops the method with an error toast. An empty but non-null
                // list passes this check; the loop then does nothing, 0 equals a Count of 0, and
                // the success toast is shown.
                if (RecList == null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }
                int SuccessDeleted = 0;
                string DeleteMessage = "";
                foreach (var item in RecList)
                {
                    // Requests are sent one after another. A failing row does not stop the
                    // remaining rows from being tried.
                    var res = Api.Send<bool>(DeleteOperation, ("adi", item.ToString()));
                    // A row counts as deleted only when all three conditions hold: HTTP OK, a
                    // non-null response, and a DURUM equal to the BASARILI message text.
                    if (res.Status == System.Net.HttpStatusCode.OK && res.Response != null && res.Response.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                        SuccessDeleted++;
                    else
                        DeleteMessage += item + " " + Localizer["silinemedi"] + ", " + res.Response?.MESAJ + ".<br />";
                }
                // Example: with 3 rows selected and 2 deleted, 2 differs from 3, so the error
                // toast reads "2/3" followed by the localized count text and one line for the
                // failed row.
                if (SuccessDeleted == RecList.Count)
                    Toast?.ShowSuccess(Localizer["gruplarbasariylasilindi"]);
                else
                    Toast?.ShowError(SuccessDeleted + "/" + RecList.Count + " " + Localizer["adetgrupsilindi"] + ".<br />" + DeleteMessage);
                await LoadGridData();
            }
        }

        #region ITabLayoutPage
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true; this is read-only and cannot be changed by the tab layout.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Exposes the footer built in OnInitializedAsync. If the layout assigns a value, it
        /// replaces that fragment.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }
        public void Dispose()
        {
        }
        #endregion
    }
}
