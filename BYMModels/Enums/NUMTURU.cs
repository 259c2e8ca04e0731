namespace BYMModels.Enums;

/// <summary>
/// Numbering types, as the a_tur codes of the documents they number.
/// </summary>
public enum NUMTURU
{
    SATINALMAFATURASI = 10,
    TEKLIFSATIS = 13,
    SATINALMAIRSALIYESI = 20,
    SATINALMASIPARIS = 33,
    TEKLIFVERILENFIYAT = 39,
    TEKLIFVERILENIADE = 41,
}
