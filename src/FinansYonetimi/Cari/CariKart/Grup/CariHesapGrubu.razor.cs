/*
 * Renders a tab page that lists CariHesapGrubuModel rows in a two-column grid (adi and oran)
 * inside a blocking loading panel. LoadGridData fetches the whole list through ApiService and
 * swaps DataSource. It runs after the first render, when the grid's filter is applied, from the
 * row context menu, from the footer refresh buttons, and when the popup reports a saved item. The
 * footer fragment built in OnInitializedAsync reaches the tab layout through FooterFragment; its
 * buttons open CariHesapGrubuPopupComponent, delete the selected rows one request at a time after
 * a confirmation, or close the page. The grid, message box, toast and popup are reached through
 * references captured while rendering, so they stay null until the first render has run.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Client.Models.Results;

using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Client.Services;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.Enums;
using System.Net;
using System.Net.Http.Json;
using System.Net.Http;
using QUAVINEXModels.Models.Api;



#pragma warning disable IDE0060
#pragma warning disable IL2060

namespace Client.Pages.FinansYonetimi.Cari.CariKart.Grup
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout can host it; the members from Title to FromPopup
    /// form that contract, and SinglePage is fixed to true.
    /// </summary>
    public class CariHesapGrubu : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Inject

        #region IStringLocalizer

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }

        #endregion

        #region Services

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }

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
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        #endregion

        #endregion



        #region Properties

        /// <summary>
        /// Backing field for FooterFragment; it is assigned only in OnInitializedAsync, so reading
        /// FooterFragment before initialization yields null.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// Default title, replaced in OnInitializedAsync by the localized "carihesapgrubutanimlari"
        /// text.
        /// </summary>
        public string Title { get; set; } = "Cari Hesap Grubu Tanımları";

        public string Id { get; set; } = "cari_hesapgrubu_tanimlari";

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Standart;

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
        /// Starts as an empty list so the grid has data before the first load; LoadGridData
        /// replaces the reference instead of editing it, and its ?? fallback keeps it from becoming
        /// null.
        /// </summary>
        protected List<CariHesapGrubuModel> DataSource = new List<CariHesapGrubuModel>();

        /// <summary>
        /// Request descriptors from EndPoints that are handed to Api.Send; LoadGridData uses
        /// GetListOperation and ClickDeleteButton uses DeleteOperation.
        /// </summary>
        private ApiRequestOption GetListOperation { get; set; } = EndPoints.CariHesapGrubuGetList;

        private ApiRequestOption GetOperation { get; set; } = EndPoints.CariHesapGrubuGet;

        private ApiRequestOption InsertOperation { get; set; } = EndPoints.CariHesapGrubuInsert;

        private ApiRequestOption DeleteOperation { get; set; } = EndPoints.CariHesapGrubuDelete;

        /// <summary>
        /// The message box, toast, grid, template and popup references below are set by reference
        /// captures in BuildRenderTree, which is why call sites reach them through ?. operators.
        /// </summary>
        private MessageBox MessageBox { get; set; }

        private ToastProvider Toast { get; set; }

        private GridView grid { get; set; }

        private GridViewTemplate gridViewTemplate { get; set; }
        private CariHesapGrubuPopupComponent cariHesapGrubuPopupComponent { get; set; }

        /// <summary>
        /// Bound two ways to the loading panel's Visible and VisibleChanged. LoadGridData raises it
        /// at the start and clears it on every exit path.
        /// </summary>
        private bool LoadingPanelVisible { get; set; }

        public void Dispose()
        {
        }

        /// <summary>
        /// Hand-written render tree. Blazor diffs by these sequence numbers, so each must stay a
        /// constant that is unique within its own builder. Changing or reusing one makes the
        /// renderer treat frames as different elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            __builder.OpenComponent<LoadingPanelComponent>(2);
            __builder.AddComponentParameter(3, "IsContentBlocked", true);
            __builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            __builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
            __builder.AddComponentParameter(6, "Text", Localizer["yukleniyor"].Value);
            __builder.AddComponentParameter(7, "ZIndex", (int?)10);
            __builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
            // Writes the panel's own visibility changes back into LoadingPanelVisible, so the next
            // render does not pass a stale value.
            __builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            __builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<GridViewTemplate>(11);
                panelBuilder.AddComponentParameter(12, "grid", grid);
                // Applying the grid filter reloads the whole list from the server; LoadGridData
                // sends no parameters, so filtering itself is left to the grid.
                panelBuilder.AddComponentParameter(13, "FilterApply", EventCallback.Factory.Create(this, LoadGridData));
                panelBuilder.AddComponentParameter(14, "GridBody", (RenderFragment)(bodyBuilder =>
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
                    // Clears the current selection and selects only the row whose menu opened, so
                    // the grid's selection matches the row under the menu.
                    bodyBuilder.AddComponentParameter(26, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, async context =>
                    {
                        await grid?.DeselectAllAsync();
                        grid?.SelectRow(context.VisibleIndex, true);
                    }));
                    bodyBuilder.AddComponentParameter(27, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)(context => menuBuilder =>
                    {
                        menuBuilder.OpenComponent<QuavinexRowContextMenuItem>(28);
                        menuBuilder.AddComponentParameter(29, "Text", Localizer["yenile"].Value);
                        // The context menu's only entry is a refresh that reloads the grid.
                        menuBuilder.AddComponentParameter(30, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
                        menuBuilder.CloseComponent();
                    }));
                    bodyBuilder.AddComponentParameter(31, "Columns", (RenderFragment)(columnBuilder =>
                    {
                        columnBuilder.OpenComponent<DxGridDataColumn>(32);
                        columnBuilder.AddComponentParameter(33, "Caption", Localizer["adi"].Value);
                        // FieldName must name a property of the rows in DataSource for the column
                        // to show values; Caption is just the localized header.
                        columnBuilder.AddComponentParameter(34, "FieldName", "adi");
                        columnBuilder.AddComponentParameter(35, "MinWidth", 100);
                        columnBuilder.CloseComponent();
                        columnBuilder.OpenComponent<DxGridDataColumn>(36);
                        columnBuilder.AddComponentParameter(37, "Caption", Localizer["oran"].Value);
                        columnBuilder.AddComponentParameter(38, "FieldName", "oran");
                        columnBuilder.AddComponentParameter(39, "MinWidth", 100);
                        columnBuilder.AddComponentParameter(40, "Width", "auto");
                        columnBuilder.CloseComponent();
                    }));
                    // Stores the rendered GridView so ClickDeleteButton can read its selected rows
                    // and the context-menu handler can change its selection.
                    bodyBuilder.AddComponentReferenceCapture(41, value => grid = (GridView)value);
                    bodyBuilder.CloseComponent();
                    bodyBuilder.CloseElement();
                }));
                panelBuilder.AddComponentReferenceCapture(42, value => gridViewTemplate = (GridViewTemplate)value);
                panelBuilder.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.OpenComponent<MessageBox>(43);
            __builder.AddComponentReferenceCapture(44, value => MessageBox = (MessageBox)value);
            __builder.CloseComponent();

            __builder.OpenComponent<ToastProvider>(45);
            __builder.AddComponentReferenceCapture(46, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();

            __builder.OpenComponent<CariHesapGrubuPopupComponent>(47);
            // Reloads the grid whenever the popup raises ItemSaved; the bool it passes is ignored.
            __builder.AddComponentParameter(48, "ItemSaved", EventCallback.Factory.Create<bool>(this, () => LoadGridData()));
            __builder.AddComponentReferenceCapture(49, value => cariHesapGrubuPopupComponent = (CariHesapGrubuPopupComponent)value);
            __builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {

            Title = Localizer["carihesapgrubutanimlari"];
            // The footer uses its own builder, so its sequence numbers start again at 0
            // independently of BuildRenderTree.
            _footerFragment = (TabPageLayoutFooterCreatingContext context) => footerBuilder =>
            {
                footerBuilder.OpenElement(0, "div");
                footerBuilder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                // This button and the next both call LoadGridData. This one uses the fixed text
                // "Yenile" as its tooltip, while the next one takes its tooltip from the
                // localizer.
                footerBuilder.OpenComponent<QuavinexTooltipButton>(2);
                footerBuilder.AddComponentParameter(3, "TooltipText", "Yenile");
                footerBuilder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footerBuilder.AddComponentParameter(5, "IconCssClass", "fas fa-repeat fs-4");
                footerBuilder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                footerBuilder.CloseComponent();

                footerBuilder.OpenComponent<QuavinexTooltipButton>(7);
                footerBuilder.AddComponentParameter(8, "TooltipText", Localizer["yenile"].Value);
                footerBuilder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footerBuilder.AddComponentParameter(10, "IconCssClass", "fas fa-repeat fs-4");
                footerBuilder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                footerBuilder.CloseComponent();

                footerBuilder.OpenComponent<QuavinexTooltipButton>(12);
                footerBuilder.AddComponentParameter(13, "TooltipText", Localizer["ekle"].Value);
                footerBuilder.AddComponentParameter(14, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footerBuilder.AddComponentParameter(15, "IconCssClass", "fas fa-plus fs-4");
                footerBuilder.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickInsertButton));
                footerBuilder.CloseComponent();

                footerBuilder.OpenComponent<QuavinexTooltipButton>(17);
                footerBuilder.AddComponentParameter(18, "TooltipText", Localizer["sil"].Value);
                footerBuilder.AddComponentParameter(19, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footerBuilder.AddComponentParameter(20, "IconCssClass", "fas fa-trash-alt fs-4");
                footerBuilder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickDeleteButton));
                footerBuilder.CloseComponent();

                footerBuilder.OpenComponent<QuavinexTooltipButton>(22);
                footerBuilder.AddComponentParameter(23, "TooltipText", Localizer["kapat"].Value);
                footerBuilder.AddComponentParameter(24, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footerBuilder.AddComponentParameter(25, "IconCssClass", "fas fa-times fs-4");
                // Closes this page through the current tab layout; if GetTabLayout returns null
                // the click does nothing.
                footerBuilder.AddComponentParameter(26, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();

                    if (layout is not null)
                        await layout.ClosePage(this, true);
                }));
                footerBuilder.CloseComponent();

                footerBuilder.CloseElement();
            };
        }

        /// <summary>
        /// Loads data only once, after the first render, when the loading panel and grid have been
        /// rendered and their references captured.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await LoadGridData();
                // Requests another render through the dispatcher after the load.
                await InvokeAsync(StateHasChanged);
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Raises the loading panel, then calls Api.Send for the list without awaiting it. On
        /// success it waits 100 ms, replaces DataSource, hides the panel and re-renders. On any
        /// other outcome DataSource keeps its previous rows. An exception from Api.Send still
        /// propagates, but the finally block hides the panel first.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            LoadingPanelVisible = true;

            try
            {
                var result = Api.Send<List<CariHesapGrubuModel>>(GetListOperation, null);

                // Success means an HTTP 200 status and a DURUM value equal to the message of
                // NUMARATOR.Basarili. A null Response fails the check through ?. and leaves the
                // old data in place.
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    await Task.Delay(100);
                    // A null ICERIK in a successful response becomes an empty grid instead of a
                    // null data source.
                    DataSource = result.Response.ICERIK ?? new List<CariHesapGrubuModel>();
                    LoadingPanelVisible = false;
                    StateHasChanged();
                }
            }
            finally
            {
                // The panel is still visible here only when the success branch did not run, so
                // this re-renders only in that case and does not repeat the success path's
                // StateHasChanged.
                if (LoadingPanelVisible)
                {
                    LoadingPanelVisible = false;
                    StateHasChanged();
                }
            }


        }
        /// <summary>
        /// Opens the popup by calling Init with null; a save inside it reaches this page through
        /// ItemSaved and reloads the grid.
        /// </summary>
        protected virtual async Task ClickInsertButton()
        {
            await cariHesapGrubuPopupComponent?.Init(null);
        }
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);

        }
        /// <summary>
        /// Asks for confirmation and then deletes the selected rows one by one. It counts the
        /// successes, collects a failure line for each row that fails, shows a single toast with
        /// the result, and then reloads.
        /// </summary>
        protected virtual async Task ClickDeleteButton()
        {
            // Only a Yes answer continues; any other answer leaves the data unchanged and skips
            // the reload.
            var response = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (response == DialogResult.Yes)
            {
                // Selected rows are read as account-group models, and the name of each one is sent
                // as the "adi" parameter of a delete request.
                List<CariHesapGrubuModel> selectedDatas = grid?.GetSelectedDatas<CariHesapGrubuModel>();
                // With no selection result, an error toast is shown and the method returns without
                // sending requests or reloading.
                if (selectedDatas == null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                // basarili counts successful deletes; hatalidurum collects one failure line per
                // row, each ending with "<br />".
                var basarili = 0;
                var hatalidurum = "";
                foreach (var secilidata in selectedDatas)
                {
                    // Sends one delete request per row with a single "adi" parameter holding the
                    // row's ToString() text. A failed row does not stop the loop.
                    var result = Api.Send<bool>(DeleteOperation, new (string, string)[]
                    {
                        new ("adi", secilidata.ToString()),
                    });

                    // The same success test as LoadGridData, with an explicit null check on
                    // Response. A null Response counts as a failure.
                    if (result.Status == HttpStatusCode.OK && result.Response is not null && result.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        basarili++;
                        continue;
                    }
                    // The failure line holds the row text, the localized "silinemedi" word and the
                    // server's MESAJ, which is empty when Response is null.
                    hatalidurum += $"{secilidata} {Localizer["silinemedi"]}, {result.Response?.MESAJ}.<br />";

                }

                // With 3 rows selected and 2 deleted, 2 != 3, so the error toast reads "2/3 " plus
                // the localized "adetgrupsilindi" text, followed by one line for the failed row.
                // An empty selection gives 0 == 0 and shows the success toast.
                if (basarili == selectedDatas.Count)
                {
                    Toast?.ShowSuccess(Localizer["gruplarbasariylasilindi"]);
                }
                else
                {
                    Toast?.ShowError($"{basarili}/{selectedDatas.Count} " + Localizer["adetgrupsilindi"] + ".<br />" + hatalidurum);
                }
                // Reloads after every confirmed delete, including partial failures, so the grid
                // shows the rows that are still on the server.
                await LoadGridData();
            }
        }


        #endregion
    }
}
