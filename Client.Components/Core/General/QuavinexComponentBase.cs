/*
 * Steps in before Blazor assigns a component's parameters. For each component type it caches a
 * case-insensitive map of [Parameter] properties and scans the incoming values against it. Only
 * when a value cannot be assigned as is but can be converted does it rebuild the ParameterView
 * from a dictionary with the converted values: any value going to a string parameter, or one
 * number type going to another. Otherwise the original parameters pass through unchanged, so the
 * common case costs one scan.
 */
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using Microsoft.AspNetCore.Components;

namespace Client.Components.General
{
    /// <summary>
    /// Base of the library components the screens fill from code. Screens hand parameters boxed,
    /// so a value may arrive as another type than the parameter: a text as a LocalizedString, a
    /// number as another kind of number. Such values are converted to what the parameter takes.
    /// </summary>
    public abstract class QuavinexComponentBase : ComponentBase
    {
        /// <summary>
        /// Keyed by the concrete component type, filled once per type and shared by all instances
        /// and threads.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Dictionary<string, PropertyInfo>> parameterProperties = new();

        public override Task SetParametersAsync(ParameterView parameters)
        {
            // Names are grouped case-insensitively and the first property is kept, so two
            // properties that differ only in case don't make ToDictionary throw.
            var properties = parameterProperties.GetOrAdd(GetType(), type => type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetCustomAttribute<ParameterAttribute>() != null)
                .GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase));

            var needed = false;
            foreach (var parameter in parameters)
            {
                if (NeedsConversion(properties, parameter.Name, parameter.Value))
                {
                    needed = true;
                    break;
                }
            }
            // No conversion needed, so the original view is passed on unchanged.
            if (!needed)
                return base.SetParametersAsync(parameters);

            var values = new Dictionary<string, object>();
            foreach (var parameter in parameters)
            {
                // Every parameter is copied, converted or not, because FromDictionary builds the
                // whole set from this dictionary. The properties lookup succeeds here because
                // NeedsConversion already found the name.
                values[parameter.Name] = NeedsConversion(properties, parameter.Name, parameter.Value)
                    ? Convert(properties[parameter.Name].PropertyType, parameter.Value)
                    : parameter.Value;
            }
            return base.SetParametersAsync(ParameterView.FromDictionary(values));
        }

        private static bool NeedsConversion(Dictionary<string, PropertyInfo> properties, string name, object value)
        {
            // Null values, names with no matching property (such as captured unmatched attributes)
            // and values already of the property's type all pass through.
            if (value == null || !properties.TryGetValue(name, out var property) || property.PropertyType.IsInstanceOfType(value))
                return false;
            // Nullable targets are judged by their underlying type, so an int? parameter accepts a
            // boxed long.
            var target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            // Any non-null value is converted to a string parameter through ToString.
            if (target == typeof(string))
                return true;
            // Otherwise only number-to-number pairs convert; a string going to an int parameter is
            // left as it is.
            return IsNumber(target) && IsNumber(value.GetType());
        }

        /// <summary>
        /// bool and char are primitive but excluded, while decimal is not primitive but included;
        /// IntPtr and UIntPtr count as numbers.
        /// </summary>
        private static bool IsNumber(Type type) => type.IsPrimitive && type != typeof(bool) && type != typeof(char) || type == typeof(decimal);

        private static object Convert(Type type, object value)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string))
                return value.ToString();
            // ChangeType throws OverflowException when the value doesn't fit, e.g. 300L into a
            // byte parameter. Doubles convert to integers by rounding half to even, so 2.5 becomes
            // 2 and 3.5 becomes 4. The boxed underlying value still fits a nullable property.
            return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
