namespace QUAVINEXModels.Enums;

/// <summary>
/// Document types of the sales (STS) and invoice (FTR) modules, as their a_tur codes.
/// </summary>
public enum BELGE_TURLERI : short
{
    STS_FATURA = 11,
    FTR_FATURA = 12,
    STS_IRSALIYE = 41,
    STS_ALINAN_SIPARIS = 33,
}
