/*
 * A Blazor tab page that lists GorevModel records in a DevExpress grid and lets the user refresh,
 * add, edit and delete them, or pass a chosen row back to the layout when opened from a popup.
 * OnInitializedAsync sets the localized title and builds the footer buttons. The first render then
 * triggers LoadGridData, which fetches the list through the ApiService and swaps in a new
 * DataSource. Add and edit both go through GorevPopupComponent.Init, and that component's
 * ItemSaved callback reloads the grid. Delete asks for confirmation in MessageBox, sends one
 * GorevDelete request per selected row, reports the outcome through Toast and reloads. The grid,
 * MessageBox, Toast and popup references are captured while rendering and stay null until the
 * first render, so every use goes through a null-conditional or a null check.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Utilities;
using ClosedXML.Excel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using DevExpress.Blazor;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Utilities;
using Microsoft.Extensions.Localization;


namespace Client.Pages.FinansYonetimi.Personel.Gorev
{
    using Components = global::Client.Components;
    /// <summary>
    /// Implements ITabLayoutPage so that TabLayoutManager's layout can host it as a tab, with a
    /// custom footer supplied through FooterFragment.
    /// </summary>
    public class GorevTanimlari: ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Sayfa Özellikleri

        /// <summary>
        /// Only a default; OnInitializedAsync replaces it with the localized
        /// "personelgorevtanimlari" text.
        /// </summary>
        public string Title { get; set; } = "Personel Görev Tanımları";
        public string Id { get; set; } = "personel_gorevtanimlari";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.CustomWithReturn;

        /// <summary>
        /// Backing field for FooterFragment; it stays null until OnInitializedAsync assigns the
        /// footer builder.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] private HttpClient HttpClient { get; set; } = null!;
        [Inject] private Components.Utilities.TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] private Services.EnumService EnumService { get; set; } = null!;
        [Inject] private Services.DateTimeService DateTimeService { get; set; } = null!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] private Services.AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] private Services.ParametreService parametreler { get; set; } = null!;
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] private Services.ApiService Api { get; set; } = null!;
        [Inject] private Services.LoadingManager LoadingManager { get; set; } = null!;

        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;

        public Guid GUID { get; set; }
        /// <summary>
        /// Hard-coded to true, with no setter.
        /// </summary>
        public bool SinglePage
        {
            get { return true; }
        }
        /// <summary>
        /// Filled by the reference capture at the end of BuildRenderTree; null before the first
        /// render completes.
        /// </summary>
        private GorevPopupComponent? PopupComponent { get; set; }

        private ToastProvider? Toast { get; set; }
        private MessageBox? MessageBox { get; set; }
        private GridView? grid { get; set; }
        private GridViewTemplate? gridViewTemplate { get; set; }
        private bool LoadingPanelVisible { get; set; } = false;
        /// <summary>
        /// Never mutated in place. LoadGridData assigns a new list, and the grid gets the new
        /// reference through its Data parameter on the next render.
        /// </summary>
        protected List<GorevModel> DataSource = new List<GorevModel>();

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object?> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        /// <summary>
        /// When true, a double-clicked row is sent back to the layout instead of opening the editor
        /// popup.
        /// </summary>
        public bool FromPopup { get; set; }
        public ITabLayoutPage Parent { get; set; }

        /// <summary>
        /// Builds the markup by hand. The sequence numbers identify each frame for Blazor's
        /// diffing, so they must stay fixed and unique; inserting frames means picking unused
        /// numbers rather than renumbering.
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
            // Keeps LoadingPanelVisible in step when the panel changes its own visibility, which
            // makes the Visible parameter two-way.
            __builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { LoadingPanelVisible = value; }));
            __builder.AddAttribute(10, "ChildContent", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<GridViewTemplate>(11);
                // On the first render grid is still null because the GridView below has not been
                // captured yet. The template only receives the real reference on a later render,
                // which is why OnAfterRenderAsync forces one.
                templateBuilder.AddComponentParameter(12, "grid", grid);
                // Applying a filter in the template reloads the whole list from the API rather
                // than filtering DataSource locally.
                templateBuilder.AddComponentParameter(13, "FilterApply", EventCallback.Factory.Create(this, new Func<Task>(LoadGridData)));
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
                    bodyBuilder.AddComponentParameter(24, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, new Func<GridRowClickEventArgs, Task>(gridDoubleClickedRow)));
                    bodyBuilder.AddComponentParameter(25, "TextWrapEnabled", false);
                    // Adds three items to the row context menu: refresh, edit and delete. Edit
                    // works on the right-clicked row via e.VisibleIndex, while delete works on the
                    // grid's current selection.
                    bodyBuilder.AddComponentParameter(26, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, new Action<RowContextMenuArgs>(e =>
                    {
                        GridHelper.AddCustomItem(e, Localizer["yenile"], new Action(async () => await LoadGridData()), "fas fa-arrows-rotate", true, false, "", null);
                        GridHelper.AddCustomItem(e, Localizer["duzenle"], new Action(async () =>
                        {
                            // GetDataItem returns object, so the pattern match also guards against
                            // an index with no GorevModel behind it.
                            if (grid?.GetDataItem(e.VisibleIndex) is GorevModel model)
                            {
                                this.PopupComponent?.Init(model.id);
                            }
                        }), "fas fa-edit", true, false, "", null);
                        GridHelper.AddCustomItem(e, Localizer["sil"], new Action(async () => await ClickDeleteButton()), "fas fa-x", true, false, "", null);
                    })));
                    // Clears the selection and selects only the right-clicked row. This makes the
                    // context-menu delete, which reads the selection, act on exactly that row.
                    bodyBuilder.AddComponentParameter(27, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, new Func<RowContextMenuItemTemplateContext, Task>(async context =>
                    {
                        grid?.DeselectAllOnPage();
                        grid?.SelectRow(context.VisibleIndex, true);
                    })));
                    // Each FieldName ("id", "kod", "adi") must match a GorevModel property name
                    // for the column to bind; the captions come from localizer keys.
                    bodyBuilder.AddAttribute(28, "Columns", (RenderFragment)(columnBuilder =>
                    {
                        columnBuilder.OpenComponent<DxGridSelectionColumn>(29);
                        columnBuilder.AddComponentParameter(30, "Width", "20px");
                        columnBuilder.CloseComponent();

                        columnBuilder.OpenComponent<DxGridDataColumn>(32);
                        columnBuilder.AddComponentParameter(33, "Caption", (string)Localizer["id"]);
                        columnBuilder.AddComponentParameter(34, "FieldName", "id");
                        columnBuilder.AddComponentParameter(35, "MinWidth", 100);
                        columnBuilder.AddComponentParameter(36, "Width", "auto");
                        // The id column is bound but hidden, so it can still be made visible from
                        // the grid's column chooser if the grid offers one.
                        columnBuilder.AddComponentParameter(37, "Visible", false);
                        columnBuilder.CloseComponent();

                        columnBuilder.OpenComponent<DxGridDataColumn>(39);
                        columnBuilder.AddComponentParameter(40, "Caption", (string)Localizer["kod"]);
                        columnBuilder.AddComponentParameter(41, "FieldName", "kod");
                        columnBuilder.AddComponentParameter(42, "MinWidth", 100);
                        columnBuilder.AddComponentParameter(43, "Width", "auto");
                        columnBuilder.CloseComponent();

                        columnBuilder.OpenComponent<DxGridDataColumn>(45);
                        columnBuilder.AddComponentParameter(46, "Caption", (string)Localizer["ad"]);
                        columnBuilder.AddComponentParameter(47, "FieldName", "adi");
                        columnBuilder.AddComponentParameter(48, "MinWidth", 100);
                        columnBuilder.AddComponentParameter(49, "Width", "auto");
                        columnBuilder.CloseComponent();
                    }));
                    // Stores the GridView instance used by GetDataItem, selection handling and
                    // GridHelper.GetSelectedDatas.
                    bodyBuilder.AddComponentReferenceCapture(50, value => grid = (GridView)value);
                    bodyBuilder.CloseComponent();
                    bodyBuilder.CloseElement();
                }));
                templateBuilder.AddComponentReferenceCapture(51, value => gridViewTemplate = (GridViewTemplate)value);
                templateBuilder.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();

            // MessageBox and ToastProvider are rendered only so their instances can be captured
            // for the delete confirmation and the result messages.
            __builder.OpenComponent<Client.Components.General.MessageBox>(53);
            __builder.AddComponentReferenceCapture(54, value => MessageBox = (Client.Components.General.MessageBox)value);
            __builder.CloseComponent();

            __builder.OpenComponent<ToastProvider>(56);
            __builder.AddComponentReferenceCapture(57, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();

            __builder.OpenComponent<GorevPopupComponent>(59);
            // ItemSaved carries an int, but the handler ignores it and reloads the full list after
            // any save.
            __builder.AddComponentParameter(60, "ItemSaved", EventCallback.Factory.Create<int>(this, new Func<Task>(LoadGridData)));
            __builder.AddComponentReferenceCapture(61, value => PopupComponent = (GorevPopupComponent)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Nothing is awaited here. Data loading is left to OnAfterRenderAsync, so the grid's
        /// reference exists before the data arrives.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["personelgorevtanimlari"];
            // The footer holds four buttons in order: refresh, add, delete and close. The fragment
            // ignores its context argument.
            _footerFragment = (context) => __builder =>
            {
                __builder.OpenElement(62, "div");
                __builder.AddAttribute(63, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(64);
                __builder.AddComponentParameter(65, "TooltipText", (string)Localizer["yenile"]);
                __builder.AddComponentParameter(66, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(67, "IconCssClass", "fas fa-repeat fs-4");
                // The refresh button calls the same LoadGridData used by the context menu, the
                // filter and the popup save.
                __builder.AddComponentParameter(68, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Func<Task>(LoadGridData)));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(70);
                __builder.AddComponentParameter(71, "TooltipText", (string)Localizer["ekle"]);
                __builder.AddComponentParameter(72, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(73, "IconCssClass", "fas fa-plus fs-4");
                __builder.AddComponentParameter(74, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action(ClickInsertButton)));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(76);
                __builder.AddComponentParameter(77, "TooltipText", (string)Localizer["sil"]);
                __builder.AddComponentParameter(78, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(79, "IconCssClass", "fas fa-trash-alt fs-4");
                __builder.AddComponentParameter(80, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Func<Task>(ClickDeleteButton)));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(82);
                __builder.AddComponentParameter(83, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(84, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(85, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(86, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    // Closes the tab only when the current layout is a TabPageLayout; with any
                    // other layout the button does nothing.
                    if (TabPageManager.GetTabLayout() is TabPageLayout tabLayout)
                    {
                        await tabLayout.ClosePage(this, true);
                    }
                })));
                __builder.CloseComponent();

                __builder.CloseElement();
            };
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs once. The extra render passes the now-captured grid to GridViewTemplate, then
            // the first data load starts.
            if (firstRender == true)
            {
                await InvokeAsync(StateHasChanged);
                await LoadGridData();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Sends GorevGetList with no payload and replaces DataSource only when the HTTP status is
        /// 200 and DURUM equals the text of NUMARATOR.Basarili. On any other outcome the previous
        /// rows stay on screen.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            LoadingPanelVisible = true;
            var result = Api.Send<List<GorevModel>>(EndPoints.GorevGetList, null);
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    await Task.Delay(100);
                    // A successful response with a null ICERIK yields an empty grid rather than a
                    // null Data parameter.
                    DataSource = result.Response.ICERIK ?? new List<GorevModel>();
                    LoadingPanelVisible = false;
                    StateHasChanged();
                }

            }
            // Runs whether or not the request succeeded, so the loading panel is always hidden
            // when this method returns.
            LoadingPanelVisible = false;
            StateHasChanged();
        }

        /// <summary>
        /// Calls Init without an id, unlike the edit paths, which pass model.id.
        /// </summary>
        protected virtual void ClickInsertButton()
        {
            this.PopupComponent?.Init();
        }

        protected virtual async Task gridDoubleClickedRow(DevExpress.Blazor.GridRowClickEventArgs e)
        {
            await Task.Delay(0);
            var dataItem = grid?.GetDataItem(e.VisibleIndex);
            // A double-click on a row that does not resolve to a GorevModel is ignored.
            if (dataItem is GorevModel model)
            {
                if (FromPopup)
                {
                    // In popup mode the open popups are closed first, then the model is passed to
                    // the layout. The early return keeps the editor from opening.
                    if (TabPageManager.GetTabLayout() is TabPageLayout layout)
                    {
                        await layout.ClosePopups();
                        await layout.SendPopupData(model);
                    }
                    return;
                }
                this.PopupComponent?.Init(model.id);
            }
        }

        protected virtual async Task ClickDeleteButton()
        {
            // Shows a localized question with the fixed title "Soru". Nothing is deleted unless
            // the answer is Yes.
            var answer = await MessageBox?.ShowQuestion(Localizer["silmekistedigineeminsiniz"], "Soru")!;
            if (answer == DialogResult.Yes)
            {
                // A null result, from either a missing grid or the helper, produces the
                // "satirseciniz" error toast and ends the delete.
                var selecteds = grid != null ? GridHelper.GetSelectedDatas<GorevModel>(grid) : null;
                if (selecteds == null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                int successCount = 0;
                string errorMessages = "";

                // Each row gets its own GorevDelete request with its id as a string. A failure
                // does not stop the loop; the row's adi and the server MESAJ are appended as an
                // HTML line.
                foreach (var selected in selecteds)
                {
                    var result = Api.Send<bool>(EndPoints.GorevDelete, ("id", selected.id.ToString()));
                    if (result.Status == System.Net.HttpStatusCode.OK && result.Response != null && result.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        successCount++;
                    }
                    else
                    {
                        errorMessages += $"{selected.adi} {Localizer["silinemedi"]} {result.Response?.MESAJ}.<br />";
                    }
                }

                // For example, if 3 rows are selected and 2 deletes succeed, the toast reads "2/3"
                // plus the localized suffix and the failing row's message. An empty selection
                // gives 0 == 0 and shows the success toast.
                if (successCount == selecteds.Count)
                {
                    Toast?.ShowSuccess(Localizer["gorevlerbasariylasilindi"]);
                }
                else
                {
                    Toast?.ShowError($"{successCount}/{selecteds.Count} {Localizer["adetgorevsilindi"]}<br />{errorMessages}");
                }
                // Reloads after any outcome, so rows that were deleted disappear even when some
                // deletes failed.
                await LoadGridData();
            }
        }

        /// <summary>
        /// Nothing is released; this class makes no event subscriptions that would need undoing.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
