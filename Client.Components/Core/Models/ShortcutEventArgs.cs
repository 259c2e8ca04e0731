namespace Client.Components.Models
{
    /// <summary>
    /// A registered key combination pressed in the browser. Key is the browser's key name as typed
    /// ("q" for Ctrl+Q, "F2").
    /// </summary>
    public class ShortcutEventArgs : EventArgs
    {
        public ShortcutEventArgs(string key, bool ctrlKey, bool shiftKey, bool altKey)
        {
            Key = key;
            CtrlKey = ctrlKey;
            ShiftKey = shiftKey;
            AltKey = altKey;
        }

        public string Key { get; }
        public bool CtrlKey { get; }
        public bool ShiftKey { get; }
        public bool AltKey { get; }
    }
}
