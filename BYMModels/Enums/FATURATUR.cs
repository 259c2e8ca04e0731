namespace BYMModels.Enums;

/// <summary>
/// Invoice types (a_tur) that need their own rights.
/// </summary>
public enum FATURATUR
{
    PERAKENDEYEIADE = 14,
    PERAKENDEYEITKNFTSIZ = 15,
    PERAKENDEYEITKNFTLI = 16,
    HIZMETALISIYADA = 17,
    HIZMETALISIYDAIADE = 18,
    HIZMETALISIYDAOTVLI = 19,
    YOLVIYOS = 90,
}
