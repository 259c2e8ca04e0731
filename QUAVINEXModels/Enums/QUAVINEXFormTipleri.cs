/*
 * Enum whose only member, Siparis, is 33; values 0 through 32 are unnamed.
 */
namespace QUAVINEXModels.Enums;

public enum QUAVINEXFormTipleri
{
    Siparis = 33,
}
