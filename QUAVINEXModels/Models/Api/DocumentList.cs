/*
 * One entry in a document listing, with uuid, type and state text, a nullable issueDate and
 * payableAmount, and a non-nullable taxExclusiveAmount.
 */
namespace QUAVINEXModels.Models.Api;

public class DocumentList
{
    public string destinationTitle { get; set; }
    public string documentCurrencyCode { get; set; }
    public string documentId { get; set; }
    public string documentTypeCode { get; set; }
    public string documentUuid { get; set; }
    public DateTime? issueDate { get; set; }
    public double? payableAmount { get; set; }
    public string profileId { get; set; }
    public string responseCode { get; set; }
    public string sourceTitle { get; set; }
    public string stateExplanation { get; set; }
    /// <summary>
    /// taxExclusiveAmount reads 0 when missing while payableAmount stays null, so a 0 here cannot
    /// be told apart from an absent value.
    /// </summary>
    public double taxExclusiveAmount { get; set; }
}
