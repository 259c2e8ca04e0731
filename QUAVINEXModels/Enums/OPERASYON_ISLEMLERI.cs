namespace QUAVINEXModels.Enums;

/// <summary>
/// The operations a work station records on a production step.
/// </summary>
public enum OPERASYON_ISLEMLERI : short
{
    BASLAT = 0,
    DURDUR = 1,
    BITIR = 2,
}
