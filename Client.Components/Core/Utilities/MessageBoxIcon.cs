namespace Client.Components.Utilities
{
    /// <summary>
    /// The kind of message a message box shows; it picks the icon and the buttons.
    /// </summary>
    public enum MessageBoxIcon
    {
        Info,
        Success,
        Warning,
        Error,
        Question,
        Link
    }
}
