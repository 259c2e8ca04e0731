namespace Client.Components.General
{
    /// <summary>
    /// The upper-case spelling some screens use for QuavinexTooltipButton.
    /// </summary>
    public class QUAVINEXTooltipButton : QuavinexTooltipButton
    {
    }
}
