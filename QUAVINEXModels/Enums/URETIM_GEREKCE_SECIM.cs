namespace QUAVINEXModels.Enums;

/// <summary>
/// The kind of value a production reason asks for.
/// </summary>
public enum URETIM_GEREKCE_SECIM : short
{
    YAZI = 0,
    TAM_SAYI = 1,
    VIRGUL_SAYI = 2,
    EVET_HAYIR = 3,
    TARIH = 4,
    SECENEK = 5,
}
