// Stand-in for the DevExpress grid, written from the callers: the grid's state and the calls made on it.
// Rows, columns, selection, focus, editing and paging live here; DxGrid.razor draws them.
using System.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor
{
    public partial class DxGrid : ComponentBase, IGrid, IDisposable
    {
        [Inject] private IServiceProvider Services { get; set; }

        [Parameter] public object Data { get; set; }
        [Parameter] public RenderFragment Columns { get; set; }
        [Parameter] public RenderFragment FormatConditions { get; set; }
        [Parameter] public RenderFragment KeyboardSupport { get; set; }
        [Parameter] public string KeyFieldName { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public Enum EditMode { get; set; }
        [Parameter] public Enum SelectionMode { get; set; }
        [Parameter] public bool AllowSelectRowByClick { get; set; }
        [Parameter] public bool FocusedRowEnabled { get; set; }
        // Read back, these give the grid's current selection; set, they replace it.
        [Parameter] public object SelectedDataItem { get => selection.LastOrDefault(); set => incomingSelectedDataItem = value; }
        [Parameter] public EventCallback<object> SelectedDataItemChanged { get; set; }
        [Parameter] public IReadOnlyList<object> SelectedDataItems { get => selection.ToList(); set => incomingSelectedDataItems = value; }
        [Parameter] public EventCallback<IReadOnlyList<object>> SelectedDataItemsChanged { get; set; }
        [Parameter] public EventCallback<GridFocusedRowChangedEventArgs> FocusedRowChanged { get; set; }
        [Parameter] public EventCallback<GridRowClickEventArgs> RowClick { get; set; }
        [Parameter] public EventCallback<GridRowClickEventArgs> RowDoubleClick { get; set; }
        [Parameter] public EventCallback<GridRowClickEventArgs> RowContextMenu { get; set; }
        [Parameter] public EventCallback<GridEditModelSavingEventArgs> EditModelSaving { get; set; }
        [Parameter] public EventCallback<GridCustomizeEditModelEventArgs> CustomizeEditModel { get; set; }
        [Parameter] public EventCallback<GridDataItemDeletingEventArgs> DataItemDeleting { get; set; }
        [Parameter] public Action<GridCustomizeElementEventArgs> CustomizeElement { get; set; }
        [Parameter] public Action<GridUnboundColumnDataEventArgs> UnboundColumnData { get; set; }
        [Parameter] public Action<GridCustomizeFilterRowEditorEventArgs> CustomizeFilterRowEditor { get; set; }
        [Parameter] public EventCallback<GridItemsDroppedEventArgs> ItemsDropped { get; set; }
        [Parameter] public bool AllowDragRows { get; set; }
        [Parameter] public GridAllowedDropTarget AllowedDropTarget { get; set; }
        [Parameter] public RenderFragment<GridDetailRowTemplateContext> DetailRowTemplate { get; set; }
        [Parameter] public GridDetailRowDisplayMode DetailRowDisplayMode { get; set; }
        [Parameter] public RenderFragment<GridEditFormTemplateContext> EditFormTemplate { get; set; }
        [Parameter] public RenderFragment<GridDataColumnCellDisplayTemplateContext> DataColumnCellDisplayTemplate { get; set; }
        [Parameter] public RenderFragment<GridDataColumnCellEditTemplateContext> DataColumnCellEditTemplate { get; set; }
        [Parameter] public GridEditNewRowPosition EditNewRowPosition { get; set; }
        [Parameter] public GridNewItemRowPosition NewItemRowPosition { get; set; }
        [Parameter] public GridEnterKeyDirection EnterKeyDirection { get; set; }
        [Parameter] public bool EditOnKeyPress { get; set; }
        [Parameter] public int PageSize { get; set; } = 20;
        [Parameter] public int PageIndex { get; set; }
        [Parameter] public EventCallback<int> PageIndexChanged { get; set; }
        [Parameter] public EventCallback<int> PageSizeChanged { get; set; }
        [Parameter] public bool ShowAllRows { get; set; }
        [Parameter] public bool VirtualScrollingEnabled { get; set; }
        [Parameter] public bool PagerVisible { get; set; } = true;
        [Parameter] public bool PageSizeSelectorVisible { get; set; }
        [Parameter] public GridPagerPosition PagerPosition { get; set; }
        [Parameter] public GridPagerNavigationMode PagerNavigationMode { get; set; }
        [Parameter] public GridPagerItemVisibilityMode PagerItemVisibilityMode { get; set; }
        [Parameter] public int PagerVisibleNumericButtonCount { get; set; } = 10;
        [Parameter] public int PagerSwitchToInputBoxButtonCount { get; set; }
        [Parameter] public bool ShowFilterRow { get; set; }
        [Parameter] public bool ShowFilterRowMenu { get; set; }
        [Parameter] public GridFilterBarMode ShowFilterBar { get; set; }
        [Parameter] public bool ShowSearchBox { get; set; }
        [Parameter] public string SearchText { get; set; }
        [Parameter] public bool ShowGroupFooter { get; set; }
        [Parameter] public bool TextWrapEnabled { get; set; } = true;
        [Parameter] public bool ValidationEnabled { get; set; } = true;
        [Parameter] public bool HighlightRowOnHover { get; set; }
        [Parameter] public bool AllowSort { get; set; } = true;
        [Parameter] public bool AllowColumnReorder { get; set; }
        [Parameter] public GridColumnResizeMode ColumnResizeMode { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        private readonly List<DxGridColumn> columns = new();
        private readonly List<GridKeyboardAction> keyboardActions = new();
        private readonly List<DxGridFormatCondition> formatConditions = new();
        private readonly HashSet<int> expandedDetailRows = new();
        private bool filterRowOpen;
        private int columnSequence;
        private bool columnsChanged;

        private List<object> rows = new();
        private int totalCount;
        private int? itemCountOverride;
        private int currentPageIndex;
        private int currentPageSize;
        private readonly Dictionary<DxGridDataColumn, string> filterValues = new();
        private string searchText;
        private DxGridDataColumn userSortColumn;
        private bool userSortDescending;
        private int updateLevel;

        private IGridRemoteSource remoteSource;
        private object loadedRemoteData;
        private int remoteSkip;
        private string remoteLoadKey;
        private int loadVersion;
        private CancellationTokenSource loadCancellation;

        private readonly List<object> selection = new();
        private IReadOnlyList<object> incomingSelectedDataItems;
        private object incomingSelectedDataItem;
        private IReadOnlyList<object> lastSelectedDataItemsParameter;
        private List<object> lastSelectedDataItemsSnapshot = new();
        private object lastSelectedDataItemParameter;
        private int focusedIndex = -1;

        private object editingItem;
        private object editModel;
        private EditContext editContext;
        private int editingIndex = -1;
        private bool editingNew;
        private DxGridDataColumn editingColumn;

        private static DxGrid dragSource;
        private static object dragItem;

        private GridSelectionKind Selection => GridEnumNames.Selection(SelectionMode);
        private GridEditKind Editing => GridEnumNames.Edit(EditMode);

        public int ItemCount
        {
            get => itemCountOverride ?? totalCount;
            set { itemCountOverride = value; }
        }

        public object FocusedDataItem => GetFocusedDataItem();
        public int FocusedRowVisibleIndex => focusedIndex;

        public override Task SetParametersAsync(ParameterView parameters)
        {
            GridParameters.Apply(this, parameters);
            return base.SetParametersAsync(ParameterView.Empty);
        }

        protected override void OnInitialized()
        {
            currentPageIndex = PageIndex;
            currentPageSize = PageSize;
            searchText = SearchText;
        }

        protected override void OnParametersSet()
        {
            if (PageSize > 0 && PageSize != currentPageSize) { currentPageSize = PageSize; currentPageIndex = 0; }
            // The page's list wins when it is another list, or the same list changed by the page.
            if (!ReferenceEquals(incomingSelectedDataItems, lastSelectedDataItemsParameter)
                || (incomingSelectedDataItems != null && !incomingSelectedDataItems.SequenceEqual(lastSelectedDataItemsSnapshot)))
            {
                lastSelectedDataItemsParameter = incomingSelectedDataItems;
                lastSelectedDataItemsSnapshot = incomingSelectedDataItems?.ToList() ?? new List<object>();
                if (incomingSelectedDataItems != null)
                {
                    var items = incomingSelectedDataItems.Where(i => i != null).ToList();
                    selection.Clear();
                    selection.AddRange(items);
                }
            }
            if (!Equals(incomingSelectedDataItem, lastSelectedDataItemParameter))
            {
                lastSelectedDataItemParameter = incomingSelectedDataItem;
                if (incomingSelectedDataItem != null && !selection.Any(s => SameItem(s, incomingSelectedDataItem)))
                {
                    if (Selection == GridSelectionKind.Single) selection.Clear();
                    selection.Add(incomingSelectedDataItem);
                }
            }
            remoteSource = Data as IGridRemoteSource;
            if (!ReferenceEquals(Data, loadedRemoteData) && remoteSource != null)
            {
                loadedRemoteData = Data;
                currentPageIndex = 0;
                remoteLoadKey = null;
            }
            RefreshRows();
        }

        // ----- columns -----

        internal void AddColumn(DxGridColumn column)
        {
            column.Sequence = ++columnSequence;
            columns.Add(column);
            ColumnsChanged();
        }

        internal void RemoveColumn(DxGridColumn column)
        {
            if (columns.Remove(column)) ColumnsChanged();
            if (column is DxGridDataColumn data) filterValues.Remove(data);
        }

        internal void ColumnsChanged()
        {
            if (columnsChanged) return;
            columnsChanged = true;
            _ = InvokeAsync(() => { columnsChanged = false; RefreshRows(); StateHasChanged(); });
        }

        internal void SetFilterFromColumn(DxGridDataColumn column, string value)
        {
            filterValues[column] = value;
            ColumnsChanged();
        }

        internal void AddFormatCondition(DxGridFormatCondition condition) { formatConditions.Add(condition); ColumnsChanged(); }
        internal void RemoveFormatCondition(DxGridFormatCondition condition) { if (formatConditions.Remove(condition)) ColumnsChanged(); }

        internal void ToggleFilterRow() { filterRowOpen = !filterRowOpen; StateHasChanged(); }

        internal void AddKeyboardAction(GridKeyboardAction action) => keyboardActions.Add(action);
        internal void RemoveKeyboardAction(GridKeyboardAction action) => keyboardActions.Remove(action);

        private List<DxGridColumn> VisibleColumns() => columns
            .Where(c => c.Visible)
            .OrderBy(c => c.FixedPosition == GridColumnFixedPosition.Left ? 0 : 1)
            .ThenBy(c => c.VisibleIndex >= 0 ? c.VisibleIndex : int.MaxValue)
            .ThenBy(c => c.Sequence)
            .ToList();

        public IReadOnlyList<IGridColumn> GetColumns() => columns.OrderBy(c => c.Sequence).Cast<IGridColumn>().ToList();
        public IReadOnlyList<IGridDataColumn> GetDataColumns() => columns.OrderBy(c => c.Sequence).OfType<IGridDataColumn>().ToList();
        public GridRenderHelper GetRenderHelper() => new GridRenderHelper(this);

        // ----- rows -----

        private IEnumerable<object> LocalSource()
        {
            if (Data == null || Data is string || remoteSource != null) return Enumerable.Empty<object>();
            if (Data is IEnumerable e) return e.Cast<object>();
            return new[] { Data };
        }

        private void RefreshRows()
        {
            if (updateLevel > 0) return;
            if (remoteSource != null) { RequestRemotePage(); return; }
            IEnumerable<object> query = LocalSource().ToList();
            foreach (var (column, value) in filterValues)
            {
                if (string.IsNullOrWhiteSpace(value) || !columns.Contains(column)) continue;
                var c = column; var v = value.Trim();
                query = query.Where(item => CellText(c, item).Contains(v, StringComparison.CurrentCultureIgnoreCase));
            }
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                var dataColumns = columns.OfType<DxGridDataColumn>().Where(c => c.Visible).ToList();
                var s = searchText.Trim();
                query = query.Where(item => dataColumns.Any(c => CellText(c, item).Contains(s, StringComparison.CurrentCultureIgnoreCase)));
            }
            var sorts = SortColumns();
            if (sorts.Count > 0)
            {
                IOrderedEnumerable<object> ordered = null;
                foreach (var (column, descending) in sorts)
                {
                    var c = column;
                    var comparer = Comparer<object>.Create(GridData.Compare);
                    Func<object, object> key = item => CellValue(c, item);
                    ordered = ordered == null
                        ? (descending ? query.OrderByDescending(key, comparer) : query.OrderBy(key, comparer))
                        : (descending ? ordered.ThenByDescending(key, comparer) : ordered.ThenBy(key, comparer));
                }
                query = ordered;
            }
            rows = query.ToList();
            totalCount = rows.Count;
            itemCountOverride = null;
            if (focusedIndex >= rows.Count) focusedIndex = rows.Count - 1;
            if (FocusedRowEnabled && focusedIndex < 0 && rows.Count > 0) FocusFirstRow(0);
            var pages = PageCount();
            if (currentPageIndex >= pages) currentPageIndex = Math.Max(0, pages - 1);
        }

        private List<(DxGridDataColumn Column, bool Descending)> SortColumns()
        {
            if (userSortColumn != null && columns.Contains(userSortColumn)) return new() { (userSortColumn, userSortDescending) };
            return columns.OfType<DxGridDataColumn>()
                .Where(c => GridEnumNames.Sort(c.SortOrder) != GridSortKind.None)
                .OrderBy(c => c.SortIndex >= 0 ? c.SortIndex : int.MaxValue).ThenBy(c => c.Sequence)
                .Select(c => (c, GridEnumNames.Sort(c.SortOrder) == GridSortKind.Descending)).ToList();
        }

        internal object CellValue(DxGridDataColumn column, object item)
        {
            if (column.UnboundType != GridUnboundColumnType.Bound && UnboundColumnData != null)
            {
                var e = new GridUnboundColumnDataEventArgs(column.FieldName, item, f => GridData.ReadValue(item, f));
                UnboundColumnData(e);
                return e.Value;
            }
            return GridData.ReadValue(item, column.FieldName);
        }

        internal string CellText(DxGridDataColumn column, object item) => GridData.Format(CellValue(column, item), column.DisplayFormat);

        // A remote source is always read a page at a time; local rows are paged only with a visible pager.
        private bool Paged => !ShowAllRows && (remoteSource != null || (!VirtualScrollingEnabled && PagerVisible)) && currentPageSize > 0;
        private int PageCount() => Paged ? Math.Max(1, (ItemCount + currentPageSize - 1) / currentPageSize) : 1;
        private int FirstVisibleIndex => Paged ? currentPageIndex * currentPageSize : 0;

        // (visible index, data item) for the rows on the current page.
        private List<(int Index, object Item)> PageRows()
        {
            var list = new List<(int, object)>();
            if (remoteSource != null)
            {
                for (int i = 0; i < rows.Count; i++) list.Add((remoteSkip + i, rows[i]));
                return list;
            }
            int start = FirstVisibleIndex;
            int end = Paged ? Math.Min(rows.Count, start + currentPageSize) : rows.Count;
            for (int i = start; i < end; i++) list.Add((i, rows[i]));
            return list;
        }

        /// <summary>
        /// A visible index here is the row's place in the filtered, sorted rows, offset by
        /// remoteSkip for a remote source. No group row ever takes an index, as group rows do in
        /// the DevExpress grid.
        /// </summary>
        public object GetDataItem(int visibleIndex)
        {
            if (editingNew && visibleIndex == editingIndex) return editModel;
            if (remoteSource != null)
            {
                int i = visibleIndex - remoteSkip;
                return i >= 0 && i < rows.Count ? rows[i] : null;
            }
            return visibleIndex >= 0 && visibleIndex < rows.Count ? rows[visibleIndex] : null;
        }

        public object GetRowValue(int visibleIndex, string fieldName)
        {
            var item = GetDataItem(visibleIndex);
            var column = columns.OfType<DxGridDataColumn>().FirstOrDefault(c => c.FieldName == fieldName);
            return column != null ? CellValue(column, item) : GridData.ReadValue(item, fieldName);
        }

        public int GetVisibleRowCount() => remoteSource != null ? ItemCount : rows.Count;
        public int GetStartRowVisibleIndex() => remoteSource != null ? remoteSkip : FirstVisibleIndex;

        private int VisibleIndexOf(object item)
        {
            if (item == null) return -1;
            int i = rows.FindIndex(r => SameItem(r, item));
            return i < 0 ? -1 : (remoteSource != null ? remoteSkip + i : i);
        }

        public void Reload()
        {
            remoteLoadKey = null;
            RefreshRows();
            StateHasChanged();
        }

        public Task DataBind() { Reload(); return Task.CompletedTask; }

        public void BeginUpdate() => updateLevel++;

        public void EndUpdate()
        {
            if (updateLevel > 0) updateLevel--;
            if (updateLevel == 0) Reload();
        }

        // ----- remote source -----

        private void RequestRemotePage()
        {
            int take = ShowAllRows ? 0 : currentPageSize;
            int skip = ShowAllRows ? 0 : currentPageIndex * currentPageSize;
            var sorts = SortColumns().Select(s => new GridRemoteSort(s.Column.FieldName, s.Descending)).ToList();
            var filters = filterValues.Where(f => !string.IsNullOrWhiteSpace(f.Value) && columns.Contains(f.Key))
                .Select(f => new GridRemoteFilter(f.Key.FieldName, f.Value.Trim())).ToList();
            var key = $"{skip}|{take}|{string.Join(",", sorts.Select(s => s.Selector + s.Descending))}|{string.Join(",", filters.Select(f => f.Selector + "=" + f.Value))}";
            if (key == remoteLoadKey) return;
            remoteLoadKey = key;
            var version = ++loadVersion;
            loadCancellation?.Cancel();
            loadCancellation = new CancellationTokenSource();
            var source = remoteSource;
            var token = loadCancellation.Token;
            _ = LoadRemoteAsync(source, new GridRemoteLoadOptions(skip, take, sorts, filters), version, token);
        }

        private async Task LoadRemoteAsync(IGridRemoteSource source, GridRemoteLoadOptions options, int version, CancellationToken token)
        {
            GridRemoteResult result;
            // The loader runs after the current render, not inside it: loaders update their page.
            await Task.Yield();
            if (version != loadVersion) return;
            try
            {
                result = await source.LoadAsync(options, token);
            }
            catch (OperationCanceledException) { return; }
            catch (Exception ex)
            {
                if (!source.HandleException(ex)) await DispatchExceptionAsync(ex);
                result = new GridRemoteResult(new List<object>(), 0);
            }
            await InvokeAsync(() =>
            {
                if (version != loadVersion) return;
                rows = result.Items;
                remoteSkip = options.Skip;
                totalCount = result.TotalCount >= 0 ? result.TotalCount : options.Skip + result.Items.Count;
                itemCountOverride = null;
                if (focusedIndex >= 0 && (focusedIndex < remoteSkip || focusedIndex >= remoteSkip + rows.Count))
                    focusedIndex = rows.Count > 0 ? remoteSkip : -1;
                if (FocusedRowEnabled && focusedIndex < 0 && rows.Count > 0) FocusFirstRow(remoteSkip);
                StateHasChanged();
            });
        }

        // ----- paging, sorting, filtering (from the rendered controls) -----

        private async Task GoToPage(int page)
        {
            page = Math.Clamp(page, 0, PageCount() - 1);
            if (page == currentPageIndex) return;
            currentPageIndex = page;
            RefreshRows();
            await PageIndexChanged.InvokeAsync(page);
        }

        private async Task ChangePageSize(ChangeEventArgs e)
        {
            if (!int.TryParse(e.Value?.ToString(), out var size) || size <= 0) return;
            currentPageSize = size;
            currentPageIndex = 0;
            RefreshRows();
            await PageSizeChanged.InvokeAsync(size);
        }

        /// <summary>
        /// A header click sorts by this one column alone and replaces any other sort. Shift gives
        /// no multi-column sort here, as it does in the DevExpress grid.
        /// </summary>
        private void ToggleSort(DxGridColumn column)
        {
            if (column is not DxGridDataColumn data || !AllowSort || data.AllowSort == false || string.IsNullOrEmpty(data.FieldName)) return;
            if (userSortColumn == null)
            {
                var current = SortColumns().FirstOrDefault(s => s.Column == data);
                userSortDescending = current.Column != null && !current.Descending;
            }
            else userSortDescending = userSortColumn == data && !userSortDescending;
            userSortColumn = data;
            RefreshRows();
        }

        private GridSortKind SortState(DxGridColumn column)
        {
            var s = SortColumns().FirstOrDefault(x => x.Column == column);
            return s.Column == null ? GridSortKind.None : s.Descending ? GridSortKind.Descending : GridSortKind.Ascending;
        }

        public void SortBy(string fieldName, Enum sortOrder)
        {
            var column = FindDataColumn(fieldName);
            var kind = GridEnumNames.Sort(sortOrder);
            if (column == null || kind == GridSortKind.None) { userSortColumn = null; Reload(); return; }
            userSortColumn = column;
            userSortDescending = kind == GridSortKind.Descending;
            Reload();
        }

        private void SetFilter(DxGridDataColumn column, string value)
        {
            filterValues[column] = value;
            currentPageIndex = 0;
            RefreshRows();
        }

        private void SetSearch(string value)
        {
            searchText = value;
            currentPageIndex = 0;
            RefreshRows();
        }

        public void ClearFilter()
        {
            filterValues.Clear();
            searchText = null;
            Reload();
        }

        // ----- selection -----

        private bool SameItem(object a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a == null || b == null) return false;
            if (!string.IsNullOrEmpty(KeyFieldName))
            {
                var ka = GridData.ReadValue(a, KeyFieldName);
                var kb = GridData.ReadValue(b, KeyFieldName);
                // Rows not saved yet share an empty key, so only a real key makes two rows the same.
                if (IsEmptyKey(ka) || IsEmptyKey(kb)) return false;
                return Equals(ka, kb) && a.GetType() == b.GetType();
            }
            return a.GetType().IsValueType && a.Equals(b);
        }

        private static bool IsEmptyKey(object key) =>
            key == null || (key is string s && s.Length == 0) || (GridData.IsNumeric(key) && System.Convert.ToDecimal(key) == 0) || (key is Guid g && g == Guid.Empty);

        public bool IsDataItemSelected(object dataItem) => selection.Any(s => SameItem(s, dataItem));
        public bool IsRowSelected(int visibleIndex) => IsDataItemSelected(GetDataItem(visibleIndex));

        public IReadOnlyList<object> GetSelectedDataItems() => selection.ToList();

        private async Task ChangeSelection(IEnumerable<object> select, IEnumerable<object> deselect, bool clearOthers)
        {
            var added = new List<object>();
            var removed = new List<object>();
            if (clearOthers)
            {
                var keep = select?.ToList() ?? new List<object>();
                foreach (var s in selection.ToList())
                    if (!keep.Any(k => SameItem(k, s))) { selection.Remove(s); removed.Add(s); }
            }
            foreach (var item in deselect ?? Enumerable.Empty<object>())
            {
                var found = selection.FirstOrDefault(s => SameItem(s, item));
                if (found != null) { selection.Remove(found); removed.Add(found); }
            }
            foreach (var item in select ?? Enumerable.Empty<object>())
            {
                if (item == null || selection.Any(s => SameItem(s, item))) continue;
                if (Selection == GridSelectionKind.Single)
                {
                    removed.AddRange(selection);
                    selection.Clear();
                }
                selection.Add(item);
                added.Add(item);
            }
            if (added.Count == 0 && removed.Count == 0) return;
            var list = new GridSelectionList(selection.ToList(), added, removed);
            lastSelectedDataItemsParameter = list;
            lastSelectedDataItemsSnapshot = list.ToList();
            var single = selection.LastOrDefault();
            lastSelectedDataItemParameter = single;
            await SelectedDataItemChanged.InvokeAsync(single);
            await SelectedDataItemsChanged.InvokeAsync(list);
            StateHasChanged();
        }

        public void SelectRow(int visibleIndex, bool selected = true)
        {
            var item = GetDataItem(visibleIndex);
            if (item != null) _ = SelectDataItemAsync(item, selected);
        }

        public Task SelectRowAsync(int visibleIndex, bool selected = true)
        {
            var item = GetDataItem(visibleIndex);
            return item == null ? Task.CompletedTask : SelectDataItemAsync(item, selected);
        }

        public void SelectDataItem(object dataItem, bool selected = true) => _ = SelectDataItemAsync(dataItem, selected);

        public Task SelectDataItemAsync(object dataItem, bool selected = true) =>
            selected ? ChangeSelection(new[] { dataItem }, null, false) : ChangeSelection(null, new[] { dataItem }, false);

        public void SelectDataItems(IEnumerable<object> dataItems, bool selected = true) =>
            _ = selected ? ChangeSelection(dataItems, null, false) : ChangeSelection(null, dataItems, false);

        public void DeselectDataItem(object dataItem) => _ = ChangeSelection(null, new[] { dataItem }, false);

        public void DeselectRow(int visibleIndex) => SelectRow(visibleIndex, false);

        /// <summary>
        /// AllRows copies rows, which for a remote source holds only the loaded page, so there only
        /// that page is selected. The DevExpress grid selects every row that passes the filter.
        /// </summary>
        public Task SelectAllAsync(bool selected = true) =>
            selected ? ChangeSelection(AllRows(), null, false) : ChangeSelection(null, selection.ToList(), false);

        public Task SelectAllOnPageAsync(bool selected = true)
        {
            var items = PageRows().Select(r => r.Item).ToList();
            return selected ? ChangeSelection(items, null, false) : ChangeSelection(null, items, false);
        }

        public Task DeselectAllAsync() => ChangeSelection(null, selection.ToList(), false);
        public void DeselectAllOnPage() => _ = SelectAllOnPageAsync(false);
        public void ClearSelection() => _ = DeselectAllAsync();

        private IEnumerable<object> AllRows() => rows.ToList();

        // ----- focus -----

        public object GetFocusedDataItem() => focusedIndex >= 0 ? GetDataItem(focusedIndex) : null;
        public int GetFocusedRowIndex() => focusedIndex;
        public int GetFocusedMasterRowVisibleIndex() => focusedIndex;
        public void SetFocusedRowIndex(int visibleIndex) => _ = FocusRowAsync(visibleIndex);
        public void FocusMasterRow(int visibleIndex) => _ = FocusRowAsync(visibleIndex);
        public Task SetFocusedDataItemAsync(object dataItem) => FocusRowAsync(VisibleIndexOf(dataItem));

        // The first row takes the focus when rows arrive; the page hears of it as of any focus move.
        private void FocusFirstRow(int visibleIndex)
        {
            focusedIndex = visibleIndex;
            if (!FocusedRowChanged.HasDelegate) return;
            var args = new GridFocusedRowChangedEventArgs { Grid = this, VisibleIndex = visibleIndex, DataItem = GetDataItem(visibleIndex) };
            _ = InvokeAsync(() => FocusedRowChanged.InvokeAsync(args));
        }

        private async Task FocusRowAsync(int visibleIndex)
        {
            if (visibleIndex < 0 || visibleIndex >= GetVisibleRowCount() || visibleIndex == focusedIndex) return;
            focusedIndex = visibleIndex;
            if (Paged && remoteSource == null) currentPageIndex = visibleIndex / currentPageSize;
            await FocusedRowChanged.InvokeAsync(new GridFocusedRowChangedEventArgs { Grid = this, VisibleIndex = visibleIndex, DataItem = GetDataItem(visibleIndex) });
            StateHasChanged();
        }

        // ----- row clicks -----

        private async Task OnRowClick(int visibleIndex, DxGridColumn column, MouseEventArgs e)
        {
            if (FocusedRowEnabled) await FocusRowAsync(visibleIndex);
            if (AllowSelectRowByClick && Selection != GridSelectionKind.None)
            {
                var item = GetDataItem(visibleIndex);
                if (item != null)
                {
                    // With a selection column, a click ticks or clears the row's box like the box itself.
                    bool toggles = e.CtrlKey || e.MetaKey || columns.Any(c => c is DxGridSelectionColumn && c.Visible);
                    // Shift gives no range selection here, as it does in the DevExpress grid. Only
                    // Ctrl, Meta or a visible selection column make a click toggle a single row.
                    if (Selection == GridSelectionKind.Multiple && toggles)
                        await SelectDataItemAsync(item, !IsDataItemSelected(item));
                    else
                        await ChangeSelection(new[] { item }, null, true);
                }
            }
            if (Editing == GridEditKind.EditCell && column is DxGridDataColumn data && !data.ReadOnly && data.DataRowEditorVisible
                && (editingIndex != visibleIndex || editingColumn != data))
                await StartEditRowAsync(visibleIndex, data.FieldName);
            await RowClick.InvokeAsync(new GridRowClickEventArgs(this, visibleIndex, column, e));
        }

        private Task OnRowContextMenu(int visibleIndex, DxGridColumn column, MouseEventArgs e) =>
            RowContextMenu.InvokeAsync(new GridRowClickEventArgs(this, visibleIndex, column, e));

        private Task OnRowDoubleClick(int visibleIndex, DxGridColumn column, MouseEventArgs e) =>
            RowDoubleClick.InvokeAsync(new GridRowClickEventArgs(this, visibleIndex, column, e));

        public Task InvokeRowDoubleClick(int visibleIndex) => OnRowDoubleClick(visibleIndex, null, new MouseEventArgs());

        // Raises RowDoubleClick as if the row's cell in the given column were double-clicked.
        public Task InvokeRowDoubleClick(int visibleIndex, IGridColumn column) => InvokeRowDoubleClick(visibleIndex, column, false, false, default);

        public Task InvokeRowDoubleClick(int visibleIndex, IGridColumn column, bool ctrlKey, bool shiftKey, InputDevice inputDevice) =>
            OnRowDoubleClick(visibleIndex, column as DxGridColumn, new MouseEventArgs { CtrlKey = ctrlKey, ShiftKey = shiftKey, Detail = 2 });

        private async Task OnKeyDown(KeyboardEventArgs e)
        {
            var action = keyboardActions.FirstOrDefault(a => a.Matches(e.Key));
            if (e.Key == "Escape" && (action == null || action.ActionType == GridKeyboardActionType.GridCancelEditUsingKeyboard))
            {
                if (IsEditing()) await CancelEditAsync();
                return;
            }
            if (e.Key == "Enter" && (action != null || EnterKeyDirection == GridEnterKeyDirection.Row || EditOnKeyPress))
            {
                if (IsEditing()) await SaveChangesAsync();
                else if (focusedIndex >= 0 && action?.ActionType != GridKeyboardActionType.GridFocusEditorOrSaveUsingKeyboard) await StartEditRowAsync(focusedIndex);
                return;
            }
            if (!IsEditing() && FocusedRowEnabled)
            {
                if (e.Key == "ArrowDown") await FocusRowAsync(focusedIndex + 1);
                else if (e.Key == "ArrowUp") await FocusRowAsync(focusedIndex - 1);
            }
        }

        // ----- editing -----

        public EditContext GetEditContext() => editContext;
        public GridEditFormTemplateContext GetEditFormTemplateContext(int visibleIndex) =>
            IsEditing() && (editingIndex == visibleIndex) ? new GridEditFormTemplateContext(this, visibleIndex, editingItem, editModel, editContext, editingColumn) : null;
        public object GetEditModel() => editModel;
        public bool IsEditing() => editModel != null;
        public bool IsEditingNewRow() => editModel != null && editingNew;
        public bool IsEditingRow(int visibleIndex) => editModel != null && !editingNew && editingIndex == visibleIndex;

        public Task StartEditRowAsync(int visibleIndex) => StartEditRowAsync(visibleIndex, null);

        /// <summary>
        /// Neither this nor StartEditNewRowAsync raises an EditStart event, as the DevExpress grid
        /// does; only CustomizeEditModel is raised.
        /// </summary>
        public async Task StartEditRowAsync(int visibleIndex, string fieldName)
        {
            if (Editing == GridEditKind.None) return;
            var item = GetDataItem(visibleIndex);
            if (item == null) return;
            if (IsEditing())
            {
                if (!editingNew && editingIndex == visibleIndex)
                {
                    editingColumn = FindDataColumn(fieldName) ?? editingColumn;
                    StateHasChanged();
                    return;
                }
                if (!await EndCurrentEdit()) return;
                // Saving may have re-sorted or replaced the rows, so the row is looked up again.
                var again = VisibleIndexOf(item);
                if (again >= 0) visibleIndex = again;
                item = GetDataItem(visibleIndex);
                if (item == null) return;
            }
            var e = new GridCustomizeEditModelEventArgs { Grid = this, DataItem = item, EditModel = GridData.Copy(item), IsNew = false };
            await CustomizeEditModel.InvokeAsync(e);
            BeginEdit(item, e.EditModel, visibleIndex, false, FindDataColumn(fieldName));
        }

        public Task StartEditDataItemAsync(object dataItem) => StartEditRowAsync(VisibleIndexOf(dataItem));
        public Task StartEditDataItemAsync(object dataItem, string fieldName) => StartEditRowAsync(VisibleIndexOf(dataItem), fieldName);

        public Task StartEditNewRowAsync() => StartEditNewRowAsync(null);

        /// <summary>A new row whose edit model starts as a copy of the given item (empty when null).</summary>
        public async Task StartEditNewRowAsync(object dataItem)
        {
            if (Editing == GridEditKind.None) return;
            if (IsEditing() && !await EndCurrentEdit()) return;
            var type = remoteSource?.ItemType ?? GridData.ItemType(Data) ?? rows.FirstOrDefault()?.GetType();
            var e = new GridCustomizeEditModelEventArgs { Grid = this, DataItem = null, EditModel = dataItem != null ? GridData.Copy(dataItem) : GridData.NewItem(type), IsNew = true };
            await CustomizeEditModel.InvokeAsync(e);
            if (e.EditModel == null) return;
            var firstEditable = columns.OfType<DxGridDataColumn>().Where(c => c.Visible && !c.ReadOnly && c.DataRowEditorVisible).OrderBy(c => c.Sequence).FirstOrDefault();
            BeginEdit(null, e.EditModel, NewRowIndex(), true, firstEditable);
        }

        private bool NewRowAtBottom => EditNewRowPosition == GridEditNewRowPosition.Bottom || NewItemRowPosition == GridNewItemRowPosition.Bottom;
        private int NewRowIndex() => NewRowAtBottom ? GetVisibleRowCount() : -1;

        private DxGridDataColumn FindDataColumn(string fieldName) => string.IsNullOrEmpty(fieldName) ? null
            : columns.OfType<DxGridDataColumn>().FirstOrDefault(c => c.FieldName == fieldName || c.Name == fieldName);

        private void BeginEdit(object item, object model, int visibleIndex, bool isNew, DxGridDataColumn column)
        {
            editingItem = item;
            editModel = model;
            editContext = model != null ? new EditContext(model) : null;
            if (editContext != null && ValidationEnabled) editContext.EnableDataAnnotationsValidation(Services);
            editingIndex = visibleIndex;
            editingNew = isNew;
            editingColumn = column ?? (Editing == GridEditKind.EditCell
                ? columns.OfType<DxGridDataColumn>().Where(c => c.Visible && !c.ReadOnly && c.DataRowEditorVisible).OrderBy(c => c.Sequence).FirstOrDefault()
                : null);
            if (isNew && NewRowAtBottom && Paged) currentPageIndex = PageCount() - 1;
            StateHasChanged();
        }

        private async Task<bool> EndCurrentEdit()
        {
            await SaveChangesAsync();
            return !IsEditing();
        }

        // A save asked for from inside the grid's own EditModelSaving handler is the one under way.
        private bool saving;

        public async Task SaveChangesAsync()
        {
            if (!IsEditing() || saving) return;
            if (ValidationEnabled && editContext != null && !editContext.Validate()) { StateHasChanged(); return; }
            var e = new GridEditModelSavingEventArgs { Grid = this, EditModel = editModel, DataItem = editingItem, IsNew = editingNew, EditContext = editContext };
            saving = true;
            try { await EditModelSaving.InvokeAsync(e); }
            finally { saving = false; }
            if (e.Cancel) { StateHasChanged(); return; }
            ClearEdit();
            Reload();
        }

        /// <summary>
        /// This ends the edit without raising an EditCanceling event, which the DevExpress grid
        /// raises first.
        /// </summary>
        public Task CancelEditAsync()
        {
            ClearEdit();
            StateHasChanged();
            return Task.CompletedTask;
        }

        private void ClearEdit()
        {
            editingItem = null; editModel = null; editContext = null; editingIndex = -1; editingNew = false; editingColumn = null;
        }

        /// <summary>
        /// This raises DataItemDeleting at once, with no confirmation dialog. The DevExpress method
        /// first asks the user to confirm.
        /// </summary>
        public async Task ShowDataItemDeleteConfirmation(int visibleIndex) => await DeleteRowAsync(visibleIndex);

        private async Task DeleteRowAsync(int visibleIndex)
        {
            var item = GetDataItem(visibleIndex);
            if (item == null) return;
            var e = new GridDataItemDeletingEventArgs { Grid = this, DataItem = item };
            await DataItemDeleting.InvokeAsync(e);
            if (e.Cancel) return;
            var gone = selection.FirstOrDefault(s => SameItem(s, item));
            if (gone != null) await ChangeSelection(null, new[] { gone }, false);
            Reload();
        }

        private void SetEditorValue(DxGridDataColumn column, object value)
        {
            if (editModel == null) return;
            GridData.WriteValue(editModel, column.FieldName, value);
            editContext?.NotifyFieldChanged(new FieldIdentifier(editModel, column.FieldName.Split('.')[^1]));
        }

        public Task SetEditorTextAsync(string fieldName, string text)
        {
            var column = FindDataColumn(fieldName);
            if (column != null) SetEditorValue(column, text);
            else if (editModel != null) GridData.WriteValue(editModel, fieldName, text);
            StateHasChanged();
            return Task.CompletedTask;
        }

        // Runs the given work over the grid's rows (all of them when nothing is selected, else the
        // selection) and shows the result.
        public async Task ExecuteOperationAsync(Func<IEnumerable<object>, Task> operation)
        {
            var items = selection.Count > 0 ? selection.ToList() : rows.ToList();
            await operation(items);
            Reload();
        }

        public async Task<TResult> ExecuteOperationAsync<TResult>(Func<IEnumerable<object>, Task<TResult>> operation)
        {
            var items = selection.Count > 0 ? selection.ToList() : rows.ToList();
            var result = await operation(items);
            Reload();
            return result;
        }

        // ----- rendering helpers -----

        private string RowCss(int visibleIndex, object item)
        {
            var parts = new List<string> { "dxbl-grid-data-row" };
            if (IsDataItemSelected(item)) parts.Add("dxbl-grid-selected-row table-active");
            if (FocusedRowEnabled && visibleIndex == focusedIndex) parts.Add("dxbl-grid-focused-row");
            if (HighlightRowOnHover) parts.Add("dxbl-grid-hover");
            return string.Join(" ", parts);
        }

        private (string Css, string Style) Customize(GridElementType type, int visibleIndex, DxGridColumn column, string css)
        {
            if (CustomizeElement == null) return (css, null);
            var e = new GridCustomizeElementEventArgs { Grid = this, ElementType = type, VisibleIndex = visibleIndex, Column = column, CssClass = css };
            CustomizeElement(e);
            return (e.CssClass, e.Style);
        }

        private readonly Dictionary<DxGridDataColumn, (List<object> Rows, GridTextAlignment Alignment)> autoAlignments = new();

        // A column without an alignment is right-aligned when its values are numbers.
        internal string AlignmentCss(IGridColumn column)
        {
            if (column is not DxGridDataColumn data) return null;
            var align = data.TextAlignment;
            if (align == GridTextAlignment.Auto)
            {
                if (!autoAlignments.TryGetValue(data, out var known) || !ReferenceEquals(known.Rows, rows))
                {
                    var sample = rows.Select(r => CellValue(data, r)).FirstOrDefault(v => v != null);
                    known = (rows, GridData.IsNumeric(sample) ? GridTextAlignment.Right : GridTextAlignment.Left);
                    autoAlignments[data] = known;
                }
                align = known.Alignment;
            }
            return align switch
            {
                GridTextAlignment.Right => "dxbl-align-right",
                GridTextAlignment.Center => "dxbl-align-center",
                _ => "dxbl-align-left"
            };
        }

        private static string AlignmentStyle(string css) => css switch
        {
            "dxbl-align-right" => "text-align:right;",
            "dxbl-align-center" => "text-align:center;",
            _ => null
        };

        private static string ColumnStyle(DxGridColumn column)
        {
            var s = "";
            if (!string.IsNullOrEmpty(column.Width) && column.Width != "auto")
                s += $"width:{(column.Width.All(char.IsDigit) ? column.Width + "px" : column.Width)};";
            if (column.MinWidth > 0) s += $"min-width:{column.MinWidth}px;";
            return s;
        }

        private bool RowDraggable => AllowDragRows && !IsEditing();

        private void OnDragStart(object item) { dragSource = this; dragItem = item; }

        private async Task OnDrop(int targetIndex)
        {
            var source = dragSource; var item = dragItem;
            dragSource = null; dragItem = null;
            if (item == null || source == null) return;
            if (source != this && source.AllowedDropTarget == GridAllowedDropTarget.None) return;
            var localRows = rows;
            int target = targetIndex < 0 ? LocalSource().Count() : IndexInData(localRows, targetIndex);
            await ItemsDropped.InvokeAsync(new GridItemsDroppedEventArgs(new[] { item }, GetDataItem(targetIndex), () => target));
            if (source != this) source.Reload();
            Reload();
        }

        private int IndexInData(List<object> localRows, int visibleIndex)
        {
            var item = GetDataItem(visibleIndex);
            if (item == null) return LocalSource().Count();
            int i = 0;
            foreach (var x in LocalSource()) { if (SameItem(x, item)) return i; i++; }
            return visibleIndex;
        }

        public void Dispose()
        {
            loadCancellation?.Cancel();
            if (dragSource == this) { dragSource = null; dragItem = null; }
        }
    }

    public class GridRenderHelper
    {
        private readonly DxGrid grid;
        internal GridRenderHelper(DxGrid grid) => this.grid = grid;
        public string GetTextAlignmentCssClass(IGridColumn column) => grid.AlignmentCss(column);
    }

    internal sealed class GridSelectionList : IReadOnlyList<object>, IGridSelectionChanges
    {
        private readonly List<object> items;
        public GridSelectionList(List<object> items, List<object> added, List<object> removed)
        {
            this.items = items; SelectedDataItems = added; DeselectedDataItems = removed;
        }
        public IReadOnlyList<object> SelectedDataItems { get; }
        public IReadOnlyList<object> DeselectedDataItems { get; }
        public object this[int index] => items[index];
        public int Count => items.Count;
        public IEnumerator<object> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
