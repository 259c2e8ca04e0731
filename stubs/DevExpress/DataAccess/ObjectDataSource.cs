// Stand-in for DevExpress, written from the callers: a named data source for a report (a Type for its schema, or the data itself).
using System.Collections;
using System.Reflection;

namespace DevExpress.DataAccess.ObjectBinding
{
    public class ObjectDataSource
    {
        public string Name { get; set; }
        public object DataSource { get; set; }

        internal IReadOnlyList<string> Members { get; private set; } = Array.Empty<string>();

        public void Fill()
        {
            var type = DataSource as Type ?? ItemType(DataSource);
            Members = type == null ? Array.Empty<string>()
                : type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => p.Name).ToList();
        }

        internal static Type ItemType(object data)
        {
            if (data == null || data is string) return data?.GetType();
            return data is IEnumerable ? ListItemType(data.GetType()) : data.GetType();
        }

        internal static Type ListItemType(Type type) => type.GetInterfaces().Append(type)
            .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];
    }
}
