// Stand-in for DevExpress, written from the callers: the common base of the stand-in components.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public abstract class DxComponentBase : ComponentBase
    {
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }
        [Parameter] public string CssClass { get; set; }

        static readonly ConcurrentDictionary<Type, Dictionary<string, PropertyInfo>> parameterProperties = new();

        // Decompiled callers box their values, so a parameter may arrive as another type than it
        // is declared with: a text as a LocalizedString, a number as another kind of number. Such
        // values are converted here, so the parameter gets what the caller meant.
        public override Task SetParametersAsync(ParameterView parameters)
        {
            var props = parameterProperties.GetOrAdd(GetType(), t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetCustomAttribute<ParameterAttribute>() != null)
                .GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase));
            var needed = false;
            foreach (var p in parameters)
                if (!p.Cascading && NeedsConversion(props, p.Name, p.Value)) { needed = true; break; }
            // When nothing needs converting, the values go to ComponentBase untouched. There, as
            // in Blazor generally, a value whose type does not fit its property makes the
            // assignment throw rather than be converted.
            if (!needed) return base.SetParametersAsync(parameters);

            var values = new Dictionary<string, object>();
            foreach (var p in parameters)
            {
                if (p.Cascading)
                {
                    for (var t = GetType(); t != null; t = t.BaseType)
                    {
                        var cascading = t.GetProperty(p.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                        if (cascading == null) continue;
                        cascading.SetValue(this, p.Value);
                        break;
                    }
                    continue;
                }
                values[p.Name] = NeedsConversion(props, p.Name, p.Value) ? Convert(props[p.Name].PropertyType, p.Value) : p.Value;
            }
            return base.SetParametersAsync(ParameterView.FromDictionary(values));
        }

        static bool NeedsConversion(Dictionary<string, PropertyInfo> props, string name, object value)
        {
            if (value == null || !props.TryGetValue(name, out var prop) || prop.PropertyType.IsInstanceOfType(value)) return false;
            var target = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            if (target == typeof(string)) return true;
            return IsNumber(target) && IsNumber(value.GetType());
        }

        static bool IsNumber(Type t) => t.IsPrimitive && t != typeof(bool) && t != typeof(char) || t == typeof(decimal);

        static object Convert(Type type, object value)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string)) return value.ToString();
            return System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        static readonly System.Text.RegularExpressions.Regex attributeName = new("^[A-Za-z_:][-A-Za-z0-9_:.]*$");

        // Unmatched values that an HTML element can carry: plain values and on* handlers, under
        // names a browser accepts.
        protected Dictionary<string, object> HtmlAttributes => AdditionalAttributes?
            .Where(a => a.Key != "class" && attributeName.IsMatch(a.Key))
            .Where(a => a.Key.StartsWith("on", StringComparison.Ordinal) || a.Value is null or string or bool || a.Value.GetType().IsPrimitive || a.Value is decimal)
            .ToDictionary(a => a.Key, a => a.Value);

        protected string ExtraClass => AdditionalAttributes != null && AdditionalAttributes.TryGetValue("class", out var c) ? c?.ToString() : null;

        protected static string Css(params string[] parts) => string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));

        protected static object ReadMember(object item, string name)
        {
            if (item == null || string.IsNullOrEmpty(name)) return null;
            if (item is System.Collections.IDictionary dict) return dict.Contains(name) ? dict[name] : null;
            var type = item.GetType();
            var prop = type.GetProperty(name);
            if (prop != null) return prop.GetValue(item);
            var field = type.GetField(name);
            return field?.GetValue(item);
        }
    }
}
