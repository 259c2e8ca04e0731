namespace Client.Components.Utilities
{
    /// <summary>
    /// The buttons a message box offers.
    /// </summary>
    public enum MessageBoxButtons
    {
        Ok,
        YesNo,
        YesNoCancel
    }
}
