namespace BYMModels.Models.Rapor;

public class DevEnums
{
    /// <summary>
    /// Value types of a field of a dynamic report model.
    /// </summary>
    public enum ALAN_TURU
    {
        METIN = 1,
        SAYI = 2,
        ONDALIK_SAYI = 3,
        TARIH = 4,
        BOOLEAN = 5,
    }
}
