namespace Client.Components.Models
{
    /// <summary>
    /// The side of its element a tooltip opens on.
    /// </summary>
    public enum TooltipSides
    {
        Top,
        Right,
        Bottom,
        Left
    }
}
