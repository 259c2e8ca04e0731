/*
 * Enum stored as short: BELGE_OLUSTURULMADI is 0 and is the default, BELGE_OLUSTURULDU is 1.
 */
namespace QUAVINEXModels.Enums;

public enum TEKLIF_ISLEMLERI : short
{
    BELGE_OLUSTURULMADI = 0,
    BELGE_OLUSTURULDU = 1,
}
