namespace Client.Components.Models
{
    /// <summary>
    /// How an input is drawn; PlainTextbox is the bare box the movements tab's date range uses.
    /// </summary>
    public enum QUAVINEXLayout
    {
        PlainTextbox
    }
}
