// Stand-in for DevExpress, written from the callers: the assemblies whose types a stored report layout may name.
using System.Reflection;

namespace DevExpress.Utils
{
    public static class DeserializationSettings
    {
        static readonly HashSet<Assembly> trusted = new();

        public static void RegisterTrustedAssembly(Assembly assembly)
        {
            if (assembly == null) return;
            lock (trusted) trusted.Add(assembly);
        }

        internal static Type ResolveTrustedType(string fullName)
        {
            if (string.IsNullOrEmpty(fullName)) return null;
            lock (trusted)
                return trusted.Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
        }
    }
}
