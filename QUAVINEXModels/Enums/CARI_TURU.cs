/*
 * Enum with MUSTERI as 1 and TEDARIKCI as 2; the default 0 names neither.
 */
namespace QUAVINEXModels.Enums;

public enum CARI_TURU
{
    MUSTERI = 1,
    TEDARIKCI = 2,
}
