// Stand-in for the DevExpress grid, written from the callers: reading, writing and formatting row fields.
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace DevExpress.Blazor
{
    internal static class GridData
    {
        public static object ReadValue(object item, string fieldName)
        {
            if (item == null || string.IsNullOrEmpty(fieldName)) return null;
            object current = item;
            foreach (var part in fieldName.Split('.'))
            {
                if (current == null) return null;
                current = ReadMember(current, part);
            }
            return current;
        }

        private static object ReadMember(object item, string name)
        {
            if (item is IDictionary<string, object> dict) return dict.TryGetValue(name, out var v) ? v : null;
            if (item is IDictionary legacy) return legacy.Contains(name) ? legacy[name] : null;
            var type = item.GetType();
            var prop = FindProperty(type, name);
            if (prop != null) return prop.GetValue(item);
            var field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return field?.GetValue(item);
        }

        public static Type MemberType(object item, string fieldName)
        {
            if (item == null || string.IsNullOrEmpty(fieldName) || fieldName.Contains('.')) return null;
            var type = item.GetType();
            var prop = FindProperty(type, fieldName);
            if (prop != null) return prop.PropertyType;
            return type.GetField(fieldName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.FieldType;
        }

        public static bool WriteValue(object item, string fieldName, object value)
        {
            if (item == null || string.IsNullOrEmpty(fieldName)) return false;
            var parts = fieldName.Split('.');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                item = ReadMember(item, parts[i]);
                if (item == null) return false;
            }
            var name = parts[^1];
            if (item is IDictionary<string, object> dict) { dict[name] = value; return true; }
            var type = item.GetType();
            var prop = FindProperty(type, name);
            if (prop != null && prop.CanWrite) { prop.SetValue(item, Convert(value, prop.PropertyType)); return true; }
            var field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (field != null) { field.SetValue(item, Convert(value, field.FieldType)); return true; }
            return false;
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            var props = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            return props.FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0)
                ?? props.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0);
        }

        public static object Convert(object value, Type target)
        {
            if (target == null) return value;
            var underlying = Nullable.GetUnderlyingType(target);
            if (value == null || (value is string s0 && s0.Length == 0 && target != typeof(string)))
                return target.IsValueType && underlying == null ? Activator.CreateInstance(target) : null;
            if (target.IsInstanceOfType(value)) return value;
            var t = underlying ?? target;
            try
            {
                if (t.IsEnum) return value is string es ? Enum.Parse(t, es, true) : Enum.ToObject(t, value);
                if (value is string s)
                {
                    if (t == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.CurrentCulture);
                    if (t == typeof(TimeSpan)) return TimeSpan.Parse(s, CultureInfo.CurrentCulture);
                    if (t == typeof(Guid)) return Guid.Parse(s);
                    if (t == typeof(bool)) return s == "1" || bool.Parse(s);
                    return System.Convert.ChangeType(s, t, CultureInfo.CurrentCulture);
                }
                return System.Convert.ChangeType(value, t, CultureInfo.CurrentCulture);
            }
            catch (Exception) when (value is string)
            {
                return target.IsValueType && underlying == null ? Activator.CreateInstance(target) : null;
            }
        }

        public static string Format(object value, string format)
        {
            if (value == null) return string.Empty;
            if (!string.IsNullOrEmpty(format))
            {
                if (format.Contains("{0")) return string.Format(CultureInfo.CurrentCulture, format, value);
                if (value is IFormattable f)
                {
                    try { return f.ToString(format, CultureInfo.CurrentCulture); }
                    catch (FormatException) { }
                }
            }
            return value switch
            {
                IFormattable f2 => f2.ToString(null, CultureInfo.CurrentCulture),
                _ => value.ToString()
            };
        }

        public static bool IsNumeric(object value) => value is byte or sbyte or short or ushort or int or uint or long or ulong or float or double or decimal;

        public static bool IsNumericType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) || type == typeof(int) || type == typeof(uint)
                || type == typeof(long) || type == typeof(ulong) || type == typeof(float) || type == typeof(double) || type == typeof(decimal);
        }

        public static int Compare(object a, object b)
        {
            if (a == null && b == null) return 0;
            if (a == null) return -1;
            if (b == null) return 1;
            if (IsNumeric(a) && IsNumeric(b)) return System.Convert.ToDecimal(a).CompareTo(System.Convert.ToDecimal(b));
            if (a.GetType() == b.GetType() && a is IComparable c) return c.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        // The edit model is a copy of the row, so a cancelled edit leaves the row as it was.
        public static object Copy(object item)
        {
            if (item == null) return null;
            var type = item.GetType();
            if (type.IsValueType || item is string) return item;
            if (item is IDictionary<string, object> dict) return new Dictionary<string, object>(dict);
            if (type.GetConstructor(Type.EmptyTypes) == null) return item;
            var copy = Activator.CreateInstance(type);
            foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0) p.SetValue(copy, p.GetValue(item));
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                f.SetValue(copy, f.GetValue(item));
            return copy;
        }

        public static object NewItem(Type type)
        {
            if (type == null || type.IsAbstract || type.IsInterface) return null;
            if (type == typeof(object)) return new Dictionary<string, object>();
            return type.GetConstructor(Type.EmptyTypes) != null || type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        public static Type ItemType(object data)
        {
            if (data == null) return null;
            foreach (var i in data.GetType().GetInterfaces().Prepend(data.GetType()))
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)) return i.GetGenericArguments()[0];
            return null;
        }
    }
}
