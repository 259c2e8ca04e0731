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

        static readonly ConcurrentDictionary<Type, Dictionary<string, PropertyInfo>> stringParameters = new();

        // Decompiled callers box their values, so a text parameter may arrive as another object
        // (a LocalizedString, say); it is turned into its text here.
        public override Task SetParametersAsync(ParameterView parameters)
        {
            var texts = stringParameters.GetOrAdd(GetType(), t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.PropertyType == typeof(string) && p.GetCustomAttribute<ParameterAttribute>() != null)
                .ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase));
            var needsText = false;
            foreach (var p in parameters)
                if (!p.Cascading && p.Value != null && p.Value is not string && texts.ContainsKey(p.Name)) { needsText = true; break; }
            if (!needsText) return base.SetParametersAsync(parameters);

            var values = new Dictionary<string, object>();
            foreach (var p in parameters)
            {
                if (p.Cascading)
                {
                    GetType().GetProperty(p.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(this, p.Value);
                    continue;
                }
                values[p.Name] = p.Value != null && p.Value is not string && texts.ContainsKey(p.Name) ? p.Value.ToString() : p.Value;
            }
            return base.SetParametersAsync(ParameterView.FromDictionary(values));
        }

        // Unmatched values that an HTML element can carry: plain values and on* handlers.
        protected Dictionary<string, object> HtmlAttributes => AdditionalAttributes?
            .Where(a => a.Key != "class")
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

        protected static void WriteMember(object item, string name, object value)
        {
            if (item == null || string.IsNullOrEmpty(name)) return;
            var prop = item.GetType().GetProperty(name);
            if (prop != null && prop.CanWrite) { prop.SetValue(item, value); return; }
            var field = item.GetType().GetField(name);
            field?.SetValue(item, value);
        }
    }
}
