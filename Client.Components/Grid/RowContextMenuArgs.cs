/*
 * Context-menu argument and item types that page handlers fill while a row menu opens.
 * AddCustomItem appends to Items, and GridView checks that list's count to decide whether the menu
 * opens. The Action overload wraps a synchronous click into the Func<Task> form that GridView
 * awaits when an item is clicked.
 */
using Microsoft.AspNetCore.Components.Web;

namespace Client.Components.Models
{
    public class RowContextMenuArgs
    {
        public int VisibleIndex { get; set; }
        public object DataItem { get; set; }
        public MouseEventArgs EventArgs { get; set; }
        /// <summary>
        /// The property has no setter, so handlers can only add to this list, and items show in the
        /// order they were added.
        /// </summary>
        public List<RowContextMenuCustomItem> Items { get; } = new();

        public RowContextMenuCustomItem AddCustomItem(string text, Func<Task> click, string iconCssClass = "", bool enabled = true, bool beginGroup = false, string permission = "")
        {
            var item = new RowContextMenuCustomItem { Text = text, Click = click, IconCssClass = iconCssClass, Enabled = enabled, BeginGroup = beginGroup, Permission = permission };
            Items.Add(item);
            return item;
        }

        public RowContextMenuCustomItem AddCustomItem(string text, Action click, string iconCssClass = "", bool enabled = true, bool beginGroup = false, string permission = "")
            => AddCustomItem(text, () => { click?.Invoke(); return Task.CompletedTask; }, iconCssClass, enabled, beginGroup, permission);
    }

    public class RowContextMenuCustomItem
    {
        public string Text { get; set; }
        public string IconCssClass { get; set; }
        /// <summary>
        /// GridView runs Click only when this is true, but clicking a disabled item still closes
        /// the menu.
        /// </summary>
        public bool Enabled { get; set; } = true;
        public bool BeginGroup { get; set; }
        public string Permission { get; set; }
        public Func<Task> Click { get; set; }
    }
}
