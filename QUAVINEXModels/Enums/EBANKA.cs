namespace QUAVINEXModels.Enums;

/// <summary>
/// The bank an account is integrated with for e-banking; Yok when none.
/// </summary>
public enum EBANKA
{
    Yok = 0,
    AKBANK = 1,
    VAKIFKATILIM = 2,
    TURKIYEFINANS = 3,
    ALBARAKA = 4,
    KUVEYTTURK = 5,
    ZIRAATKATILIM = 6,
}
