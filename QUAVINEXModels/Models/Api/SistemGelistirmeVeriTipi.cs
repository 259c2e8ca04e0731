namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Lists six kinds of data value, numbered from 0 in declaration order because no values are given.
/// </summary>
public enum SistemGelistirmeVeriTipi
{
    /// <summary>
    /// With implicit numbering, Yazi is 0 and Baslik is 5, so inserting or reordering members
    /// changes the number stored for every later member.
    /// </summary>
    Yazi,
    TamSayi,
    VirgulluSayi,
    EvetHayir,
    Tarih,
    Baslik,
}
