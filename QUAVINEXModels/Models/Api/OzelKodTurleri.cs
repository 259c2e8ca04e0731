/*
 * Enum with implicit values: AlinanTeklif1 is 0, rising to AlinanTeklif4 at 3.
 */
namespace QUAVINEXModels.Models.Api;

public enum OzelKodTurleri
{
    AlinanTeklif1,
    AlinanTeklif2,
    AlinanTeklif3,
    AlinanTeklif4,
}
