namespace Client.Components.Models
{
    /// <summary>
    /// The answer of TabPageLayout.TabLayoutValidate.
    /// </summary>
    public class TabLayoutValidateResult
    {
        public TabLayoutValidateResult(bool isValid)
        {
            IsValid = isValid;
        }

        public bool IsValid { get; }
    }
}
