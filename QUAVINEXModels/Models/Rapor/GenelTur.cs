namespace QUAVINEXModels.Models.Rapor;

/// <summary>
/// Value types of a user-defined report field.
/// </summary>
public static class GenelTur
{
    public const int Metin = 1;
    public const int Sayi = 2;
    public const int Ondalik = 3;
    public const int CheckBox = 4;
    public const int Tarih = 5;
}
