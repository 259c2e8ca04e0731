// Stand-in for the DevExpress grid, written from the callers: parameter setting for the grid components.
// Much of the code hands parameters over boxed (AddComponentParameter/AddAttribute with object values),
// sometimes as a LocalizedString or a number where the parameter is a string, so the values are
// converted to the parameter's type instead of failing.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    internal static class GridParameters
    {
        private sealed record Info(Dictionary<string, PropertyInfo> Properties, PropertyInfo CatchAll);

        private static readonly ConcurrentDictionary<Type, Info> Cache = new();

        private static Info For(Type type) => Cache.GetOrAdd(type, t =>
        {
            var props = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
            PropertyInfo catchAll = null;
            foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                var parameter = p.GetCustomAttribute<ParameterAttribute>();
                if (parameter == null && p.GetCustomAttribute<CascadingParameterAttribute>() == null) continue;
                if (parameter?.CaptureUnmatchedValues == true) { catchAll = p; continue; }
                if (p.SetMethod != null) props.TryAdd(p.Name, p);
            }
            return new Info(props, catchAll);
        });

        public static void Apply(object component, ParameterView parameters)
        {
            var info = For(component.GetType());
            Dictionary<string, object> unmatched = null;
            foreach (var parameter in parameters)
            {
                // A value that cannot be converted to the property's type is skipped, and the
                // property keeps its old value; Blazor's own parameter setting throws instead.
                if (info.Properties.TryGetValue(parameter.Name, out var prop))
                {
                    if (TryConvert(parameter.Value, prop.PropertyType, out var value)) prop.SetValue(component, value);
                }
                else if (!parameter.Cascading)
                {
                    (unmatched ??= new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase))[parameter.Name] = parameter.Value;
                }
            }
            // Unmatched names are dropped silently when the component has no catch-all property,
            // unlike Blazor, which throws when a supplied parameter has no matching property.
            info.CatchAll?.SetValue(component, unmatched);
        }

        private static bool TryConvert(object value, Type type, out object result)
        {
            result = value;
            if (value == null) { result = type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null; return true; }
            if (type.IsInstanceOfType(value)) return true;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (target == typeof(string)) { result = value.ToString(); return true; }
                if (target.IsEnum)
                {
                    result = value is string s ? Enum.Parse(target, s, true) : Enum.ToObject(target, value);
                    return true;
                }
                if (value is string text)
                {
                    if (target == typeof(bool)) { result = text.Length == 0 || bool.Parse(text); return true; }
                    if (target == typeof(int) && int.TryParse(text.Trim().TrimEnd('p', 'x'), out var number)) { result = number; return true; }
                }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                {
                    result = System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException or ArgumentException)
            {
            }
            result = null;
            return false;
        }
    }
}
