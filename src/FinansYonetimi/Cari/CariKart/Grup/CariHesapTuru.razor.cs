/*
 * Shows the list of current-account type definitions in a grid inside a tab page, with footer
 * buttons to refresh, add, delete and close. The list is fetched through the API service after the
 * first render, when the captured grid, toast, message box and popup references exist. Every path
 * that changes data ends in LoadGridData: the popup's ItemSaved event, the refresh buttons and
 * context-menu item, and the delete flow after its per-row server calls. LoadGridData swaps
 * DataSource for a new list and toggles LoadingPanelVisible, which the render tree reads on each
 * rerender.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.V2.Genel;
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
using DevExpress.Blazor.Internal;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Cari.CariKart.Grup
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout manager can host, title and close the page, and
    /// supplies its own footer through FooterFragment.
    /// </summary>
    public class CariHesapTuru : ComponentBase, ITabLayoutPage, IDisposable
    {

        #region ITabLayoutPage Parameter
        /// <summary>
        /// This default is overwritten with the localized title in OnInitializedAsync, so it only
        /// shows if that lookup runs late.
        /// </summary>
        public string Title { get; set; } = "Cari Hesap Türü Tanımları";
        public string Id { get; set; } = "cari_hesapturu_tanimlari";
        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true; the property has no setter, so hosts cannot change it.
        /// </summary>
        public bool SinglePage
        {
            get { return true; }
        }

        /// <summary>
        /// The buttons actually shown come from FooterFragment, which OnInitializedAsync builds;
        /// this value only tells the host which footer kind applies.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.SaveReset;

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Stays null until OnInitializedAsync assigns it, so a host reading FooterFragment earlier
        /// gets no footer.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; }
        #endregion

        #region Inject Parameter
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider? authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime? JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService? parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        #endregion
        /// <summary>
        /// Replaced wholesale by LoadGridData rather than edited in place; the grid picks up the
        /// new list on the next render because its Data attribute is read from this field.
        /// </summary>
        protected List<CariHesapTuruModel> DataSource = new();

        #region Component References
        /// <summary>
        /// This and the next three references are filled by AddComponentReferenceCapture during
        /// rendering and are null before the first render, which is why callers use
        /// null-conditional access.
        /// </summary>
        private MessageBox MessageBox { get; set; }
        private ToastProvider Toast { get; set; }
        private GridView grid { get; set; }
        private GridViewTemplate gridViewTemplate { get; set; }

        #endregion

        #region Parameters
        /// <summary>
        /// Endpoint descriptors passed to Api.Send; the list and delete calls in this class use
        /// GetListOperation and DeleteOperation.
        /// </summary>
        ApiRequestOption GetListOperation { get; set; } = EndPoints.CariHesapTuruGetList;
        ApiRequestOption GetOperation { get; set; } = EndPoints.CariHesapTuruGet;
        ApiRequestOption InsertOperation { get; set; } = EndPoints.CariHesapTuruInsert;
        ApiRequestOption DeleteOperation { get; set; } = EndPoints.CariHesapTuruDelete;
        #endregion

        CariHesapTuruPopupComponent cariHesapTuruPopupComponent { get; set; }

        /// <summary>
        /// Drives the loading panel's Visible attribute; the panel's VisibleChanged callback writes
        /// back here, keeping both sides in step.
        /// </summary>
        bool LoadingPanelVisible { get; set; } = false;

        /// <summary>
        /// Builds the markup by hand: a loading panel wraps a grid template, which wraps the grid,
        /// while the message box, toast and popup sit outside the panel so they stay usable when
        /// the panel blocks content.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");

            //Yükleniyor paneli
            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddAttribute(3, "IsContentBlocked", true);
            builder.AddAttribute(4, "ApplyBackgroundShading", true);
            builder.AddAttribute(5, "IndicatorAreaVisible", false);
            builder.AddAttribute(6, "Text", (string)Localizer["yukleniyor"]);
            builder.AddAttribute(7, "ZIndex", (int?)10);
            builder.AddAttribute(8, "Visible", LoadingPanelVisible);
            builder.AddAttribute(9, "VisibleChanged",
                EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<GridViewTemplate>(11);
                // On the first render grid is still null, because the grid's reference is captured
                // further down this same tree; later renders pass the live instance.
                panelBuilder.AddAttribute(12, "grid", grid);
                // The template's filter action reloads the whole list from the server instead of
                // filtering locally.
                panelBuilder.AddAttribute(13, "FilterApply",
                    EventCallback.Factory.Create(this, LoadGridData));
                panelBuilder.AddAttribute(14, "GridBody", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.OpenElement(15, "div");
                    bodyBuilder.AddAttribute(16, "class", "col-12");

                    //Grid
                    bodyBuilder.OpenComponent<GridView>(17);
                    bodyBuilder.AddAttribute(18, "Data", DataSource);
                    bodyBuilder.AddAttribute(19, "style", "height: 70vh;");
                    bodyBuilder.AddAttribute(20, "AllowSelectRowByClick", true);
                    bodyBuilder.AddAttribute(21, "FocusedRowEnabled", true);
                    bodyBuilder.AddAttribute(22, "ShowFilterRow", true);
                    bodyBuilder.AddAttribute(23, "ShowRowContextMenu", true);
                    bodyBuilder.AddAttribute(24, "RowDoubleClick",
                        EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    bodyBuilder.AddAttribute(25, "TextWrapEnabled", false);
                    // A right-click first clears every selection and then selects only the clicked
                    // row, so the selection matches the row under the menu.
                    bodyBuilder.AddAttribute(26, "RowContextMenuShown",
                        EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, async context =>
                        {
                            await grid?.DeselectAllAsync();
                            grid?.SelectRow(context.VisibleIndex, true);
                        }));
                    // The context menu holds a single item, which reloads the grid.
                    bodyBuilder.AddAttribute(27, "RowContextMenuItemTemplate",
                        (RenderFragment<RowContextMenuItemTemplateContext>)(context => menuBuilder =>
                        {
                            //Yenile
                            menuBuilder.OpenComponent<QuavinexRowContextMenuItem>(28);
                            menuBuilder.AddAttribute(29, "Text", (string)Localizer["yenile"]);
                            menuBuilder.AddAttribute(30, "Click",
                                EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
                            menuBuilder.CloseComponent();
                        }));
                    bodyBuilder.AddAttribute(31, "Columns", (RenderFragment)(columnBuilder =>
                    {
                        //Adı
                        columnBuilder.OpenComponent<DxGridDataColumn>(32);
                        columnBuilder.AddAttribute(33, "Caption", (string)Localizer["adi"]);
                        columnBuilder.AddAttribute(34, "MinWidth", 100);
                        columnBuilder.AddAttribute(35, "CellDisplayTemplate",
                            (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
                            {
                                // The cell shows the data item itself, which Blazor renders
                                // through its string form, so this single column depends on how
                                // the model converts to text.
                                cellBuilder.AddContent(36, context.DataItem);
                            }));
                        columnBuilder.CloseComponent();
                    }));
                    // Assigns the grid field used by the delete flow and by the context-menu
                    // handler.
                    bodyBuilder.AddComponentReferenceCapture(37, value => grid = (GridView)value);
                    bodyBuilder.CloseComponent();

                    bodyBuilder.CloseElement();
                }));
                panelBuilder.AddComponentReferenceCapture(38, value => gridViewTemplate = (GridViewTemplate)value);
                panelBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenComponent<MessageBox>(40);
            builder.AddComponentReferenceCapture(41, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(43);
            builder.AddComponentReferenceCapture(44, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<CariHesapTuruPopupComponent>(46);
            // The bool passed with ItemSaved is ignored; any raised save reloads the full list.
            builder.AddAttribute(47, "ItemSaved",
                EventCallback.Factory.Create<bool>(this, () => LoadGridData()));
            builder.AddComponentReferenceCapture(48, value => cariHesapTuruPopupComponent = (CariHesapTuruPopupComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs synchronously despite the async signature. It localizes the title and builds the
        /// footer fragment that the tab host renders with this page as the handler target.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["carihesapturutanimlari"];           

            _footerFragment = (context) => builder =>
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", $"d-flex align-items-center mt-2 py-2 mb-6");

                //Yenile
                builder.OpenComponent<QuavinexTooltipButton>(3);
                // This button's tooltip is a fixed literal, while the button after it uses the
                // localized resource; both call LoadGridData.
                builder.AddAttribute(4, "TooltipText", "Yenile");
                builder.AddAttribute(5, "CssClass", $"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(6, "IconCssClass", $"fas fa-repeat fs-4");
                builder.AddAttribute(7, "Click",
                    EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                //Yenile
                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddAttribute(8, "TooltipText", Localizer["yenile"]);
                builder.AddAttribute(9, "CssClass", $"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(10, "IconCssClass", $"fas fa-repeat fs-4");
                builder.AddAttribute(11, "Click",
                    EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                //Ekle
                builder.OpenComponent<QuavinexTooltipButton>(12);
                builder.AddAttribute(13, "TooltipText", Localizer["ekle"]);
                builder.AddAttribute(14, "CssClass", $"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(15, "IconCssClass", $"fas fa-plus fs-4");
                builder.AddAttribute(16, "Click",
                    EventCallback.Factory.Create<MouseEventArgs>(this, ClickInsertButton));
                builder.CloseComponent();

                //Sil
                builder.OpenComponent<QuavinexTooltipButton>(17);
                builder.AddAttribute(18, "TooltipText", Localizer["sil"]);
                builder.AddAttribute(19, "CssClass", $"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(20, "IconCssClass", $"fas fa-trash-alt fs-4");
                builder.AddAttribute(21, "Click",
                    EventCallback.Factory.Create<MouseEventArgs>(this, ClickDeleteButton));
                builder.CloseComponent();

                //Kapat
                builder.OpenComponent<QuavinexTooltipButton>(22);
                builder.AddAttribute(23, "TooltipText", Localizer["kapat"]);
                builder.AddAttribute(24, "CssClass", $"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(25, "IconCssClass", $"fas fa-times fs-4");
                builder.AddAttribute(26, "Click",
                    EventCallback.Factory.Create<MouseEventArgs>(this, async () => {
                        // If no tab layout is available the click does nothing; otherwise the
                        // layout is asked to close this page, with true passed as the second
                        // argument.
                        TabPageLayout? tabLayoutPageComponent = TabPageManager.GetTabLayout();
                        if (tabLayoutPageComponent is not null && tabLayoutPageComponent != null)
                        {
                            await tabLayoutPageComponent.ClosePage(this, true);
                        }
                    }));
                builder.CloseComponent();

                builder.CloseElement();
            };
        }
        /// <summary>
        /// Loading waits for the first render because LoadGridData reports errors through Toast,
        /// which is only captured once rendering has happened; later renders skip the load.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await LoadGridData();
                // Requests another render through the dispatcher after the load, on top of the
                // StateHasChanged calls inside LoadGridData.
                await InvokeAsync(StateHasChanged);
            }

            await base.OnAfterRenderAsync(firstRender);
        }
        protected virtual async Task LoadGridData()
        {
            // The list is replaced only on an OK status whose DURUM equals the NUMARATOR.YENI
            // message. Any other outcome hides the panel and shows an error toast.
            LoadingPanelVisible = true;

            // Send is called without await and returns the result model directly; the panel flag
            // set just before is only drawn once this method yields or calls StateHasChanged.
            RequestResultModel<List<CariHesapTuruModel>> result = Api.Send<List<CariHesapTuruModel>>(GetListOperation);
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.YENI))
                {

                    // This awaited 100 ms pause also yields, letting the render queued by the flag
                    // above show the panel before the list is swapped.
                    await Task.Delay(100);
                    // A missing ICERIK becomes an empty list, so the grid is never handed null.
                    DataSource = result.Response.ICERIK ?? new();
                    LoadingPanelVisible = false;
                    StateHasChanged();
                    return;
                }
            }
            LoadingPanelVisible = false;
            // On an OK status with another DURUM the server's MESAJ is shown; with no response
            // body the status name appears instead, e.g. HttpStatusCode.InternalServerError shows
            // "InternalServerError".
            Toast?.ShowError(result.Response?.MESAJ ?? result.Status.ToString());
            StateHasChanged();
        }
        /// <summary>
        /// Completes without doing anything; as a virtual method, a derived page can override it to
        /// act on a double-clicked row.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);
        }
        protected virtual async Task ClickInsertButton()
        {
            // Passes null to the popup rather than a selected row; the grid refreshes later
            // through the popup's ItemSaved callback.
            await cariHesapTuruPopupComponent?.Init(null);
        }
        protected virtual async Task ClickDeleteButton()
        {
            // Only a Yes answer continues; any other dialog result leaves the data untouched and
            // skips the reload.
            var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (result == DialogResult.Yes)
            {
                // Selected rows are read as account-type models, and the string form of each one,
                // its name, is sent as the "adi" parameter. Rows are therefore deleted by name.
                var selectedRow = grid == null ? null : GridHelper.GetSelectedDatas<CariHesapTuruModel>(grid);
                // A null result comes either from a missing grid reference or from the helper, and
                // both show the "select a row" error.
                if (selectedRow == null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                // Each row is deleted by its own server call, so these counters gather partial
                // results rather than stopping at the first failure.
                var success = 0;
                var errorMessages = "";

                foreach (var id in selectedRow)
                {
                    var serverResult = Api.Send<bool>(DeleteOperation, ("adi", id.ToString()));
                    // A delete counts as done only when the status is OK, a response exists and
                    // its DURUM matches the same value LoadGridData checks; the bool content of
                    // the response is not examined.
                    if (serverResult.Status == HttpStatusCode.OK && serverResult.Response != null && serverResult.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.YENI))
                    {
                        success++;
                    }
                    else
                    {
                        // Each failure adds one line ending in a break tag, holding the row's
                        // text, the localized failure word and the server's message, which may be
                        // empty.
                        errorMessages += id + " " + Localizer["silinemedi"] + ", " + serverResult.Response?.MESAJ + ".<br />";
                    }

                }

                // Example: with 3 rows selected and 2 deleted, the error toast reads "2/3" plus
                // the localized count text followed by one failure line.
                if (success == selectedRow.Count)
                {
                    Toast?.ShowSuccess(Localizer["gruplarbasariylasilindi"]);
                }
                else
                {
                    Toast?.ShowError($"{success}/{selectedRow.Count} " + Localizer["adetgrupsilindi"] + ".<br />" + errorMessages);
                }
                // Reloads whatever the outcome, so rows deleted before a failure disappear from
                // the grid as well.
                await LoadGridData();
            }
        }

        /// <summary>
        /// Nothing is released here; the method exists to satisfy IDisposable.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
