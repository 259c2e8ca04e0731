/*
 * Enum with Fatura as 1 and Irsaliye as 2; the default 0 names neither.
 */
namespace QUAVINEXModels.Enums;

public enum FaggBelgeTip
{
    Fatura = 1,
    Irsaliye = 2,
}
