// Stand-in for the DevExpress grid, written from the callers: the grid's columns and column parts.
// They render nothing themselves; each one registers with the grid it sits in, and the grid draws it.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor
{
    public abstract class DxGridColumn : ComponentBase, IGridColumn, IDisposable
    {
        [CascadingParameter] internal DxGrid Grid { get; set; }

        [Parameter] public string Caption { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public int MinWidth { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public int VisibleIndex { get; set; } = -1;
        [Parameter] public string Name { get; set; }
        [Parameter] public GridColumnFixedPosition FixedPosition { get; set; }
        [Parameter] public bool ShowInColumnChooser { get; set; } = true;
        [Parameter] public string CssClass { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        internal int Sequence { get; set; }
        private string signature;

        public override Task SetParametersAsync(ParameterView parameters)
        {
            GridParameters.Apply(this, parameters);
            return base.SetParametersAsync(ParameterView.Empty);
        }
        private DxGrid registeredWith;

        protected override void OnParametersSet()
        {
            if (Grid != registeredWith)
            {
                registeredWith?.RemoveColumn(this);
                registeredWith = Grid;
                signature = Signature();
                Grid?.AddColumn(this);
                return;
            }
            var now = Signature();
            if (now != signature)
            {
                signature = now;
                Grid?.ColumnsChanged();
            }
        }

        // What the grid draws from this column, so a change asks the grid to draw again.
        protected virtual string Signature() => $"{Caption}|{Width}|{MinWidth}|{Visible}|{VisibleIndex}|{Name}|{FixedPosition}|{CssClass}";

        protected override bool ShouldRender() => false;

        public void Dispose() => registeredWith?.RemoveColumn(this);
    }

    public class DxGridDataColumn : DxGridColumn, IGridDataColumn
    {
        [Parameter] public string FieldName { get; set; }
        [Parameter] public string DisplayFormat { get; set; }
        [Parameter] public GridTextAlignment TextAlignment { get; set; }
        [Parameter] public RenderFragment<GridDataColumnCellDisplayTemplateContext> CellDisplayTemplate { get; set; }
        [Parameter] public RenderFragment<GridDataColumnCellEditTemplateContext> CellEditTemplate { get; set; }
        [Parameter] public RenderFragment<GridDataColumnCellEditTemplateContext> EditCellDisplayTemplate { get; set; }
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment EditSettings { get; set; }
        [Parameter] public bool DataRowEditorVisible { get; set; } = true;
        [Parameter] public bool ReadOnly { get; set; }
        /// <summary>
        /// Any enum value is accepted here, unlike DevExpress, where SortOrder is typed
        /// GridColumnSortOrder. In this stub only the value's text is used, as part of the
        /// signature that decides whether the grid must draw again.
        /// </summary>
        [Parameter] public Enum SortOrder { get; set; }
        [Parameter] public int SortIndex { get; set; } = -1;
        [Parameter] public GridColumnSortMode SortMode { get; set; }
        [Parameter] public bool? AllowSort { get; set; }
        [Parameter] public GridUnboundColumnType UnboundType { get; set; }
        [Parameter] public GridEditCellRowDisplayMode EditCellRowDisplayMode { get; set; }
        [Parameter] public DevExpress.Data.ColumnGroupInterval GroupInterval { get; set; }
        [Parameter] public string FilterRowValue { get; set; }

        private string lastFilterRowValue;

        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            if (FilterRowValue != lastFilterRowValue)
            {
                lastFilterRowValue = FilterRowValue;
                Grid?.SetFilterFromColumn(this, FilterRowValue);
            }
        }

        protected override string Signature() =>
            $"{base.Signature()}|{FieldName}|{DisplayFormat}|{TextAlignment}|{DataRowEditorVisible}|{ReadOnly}|{SortOrder}|{SortIndex}|{AllowSort}|{UnboundType}|{CellDisplayTemplate != null}|{CellEditTemplate != null}|{HeaderTemplate != null}";
    }

    public class DxGridCommandColumn : DxGridColumn, IGridCommandColumn
    {
        [Parameter] public RenderFragment<GridCommandColumnCellDisplayTemplateContext> CellDisplayTemplate { get; set; }
        [Parameter] public RenderFragment<GridCommandColumnCellEditTemplateContext> CellEditTemplate { get; set; }
        [Parameter] public RenderFragment<GridCommandColumnHeaderTemplateContext> HeaderTemplate { get; set; }
        [Parameter] public RenderFragment<GridCommandColumnFilterRowCellTemplateContext> FilterRowCellTemplate { get; set; }
        [Parameter] public bool NewButtonVisible { get; set; } = true;
        [Parameter] public bool EditButtonVisible { get; set; } = true;
        [Parameter] public bool DeleteButtonVisible { get; set; } = true;
        [Parameter] public string CommandCellStyle { get; set; }

        protected override string Signature() =>
            $"{base.Signature()}|{NewButtonVisible}|{EditButtonVisible}|{DeleteButtonVisible}|{CommandCellStyle}|{CellDisplayTemplate != null}|{HeaderTemplate != null}";
    }

    public class DxGridSelectionColumn : DxGridColumn, IGridSelectionColumn
    {
        [Parameter] public bool AllowSelectAll { get; set; } = true;
    }

    // A narrow marker column: it draws the row's position in the grid.
    public class DxGridWizardColumn : DxGridColumn
    {
    }

    // A condition that puts a CSS class on the rows (or cells of FieldName) whose Expression holds.
    // The expression is "[field]" (the field is true) or "[field] = value" / "[field] <> value".
    public class DxGridFormatCondition : ComponentBase, IDisposable
    {
        [CascadingParameter] internal DxGrid Grid { get; set; }
        [Parameter] public string FieldName { get; set; }
        [Parameter] public string Expression { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ApplyToRow { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        public override Task SetParametersAsync(ParameterView parameters)
        {
            GridParameters.Apply(this, parameters);
            return base.SetParametersAsync(ParameterView.Empty);
        }

        private DxGrid registeredWith;

        protected override void OnParametersSet()
        {
            if (Grid == registeredWith) return;
            registeredWith?.RemoveFormatCondition(this);
            registeredWith = Grid;
            Grid?.AddFormatCondition(this);
        }

        internal bool Holds(object item)
        {
            var text = (Expression ?? "").Trim();
            if (text.Length == 0) return false;
            var m = System.Text.RegularExpressions.Regex.Match(text, @"^\[(?<f>[^\]]+)\]\s*(?:(?<op>=|<>|!=)\s*(?<v>.+))?$");
            if (!m.Success) return false;
            var value = GridData.ReadValue(item, m.Groups["f"].Value);
            if (!m.Groups["op"].Success) return value is true || (value is string s && bool.TryParse(s, out var b) && b);
            var expected = m.Groups["v"].Value.Trim().Trim('\'', '"');
            bool equal = string.Equals(GridData.Format(value, null), expected, StringComparison.OrdinalIgnoreCase);
            return m.Groups["op"].Value == "=" ? equal : !equal;
        }

        protected override bool ShouldRender() => false;

        public void Dispose() => registeredWith?.RemoveFormatCondition(this);
    }

    // Sits in a column header; a click opens the column's filter cell (the grid's filter row).
    public class DxGridFilterRowMenuButton : ComponentBase
    {
        [CascadingParameter] internal DxGrid Grid { get; set; }
        [Parameter] public MenuPosition Position { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        public override Task SetParametersAsync(ParameterView parameters)
        {
            GridParameters.Apply(this, parameters);
            return base.SetParametersAsync(ParameterView.Empty);
        }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "dxbl-grid-filter-menu-button");
            builder.AddAttribute(2, "role", "button");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create(this, () => Grid?.ToggleFilterRow()));
            builder.AddEventStopPropagationAttribute(4, "onclick", true);
            builder.AddMultipleAttributes(5, AdditionalAttributes);
            builder.AddContent(6, "⏷");
            builder.CloseElement();
        }
    }

    // A key binding for the grid: Keys is a comma-separated list of key names.
    public class GridKeyboardAction : ComponentBase, IDisposable
    {
        [CascadingParameter] internal DxGrid Grid { get; set; }
        [Parameter] public string Keys { get; set; }
        [Parameter] public GridKeyboardActionType ActionType { get; set; }
        [Parameter] public FocusedEditorElement FocusedElement { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        public override Task SetParametersAsync(ParameterView parameters)
        {
            GridParameters.Apply(this, parameters);
            return base.SetParametersAsync(ParameterView.Empty);
        }

        private DxGrid registeredWith;

        protected override void OnParametersSet()
        {
            if (Grid == registeredWith) return;
            registeredWith?.RemoveKeyboardAction(this);
            registeredWith = Grid;
            Grid?.AddKeyboardAction(this);
        }

        internal bool Matches(string key) => (Keys ?? "").Split(',').Any(k => string.Equals(k.Trim(), key, StringComparison.OrdinalIgnoreCase));

        protected override bool ShouldRender() => false;

        public void Dispose() => registeredWith?.RemoveKeyboardAction(this);
    }
}
