/*
 * Extends DxGrid with a custom row context menu, page-level parameter aliases and typed selection
 * and edit helpers. OnParametersSet maps alias parameters onto the base grid and hooks the base
 * RowContextMenu callback to MenuAc. OpenContextMenu builds a fresh context and argument set, lets
 * page handlers add items, and opens the menu only when there is something to show. The menu is
 * rendered after the base grid inside a fixed cascading value that carries this grid, so
 * descendants can reach it. SaveChangesAsync adds an EditModelSaving2 notification after the base
 * save.
 */
using Client.Components.Models;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Components.General
{
    // Sayfaların kullandığı grid: DxGrid'in üstüne satır sağ tık menüsü ve birkaç yardımcı ekler.
    public class GridView : DxGrid
    {
        [Parameter] public bool ShowRowContextMenu { get; set; }
        [Parameter] public RenderFragment<RowContextMenuItemTemplateContext> RowContextMenuItemTemplate { get; set; }
        [Parameter] public EventCallback<RowContextMenuItemTemplateContext> RowContextMenuShown { get; set; }
        [Parameter] public EventCallback<RowContextMenuArgs> OnRowContextMenu { get; set; }
        [Parameter] public EventCallback<GridEditActionInfo> EditModelSaving2 { get; set; }
        [Parameter] public bool Pager { get; set; } = true;
        [Parameter] public bool ShowPager { get; set; } = true;
        [Parameter] public bool CustomCellColumns { get; set; }
        [Parameter] public string GridName { get; set; }
        [Parameter] public bool AutoMinWidth { get; set; }
        [Parameter] public bool ShowRefreshButton { get; set; }
        [Parameter] public bool AllowFilterRow { get; set; } = true;
        [Parameter] public bool AllowGroup { get; set; }
        [Parameter] public bool PersistStateToLocalStorage { get; set; }
        [Parameter] public bool AllowColumnDragDrop { get; set; }
        [Parameter] public bool TextOnly { get; set; }
        [Parameter] public bool KeyboardNavigationEnabled { get; set; }
        [Parameter] public bool ShowColumnHeaders { get; set; } = true;
        [Parameter] public string DisplayFormat { get; set; }
        [Parameter] public string EditorDisplayFormatString { get; set; }
        [Parameter] public EventCallback RowRemoved { get; set; }
        [Parameter] public RenderFragment<GridDataColumnCellDisplayTemplateContext> CellDisplayTemplate { get; set; }
        [Parameter] public RenderFragment<GridDataColumnCellEditTemplateContext> CellEditTemplate { get; set; }

        [Parameter] public EventCallback<object> CommittingNewItem { get; set; }
        [Parameter] public EventCallback<object> CommittingEditItem { get; set; }

        /// <summary>
        /// Set only by OpenContextMenu and cleared by MenuyuKapat, and BuildRenderTree reads it to
        /// decide whether to render the menu.
        /// </summary>
        internal bool MenuAcik { get; private set; }
        internal double MenuX { get; private set; }
        internal double MenuY { get; private set; }
        internal RowContextMenuArgs MenuArgs { get; private set; } = new();
        internal RowContextMenuItemTemplateContext MenuContext { get; private set; } = new();

        /// <summary>
        /// The callback this grid installed itself, kept so a later parameter pass can tell it
        /// apart from a handler the caller supplied.
        /// </summary>
        private EventCallback<GridRowClickEventArgs> menuAcici;

        protected override void OnParametersSet()
        {
            // This only ever clears PagerVisible; when both flags are true the base value is left
            // as given.
            if (!Pager || !ShowPager) PagerVisible = false;
            // The alias templates are used only when the base template was not set directly.
            if (CellDisplayTemplate != null && DataColumnCellDisplayTemplate == null) DataColumnCellDisplayTemplate = CellDisplayTemplate;
            if (CellEditTemplate != null && DataColumnCellEditTemplate == null) DataColumnCellEditTemplate = CellEditTemplate;
            // A caller-supplied RowContextMenu handler is kept. The built-in menu handler is
            // installed only when there is none, or when the current one is the one installed on
            // an earlier pass.
            if (!RowContextMenu.HasDelegate || RowContextMenu.Equals(menuAcici))
            {
                menuAcici = EventCallback.Factory.Create<GridRowClickEventArgs>(this, MenuAc);
                RowContextMenu = menuAcici;
            }
            base.OnParametersSet();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<GridView>>(0);
            builder.AddComponentParameter(1, "Value", this);
            // IsFixed tells descendants the grid reference never changes, so they do not re-render
            // when this value is updated.
            builder.AddComponentParameter(2, "IsFixed", true);
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(icerik =>
            {
                base.BuildRenderTree(icerik);
                // The menu is added after the base content so it renders above the grid.
                if (MenuAcik)
                {
                    icerik.OpenComponent<GridRowContextMenu>(4);
                    icerik.AddComponentParameter(5, nameof(GridRowContextMenu.Grid), this);
                    icerik.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        private async Task MenuAc(GridRowClickEventArgs e)
        {
            // Nothing happens unless some menu feature is requested: the show flag, a handler or
            // an item template.
            if (!ShowRowContextMenu && !OnRowContextMenu.HasDelegate && RowContextMenuItemTemplate == null) return;
            await OpenContextMenu(e.VisibleIndex, e.MouseEventArgs);
        }

        public async Task OpenContextMenu(int visibleIndex, MouseEventArgs e, object dataItem = null)
        {
            // Without mouse data the menu is placed at 0,0.
            MenuX = e?.ClientX ?? 0;
            MenuY = e?.ClientY ?? 0;
            dataItem ??= GetDataItem(visibleIndex);
            MenuContext = new RowContextMenuItemTemplateContext { VisibleIndex = visibleIndex, DataItem = dataItem, DXRowSelected = IsRowSelected(visibleIndex) };
            // New objects are created on each opening, so items added during an earlier opening
            // are gone.
            MenuArgs = new RowContextMenuArgs { VisibleIndex = visibleIndex, DataItem = dataItem, EventArgs = e };
            await RowContextMenuShown.InvokeAsync(MenuContext);
            // A handler normally adds items here through MenuArgs.AddCustomItem, and those items
            // decide whether the menu opens.
            await OnRowContextMenu.InvokeAsync(MenuArgs);
            // Example: ShowRowContextMenu is true but the handler adds no items and there is no
            // template, so the menu stays closed.
            MenuAcik = RowContextMenuItemTemplate != null || MenuArgs.Items.Count > 0;
            StateHasChanged();
        }

        public void MenuyuKapat()
        {
            // Returning early when the menu is already closed avoids a needless re-render.
            if (!MenuAcik) return;
            MenuAcik = false;
            StateHasChanged();
        }

        internal async Task OzelOgeTiklandi(RowContextMenuCustomItem item)
        {
            // The menu closes even for a disabled item, and only an enabled item with a Click
            // delegate runs.
            MenuyuKapat();
            if (item.Enabled && item.Click != null) await item.Click();
        }

        /// <summary>The chosen rows of type T, or null when none is chosen (the callers test null).</summary>
        public List<T> GetSelectedDatas<T>() => GetSelectedDataItems<T>().ToList() is { Count: > 0 } secililer ? secililer : null;
        /// <summary>
        /// Items that are not of type T are silently dropped.
        /// </summary>
        public IEnumerable<T> GetSelectedDataItems<T>() => GetSelectedDataItems().OfType<T>();
        public Client.Components.General.Y_Grid.GridEditMode GetEditMode()
            => Enum.TryParse<Client.Components.General.Y_Grid.GridEditMode>(EditMode?.ToString(), out var kip) ? kip : Client.Components.General.Y_Grid.GridEditMode.EditRow;
        public void RefreshGrid() => Reload();

        /// <summary>
        /// Completes synchronously, returning default when there is no edit model or it is not a T.
        /// </summary>
        public Task<T> GetEditValues<T>() => Task.FromResult(GetEditModel() is T model ? model : default);

        /// <summary>
        /// This hides the base method, so the extra notification fires only when the call goes
        /// through a GridView reference.
        /// </summary>
        public new async Task SaveChangesAsync()
        {
            // The model is read before the base save, so the callback gets the model that was
            // being edited.
            var model = GetEditModel();
            await base.SaveChangesAsync();
            if (EditModelSaving2.HasDelegate)
                await EditModelSaving2.InvokeAsync(new GridEditActionInfo { EditActionType = GridEditActionType.EditingRowSave, EditModel = model });
        }
    }
}
