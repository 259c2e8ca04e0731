/*
 * Shows a page of periodic maintenance rows as an editable DevExpress grid inside a tab, with a
 * loading panel over it and a footer of tool buttons. BuildRenderTree wraps the grid built by
 * BuildGrid and BuildColumns, and small helpers emit each column, icon link, context-menu item and
 * footer button in its own region. OnInitializedAsync sets the footer fragment before the first
 * data load, and OnAfterRenderAsync puts the first row's kod into the tab title. Rows live in
 * PeriyodikBakimDataSource. Adding goes through Grid_KeyUp and deleting through
 * DeletePeriyodikBakim, and both depend on the Grid reference captured while rendering.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Models;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Reflection;
using Client.Components.Interface;
using Starterkit._keenthemes.libs;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net.Http;
using System.Linq.Expressions;
using Client.Components.Resources;
using Client.Components;

namespace Client.Pages.ServisYonetimi
{
    public class PeriyodikBakim : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Shared by every footer button, so they all render as the same 35px square.
        /// </summary>
        private const string FooterButtonCssClass = "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

        /// <summary>
        /// Members required by ITabLayoutPage. Title starts as the plain caption, and
        /// OnAfterRenderAsync replaces it once rows exist.
        /// </summary>
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public string Title { get; set; } = "Periyodik Bakım";
        public string Id { get; set; } = "servisyonetimi_periyodikbakim";
        public bool SinglePage => true;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.ServiceFormCommands;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Null until OnInitializedAsync assigns the footer buttons. The property below only reads
        /// and writes this field.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }
        public bool FromPopup { get; set; }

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
        [Inject] IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Renders a wrapper div holding a loading panel whose content is the grid template.
        /// Visible is two-way bound to LoadingPanelVisible, so a change made by the panel is
        /// written back through VisibleChanged. On the first pass Grid is still null, because only
        /// the reference capture inside BuildGrid sets it. The render forced after the first render
        /// passes the captured reference.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "IsContentBlocked", true);
            builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
            builder.AddComponentParameter(6, "Text", "Yükleniyor...");
            builder.AddComponentParameter(7, "ZIndex", (int?)10);
            builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { LoadingPanelVisible = value; }));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<GridViewTemplate>(0);
                panelBuilder.AddComponentParameter(1, "grid", Grid);
                panelBuilder.AddAttribute(2, "GridBody", (RenderFragment)BuildGrid);
                panelBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits the GridView bound to PeriyodikBakimDataSource in row-edit mode, with new rows
        /// added at the bottom, a two-item context menu, the columns from BuildColumns and a
        /// text-box editor for cells.
        /// </summary>
        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12");
            builder.OpenComponent<GridView>(2);
            builder.AddComponentParameter(3, "Data", PeriyodikBakimDataSource);
            builder.AddComponentParameter(4, "CustomCellColumns", true);
            builder.AddComponentParameter(5, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(6, "style", "height: 70vh;");
            builder.AddComponentParameter(7, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(8, "FocusedRowEnabled", true);
            builder.AddComponentParameter(9, "ShowFilterRow", true);
            builder.AddComponentParameter(10, "ShowRowContextMenu", true);
            builder.AddComponentParameter(11, "TextWrapEnabled", false);
            builder.AddComponentParameter(12, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
            builder.AddComponentParameter(13, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            builder.AddComponentParameter(14, "EditMode", GridEditMode.EditRow);
            builder.AddAttribute(15, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)(context => menuBuilder =>
            {
                // Both items are created through AddContextMenuItem, whose click handler is
                // LoadGridData, so either item runs that method.
                AddContextMenuItem(menuBuilder, 0, "Yenile");
                AddContextMenuItem(menuBuilder, 1, "Sil");
            }));
            builder.AddAttribute(16, "Columns", (RenderFragment)BuildColumns);
            builder.AddAttribute(17, "DataColumnCellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => editBuilder =>
            {
                // The same editor is used for every data column. It reads the edit model as
                // CariModel and two-way binds its adi property.
                CariModel model = context.EditModel as CariModel;
                editBuilder.OpenComponent<DxTextBox>(0);
                editBuilder.AddComponentParameter(1, "Text", model.adi);
                editBuilder.AddComponentParameter(2, "TextChanged", EventCallback.Factory.Create<string>(this, value => { model.adi = value; }));
                editBuilder.AddComponentParameter(3, "TextExpression", (Expression<Func<string>>)(() => model.adi));
                editBuilder.CloseComponent();
            }));
            // Stores the rendered GridView in Grid. Grid_KeyUp, DeletePeriyodikBakim and the
            // edit-row cancel all read this reference.
            builder.AddComponentReferenceCapture(18, value => Grid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// OpenRegion gives each item its own sequence space, so the inner numbers 0 to 2 can
        /// repeat across items without clashing with the caller's numbers in render diffing.
        /// </summary>
        private void AddContextMenuItem(RenderTreeBuilder builder, int sequence, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QuavinexRowContextMenuItem>(0);
            builder.AddComponentParameter(1, "Text", text);
            builder.AddComponentParameter(2, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, new Func<Task>(LoadGridData)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Puts the command column first, with a plus icon in the header and a trash icon in each
        /// cell. Data columns follow at sequences 5 onward, each wrapped in its own region.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridCommandColumn>(0);
            builder.AddComponentParameter(1, "Width", "65px");
            builder.AddAttribute(2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => headerBuilder =>
                AddIconLink(headerBuilder, "fa-plus", EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => Grid_KeyUp(new KeyboardEventArgs { Key = "Insert" }, PeriyodikBakimDataSource, Grid, "kod")))));
            builder.AddAttribute(3, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cellBuilder =>
                AddIconLink(cellBuilder, "fa-trash-alt", EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => DeletePeriyodikBakim(context.VisibleIndex)))));
            builder.AddAttribute(4, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cellBuilder =>
                AddIconLink(cellBuilder, "fa-trash-alt", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // A row under edit that has no data item is not yet in the list, so its edit
                    // is cancelled. An existing row is instead removed from the list by its
                    // visible index.
                    if (context.DataItem == null)
                    {
                        await Grid.CancelEditAsync();
                    }
                    else
                    {
                        DeletePeriyodikBakim(context.VisibleIndex);
                    }
                }))));
            builder.CloseComponent();

            // Caption is looked up in the localizer by key. FieldName names the CariModel property
            // bound to the column.
            AddDataColumn(builder, 5, "cihazkodu", "kod");
            AddDataColumn(builder, 6, "cihazturu", "adi");
            AddDataColumn(builder, 7, "cihazmarkası", "adi");
            AddDataColumn(builder, 8, "cihazmodeli", "adi");
            AddDataColumn(builder, 9, "firması", "adi");
            AddDataColumn(builder, 10, "bakimsureci", "adi");
            AddDataColumn(builder, 11, "bakimturu", "adi");
            AddDataColumn(builder, 12, "ilkbakimtarihi", "adi");
            // The cihazid column is rendered but hidden.
            AddDataColumn(builder, 13, "cihazid", "adi", false);
        }

        /// <summary>
        /// Attaches the callback as onclick and adds the icon as raw markup, inserting the given
        /// Font Awesome class.
        /// </summary>
        private void AddIconLink(RenderTreeBuilder builder, string iconCssClass, EventCallback<MouseEventArgs> onClick)
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "style", "text-decoration: none;");
            builder.AddAttribute(2, "class", "cursor-pointer");
            builder.AddAttribute(3, "onclick", onClick);
            builder.AddMarkupContent(4, "<i class=\"text-primary fas " + iconCssClass + " user-select-none fs-2\"></i>");
            builder.CloseElement();
        }

        /// <summary>
        /// Visible is passed only when false, so visible columns keep the grid's default.
        /// </summary>
        private void AddDataColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName, bool visible = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", Localizer[captionKey].Value);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "Width", "auto");
            builder.AddComponentParameter(4, "MinWidth", 90);
            if (!visible)
            {
                builder.AddComponentParameter(5, "Visible", false);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Click and Enabled are passed only when given. A button without click has no handler, and
        /// an enabled button keeps the component default; for example, sil is passed enabled false
        /// and renders disabled.
        /// </summary>
        private void AddFooterButton(RenderTreeBuilder builder, int sequence, string tooltipKey, string iconCssClass, Func<Task>? click = null, bool enabled = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QuavinexTooltipButton>(0);
            builder.AddComponentParameter(1, "TooltipText", Localizer[tooltipKey].Value);
            builder.AddComponentParameter(2, "CssClass", FooterButtonCssClass);
            builder.AddComponentParameter(3, "IconCssClass", iconCssClass);
            if (click != null)
            {
                builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, click));
            }
            if (!enabled)
            {
                builder.AddComponentParameter(5, "Enabled", false);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        public void Dispose()
        {
        }

        private bool LoadingPanelVisible { get; set; }
        private GridView Grid { get; set; }
        /// <summary>
        /// Builds the footer fragment before loading data, so it exists by the first render. The
        /// duzenle and kopyala buttons get no handler, yenile runs LoadGridData, sil is disabled
        /// and kapat closes the tab.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            _footerFragment = context =>
            __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                AddFooterButton(__builder, 2, "duzenle", "fas fa-edit fs-4");
                AddFooterButton(__builder, 3, "kopyala", "fas fa-copy fs-4");
                AddFooterButton(__builder, 4, "yenile", "fas fa-repeat fs-4", LoadGridData);
                AddFooterButton(__builder, 5, "sil", "fas fa-trash-alt fs-4", enabled: false);
                AddFooterButton(__builder, 6, "kapat", "fas fa-times fs-4", async () =>
                {
                    // If no tab layout is returned, the kapat button does nothing.
                    var tabPageLayout = TabPageManager.GetTabLayout();
                    if (tabPageLayout != null)
                    {
                        await tabPageLayout.ClosePage(this, true);
                    }
                });
                __builder.CloseElement();
            };
            await LoadGridData();
        }
        /// <summary>
        /// The first render forces one more render. Later renders with rows set Title from the
        /// first row's kod; for example, kod ABC gives "Periyodik Bakım  [ ABC ]". RefreshPage runs
        /// only when that text differs from the current Title, so repeated renders with the same
        /// first row do not refresh again. An empty list leaves the title unchanged.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            //Başlıkları tabla göre dinamik hale getiriyoruz. 
            if (firstRender == true)
            {
                await InvokeAsync(StateHasChanged);
            }
            else if (PeriyodikBakimDataSource.Count > 0)
            {
                string TITLE = "Periyodik Bakım" + "  [ " + PeriyodikBakimDataSource[0].kod + " ]";
                if (Title != TITLE)
                {
                    Title = TITLE;
                    var tabPageLayout = TabPageManager.GetTabLayout();
                    if (tabPageLayout != null)
                    {
                        await tabPageLayout.RefreshPage(this);
                    }
                }
            }
            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Backing list of the grid. Rows are added and removed directly on this list.
        /// </summary>
        protected List<CariModel> PeriyodikBakimDataSource = new List<CariModel>();
        /// <summary>
        /// Looks up the row at the visible index through Grid. If Grid is null, null is passed to
        /// Remove, which then removes a row only if the list holds a null entry.
        /// </summary>
        protected virtual void DeletePeriyodikBakim(int index)
        {
            PeriyodikBakimDataSource.Remove((CariModel)Grid?.GetDataItem(index));
        }
        /// <summary>
        /// Virtual, so a derived page can replace it. Here it only awaits a 1 ms delay.
        /// </summary>
        protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            await Task.Delay(1);
        }
        /// <summary>
        /// Virtual and empty here. The yenile button, both context-menu items and the initial load
        /// therefore do nothing further unless a derived page overrides it.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
        }

        /// <summary>
        /// Adds a new row when Shift+Enter or Insert is pressed. Between BeginUpdate and EndUpdate
        /// it saves any row being edited or inserted, removes rows whose id property is 0, then
        /// opens a new edit row. The id property is looked up by name among TList's public instance
        /// properties, and cleanup is skipped when no such property exists.
        /// </summary>
        protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, GridView grid, string idPropertyName)
        {
            await Task.Delay(1);
            if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
            {
                // This test is false when grid is null, for example before the reference is
                // captured, so nothing happens.
                if (grid is GridView)
                {
                    grid.BeginUpdate();
                    if (grid.IsEditingNewRow() || grid.IsEditing())
                    {
                        // Committing the pending row first means the row just typed is in the list
                        // before the cleanup runs and the next row opens.
                        await grid.SaveChangesAsync();
                    }
                    PropertyInfo idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Instance | BindingFlags.Public);
                    if (idProperty != null)
                    {
                        // Rows whose id is 0 count as never saved. Only an int value of 0 matches;
                        // other property types match no row. ToArray takes a copy so removing rows
                        // doesn't break the enumeration.
                        foreach (TList row in dataSource.Where(p1 => Equals(idProperty.GetValue(p1), 0)).ToArray())
                        {
                            dataSource.Remove(row);
                        }
                    }
                    // Opened after the cleanup, so at most one new unsaved row is being edited at
                    // a time.
                    await grid.StartEditNewRowAsync();
                    grid.EndUpdate();
                }
            }
        }
    }
}
