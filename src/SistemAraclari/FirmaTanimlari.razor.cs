/*
 * Shorthand InputGroupType constants of the firm card, so its markup can write the input type
 * without the enum prefix.
 */
using Client.Components.Models;

namespace Client.Pages.SistemAraclari
{
    public partial class FirmaTanimlari
    {
        // The card's inputs name their type by the bare member (Type="Text").
        private const InputGroupType Text = InputGroupType.Text;
        private const InputGroupType Code = InputGroupType.Code;
        private const InputGroupType Date = InputGroupType.Date;
        private const InputGroupType Number = InputGroupType.Number;
        private const InputGroupType Phone = InputGroupType.Phone;
        private const InputGroupType PostalCode = InputGroupType.PostalCode;
        private const InputGroupType TaxNumber = InputGroupType.TaxNumber;
    }
}
