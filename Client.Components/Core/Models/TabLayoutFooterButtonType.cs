namespace Client.Components.Models
{
    /// <summary>
    /// Standard footer buttons a page asks the layout to leave out.
    /// </summary>
    [Flags]
    public enum TabLayoutFooterButtonType
    {
        None = 0,
        none = None,
        Nothing = None,
        Close = 1
    }
}
