using System.Reflection;

namespace Client.Components.Utilities
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Writes value into the item's public property of that name, converted to the property's
        /// type (a nullable one takes the underlying type). An unknown name changes nothing.
        /// </summary>
        public static void SetValue(this object item, string propertyName, object value)
        {
            var property = item?.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (property is null || !property.CanWrite)
                return;

            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            object converted = value is null || type.IsInstanceOfType(value)
                ? value
                : type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
            property.SetValue(item, converted);
        }
    }
}
