namespace QUAVINEXModels.Enums;

/// <summary>
/// Delivery note types, as their evrak_tur codes.
/// </summary>
public enum EIRSALIYETURU
{
    SATIS = 20,
    CIKIS_IADE = 21,
    IRSALIYE_TIP_FATURASIZ_SATIS = 22,
    IRSALIYE_TIP_ENVANTER_CIKIS = 23,
    ALISTAN_IADE_ALIS = 24,
    IRSALIYE_TIP_ENVANTER_GIRIS = 25,
}
