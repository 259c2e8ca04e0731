using System.Globalization;
using System.Reflection;

namespace Client.Utilities.Export
{
    /// <summary>
    /// Reads and writes one property of a row by its name as text, for grids whose columns are
    /// built from field names (quick edit, export).
    /// </summary>
    public class DynamicPropertyHelper<T>
    {
        private readonly T nesne;
        private readonly PropertyInfo ozellik;

        public DynamicPropertyHelper(T nesne, string propertyName)
        {
            this.nesne = nesne;
            ozellik = typeof(T).GetProperty(propertyName ?? string.Empty, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        /// <summary>
        /// The value as text in the current culture; "" for a missing property or a null value.
        /// </summary>
        public string GetValue()
        {
            if (ozellik == null || nesne == null)
                return string.Empty;
            object deger = ozellik.GetValue(nesne);
            return deger switch
            {
                null => string.Empty,
                IFormattable bicimli => bicimli.ToString(null, CultureInfo.CurrentCulture),
                _ => deger.ToString()
            };
        }

        /// <summary>
        /// Converts the text to the property's type (empty text gives null for nullable types);
        /// text that does not convert leaves the value as it was. Returns whether it was written.
        /// </summary>
        public bool SetValue(string value)
        {
            if (ozellik == null || !ozellik.CanWrite || nesne == null)
                return false;

            Type tur = Nullable.GetUnderlyingType(ozellik.PropertyType) ?? ozellik.PropertyType;
            bool bosOlabilir = !ozellik.PropertyType.IsValueType || Nullable.GetUnderlyingType(ozellik.PropertyType) != null;

            if (string.IsNullOrWhiteSpace(value) && tur != typeof(string))
            {
                if (!bosOlabilir)
                    return false;
                ozellik.SetValue(nesne, null);
                return true;
            }

            try
            {
                object yeni = tur == typeof(string) ? value
                    : tur.IsEnum ? Enum.Parse(tur, value, true)
                    : tur == typeof(bool) && (value == "1" || value == "0") ? value == "1"
                    : Convert.ChangeType(value, tur, CultureInfo.CurrentCulture);
                ozellik.SetValue(nesne, yeni);
                return true;
            }
            catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException or ArgumentException)
            {
                return false;
            }
        }
    }
}
