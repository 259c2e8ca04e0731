namespace Client.Components.General
{
    /// <summary>
    /// The older name some screens use for QuavinexTooltipButton.
    /// </summary>
    public class BymTooltipButton : QuavinexTooltipButton
    {
    }
}
