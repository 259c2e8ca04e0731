namespace QUAVINEXModels.Enums;

/// <summary>
/// Status actions of a production operation, as stored in its status field.
/// </summary>
public enum OPERASYON_BUTTONS
{
    PASIF = 0,
    AKTIF = 1,
    BASLAT = 2,
    DURDUR = 3,
    DURDURULDU = 4,
    PARK_EDILDI = 5,
    TAMAMLA = 6,
    TAMAMLANDI = 7,
    IPTAL = 8,
    KAPAT = 9,
    TEKRAR_AC = 10,
    ISLEMSONLANDIR = 11,
    SIL = 12,
}
