namespace QUAVINEXModels.Enums;

/// <summary>
/// Quote types, as their evrak_tur codes.
/// </summary>
public enum TEKLIFTURU
{
    ALIS = 38,
    SATIS = 39,
    ALISIADE = 40,
    SATISIADE = 41,
}
