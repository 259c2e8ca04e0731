/*
 * Describes one Turpak transaction record together with the nested TurpakUserModel of its user,
 * and TurpakToR1Model wraps a list of these records. Apart from the R1AktarildiMi flag, the two
 * nullable times and the nested user, every value is a string, so amounts, ratios and kWh figures
 * must be parsed before any arithmetic, and parsing fails on text that is not a number. No
 * property carries a naming attribute, so any name-based mapping uses these exact spellings, mixed
 * casing included.
 */
namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakAccountingGetTransactionsResponseModel
{
    /// <summary>
    /// A plain bool, so a record whose source never sets it reads as false.
    /// </summary>
    public bool R1AktarildiMi { get; set; }
    public string ID { get; set; }
    public string UserID { get; set; }
    public string Amount { get; set; }
    public string AmountPaid { get; set; }
    public string AveragekW { get; set; }
    /// <summary>
    /// Nullable, so a missing start time stays null instead of taking a default; FinishTime follows
    /// the same rule, and both must be checked before computing a span between them.
    /// </summary>
    public DateTime? BeginTime { get; set; }
    public string CPSerialNumber { get; set; }
    public string CarBrandName { get; set; }
    public string CarBrandRID { get; set; }
    public string CarModelName { get; set; }
    public string CarModelRID { get; set; }
    public string ChargePointID { get; set; }
    public string ConnectorID { get; set; }
    public string ConsumerCompanyID { get; set; }
    public string ConsumerCompanyName { get; set; }
    public string DiscountAmount { get; set; }
    public string DiscountRatio { get; set; }
    public string Duration { get; set; }
    public string Eprice { get; set; }
    public string Eunitprice { get; set; }
    public DateTime? FinishTime { get; set; }
    public string OperatorCompanyID { get; set; }
    public string OperatorCompanyName { get; set; }
    public string PaymentAuthCode { get; set; }
    public string PaymentMethodInfo { get; set; }
    public string PaymentType { get; set; }
    public string Plate { get; set; }
    public string RSCommission { get; set; }
    public string SPCommission { get; set; }
    public string ServicePrice { get; set; }
    public string SpecialField01 { get; set; }
    public string SpecialField02 { get; set; }
    public string SpecialField03 { get; set; }
    public string StationConnectorKW { get; set; }
    public string StationConnectorType { get; set; }
    public string StationID { get; set; }
    public string StationName { get; set; }
    public string SubTariffName { get; set; }
    public string TariffName { get; set; }
    public string TotalAmount { get; set; }
    public string Unitprice { get; set; }
    public string UserCardNr { get; set; }
    public string UserDetailRID { get; set; }
    public string VAT { get; set; }
    public string VIN { get; set; }
    public string VatRatio { get; set; }
    public string kWh { get; set; }
    /// <summary>
    /// Null until assigned, because nothing here creates the nested user, so reading its fields
    /// needs a null check first.
    /// </summary>
    public TurpakUserModel user { get; set; }
}

/// <summary>
/// Holds the user's name, contact and tax strings, each null when the source leaves it out.
/// </summary>
public class TurpakUserModel
{
    public string User { get; set; }
    public string Name { get; set; }
    public string Surname { get; set; }
    public string PhoneNumber { get; set; }
    public string Email { get; set; }
    public string Address { get; set; }
    public string City { get; set; }
    public string Country { get; set; }
    public string District { get; set; }
    public string PostalCode { get; set; }
    public string TCKN { get; set; }
    public string TaxNumber { get; set; }
    public string TaxOffice { get; set; }
}
