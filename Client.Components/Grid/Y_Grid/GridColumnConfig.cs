/*
 * Holds one grid column's settings, and each setter method assigns its property and returns the
 * same instance, so a column from GridColumnsBuilder can be set up in one chain. GetValue reads a
 * row item's value through ValueProvider when that is set, and otherwise through ReadField.
 * GetDisplayText turns that value into text. WriteField goes the other way: it converts a value to
 * a property's type before setting it.
 */
using Client.Components.General.Y_Grid.Configuration;
using Client.Components.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Components.General.Y_Grid
{
    public class GridColumnConfig
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        /// <summary>
        /// GridColumnsBuilder.Build orders columns by this value; nothing checks it for gaps or
        /// duplicates.
        /// </summary>
        public int Index { get; set; }
        public GridColumnType ColumnType { get; set; }
        public string ColumnWidth { get; set; }
        public int? ColumnMinWidth { get; set; }
        public bool Visible { get; set; } = true;
        public bool ReadOnly { get; set; }
        public string Alignment { get; set; }
        public string DisplayFormat { get; set; }
        public int? Decimals { get; set; }
        public int? ColumnSortIndex { get; set; }
        public string ColumnSortOrder { get; set; }
        public double? ColumnMaxValue { get; set; }
        public bool Checkable { get; set; }
        public bool MultipleSelect { get; set; }
        /// <summary>
        /// GetDisplayText treats a null ValueFieldName as equal to FieldName, so TextGetAction
        /// applies unless this names a different field.
        /// </summary>
        public string ValueFieldName { get; set; }
        public Type ModelType { get; set; }
        public Type PageType { get; set; }
        public Func<object, Task> ChangeAction { get; set; }
        public Func<object, KeyboardEventArgs, Task> KeyDownAction { get; set; }
        public Action<object, object> SelectedAction { get; set; }
        public Action<object, object> MultipleSelectedAction { get; set; }
        public Func<(CancellationToken, object), Task<List<object>>> DataSourceFunc { get; set; }
        /// <summary>
        /// When set, GetValue returns this string instead of reading FieldName; a string is not
        /// IFormattable, so DisplayFormat never applies to its result.
        /// </summary>
        public Func<object, string> ValueProvider { get; set; }
        /// <summary>
        /// Receives the column value parsed as an int, or null when it does not parse.
        /// </summary>
        public Func<int?, string> TextGetAction { get; set; }
        public Func<int?, object> CustomGetAction { get; set; }
        public Func<object, string> TextFieldFunc { get; set; }
        public List<GridColumnConfig> SelectBoxGridColumns { get; set; }
        public object SelectBoxDataSource { get; set; }
        public RenderFragment<object> DisplayTemplate { get; set; }
        public RenderFragment<object> EditTemplate { get; set; }

        public GridColumnConfig Width(string width) { ColumnWidth = width; return this; }
        /// <summary>
        /// Adds a pixel unit, so Width(120) stores "120px".
        /// </summary>
        public GridColumnConfig Width(int width) => Width(width + "px");
        public GridColumnConfig MinWidth(int minWidth) { ColumnMinWidth = minWidth; return this; }
        public GridColumnConfig Hidden() { Visible = false; return this; }
        public GridColumnConfig DisplayOnly() { ReadOnly = true; return this; }
        public GridColumnConfig AlignRight() { Alignment = "right"; return this; }
        public GridColumnConfig AlignCenter() { Alignment = "center"; return this; }
        public GridColumnConfig AlignLeft() { Alignment = "left"; return this; }
        public GridColumnConfig Format(string format) { DisplayFormat = format; return this; }
        /// <summary>
        /// Sets both properties: NumberFormat(2) stores Decimals 2 and DisplayFormat "N2", which
        /// GetDisplayText applies in the current culture, so 1234.5 shows as 1,234.50 under en-US.
        /// </summary>
        public GridColumnConfig NumberFormat(int decimals) { Decimals = decimals; DisplayFormat = "N" + decimals; return this; }
        public GridColumnConfig SortIndex(int index) { ColumnSortIndex = index; return this; }
        public GridColumnConfig SortOrder(Enum order)
        {
            var ad = order?.ToString() ?? "";
            // Only the enum's name counts: a name starting with "Desc" in any case gives "desc",
            // and anything else, a null order included, gives "asc";
            // GridColumnSortOrder.Descending gives "desc" and Ascending gives "asc".
            ColumnSortOrder = ad.StartsWith("Desc", StringComparison.OrdinalIgnoreCase) || ad == "DESC" ? "desc" : "asc";
            return this;
        }
        public GridColumnConfig MaxValue(double maxValue) { ColumnMaxValue = maxValue; return this; }
        public GridColumnConfig MakeCheckable() { Checkable = true; return this; }
        public GridColumnConfig MultiSelect() { MultipleSelect = true; return this; }
        public GridColumnConfig ValueField(string fieldName) { ValueFieldName = fieldName; return this; }
        /// <summary>
        /// Wraps the synchronous action in a delegate that returns a completed task, so
        /// ChangeAction keeps one shape; either overload replaces an earlier handler.
        /// </summary>
        public GridColumnConfig OnChange(Action<object> action) { ChangeAction = o => { action(o); return Task.CompletedTask; }; return this; }
        public GridColumnConfig OnChange(Func<object, Task> action) { ChangeAction = action; return this; }
        public GridColumnConfig OnKeyDown(Func<object, KeyboardEventArgs, Task> action) { KeyDownAction = action; return this; }
        public GridColumnConfig OnSelected(Action<object, object> action) { SelectedAction = action; return this; }
        public Action<object, SelectBoxSelectingEventArgs<object>> SelectingAction { get; set; }
        public GridColumnConfig OnSelecting(Action<object, SelectBoxSelectingEventArgs<object>> action) { SelectingAction = action; return this; }
        public GridColumnConfig OnMultipleSelected(Action<object, object> action) { MultipleSelectedAction = action; return this; }
        public GridColumnConfig DataSourceAsync(Func<(CancellationToken, object), Task<List<object>>> func) { DataSourceFunc = func; return this; }
        /// <summary>
        /// Awaits the typed list and copies it into a new List&lt;object&gt;, so a source of any
        /// element type fits DataSourceFunc.
        /// </summary>
        public GridColumnConfig DataSourceAsync<T>(Func<(CancellationToken, object), Task<List<T>>> func) { DataSourceFunc = async a => (await func(a)).Cast<object>().ToList(); return this; }
        public GridColumnConfig SetCustomValueProvider(Func<object, string> provider) { ValueProvider = provider; return this; }
        public GridColumnConfig CustomTextGetAction(Func<int?, string> action) { TextGetAction = action; return this; }
        public GridColumnConfig ModernPageSelectBoxCustomGet(Func<int?, object> action) { CustomGetAction = action; return this; }
        public GridColumnConfig ModernPageSelectBoxTextField<TModel>(Func<TModel, string> textField)
        {
            // An item that is not a TModel, null included, yields null text instead of a cast
            // error.
            TextFieldFunc = o => o is TModel m ? textField(m) : null;
            return this;
        }
        public GridColumnConfig ModernPageSelectBoxGridColumns(List<GridColumnConfig> columns) { SelectBoxGridColumns = columns; return this; }
        public GridColumnConfig ModernPageSelectBoxDevExtremeDataSource(object dataSource) { SelectBoxDataSource = dataSource; return this; }
        public GridColumnConfig CustomDisplay(RenderFragment<object> template) { DisplayTemplate = template; return this; }
        public GridColumnConfig CustomEditor(RenderFragment<object> template) { EditTemplate = template; return this; }

        public object GetValue(object dataItem)
        {
            // A null item returns here, so ValueProvider and ReadField never receive null.
            if (dataItem == null) return null;
            if (ValueProvider != null) return ValueProvider(dataItem);
            return GridColumnConfig.ReadField(dataItem, FieldName);
        }

        public string GetDisplayText(object dataItem)
        {
            // deger comes from GetValue, so a ValueProvider's string is what the int parse below
            // sees: "42" passes 42, while "4.2", "abc" or null pass null, and a null text from
            // TextGetAction becomes an empty string.
            var deger = GetValue(dataItem);
            // A column bound to its own value (a record's id) shows the text its caller gives for it.
            if (TextGetAction != null && (ValueFieldName ?? FieldName) == FieldName)
                return TextGetAction(int.TryParse(deger?.ToString(), out var id) ? id : null) ?? "";
            if (deger == null) return "";
            // Reached only when TextGetAction did not handle the column. With DisplayFormat "N2",
            // 3.14159 shows as 3.14, and a Date column's "dd.MM.yyyy" is applied here as well.
            if (!string.IsNullOrEmpty(DisplayFormat) && deger is IFormattable f)
                return f.ToString(DisplayFormat, System.Globalization.CultureInfo.CurrentCulture);
            // A DateTime with no DisplayFormat still shows day, month and year only, dropping the
            // time of day.
            if (deger is DateTime dt) return dt.ToString("dd.MM.yyyy");
            return deger.ToString();
        }

        /// <summary>
        /// Lookup order is dictionary key, then public property, then public field. A dictionary
        /// item is never searched by reflection, and any miss returns null.
        /// </summary>
        public static object ReadField(object dataItem, string fieldName)
        {
            if (dataItem == null || string.IsNullOrEmpty(fieldName)) return null;
            if (dataItem is IDictionary<string, object> sozluk)
                return sozluk.TryGetValue(fieldName, out var v) ? v : null;
            var prop = dataItem.GetType().GetProperty(fieldName);
            if (prop != null) return prop.GetValue(dataItem);
            var field = dataItem.GetType().GetField(fieldName);
            return field?.GetValue(dataItem);
        }

        /// <summary>
        /// Unlike ReadField, writes only through a public writable property; it never writes
        /// dictionary entries or fields, and a null item, missing name or read-only property is
        /// skipped without error.
        /// </summary>
        public static void WriteField(object dataItem, string fieldName, object value)
        {
            if (dataItem == null || string.IsNullOrEmpty(fieldName)) return;
            var prop = dataItem.GetType().GetProperty(fieldName);
            if (prop == null || !prop.CanWrite) return;
            // Unwraps Nullable<T>, so a value headed for an int? property is converted to int.
            var hedef = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            object donusen = value;
            // Conversion runs only when the value is not already of the target type; a null value
            // goes to SetValue unchanged.
            if (value != null && !hedef.IsInstanceOfType(value))
            {
                // Converts with the current culture, so "12,5" becomes 12.5 for a double property
                // under a comma-decimal culture; if conversion throws, the property keeps its old
                // value.
                try { donusen = Convert.ChangeType(value, hedef, System.Globalization.CultureInfo.CurrentCulture); }
                catch { return; }
            }
            prop.SetValue(dataItem, donusen);
        }
    }
}
