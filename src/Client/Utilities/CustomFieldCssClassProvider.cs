/*
 * Gives a form field the CSS class "invalid" while it has validation messages, and no class
 * otherwise, replacing Blazor's default modified/valid classes.
 */
using Microsoft.AspNetCore.Components.Forms;

namespace Client.Utilities
{
    public class CustomFieldCssClassProvider : FieldCssClassProvider
    {
        public override string GetFieldCssClass(EditContext editContext, in FieldIdentifier fieldIdentifier)
        {
            var isValid = editContext.GetValidationMessages(fieldIdentifier).Any() is false;
            if (isValid is false) return "invalid";
            return "";
        }
    }
}
