/*
 * Shows operation-rule groups in a grid on a tab page, with footer buttons to add, refresh, delete
 * and close. The render tree builds the grid columns by hand and captures references to the grid,
 * toast and message box, which the event handlers use later. After the first render, the list is
 * fetched with a direct, non-awaited API call. Double-clicking a row or pressing add opens the
 * record page through the tab layout manager. Delete asks for confirmation, sends one request per
 * selected row, reports full success, partial failure or total failure in a toast, and then
 * reloads the list.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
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
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.Uretim.Rota
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout manager can host the page, open child pages from
    /// it and close it.
    /// </summary>
    public class GrupTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Service Injections

        [Inject] IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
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
        [Inject] IKTTheme KTTheme { get; set; }

        #endregion

        #region Base Component Properties

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Default caption only, replaced with the localized text in OnInitializedAsync.
        /// </summary>
        public string Title { get; set; } = "Kural Grup Tanımları";
        /// <summary>
        /// Also passed to the grid template as its pageId.
        /// </summary>
        public string Id { get; set; } = "uretim_rota_gruptanimlari";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.None;
        public Dictionary<string, object> PageParameters { get; set; } = new Dictionary<string, object>();

        #endregion

        protected ToastProvider Toast { get; set; }
        protected MessageBox MessageBox { get; set; }
        protected GridViewTemplate gridViewTemplate { get; set; }
        protected GridView grid { get; set; }

        /// <summary>
        /// Starts empty, so the first render shows a grid with no rows. LoadGridData replaces the
        /// whole list instead of changing it in place.
        /// </summary>
        protected List<OperasyonKuralListModel> DataSource { get; set; } = new List<OperasyonKuralListModel>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");

            builder.OpenComponent<GridViewTemplate>(2);
            // On the first render this is still null, because the reference capture below sets
            // grid only after rendering.
            builder.AddComponentParameter(3, "grid", grid);
            builder.AddComponentParameter(4, "pageId", Id);
            builder.AddComponentParameter(5, "gridId", "OperasyonKuralListModel");
            builder.AddAttribute(6, "GridBody", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridView>(7);
                gridBuilder.AddComponentParameter(8, "Data", (object)DataSource);
                gridBuilder.AddComponentParameter(9, "style", "height: 70vh;");
                gridBuilder.AddComponentParameter(10, "AllowSelectRowByClick", true);
                // The row's VisibleIndex is passed on to gridDoubleClickedRow, which uses it to
                // find the data item.
                gridBuilder.AddComponentParameter(11, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                gridBuilder.AddAttribute(12, "Columns", (RenderFragment)(columnsBuilder =>
                {
                    // Each tuple is a localizer key for the caption, the model field to bind, and
                    // whether the column is shown. The id column is bound but hidden.
                    var columns = new (string CaptionKey, string FieldName, bool Visible)[]
                    {
                        ("kod", "kod", true),
                        ("aciklama", "aciklama", true),
                        ("baglioperasyonlar", "bagli_operasyonlar", true),
                        ("id", "id", false)
                    };

                    foreach (var column in columns)
                    {
                        // Every column reuses sequence numbers 13 to 18 on each pass of the loop,
                        // which is the usual pattern for building components in a loop.
                        columnsBuilder.OpenComponent<DxGridDataColumn>(13);
                        columnsBuilder.AddComponentParameter(14, "Caption", Localizer[column.CaptionKey].Value);
                        columnsBuilder.AddComponentParameter(15, "FieldName", column.FieldName);
                        columnsBuilder.AddComponentParameter(16, "Width", "auto");
                        columnsBuilder.AddComponentParameter(17, "MinWidth", 100);
                        // Visible is set only for hidden columns, so visible ones keep the grid
                        // column's own default.
                        if (!column.Visible)
                        {
                            columnsBuilder.AddComponentParameter(18, "Visible", false);
                        }
                        columnsBuilder.CloseComponent();
                    }
                }));
                // Stores the grid instance for GetDataItem and for reading the selection later.
                gridBuilder.AddComponentReferenceCapture(19, value => grid = (GridView)value);
                gridBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(20, value => gridViewTemplate = (GridViewTemplate)value);
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(21);
            builder.AddComponentReferenceCapture(22, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<MessageBox>(23);
            builder.AddComponentReferenceCapture(24, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["kuralgruptanimlari"];
            // The footer is stored in _footerFragment and exposed through FooterFragment, where
            // the tab layout takes it to render the add, refresh, delete and close buttons.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddAttribute(3, "TooltipText", (string)Localizer["ekle"]);
                builder.AddAttribute(4, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(5, "Permission", "Uretim.GrupKuralTanimlari.Ekle");
                builder.AddAttribute(6, "IconCssClass", "fas fa-plus fs-4");
                builder.AddAttribute(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // If no tab layout is available, the click does nothing.
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        // Opens the record page with this page as the argument and no id, unlike a
                        // double-click, which passes the row id.
                        await tabLayout.OpenPage<GrupTanimlariKayit>(this);
                    }
                }));
                builder.CloseComponent();

                builder.AddMarkupContent(8, "\n\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(9);
                builder.AddAttribute(10, "TooltipText", (string)Localizer["yenile"]);
                builder.AddAttribute(11, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(12, "IconCssClass", "fas fa-repeat fs-4");
                // Because the callback is bound to this component, the page re-renders after
                // LoadGridData, so the refreshed DataSource appears.
                builder.AddAttribute(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                builder.AddMarkupContent(14, "\n\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(15);
                builder.AddAttribute(16, "TooltipText", (string)Localizer["sil"]);
                builder.AddAttribute(17, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(18, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddAttribute(19, "Permission", "Uretim.GrupKuralTanimlari.Sil");
                builder.AddAttribute(20, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedItems));
                builder.CloseComponent();

                builder.AddMarkupContent(21, "\n\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(22);
                builder.AddAttribute(23, "TooltipText", (string)Localizer["kapat"]);
                builder.AddAttribute(24, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(25, "IconCssClass", "fas fa-times fs-4");
                builder.AddAttribute(26, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        // Asks the tab layout to close this page, passing true as the second
                        // argument.
                        await tabLayout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The load runs only once, after the first render. StateHasChanged is needed because
            // OnAfterRenderAsync does not re-render by itself, and without it the grid would stay
            // empty until some other event.
            if (firstRender)
            {
                LoadGridData();
                StateHasChanged();
              
            }

            await base.OnAfterRenderAsync(firstRender);
        }
        protected virtual void LoadGridData()
        {
            // A direct call with no parameters that returns its result without awaiting.
            var result = Api.Send<List<OperasyonKuralListModel>>(EndPoints.UretimOperasyonKuralGetList, null);

            // DataSource is replaced only when three things hold: the status is OK, DURUM equals
            // the message for NUMARATOR.Kartkodu, and ICERIK is not null. In every other case the
            // previous rows stay and no error is shown.
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Kartkodu) && result.Response.ICERIK != null)
                {
                    DataSource = result.Response?.ICERIK ?? new List<OperasyonKuralListModel>();
                }

            }

        }
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);

            // If the grid is missing or the item is not an OperasyonKuralListModel, the cast gives
            // null and nothing opens.
            var selectedItem = grid?.GetDataItem(e.VisibleIndex) as OperasyonKuralListModel;

            if (selectedItem != null)
            {
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout != null)
                {
                    // Passes the row id to the record page as the named parameter "id".
                    await tabLayout.OpenPage<GrupTanimlariKayit>(new (string, object)[]
                    {
                        ("id", selectedItem.id)
                    });

                }
            }

        }

        protected virtual async Task DeleteSelectedItems()
        {

            DialogResult answer = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

            if (answer == DialogResult.Yes)
            {

                // With no grid the selection is null. An empty list is not null, so it goes on to
                // the loop below.
                List<OperasyonKuralListModel> selectedDatas = grid == null ? null : Client.Utilities.GridHelper.GetSelectedDatas<OperasyonKuralListModel>(grid);

                // A null selection (nothing chosen, or no grid) stops here.
                if (selectedDatas == null)
                {
                    Toast?.ShowError("Satır seçiniz.");
                    return;
                }

                // Counts failed deletions. A row fails when the status is not OK, or when ICERIK
                // is false or missing.
                int counter = 0;

                // Rows are deleted one request at a time, and a failure does not stop the
                // remaining rows.
                foreach (OperasyonKuralListModel row in selectedDatas)
                {
                    var result = Api.Send<bool>(EndPoints.UretimOperasyonKuralDelete,
                                                ("id", row.id.ToString())
                                                );

                    if (result.Status == HttpStatusCode.OK)
                    {
                        if ((result.Response?.ICERIK ?? false) == false)
                        {
                            counter++;

                        }
                    }
                    else
                    {
                        counter++;
                    }
                }

                // Worked cases: with 3 rows selected and 1 failure, counter is 1, so the partial
                // message shows. If 0 rows are selected, counter 0 equals Count 0, so the general
                // failure toast appears even though nothing was sent.
                if (counter == selectedDatas.Count)
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfandahasonratekrardeneyiniz"]);
                }
                else if (counter != 0)
                {
                    // The localizer key is built with both counts inserted, so for 1 failed and 2
                    // succeeded the key contains "1adetinde" and "2adetinde".
                    Toast?.ShowError(Localizer[$"{counter}adetindesisleminizgerceklestirilemedi{selectedDatas.Count - counter}adetindesislembasariylagerceklestirildi"]);
                }
                else
                {
                    Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);

                }

                // The list is reloaded whatever the outcome, so rows that were deleted disappear
                // and rows that failed remain.
                LoadGridData();
            }

        }

        /// <summary>
        /// Null until OnInitializedAsync assigns the footer buttons.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        /// <summary>
        /// Always true for this page.
        /// </summary>
        public bool SinglePage
        {
            get
            {
                return true;
            }
        }
        public bool FromPopup { get; set; } = false;

        /// <summary>
        /// Nothing is subscribed or held, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
