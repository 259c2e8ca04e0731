/*
 * Enum with SatisFaturasi as 1 and YurtdisiSatisFaturasi as 2; 0 is unnamed.
 */
namespace QUAVINEXModels.Enums;

public enum FaturaEvrakTipi
{
    SatisFaturasi = 1,
    YurtdisiSatisFaturasi = 2,
}
