/*
 * Shows occupation records (MeslekModel) in a grid on a tab page, with footer and row context menu
 * actions to refresh, add, edit, delete and close. The render tree is built by hand: the loading
 * panel wraps the grid template, which wraps the grid body and its columns. MessageBox,
 * ToastProvider, MeslekPopupComponent and GridView references are captured during rendering and
 * used later by the event handlers. Data is first loaded after the first render and is reloaded
 * after a save in the popup, after each delete batch and on any refresh action.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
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

namespace Client.Pages.FinansYonetimi.Personel.Meslek
{
    /// <summary>
    /// Takes part in the tab layout through ITabLayoutPage. The layout reads Title, Id, FooterType,
    /// FooterFragment and the flags below to host the page.
    /// </summary>
    public class MeslekTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] System.Net.Http.HttpClient HttpClient { get; set; }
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
        /// This default is replaced with the localized title in OnInitializedAsync.
        /// </summary>
        public string Title { get; set; } = "Personel Meslek Tanımları";
        public string Id { get; set; } = "personel_meslektanimlari";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.SearchFooter;

        /// <summary>
        /// LoadGridData replaces this list as a whole on each successful load. A failed load keeps
        /// the previous list on screen.
        /// </summary>
        protected List<MeslekModel> DataSource = new();

        /// <summary>
        /// Sequence numbers are fixed per source position so Blazor can diff renders. Each builder
        /// method here uses its own range (0–17, 20–24, 30–48, 50–67, 70–91), so they never
        /// collide.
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
            // Lets the panel write its visibility back, keeping LoadingPanelVisible in step when
            // the panel changes it.
            builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => LoadingPanelVisible = value));
            // The grid is the panel's child content, so the panel can block and shade the grid
            // while LoadingPanelVisible is true.
            builder.AddComponentParameter(10, "ChildContent", (RenderFragment)BuildGridTemplate);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<MessageBox>(11);
            // The MessageBox, Toast and PopupComponent references are only set once this render
            // has run. Until then, handlers reach them through null-conditional calls.
            builder.AddComponentReferenceCapture(12, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(13);
            builder.AddComponentReferenceCapture(14, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<MeslekPopupComponent>(15);
            // A save in the popup raises ItemSaved with an int. The handler ignores that value and
            // reloads the whole list.
            builder.AddComponentParameter(16, "ItemSaved", EventCallback.Factory.Create<int>(this, LoadGridData));
            builder.AddComponentReferenceCapture(17, value => PopupComponent = (MeslekPopupComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// The template gets the current grid reference and reloads data when its filter is
        /// applied.
        /// </summary>
        private void BuildGridTemplate(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridViewTemplate>(20);
            builder.AddComponentParameter(21, "grid", grid);
            builder.AddComponentParameter(22, "FilterApply", EventCallback.Factory.Create(this, LoadGridData));
            builder.AddComponentParameter(23, "GridBody", (RenderFragment)BuildGridBody);
            builder.AddComponentReferenceCapture(24, value => gridViewTemplate = (GridViewTemplate)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// The grid body binds DataSource, so the grid shows the new rows when LoadGridData
        /// reassigns it and calls StateHasChanged.
        /// </summary>
        private void BuildGridBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "col-12");
            builder.OpenComponent<GridView>(32);
            builder.AddComponentParameter(33, "Data", DataSource);
            builder.AddComponentParameter(34, "style", "height: 70vh;");
            builder.AddComponentParameter(35, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(36, "FocusedRowEnabled", true);
            builder.AddComponentParameter(37, "ShowFilterRow", true);
            builder.AddComponentParameter(38, "ShowRowContextMenu", true);
            builder.AddComponentParameter(39, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
            builder.AddComponentParameter(40, "TextWrapEnabled", false);
            // Each time the context menu opens, this adds refresh, edit and delete items for the
            // clicked row.
            builder.AddComponentParameter(41, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, (RowContextMenuArgs e) =>
            {
                GridHelper.AddCustomItem(e, Localizer["yenile"], async () => await LoadGridData(), "fas fa-arrows-rotate");
                GridHelper.AddCustomItem(e, Localizer["duzenle"], () =>
                {
                    // The edit item looks up the row by its visible index. A row that isn't a
                    // MeslekModel opens nothing.
                    var rowData = grid?.GetDataItem(e.VisibleIndex) as MeslekModel;
                    if (rowData != null)
                    {
                        PopupComponent?.Init(rowData.id);
                    }
                }, "fas fa-edit");
                GridHelper.AddCustomItem(e, Localizer["sil"], async () =>
                {
                    await ClickDeleteButton();
                }, "fas fa-x");
            }));
            // Makes the right-clicked row the only selected row on the page. The delete item then
            // acts on that row, because ClickDeleteButton deletes the grid's selected rows.
            builder.AddComponentParameter(42, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, async (RowContextMenuItemTemplateContext context) =>
            {
                grid?.DeselectAllOnPage();
                grid?.SelectRow(context.VisibleIndex, true);
            }));
            // Every item rendered through this template shows the literal text "Yenile" and
            // reloads the grid when clicked, whatever the context.
            builder.AddComponentParameter(43, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)(context => menuBuilder =>
            {
                menuBuilder.OpenComponent<QuavinexRowContextMenuItem>(44);
                menuBuilder.AddComponentParameter(45, "Text", "Yenile");
                menuBuilder.AddComponentParameter(46, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
                menuBuilder.CloseComponent();
            }));
            builder.AddComponentParameter(47, "Columns", (RenderFragment)BuildColumns);
            // Captures the GridView. Row lookups, selection and the grid template all depend on
            // this reference.
            builder.AddComponentReferenceCapture(48, value => grid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildColumns(RenderTreeBuilder builder)
        {
            // A 20px checkbox column lets the user select several rows for a batch delete.
            builder.OpenComponent<DxGridSelectionColumn>(50);
            builder.AddComponentParameter(51, "Width", "20px");
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(52);
            builder.AddComponentParameter(53, "Caption", Localizer["id"].Value);
            builder.AddComponentParameter(54, "FieldName", "id");
            builder.AddComponentParameter(55, "MinWidth", 100);
            builder.AddComponentParameter(56, "Width", "auto");
            // The id column is hidden but still bound, so GetDataItem returns models that carry id
            // for editing and deleting.
            builder.AddComponentParameter(57, "Visible", false);
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(58);
            builder.AddComponentParameter(59, "Caption", Localizer["kod"].Value);
            builder.AddComponentParameter(60, "FieldName", "kod");
            builder.AddComponentParameter(61, "MinWidth", 100);
            builder.AddComponentParameter(62, "Width", "auto");
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(63);
            builder.AddComponentParameter(64, "Caption", Localizer["ad"].Value);
            builder.AddComponentParameter(65, "FieldName", "adi");
            builder.AddComponentParameter(66, "MinWidth", 100);
            builder.AddComponentParameter(67, "Width", "auto");
            builder.CloseComponent();
        }

        /// <summary>
        /// Sets the localized title and the footer fragment before the first render, so the tab
        /// layout can draw the footer buttons.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["personelmeslektanimlari"];
            FooterFragment = context => builder =>
            {
                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(72);
                builder.AddComponentParameter(73, "TooltipText", Localizer["yenile"].Value);
                builder.AddComponentParameter(74, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(75, "IconCssClass", "fas fa-repeat fs-4");
                builder.AddComponentParameter(76, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(77);
                builder.AddComponentParameter(78, "TooltipText", Localizer["ekle"].Value);
                builder.AddComponentParameter(79, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(80, "IconCssClass", "fas fa-plus fs-4");
                builder.AddComponentParameter(81, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickInsertButton));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(82);
                builder.AddComponentParameter(83, "TooltipText", Localizer["sil"].Value);
                builder.AddComponentParameter(84, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(85, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddComponentParameter(86, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickDeleteButton));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(87);
                builder.AddComponentParameter(88, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(89, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(90, "IconCssClass", "fas fa-times fs-4");
                // Closing asks the current tab layout to close this page. Nothing happens if no
                // layout is found.
                builder.AddComponentParameter(91, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null) await layout.ClosePage(this);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
        }

        /// <summary>
        /// Loading waits for the first render, because the grid, toast and popup references only
        /// exist after it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Forces a render before loading, so the page draws once with the captured
                // references in place.
                await InvokeAsync(StateHasChanged);
                await LoadGridData();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        public ITabLayoutPage Parent { get; set; } = default!;
        public Guid GUID { get; set; }

        /// <summary>
        /// True for this page. SinglePage is a fixed value that the tab layout reads.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; } = default;

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get; set; } = default!;

        /// <summary>
        /// When true, double-clicking a row returns the record to the opening popup instead of
        /// editing it.
        /// </summary>
        public bool FromPopup { get; set; }

        private MeslekPopupComponent PopupComponent { get; set; }
        private ToastProvider Toast { get; set; }
        private MessageBox MessageBox { get; set; }
        private GridView grid { get; set; } = default!;
        private GridViewTemplate gridViewTemplate { get; set; } = default!;

        bool LoadingPanelVisible { get; set; }

        /// <summary>
        /// Shows the loading panel and fetches the list. On HTTP 200 with DURUM equal to the
        /// success message, it replaces DataSource, using an empty list if ICERIK is null. Then it
        /// hides the panel and re-renders, whatever the outcome.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            LoadingPanelVisible = true;
            var result = Api.Send<List<MeslekModel>>(EndPoints.MeslekGetList);
            // Both checks must pass. A non-200 status, a null Response or any other DURUM leaves
            // DataSource unchanged.
            if (result.Status == HttpStatusCode.OK)
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    await Task.Delay(100);
                    DataSource = result.Response.ICERIK is not null ? result.Response.ICERIK : new List<MeslekModel>();
                }
            LoadingPanelVisible = false;
            StateHasChanged();
        }

        /// <summary>
        /// Calling Init with no id opens the popup to add a new record.
        /// </summary>
        protected virtual void ClickInsertButton()
        {
            PopupComponent?.Init();
        }

        /// <summary>
        /// In popup mode, closes the popups and sends the double-clicked model to the tab layout.
        /// Otherwise, opens the editor for that row's id.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // A completed delay, so the method can still be awaited as a task.
            await Task.Delay(0);

            var obj = grid?.GetDataItem(e.VisibleIndex);
            if (obj is MeslekModel model)
            {
                if (FromPopup)
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePopups();
                        await layout.SendPopupData(model);
                    }
                }
                else
                {
                    // The popup loads the record by id for editing, and ItemSaved reloads the grid
                    // after a save.
                    PopupComponent?.Init(model.id);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes each selected row with its own request. It counts
        /// successes and collects a message for each failure, shows one summary toast and reloads
        /// the grid.
        /// </summary>
        protected virtual async Task ClickDeleteButton()
        {
            if (await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru") == DialogResult.Yes)
            {
                var models = grid?.GetSelectedDatas<MeslekModel>();
                // Only reached after the user answers Yes. Having no selection shows an error
                // toast and sends no request.
                if (models == null || models.Count == 0)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                // A failure on one row does not stop the loop. Each remaining row is still sent,
                // and the failure is only added to errorMessages.
                int successCount = 0;
                string errorMessages = "";
                foreach (var item in models)
                {
                    var result = Api.Send<bool>(EndPoints.MeslekDelete, ("id", item.id.ToString()));
                    if (result.Status == HttpStatusCode.OK && result.Response is not null && result.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        successCount += 1;
                    }
                    else
                    {
                        // Each failure adds the row's name, the localized failure text and the
                        // server's MESAJ, ending with an HTML line break for the toast.
                        errorMessages += $"{item.adi} {Localizer["silinemedi"]}, {result.Response?.MESAJ}.<br />";
                    }
                }

                // Example: with 3 selected rows and 2 successes, the error toast starts with "2/3"
                // and is followed by one failure line. With 3 of 3, the success toast shows
                // instead.
                if (successCount == models.Count)
                    Toast?.ShowSuccess(Localizer["mesleklerbasariylasilindi"]);
                else
                    Toast?.ShowError($"{successCount}/{models.Count} {Localizer["adetmesleksilindi"]}.<br />{errorMessages}");

                // Reloads even after a partial failure, so the grid shows which rows remain.
                await LoadGridData();
            }
        }

        public void Dispose()
        {
        }
    }
}
