// Stand-in for DevExpress, written from the callers: the common base of the stand-in components.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public abstract class DxComponentBase : ComponentBase
    {
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }
        [Parameter] public string CssClass { get; set; }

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
