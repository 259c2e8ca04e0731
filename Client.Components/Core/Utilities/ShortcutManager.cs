using Client.Components.Models;

namespace Client.Components.Utilities
{
    /// <summary>
    /// Keyboard shortcuts. The key combinations are registered once for the whole program
    /// (AddFilter); ShortcutHeader catches them in the browser and each user's scoped manager raises
    /// Pressed for its own screens.
    /// </summary>
    public class ShortcutManager
    {
        private static readonly List<(string Key, bool Ctrl, bool Shift, bool Alt)> filters = new();

        public static IReadOnlyList<(string Key, bool Ctrl, bool Shift, bool Alt)> Filters
        {
            get
            {
                lock (filters)
                    return filters.ToList();
            }
        }

        public static void AddFilter(string key, bool ctrl, bool shift, bool alt)
        {
            lock (filters)
            {
                if (!filters.Any(f => string.Equals(f.Key, key, StringComparison.OrdinalIgnoreCase) && f.Ctrl == ctrl && f.Shift == shift && f.Alt == alt))
                    filters.Add((key, ctrl, shift, alt));
            }
        }

        public static bool IsFiltered(string key, bool ctrl, bool shift, bool alt)
        {
            lock (filters)
                return filters.Any(f => string.Equals(f.Key, key, StringComparison.OrdinalIgnoreCase) && f.Ctrl == ctrl && f.Shift == shift && f.Alt == alt);
        }

        public event EventHandler<ShortcutEventArgs> Pressed;

        public void Press(string key, bool ctrl, bool shift, bool alt)
        {
            if (!IsFiltered(key, ctrl, shift, alt))
                return;
            Pressed?.Invoke(this, new ShortcutEventArgs(key, ctrl, shift, alt));
        }
    }
}
