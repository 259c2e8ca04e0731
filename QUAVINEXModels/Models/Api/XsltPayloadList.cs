/*
 * Describes one XSLT entry by xsltId, xsltName and documentType, with an isDefault flag that reads
 * false unless set.
 */
namespace QUAVINEXModels.Models.Api;

public class XsltPayloadList
{
    public string documentType { get; set; }
    public bool isDefault { get; set; }
    public string xsltId { get; set; }
    public string xsltName { get; set; }
}
