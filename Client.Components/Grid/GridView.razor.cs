using System.Collections;
using Client.Components.Models;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Components.General
{
    public partial class GridView : ComponentBase
    {
        // GridView'in kendi tükettiği parametreler; gerisi aynı adla DxGrid'e geçer.
        private static readonly HashSet<string> KendiParametreleri = new(StringComparer.OrdinalIgnoreCase)
        {
            nameof(ShowRowContextMenu), nameof(RowContextMenuItemTemplate), nameof(RowContextMenuShown), nameof(OnRowContextMenu),
            nameof(CustomCellColumns), nameof(GridName), nameof(EditModelSaving2), nameof(Pager), nameof(AutoMinWidth),
            nameof(ShowRefreshButton), nameof(AllowFilterRow), nameof(AllowGroup), nameof(PersistStateToLocalStorage),
            nameof(AllowColumnDragDrop), nameof(TextOnly), nameof(ShowPager), nameof(CommittingNewItem), nameof(CommittingEditItem),
            nameof(RowRemoved), nameof(EditorDisplayFormatString)
        };

        public DxGrid Grid { get; private set; }
        protected Dictionary<string, object> DxParametreleri = new();

        private bool menuAcik;
        private double menuX, menuY;
        private RowContextMenuArgs menuArgs = new();
        private RowContextMenuItemTemplateContext menuContext = new();

        [Parameter] public object Data { get; set; }
        [Parameter] public RenderFragment Columns { get; set; }
        [Parameter] public RenderFragment FormatConditions { get; set; }
        [Parameter] public bool TextWrapEnabled { get; set; }
        [Parameter] public bool AllowSelectRowByClick { get; set; }
        [Parameter] public bool ShowFilterRow { get; set; }
        [Parameter] public bool Pager { get; set; } = true;
        [Parameter] public bool ShowPager { get; set; } = true;
        [Parameter] public bool FocusedRowEnabled { get; set; }
        [Parameter] public bool ShowRowContextMenu { get; set; }
        [Parameter] public bool VirtualScrollingEnabled { get; set; }
        [Parameter] public bool ValidationEnabled { get; set; }
        [Parameter] public bool CustomCellColumns { get; set; }
        [Parameter] public bool ShowAllRows { get; set; }
        [Parameter] public bool AllowSort { get; set; } = true;
        [Parameter] public bool EditOnKeyPress { get; set; }
        [Parameter] public bool HighlightRowOnHover { get; set; }
        [Parameter] public bool AllowColumnReorder { get; set; }
        [Parameter] public bool AutoMinWidth { get; set; }
        [Parameter] public bool TextOnly { get; set; }
        [Parameter] public bool AllowDragRows { get; set; }
        [Parameter] public bool ShowRefreshButton { get; set; }
        [Parameter] public bool KeyboardNavigationEnabled { get; set; }
        [Parameter] public bool AllowFilterRow { get; set; }
        [Parameter] public bool AllowGroup { get; set; }
        [Parameter] public bool ShowColumnHeaders { get; set; } = true;
        [Parameter] public bool PersistStateToLocalStorage { get; set; }
        [Parameter] public bool AllowColumnDragDrop { get; set; }
        [Parameter] public bool PagerVisible { get; set; }
        [Parameter] public bool PageSizeSelectorVisible { get; set; }
        [Parameter] public int PagerSwitchToInputBoxButtonCount { get; set; }
        [Parameter] public int PagerVisibleNumericButtonCount { get; set; }
        [Parameter] public int PageSize { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string GridName { get; set; }
        [Parameter] public string KeyFieldName { get; set; }
        [Parameter] public string DisplayFormat { get; set; }
        [Parameter] public string EditorDisplayFormatString { get; set; }
        [Parameter] public Client.Components.General.Y_Grid.GridEditMode EditMode { get; set; }
        [Parameter] public Client.Components.General.Y_Grid.GridSelectionMode SelectionMode { get; set; }
        [Parameter] public GridEditNewRowPosition EditNewRowPosition { get; set; }
        [Parameter] public GridNewItemRowPosition NewItemRowPosition { get; set; }
        [Parameter] public GridEnterKeyDirection EnterKeyDirection { get; set; }
        [Parameter] public GridAllowedDropTarget AllowedDropTarget { get; set; }
        [Parameter] public GridColumnResizeMode ColumnResizeMode { get; set; }
        [Parameter] public GridPagerPosition PagerPosition { get; set; }
        [Parameter] public GridPagerItemVisibilityMode PagerItemVisibilityMode { get; set; }
        [Parameter] public GridPagerNavigationMode PagerNavigationMode { get; set; }
        private object selectedDataItem;
        private IReadOnlyList<object> selectedDataItems;
        [Parameter] public object SelectedDataItem { get => Grid != null ? Grid.GetSelectedDataItems().FirstOrDefault() : selectedDataItem; set => selectedDataItem = value; }
        [Parameter] public IReadOnlyList<object> SelectedDataItems { get => Grid != null ? Grid.GetSelectedDataItems() : selectedDataItems ?? Array.Empty<object>(); set => selectedDataItems = value; }
        [Parameter] public EventCallback<object> SelectedDataItemChanged { get; set; }
        [Parameter] public EventCallback<IReadOnlyList<object>> SelectedDataItemsChanged { get; set; }
        [Parameter] public EventCallback<GridRowClickEventArgs> RowClick { get; set; }
        [Parameter] public EventCallback<GridRowClickEventArgs> RowDoubleClick { get; set; }
        [Parameter] public EventCallback<GridEditModelSavingEventArgs> EditModelSaving { get; set; }
        [Parameter] public EventCallback<GridEditActionInfo> EditModelSaving2 { get; set; }
        [Parameter] public EventCallback<GridCustomizeEditModelEventArgs> CustomizeEditModel { get; set; }
        [Parameter] public EventCallback<GridDataItemDeletingEventArgs> DataItemDeleting { get; set; }
        [Parameter] public EventCallback<GridItemsDroppedEventArgs> ItemsDropped { get; set; }
        [Parameter] public EventCallback<int> PageSizeChanged { get; set; }
        [Parameter] public EventCallback RowRemoved { get; set; }
        [Parameter] public EventCallback<object> CommittingNewItem { get; set; }
        [Parameter] public EventCallback<object> CommittingEditItem { get; set; }
        [Parameter] public Action<GridCustomizeElementEventArgs> CustomizeElement { get; set; }
        [Parameter] public Action<GridUnboundColumnDataEventArgs> UnboundColumnData { get; set; }
        [Parameter] public EventCallback<GridCustomizeFilterRowEditorEventArgs> CustomizeFilterRowEditor { get; set; }
        [Parameter] public RenderFragment<GridDataColumnCellDisplayTemplateContext> DataColumnCellDisplayTemplate { get; set; }
        [Parameter] public RenderFragment<GridDataColumnCellEditTemplateContext> DataColumnCellEditTemplate { get; set; }
        [Parameter] public RenderFragment<RowContextMenuItemTemplateContext> RowContextMenuItemTemplate { get; set; }
        [Parameter] public EventCallback<RowContextMenuItemTemplateContext> RowContextMenuShown { get; set; }
        [Parameter] public EventCallback<RowContextMenuArgs> OnRowContextMenu { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

        public override Task SetParametersAsync(ParameterView parameters)
        {
            var gelen = new Dictionary<string, object>();
            foreach (var p in parameters)
            {
                if (p.Cascading || KendiParametreleri.Contains(p.Name)) continue;
                gelen[p.Name] = DxDegeri(p.Name, p.Value);
            }
            if (parameters.TryGetValue<bool>(nameof(Pager), out var pager) && !pager && !gelen.ContainsKey(nameof(PagerVisible)))
                gelen[nameof(PagerVisible)] = false;
            if (DxGridParametresiVar("RowContextMenu"))
                gelen["RowContextMenu"] = EventCallback.Factory.Create<GridRowClickEventArgs>(this, MenuAc);
            DxParametreleri = gelen;
            return base.SetParametersAsync(parameters);
        }

        private static bool DxGridParametresiVar(string ad) => typeof(DxGrid).GetProperty(ad) != null;

        // Y_Grid kipleri DxGrid'in beklediği türe adıyla çevrilir.
        private static object DxDegeri(string ad, object deger)
        {
            if (deger is not Enum kip) return deger;
            var hedef = typeof(DxGrid).GetProperty(ad)?.PropertyType;
            if (hedef == null || !hedef.IsEnum || hedef == deger.GetType()) return deger;
            var kipAdi = kip.ToString();
            if (ad == nameof(SelectionMode))
                kipAdi = kipAdi == "None" ? "None" : kipAdi.StartsWith("Multiple") ? "Multiple" : "Single";
            else if (ad == nameof(EditMode))
                kipAdi = kipAdi switch { "EditCell" => "EditCell", "EditRow" or "InlineRow" or "None" => "EditRow", _ => "EditForm" };
            return Enum.TryParse(hedef, kipAdi, true, out var sonuc) ? sonuc : Activator.CreateInstance(hedef);
        }

        private async Task MenuAc(GridRowClickEventArgs e)
        {
            if (!ShowRowContextMenu && !OnRowContextMenu.HasDelegate && RowContextMenuItemTemplate == null) return;
            menuX = e.MouseEventArgs?.ClientX ?? 0;
            menuY = e.MouseEventArgs?.ClientY ?? 0;
            var dataItem = GetDataItem(e.VisibleIndex);
            menuContext = new RowContextMenuItemTemplateContext { VisibleIndex = e.VisibleIndex, DataItem = dataItem };
            menuArgs = new RowContextMenuArgs { VisibleIndex = e.VisibleIndex, DataItem = dataItem, EventArgs = e.MouseEventArgs };
            await RowContextMenuShown.InvokeAsync(menuContext);
            await OnRowContextMenu.InvokeAsync(menuArgs);
            menuAcik = RowContextMenuItemTemplate != null || menuArgs.Items.Count > 0;
            StateHasChanged();
        }

        public void MenuyuKapat()
        {
            if (!menuAcik) return;
            menuAcik = false;
            StateHasChanged();
        }

        private async Task OzelOgeTiklandi(RowContextMenuCustomItem item)
        {
            MenuyuKapat();
            if (item.Enabled && item.Click != null) await item.Click();
        }

        public int ItemCount
        {
            get => Grid?.ItemCount ?? 0;
            set { if (Grid != null) Grid.ItemCount = value; }
        }

        public object FocusedDataItem => Grid?.FocusedDataItem;

        public object GetDataItem(int visibleIndex) => Grid?.GetDataItem(visibleIndex);
        public object GetRowValue(int visibleIndex, string fieldName) => Grid?.GetRowValue(visibleIndex, fieldName);
        public object GetFocusedDataItem() => Grid?.FocusedDataItem;
        public int GetVisibleRowCount() => Grid?.GetVisibleRowCount() ?? 0;

        public List<T> GetSelectedDatas<T>() => GetSelectedDataItems<T>().ToList();
        public IEnumerable<T> GetSelectedDataItems<T>() => (Grid?.GetSelectedDataItems() ?? Array.Empty<object>()).OfType<T>();

        public void SelectRow(int visibleIndex, bool selected = true) => Grid?.SelectRow(visibleIndex, selected);
        public void SelectDataItem(object dataItem, bool selected = true) => Grid?.SelectDataItem(dataItem, selected);
        public void DeselectDataItem(object dataItem) => Grid?.DeselectDataItem(dataItem);
        public Task DeselectAllAsync() => Grid?.DeselectAllAsync() ?? Task.CompletedTask;
        public Task SelectAllAsync() => Grid?.SelectAllAsync() ?? Task.CompletedTask;
        public void DeselectAllOnPage() => Grid?.DeselectAllOnPage();
        public void ClearSelection() => Grid?.ClearSelection();

        public bool IsEditing() => Grid?.IsEditing() ?? false;
        public bool IsEditingNewRow() => Grid?.IsEditingNewRow() ?? false;
        public bool IsEditingRow(int visibleIndex) => Grid?.IsEditingRow(visibleIndex) ?? false;
        public Task StartEditNewRowAsync() => Grid?.StartEditNewRowAsync() ?? Task.CompletedTask;
        public Task StartEditRowAsync(int visibleIndex, string fieldName = null) => Grid?.StartEditRowAsync(visibleIndex, fieldName) ?? Task.CompletedTask;
        public Task StartEditDataItemAsync(object dataItem) => Grid?.StartEditDataItemAsync(dataItem) ?? Task.CompletedTask;
        public async Task SaveChangesAsync()
        {
            if (Grid == null) return;
            var model = Grid.GetEditContext()?.Model;
            await Grid.SaveChangesAsync();
            if (EditModelSaving2.HasDelegate)
                await EditModelSaving2.InvokeAsync(new GridEditActionInfo { EditActionType = GridEditActionType.EditingRowSave, EditModel = model });
        }
        public Task CancelEditAsync() => Grid?.CancelEditAsync() ?? Task.CompletedTask;
        public EditContext GetEditContext() => Grid?.GetEditContext();
        public async Task<T> GetEditValues<T>()
        {
            await Task.CompletedTask;
            return Grid?.GetEditContext()?.Model is T model ? model : default;
        }
        public Client.Components.General.Y_Grid.GridEditMode GetEditMode() => EditMode;

        public void Reload() => Grid?.Reload();
        public void RefreshGrid() => Grid?.Reload();
        public Task DataBind() => Grid?.DataBind() ?? Task.CompletedTask;
        public Task ExecuteOperationAsync(Func<IEnumerable<object>, Task> operation) => Grid?.ExecuteOperationAsync(operation) ?? Task.CompletedTask;
        public void BeginUpdate() => Grid?.BeginUpdate();
        public void EndUpdate() => Grid?.EndUpdate();
        public void SortBy(string fieldName, Enum sortOrder) => Grid?.SortBy(fieldName, sortOrder);
        public IReadOnlyList<IGridDataColumn> GetDataColumns() => Grid?.GetDataColumns() ?? Array.Empty<IGridDataColumn>();
        public IReadOnlyList<IGridColumn> GetColumns() => Grid?.GetColumns() ?? Array.Empty<IGridColumn>();
        public GridRenderHelper GetRenderHelper() => Grid?.GetRenderHelper();
        public GridEditFormTemplateContext GetEditFormTemplateContext(int visibleIndex) => Grid?.GetEditFormTemplateContext(visibleIndex);
    }
}
