/*
 * Shows a tab-layout page that lists account-type records from the API in a grid and lets the user
 * refresh, add and delete them. BuildRenderTree builds the markup by hand and captures references
 * to the grid, message box, toast provider and popup, so the event handlers can reach them later.
 * The footer buttons are built once in OnInitializedAsync and exposed through FooterFragment. Data
 * is first loaded after the first render. LoadGridData is reused by the footer refresh buttons,
 * the filter, the context menu, the popup's ItemSaved callback and the end of a delete.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart.Grup
{
    /// <summary>
    /// Implements ITabLayoutPage through settable properties from Title to FromPopup. SinglePage is
    /// the only read-only one and is fixed to true.
    /// </summary>
    public class CariHesapTuru : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Holds the footer built in OnInitializedAsync, so FooterFragment returns null until that
        /// method has run.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// Default title, replaced by the localized value at the start of OnInitializedAsync.
        /// </summary>
        public string Title { get; set; } = "Cari Hesap Türü Tanımları";
        public string Id { get; set; } = "cari_hesapturu_tanimlari";
        /// <summary>
        /// Set to Custom, and the footer content itself is supplied through FooterFragment below.
        /// </summary>
        public Client.Components.Models.TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }
        /// <summary>
        /// Bound to the grid's Data. LoadGridData replaces the whole list instead of changing it,
        /// and leaves the previous list in place when a load fails.
        /// </summary>
        protected List<CariHesapTuruModel> DataSource = new List<CariHesapTuruModel>();
        #region props
        private Client.Components.General.MessageBox MessageBox { get; set; }
        private Client.Components.General.ToastProvider Toast { get; set; }
        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree, so it is null until the first
        /// render has completed.
        /// </summary>
        private Client.Components.General.GridView grid { get; set; }
        private Client.Components.General.GridViewTemplate gridViewTemplate { get; set; }
        private CariHesapTuruPopupComponent cariHesapTuruPopupComponent { get; set; }
        /// <summary>
        /// Drives the loading panel's Visible attribute, and is also written back through the
        /// panel's VisibleChanged callback.
        /// </summary>
        private bool LoadingPanelVisible { get; set; }
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Endpoint descriptor for fetching the whole list, passed to Api.Send by LoadGridData.
        /// </summary>
        private Client.Utilities.ApiRequestOption GetListOperation { get; set; } = Client.Utilities.EndPoints.CariHesapTuruGetList;
        private Client.Utilities.ApiRequestOption GetOperation { get; set; } = Client.Utilities.EndPoints.CariHesapTuruGet;
        private Client.Utilities.ApiRequestOption InsertOperation { get; set; } = Client.Utilities.EndPoints.CariHesapTuruInsert;
        /// <summary>
        /// Endpoint descriptor for deletes, sent once per selected row by ClickDeleteButton.
        /// </summary>
        private Client.Utilities.ApiRequestOption DeleteOperation { get; set; } = Client.Utilities.EndPoints.CariHesapTuruDelete;
        #endregion

        /// <summary>
        /// Lays out a loading panel that wraps a grid template and grid, followed by the message
        /// box, toast provider and insert popup. The integer in each builder call is its sequence
        /// number. These numbers must stay constant and unique so that Blazor's diff can match
        /// frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            __builder.OpenComponent<LoadingPanelComponent>(2);
            __builder.AddAttribute(3, "IsContentBlocked", true);
            __builder.AddAttribute(4, "ApplyBackgroundShading", true);
            __builder.AddAttribute(5, "IndicatorAreaVisible", false);
            __builder.AddAttribute(6, "Text", Localizer["yukleniyor"].Value);
            __builder.AddAttribute(7, "ZIndex", 10);
            __builder.AddAttribute(8, "Visible", LoadingPanelVisible);
            // Copies visibility changes made by the panel itself back into the field, so the flag
            // matches what is shown.
            __builder.AddAttribute(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            __builder.AddAttribute(10, "ChildContent", new RenderFragment(panel =>
            {
                panel.OpenComponent<Client.Components.General.GridViewTemplate>(11);
                // Passes the grid reference captured on the previous render, which is null on the
                // first render.
                panel.AddAttribute(12, "grid", grid);
                // Applying a filter reloads the full list from the API rather than filtering the
                // current rows.
                panel.AddAttribute(13, "FilterApply", EventCallback.Factory.Create(this, LoadGridData));
                panel.AddAttribute(14, "GridBody", new RenderFragment(body =>
                {
                    body.OpenElement(15, "div");
                    body.AddAttribute(16, "class", "col-12");
                    body.OpenComponent<Client.Components.General.GridView>(17);
                    body.AddAttribute(18, "Data", DataSource);
                    body.AddAttribute(19, "style", "height: 70vh;");
                    body.AddAttribute(20, "AllowSelectRowByClick", true);
                    body.AddAttribute(21, "FocusedRowEnabled", true);
                    body.AddAttribute(22, "ShowFilterRow", true);
                    body.AddAttribute(23, "ShowRowContextMenu", true);
                    body.AddAttribute(24, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    body.AddAttribute(25, "TextWrapEnabled", false);
                    body.AddAttribute(26, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, async context =>
                    {
                        // Before the menu opens, the selection is reset to only the row under the
                        // cursor, so the menu acts on that single row.
                        await grid?.DeselectAllAsync();
                        grid?.SelectRow(context.VisibleIndex, true);
                    }));
                    // The context menu has a single item, and clicking it reloads the grid.
                    body.AddAttribute(27, "RowContextMenuItemTemplate", new RenderFragment<RowContextMenuItemTemplateContext>(context => item =>
                    {
                        item.OpenComponent<QuavinexRowContextMenuItem>(28);
                        item.AddAttribute(29, "Text", Localizer["yenile"].Value);
                        item.AddAttribute(30, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
                        item.CloseComponent();
                    }));
                    body.AddAttribute(31, "Columns", new RenderFragment(columns =>
                    {
                        columns.OpenComponent<DxGridDataColumn>(32);
                        columns.AddAttribute(33, "Caption", Localizer["adi"].Value);
                        columns.AddAttribute(34, "MinWidth", 100);
                        // The only column renders the whole data item through its string form, not
                        // one of its fields. The delete call sends that same string form.
                        columns.AddAttribute(35, "CellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(context => cell =>
                        {
                            cell.AddContent(36, context.DataItem);
                        }));
                        columns.CloseComponent();
                    }));
                    // Captures the grid instance for the delete and context-menu handlers, and for
                    // the template's grid attribute on the next render.
                    body.AddComponentReferenceCapture(37, value => grid = (Client.Components.General.GridView)value);
                    body.CloseComponent();
                    body.CloseElement();
                }));
                panel.AddComponentReferenceCapture(38, value => gridViewTemplate = (Client.Components.General.GridViewTemplate)value);
                panel.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.OpenComponent<Client.Components.General.MessageBox>(40);
            __builder.AddComponentReferenceCapture(41, value => MessageBox = (Client.Components.General.MessageBox)value);
            __builder.CloseComponent();

            __builder.OpenComponent<Client.Components.General.ToastProvider>(43);
            __builder.AddComponentReferenceCapture(44, value => Toast = (Client.Components.General.ToastProvider)value);
            __builder.CloseComponent();

            __builder.OpenComponent<CariHesapTuruPopupComponent>(46);
            // Saving in the popup triggers a full reload, and the bool value the callback receives
            // is not used.
            __builder.AddAttribute(47, "ItemSaved", EventCallback.Factory.Create<bool>(this, LoadGridData));
            __builder.AddComponentReferenceCapture(48, value => cariHesapTuruPopupComponent = (CariHesapTuruPopupComponent)value);
            __builder.CloseComponent();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Sets the localized title and builds the footer fragment. Loading data waits for
        /// OnAfterRenderAsync, when the component references exist.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["carihesapturutanimlari"];
            // The fragment ignores its context argument and renders five buttons in one row: two
            // refresh buttons, then add, delete and close.
            _footerFragment = context => footer =>
            {
                footer.OpenElement(49, "div");
                footer.AddAttribute(50, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                footer.OpenComponent<QuavinexTooltipButton>(51);
                footer.AddAttribute(52, "TooltipText", "Yenile");
                footer.AddAttribute(53, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddAttribute(54, "IconCssClass", "fas fa-repeat fs-4");
                footer.AddAttribute(55, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                footer.CloseComponent();

                footer.OpenComponent<QuavinexTooltipButton>(57);
                footer.AddAttribute(58, "TooltipText", Localizer["yenile"].Value);
                footer.AddAttribute(59, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddAttribute(60, "IconCssClass", "fas fa-repeat fs-4");
                footer.AddAttribute(61, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                footer.CloseComponent();

                footer.OpenComponent<QuavinexTooltipButton>(63);
                footer.AddAttribute(64, "TooltipText", Localizer["ekle"].Value);
                footer.AddAttribute(65, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddAttribute(66, "IconCssClass", "fas fa-plus fs-4");
                // The add button calls ClickInsertButton, which opens the popup.
                footer.AddAttribute(67, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickInsertButton));
                footer.CloseComponent();

                footer.OpenComponent<QuavinexTooltipButton>(69);
                footer.AddAttribute(70, "TooltipText", Localizer["sil"].Value);
                footer.AddAttribute(71, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddAttribute(72, "IconCssClass", "fas fa-trash-alt fs-4");
                footer.AddAttribute(73, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickDeleteButton));
                footer.CloseComponent();

                footer.OpenComponent<QuavinexTooltipButton>(75);
                footer.AddAttribute(76, "TooltipText", Localizer["kapat"].Value);
                footer.AddAttribute(77, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddAttribute(78, "IconCssClass", "fas fa-times fs-4");
                footer.AddAttribute(79, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Close asks the current tab layout to close this page. If no layout is
                    // returned, the click does nothing.
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                        await tabLayout.ClosePage(this, true);
                }));
                footer.CloseComponent();

                footer.CloseElement();
            };
        }
        /// <summary>
        /// On the first render only, this loads the data and then requests one more render through
        /// InvokeAsync. Later renders just call the base method.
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
        /// Shows the loading panel and fetches the list. The data is accepted only on an OK status
        /// with a DURUM equal to the success message. In that case ICERIK, or an empty list when it
        /// is null, becomes the DataSource. Api.Send's return value is read directly and is not
        /// awaited.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            LoadingPanelVisible = true;

            var result = Api.Send<List<CariHesapTuruModel>>(GetListOperation);
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    // Waits 100 ms before assigning the data. This is the method's first yield
                    // point, because everything before it runs synchronously.
                    await Task.Delay(100);
                    DataSource = result.Response.ICERIK ?? new List<CariHesapTuruModel>();
                    LoadingPanelVisible = false;
                    StateHasChanged();
                }
            }

            // Reached after any non-OK status or non-success DURUM: the panel is hidden and the
            // old DataSource is kept. After a successful load the flag is already false, so this
            // block is skipped.
            if (LoadingPanelVisible)
            {
                LoadingPanelVisible = false;
                StateHasChanged();
            }
        }
        protected virtual async Task ClickInsertButton()
        {
            // Calls the popup's Init with null. When the popup later raises ItemSaved, the grid is
            // reloaded.
            await cariHesapTuruPopupComponent?.Init(null);
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);
        }
        /// <summary>
        /// Asks for confirmation, then deletes each selected row with its own API call. It counts
        /// the successes, reports the outcome in one toast and reloads the grid.
        /// </summary>
        protected virtual async Task ClickDeleteButton()
        {
            var Result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru")!;
            // Only No and Yes have cases. Any other dialog result leaves the switch without taking
            // action.
            switch (Result)
            {
                case DialogResult.No:
                    return;
                case DialogResult.Yes:
                    {
                        // Selected rows are read as account-type models, and the string form of
                        // each one, as shown in the grid, is sent as the "adi"
                        // parameter of the delete call. A null selection stops here with an error
                        // toast.
                        var gridDatas = grid?.GetSelectedDatas<CariHesapTuruModel>();
                        if (gridDatas == null)
                        {
                            Toast?.ShowError(Localizer["satirseciniz"]);
                            return;
                        }

                        // basarili counts successful deletes. mesaj collects one line per failure,
                        // each ending with a <br /> tag.
                        int basarili = 0;
                        string mesaj = string.Empty;
                        foreach (var item in gridDatas)
                        {
                            var result = Api.Send<bool>(DeleteOperation, ("adi", item.ToString()));
                            // A delete counts as successful only with an OK status, a non-null
                            // response and a DURUM equal to the success message. Any other
                            // outcome, including a null response, appends the item's text and the
                            // server's MESAJ to mesaj.
                            if (result.Status == HttpStatusCode.OK && result.Response != null && result.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                                basarili++;
                            else
                                mesaj += item + " " + Localizer["silinemedi"] + ", " + result.Response?.MESAJ + ".<br />";
                        }

                        // Example: with 3 rows selected and 2 deleted, the error toast begins
                        // "2/3" and lists the one failure line. With an empty selection no call is
                        // made and 0 equals 0, so the success toast is shown.
                        if (basarili == gridDatas.Count)
                            Toast?.ShowSuccess(Localizer["gruplarbasariylasilindi"]);
                        else
                            Toast?.ShowError(basarili + "/" + gridDatas.Count + " " + Localizer["adetgrupsilindi"] + "." + "<br />" + mesaj);

                        // The reload runs whether or not every delete succeeded, so the grid shows
                        // the rows the server still returns.
                        await LoadGridData();
                    }
                    break;
            }
        }
    }
}
