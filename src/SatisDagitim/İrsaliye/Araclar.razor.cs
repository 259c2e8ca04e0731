/*
 * Shows a vehicle list in a grid, with a popup form to add or edit one vehicle and footer buttons
 * to refresh, add, delete and close. BuildRenderTree renders the layout and captures the grid,
 * popup, message box and toast. OnInitializedAsync builds the footer, and the first
 * OnAfterRenderAsync fills the grid through LoadGridData. Insert and double-click put a model in
 * the shared arac field and open the popup. Save then sends arac to the update or insert endpoint,
 * depending on whether its id is set, and every successful save or delete reloads the list through
 * LoadGridData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using System.Net;
using Client.Components.Models;

namespace Client.Pages.SatisDagitim.İrsaliye
{
    /// <summary>
    /// Works as a tab page through ITabLayoutPage: the tab layout reads Title, Id, FooterType and
    /// FooterFragment from it, and ClosePage, ClosePopups and SendPopupData are called back on that
    /// layout.
    /// </summary>
    public class Araclar : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region DEPENDENCY INJECTION 

        [Inject] private IStringLocalizer<global::Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private global::Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private global::Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Every server call in this class goes through Api.Send: list, delete, insert and update.
        /// Its result is used directly and is not awaited, so each request runs in line with the
        /// handler that makes it.
        /// </summary>
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Bound as the grid's Data. LoadGridData replaces the whole list rather than changing it
        /// in place, and the grid picks up the new list on the next render.
        /// </summary>
        protected List<AraclarModel> DataSource = new();
        #endregion

        #region TAB SAYFA AYARLARI
        /// <summary>
        /// MENU ÜZERİNDE ÇIKAN TITLE.<br />
        /// Localizer kullanabilirsiniz.
        /// </summary>
        public string Title { get; set; } = "Araç tanımları";
        /// <summary>
        /// Sayfa üzerindeki parametreyi tutan alan.<br />
        /// Interface kullandığı için context.PageParameters ile de ulaşabilirsiniz.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Parent sayfaya referans.
        /// </summary>
        public ITabLayoutPage Parent { get; set; }
        /// <summary>
        /// Component unique id.<br />
        /// /// Tab sayfalar her zaman unique id değerine sahip olmalı.<br />
        /// </summary>
        public string Id { get; set; } = "arac_tanimlari";
        /// <summary>
        /// Blazorun oluşturmuş olduğu componentin objeye atanmış GUID.
        /// </summary>
        public Guid GUID { get; set; }
        /// <summary>
        /// Eğer Enum tanımlı olmayan bir footer type atanmak isteniyorsa FooterFragment içerisine yazılan kod bloğu<br />
        /// FooterType Custom olarak ayarlanırsa aktif edilir ve çalışır.<br />
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            // Returns the footer built in OnInitializedAsync; until that method has run, this is
            // null.
            get => _footerFragment;
            set => _footerFragment = value;
        }
        /// <summary>
        /// ÖNCEDEN TANIMLI FOOTERTYPE TİPLERİ KULLANILDIĞINDA FOOTER HANGİ BUTONLARI GÖZÜKTÜRÜLSÜN İSTİYORSANIZ,<br />
        /// GÖZÜKMESİNİ İSTEMEDİĞİNİZ BUTONLARI BU ALANA BELİRTEBİLİRSİNİZ.
        /// </summary>
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// Hazır Sayfalardan biri seçilir ise hangi Butonların otomatik geleceği belirlenmiş olur.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Close;
        /// <summary>
        /// Sayfanın tek sayfa mı yada popup malı açılsın mı.<br />
        /// true : Normal tab page olarak çalışır.<br />
        /// false : Tab talık vaya diğer sayfalardan tamamen bağımsız açılır ve kapanır.
        /// </summary>
        public bool SinglePage
        {
            // Always true, so this page is always hosted as a normal tab page.
            get => true;
        }
        /// <summary>
        /// Chooses what a row double-click does: when true, the row is sent back to the tab layout;
        /// when false, the row is opened in the edit popup.
        /// </summary>
        public bool FromPopup { get; set; }

        #endregion

        #region FIELDS AND PROPERTIES

        /// <summary>
        /// Backing field for FooterFragment, assigned once in OnInitializedAsync.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// This and the next three component references are set only by reference captures during
        /// rendering. They are null before the first render, which is why the code calls them with
        /// the null-conditional operator.
        /// </summary>
        private global::Client.Components.General.MessageBox MessageBox { get; set; }
        private Popup popup { get; set; }
        private ToastProvider Toast { get; set; }
        private GridView grid { get; set; }
        private GridViewTemplate gridViewTemplate { get; set; }
        /// <summary>
        /// Drives the loading panel's Visible parameter. LoadGridData sets it to true at the start
        /// and back to false on every exit path.
        /// </summary>
        private bool LoadingPanelVisible { get; set; }
        /// <summary>
        /// The single model that the popup inputs edit. A new instance has no id, so Save inserts
        /// it; a row taken from the grid has an id, so Save updates it.
        /// </summary>
        private AraclarModel arac { get; set; } = new AraclarModel();

        #endregion

        #region LAYOUT

        /// <summary>
        /// Builds a loading panel wrapping the grid template and grid, then the edit popup, then
        /// the message box and toast hosts. The fixed numeric sequence arguments are the
        /// identifiers Blazor uses to match render tree frames between renders, so they must stay
        /// unique and unchanged.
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
            // Two-way binding: if the panel changes its own visibility, the new value is written
            // back to LoadingPanelVisible.
            __builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { LoadingPanelVisible = value; }));
            __builder.AddAttribute(10, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridViewTemplate>(11);
                // Passes the current grid reference. On the first render this is still null,
                // because the grid is captured only further down in the same render.
                __builder2.AddComponentParameter(12, "grid", grid);
                // Applying a filter in the template reloads the whole list from the server.
                __builder2.AddComponentParameter(13, "FilterApply", EventCallback.Factory.Create(this, LoadGridData));
                __builder2.AddAttribute(14, "GridBody", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenElement(15, "div");
                    __builder3.AddAttribute(16, "class", "col-12");
                    __builder3.OpenComponent<GridView>(17);
                    __builder3.AddComponentParameter(18, "Data", (object)DataSource);
                    __builder3.AddComponentParameter(19, "style", "height: 70vh;");
                    __builder3.AddComponentParameter(20, "AllowSelectRowByClick", true);
                    __builder3.AddComponentParameter(21, "FocusedRowEnabled", true);
                    __builder3.AddComponentParameter(22, "ShowFilterRow", true);
                    __builder3.AddComponentParameter(23, "ShowRowContextMenu", true);
                    // Double-clicking a row goes to gridDoubleClickedRow, which either edits the
                    // row or returns it to the caller.
                    __builder3.AddComponentParameter(24, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    __builder3.AddComponentParameter(25, "TextWrapEnabled", false);
                    // Before the row context menu opens, every selection is cleared and only the
                    // right-clicked row is selected, so the selection matches the row the menu was
                    // opened on.
                    __builder3.AddComponentParameter(26, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, async context =>
                    {
                        await grid?.DeselectAllAsync();
                        grid?.SelectRow(context.VisibleIndex, true);
                    }));
                    __builder3.AddAttribute(27, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)(context => __builder4 =>
                    {
                        __builder4.OpenComponent<QuavinexRowContextMenuItem>(28);
                        __builder4.AddComponentParameter(29, "Text", "Yenile");
                        // The single context menu entry reloads the list, just like the footer
                        // refresh button.
                        __builder4.AddComponentParameter(30, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
                        __builder4.CloseComponent();
                    }));
                    __builder3.AddAttribute(31, "Columns", (RenderFragment)(__builder4 =>
                    {
                        // A checkbox column. The rows ticked here are the ones ClickDeleteButton
                        // reads through GetSelectedDatas.
                        __builder4.OpenComponent<DxGridSelectionColumn>(32);
                        __builder4.AddComponentParameter(33, "Width", "20px");
                        __builder4.CloseComponent();
                        // The id column is hidden. It exists so the model's id field is part of
                        // the grid columns without being shown to the user.
                        __builder4.OpenComponent<DxGridDataColumn>(35);
                        __builder4.AddComponentParameter(36, "Caption", "Id");
                        __builder4.AddComponentParameter(37, "FieldName", "id");
                        __builder4.AddComponentParameter(38, "MinWidth", 100);
                        __builder4.AddComponentParameter(39, "Visible", false);
                        __builder4.CloseComponent();
                        __builder4.OpenComponent<DxGridDataColumn>(41);
                        __builder4.AddComponentParameter(42, "Caption", Localizer["kod"].Value);
                        __builder4.AddComponentParameter(43, "FieldName", "kod");
                        __builder4.AddComponentParameter(44, "MinWidth", 100);
                        __builder4.AddComponentParameter(45, "Width", "auto");
                        __builder4.CloseComponent();
                        __builder4.OpenComponent<DxGridDataColumn>(47);
                        __builder4.AddComponentParameter(48, "Caption", Localizer["adi"].Value);
                        __builder4.AddComponentParameter(49, "FieldName", "adi");
                        __builder4.AddComponentParameter(50, "MinWidth", 100);
                        __builder4.AddComponentParameter(51, "Width", "auto");
                        __builder4.CloseComponent();
                        __builder4.OpenComponent<DxGridDataColumn>(53);
                        __builder4.AddComponentParameter(54, "Caption", Localizer["plaka"].Value);
                        __builder4.AddComponentParameter(55, "FieldName", "plaka");
                        __builder4.AddComponentParameter(56, "MinWidth", 100);
                        __builder4.AddComponentParameter(57, "Width", "auto");
                        __builder4.CloseComponent();
                    }));
                    // Captures the grid instance into the grid field, which the context menu,
                    // delete and double-click code rely on.
                    __builder3.AddComponentReferenceCapture(58, value => { grid = (GridView)value; });
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }));
                __builder2.AddComponentReferenceCapture(59, value => { gridViewTemplate = (GridViewTemplate)value; });
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();

            // One popup serves both insert and edit. Its inputs always show whatever model arac
            // holds at the moment it opens.
            __builder.OpenComponent<Popup>(61);
            __builder.AddComponentParameter(62, "HeaderText", Localizer["aractanimi"].Value);
            __builder.AddAttribute(63, "Body", (RenderFragment<IPopupElementInfo>)(context => __builder2 =>
            {
                __builder2.OpenComponent<QUAVINEXInput<string>>(64);
                __builder2.AddComponentParameter(65, "TooltipText", Localizer["tooltip_satisdagitim_araclar_arackodu"].Value);
                __builder2.AddComponentParameter(66, "Caption", Localizer["arackodu"].Value);
                __builder2.AddComponentParameter(67, "CssClass", "align-items-center d-flex p-2");
                // Each input binds the same way: Value reads from arac, ValueChanged writes the
                // typed text back, and ValueExpression names the bound member for the form.
                __builder2.AddComponentParameter(68, "Value", arac.kod);
                __builder2.AddComponentParameter(69, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { arac.kod = value; }));
                __builder2.AddComponentParameter(70, "ValueExpression", (Expression<Func<string>>)(() => arac.kod));
                __builder2.CloseComponent();

                __builder2.OpenComponent<QUAVINEXInput<string>>(72);
                __builder2.AddComponentParameter(73, "TooltipText", Localizer["tooltip_satisdagitim_araclar_aracadi"].Value);
                __builder2.AddComponentParameter(74, "Caption", Localizer["aracadi"].Value);
                __builder2.AddComponentParameter(75, "CssClass", "align-items-center d-flex p-2");
                __builder2.AddComponentParameter(76, "Value", arac.adi);
                __builder2.AddComponentParameter(77, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { arac.adi = value; }));
                __builder2.AddComponentParameter(78, "ValueExpression", (Expression<Func<string>>)(() => arac.adi));
                __builder2.CloseComponent();

                __builder2.OpenComponent<QUAVINEXInput<string>>(80);
                __builder2.AddComponentParameter(81, "TooltipText", Localizer["tooltip_satisdagitim_araclar_aracplakasi"].Value);
                __builder2.AddComponentParameter(82, "Caption", Localizer["aracplakasi"].Value);
                __builder2.AddComponentParameter(83, "InputType", InputGroupType.Mask);
                __builder2.AddComponentParameter(84, "MaskMode", MaskMode.RegEx);
                // Regex mask: a two-digit number from 01 to 81, then one to three uppercase
                // letters, then one to four digits, so "34ABC1234" fits and "82A1" does not.
                __builder2.AddComponentParameter(85, "Mask", "(0[1-9]|[1-7][0-9]|8[01])[A-Z]{1,3}\\d{1,4}");
                __builder2.AddComponentParameter(86, "CssClass", "align-items-center d-flex p-2");
                __builder2.AddComponentParameter(87, "Value", arac.plaka);
                __builder2.AddComponentParameter(88, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { arac.plaka = value; }));
                __builder2.AddComponentParameter(89, "ValueExpression", (Expression<Func<string>>)(() => arac.plaka));
                __builder2.CloseComponent();
            }));
            __builder.AddAttribute(90, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => __builder2 =>
            {
                __builder2.OpenComponent<QuavinexTooltipButton>(91);
                __builder2.AddComponentParameter(92, "Text", Localizer["kaydet"].Value);
                // The popup's only footer button; closing the popup on success is left to Save.
                __builder2.AddComponentParameter(93, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                __builder2.CloseComponent();
            }));
            // Captures the popup so ClickInsertButton, gridDoubleClickedRow and Save can show or
            // close it.
            __builder.AddComponentReferenceCapture(94, value => { popup = (Popup)value; });
            __builder.CloseComponent();

            // Host for the delete confirmation question asked in ClickDeleteButton.
            __builder.OpenComponent<global::Client.Components.General.MessageBox>(96);
            __builder.AddComponentReferenceCapture(97, value => { MessageBox = (global::Client.Components.General.MessageBox)value; });
            __builder.CloseComponent();

            // Host for the success and error toasts shown by load, delete and save.
            __builder.OpenComponent<ToastProvider>(99);
            __builder.AddComponentReferenceCapture(100, value => { Toast = (ToastProvider)value; });
            __builder.CloseComponent();
        }

        #endregion

        #region LIFECYCLE METHODS

        /// <summary>
        /// Sets the localized title and builds the footer fragment. No data is loaded here, because
        /// the toast and grid references do not exist until the first render.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["aractanimlari"];
            // The footer ignores its creating context and always renders the same four icon
            // buttons in a row.
            _footerFragment = context =>
            {
                return __builder =>
                {
                    __builder.OpenElement(101, "div");
                    __builder.AddAttribute(102, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                    __builder.OpenComponent<QuavinexTooltipButton>(103);
                    __builder.AddComponentParameter(104, "TooltipText", Localizer["yenile"].Value);
                    __builder.AddComponentParameter(105, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(106, "IconCssClass", "fas fa-repeat fs-4");
                    // Refresh button; reloads the list from the server.
                    __builder.AddComponentParameter(107, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                    __builder.CloseComponent();
                    __builder.OpenComponent<QuavinexTooltipButton>(109);
                    __builder.AddComponentParameter(110, "TooltipText", Localizer["ekle"].Value);
                    __builder.AddComponentParameter(111, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(112, "IconCssClass", "fas fa-plus fs-4");
                    // Add button; clears arac and opens the empty popup.
                    __builder.AddComponentParameter(113, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickInsertButton));
                    __builder.CloseComponent();
                    __builder.OpenComponent<QuavinexTooltipButton>(115);
                    __builder.AddComponentParameter(116, "TooltipText", Localizer["sil"].Value);
                    __builder.AddComponentParameter(117, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(118, "IconCssClass", "fas fa-trash-alt fs-4");
                    // Delete button; asks for confirmation, then deletes the selected rows one by
                    // one.
                    __builder.AddComponentParameter(119, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickDeleteButton));
                    __builder.CloseComponent();
                    __builder.OpenComponent<QuavinexTooltipButton>(121);
                    __builder.AddComponentParameter(122, "TooltipText", Localizer["kapat"].Value);
                    __builder.AddComponentParameter(123, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(124, "IconCssClass", "fas fa-times fs-4");
                    // Close button; asks the current tab layout to close this page, and does
                    // nothing when no layout is found.
                    __builder.AddComponentParameter(125, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var page = TabPageManager.GetTabLayout(); if (page is not null) { await page.ClosePage(this, true); } }));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                };
            };
        }
        /// <summary>
        /// The list is loaded only on the first render, once the toast and grid references have
        /// been captured. Later renders do not reload it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await LoadGridData();
                // Queues one more render through InvokeAsync after the load, besides the
                // StateHasChanged calls inside LoadGridData.
                await InvokeAsync(StateHasChanged);
            }
            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Shows the panel, fetches the vehicle list and, when it succeeds, swaps in the new list.
        /// On any failure it shows the server message or a localized fallback instead. Every path
        /// hides the panel and re-renders.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            LoadingPanelVisible = true;
            // The request is sent without parameters; the returned model carries the HTTP status
            // plus a response with DURUM, MESAJ and ICERIK.
            RequestResultModel<List<AraclarModel>> result = Api.Send<List<AraclarModel>>(EndPoints.AraclarListGet);

            // DataSource is replaced only when both the HTTP status and DURUM report success;
            // otherwise the previous list stays bound to the grid, the error is shown and the
            // panel is hidden.
            if (result.Status == HttpStatusCode.OK)
            {
                // Success means DURUM equals the message text of NUMARATOR.BASARILI. A null
                // Response fails this test and falls through to the error path.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    await Task.Delay(100);
                    // A null ICERIK turns into an empty list, so the grid is never given null.
                    DataSource = result.Response.ICERIK ?? new List<AraclarModel>();
                    LoadingPanelVisible = false;
                    StateHasChanged();
                    return;
                }
            }
            // A missing Response or MESAJ falls back to the localized generic listing error.
            Toast?.ShowError(result.Response?.MESAJ ?? Localizer["listelenirkenbirhataolustu"]);
            LoadingPanelVisible = false;
            StateHasChanged();
        }
        #endregion

        #region EVENTS
        /// <summary>
        /// A fresh model with no id makes the next Save an insert, and it clears values left over
        /// from any earlier edit.
        /// </summary>
        protected virtual void ClickInsertButton()
        {
            arac = new AraclarModel();
            popup?.Show();
        }
        /// <summary>
        /// Looks up the double-clicked row by its visible index and acts only if it is an
        /// AraclarModel.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);
            object? gridDataItem = grid?.GetDataItem(e.VisibleIndex);
            if (gridDataItem is AraclarModel data)
            {
                // When the page was opened as a picker, the row goes back to the layout and the
                // edit popup is not opened.
                if (FromPopup)
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout is not null)
                    {
                        // Open popups are closed first, and then the chosen row is handed to the
                        // layout.
                        await layout.ClosePopups();
                        await layout.SendPopupData(data);
                    }
                }
                else
                {
                    // The clicked row becomes the popup's edit target, so Save takes the update
                    // path because the row has an id.
                    arac = data;
                    popup?.Show();
                }
            }
        }
        /// <summary>
        /// Asks for confirmation and then deletes the selected rows one at a time, counting
        /// successes and collecting a line of text for each failure. It reports the result in a
        /// toast and then reloads the list, whatever the outcome.
        /// </summary>
        protected virtual async Task ClickDeleteButton()
        {
            var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizeeminnmisiniz"], "Soru");
            if (result == DialogResult.Yes)
            {
                // The grid itself may be null here. An empty selection is not null, so it passes
                // this check with zero rows: the loop does nothing, 0 equals 0, and the success
                // toast is shown.
                List<AraclarModel>? deleted = grid?.GetSelectedDatas<AraclarModel>();
                if (deleted is null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                int success = 0;
                string errorstr = "";
                foreach (AraclarModel item in deleted)
                {
                    // Each delete is its own request with the row id as the "id" parameter, so a
                    // failure on one row does not stop the remaining rows.
                    RequestResultModel<bool> result2 = Api.Send<bool>(EndPoints.AraclarDelete, ("id", item.id.ToString()));
                    if (result2.Status == HttpStatusCode.OK && result2.Response is not null && result2.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        success++;
                    }
                    else
                    {
                        // Failure lines use the vehicle name and the server message joined with
                        // <br /> so the toast shows one per line. With a null Response, the
                        // message part is empty.
                        errorstr += $"{item.adi} silinemedi, {result2.Response?.MESAJ}.<br />";
                    }
                }

                // Full success only when every selected row succeeded. For example, 3 selected
                // with 2 deleted gives "2/3 adet arac silindi." followed by the one failure line.
                if (success == deleted.Count)
                {
                    Toast?.ShowSuccess(Localizer["araclarbasariylasilindi"]);
                }
                else
                {
                    Toast?.ShowError(Localizer[$"{success}/{deleted.Count} adet arac silindi.<br />" + errorstr]);
                }
                // Reloads after the deletes, so rows removed on the server disappear and rows that
                // failed stay in the list.
                await LoadGridData();
            }
        }
        /// <summary>
        /// Requires name, code and plate to be set. It then updates when arac has an id and inserts
        /// when it does not. The popup closes and the list reloads only on a confirmed success;
        /// otherwise the popup stays open with its values.
        /// </summary>
        private async Task Save()
        {
            // Empty or null in any of the three fields stops here with a localized error, and
            // nothing is sent.
            if (String.IsNullOrEmpty(arac.adi) || String.IsNullOrEmpty(arac.kod) || String.IsNullOrEmpty(arac.plaka))
            {
                Toast?.ShowError(Localizer["aracbilgilerinieksiksizdoldurunuz"]);
                return;
            }

            // The presence of an id is the only thing that separates edit from insert.
            if (arac.id != null)
            {
                RequestResultModel<bool> result = Api.Send<bool>(EndPoints.AraclarUpdate, arac);

                if (result.Status == HttpStatusCode.OK)
                {
                    // The update counts as done only when DURUM reports success and ICERIK is
                    // true.
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK)
                    {
                        Toast?.ShowSuccess(Localizer["markabasariylaguncellendi"]);
                        popup?.Close();
                        await LoadGridData();
                    }
                }
            }
            else
            {
                // Insert returns an int, and any value other than zero is treated as success.
                RequestResultModel<int> result = Api.Send<int>(EndPoints.AraclarPost, arac);

                if (result.Status == HttpStatusCode.OK)
                {
                    // Both a success DURUM and a nonzero ICERIK are required before the popup
                    // closes and the grid reloads.
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK != 0)
                    {
                        Toast?.ShowSuccess(Localizer["markabasariylaeklendi"]);
                        popup?.Close();
                        await LoadGridData();
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// Satisfies IDisposable. The code shown here subscribes to no events that would need
        /// removing, so the body is empty.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
