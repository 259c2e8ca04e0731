// Stand-in for DevExpress, written from the callers: reads an item's text and value through TextFieldName/ValueFieldName.
namespace DevExpress.Blazor
{
    internal static class ListItems
    {
        public static object Member(object item, string name)
        {
            if (item == null || string.IsNullOrEmpty(name)) return item;
            var type = item.GetType();
            var prop = type.GetProperty(name);
            if (prop != null) return prop.GetValue(item);
            return type.GetField(name)?.GetValue(item);
        }

        public static string Text(object item, string textFieldName) => Member(item, textFieldName)?.ToString() ?? "";

        public static TValue Value<TValue>(object item, string valueFieldName)
        {
            var raw = Member(item, valueFieldName);
            if (raw is TValue v) return v;
            if (raw == null) return default;
            var target = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);
            try { return (TValue)Convert.ChangeType(raw, target); }
            catch (InvalidCastException) { return default; }
        }
    }
}
