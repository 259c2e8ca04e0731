namespace QUAVINEXModels.Enums;

/// <summary>
/// Whether an invoice is a foreign one (a_yurtdisi).
/// </summary>
public enum YurtDisi
{
    Hayir = 0,
    Evet = 1,
}
