// Stand-in for DevExpress, written from the callers: what the stand-in editors share (edit-form notification, read-only/enabled).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace DevExpress.Blazor
{
    public abstract class DxEditorBase : DxComponentBase
    {
        [CascadingParameter] protected EditContext CascadedEditContext { get; set; }
        [Parameter] public bool ReadOnly { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public string NullText { get; set; }
        [Parameter] public string InputCssClass { get; set; }
        [Parameter] public bool ShowValidationIcon { get; set; }

        /// <summary>
        /// ReadOnly and a false Enabled lock the editor alike in this stub, whereas DevExpress
        /// editors treat them differently: a read-only editor stays focusable while a disabled one
        /// is greyed out.
        /// </summary>
        protected bool Locked => ReadOnly || !Enabled;

        protected void NotifyChanged<T>(Expression<Func<T>> expression)
        {
            if (CascadedEditContext != null && expression != null)
                CascadedEditContext.NotifyFieldChanged(FieldIdentifier.Create(expression));
        }

        protected static T ConvertTo<T>(object value)
        {
            if (value is T t) return t;
            if (value == null) return default;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (value is string s && string.IsNullOrEmpty(s)) return default;
            if (target.IsEnum) return (T)Enum.Parse(target, value.ToString());
            return (T)Convert.ChangeType(value, target, System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
