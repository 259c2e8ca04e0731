namespace Client.Components.Models
{
    /// <summary>
    /// The answer of MessageBox.ShowYesNoDialog.
    /// </summary>
    public enum MessageBoxResult
    {
        None,
        Yes,
        No,
        Cancel
    }
}
