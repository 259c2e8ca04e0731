/*
 * Two-state enum with members ACIK and KAPALI, backed by 0 and 1.
 */
namespace BYMModels.Enums;

public enum FATURADURUM
{
    ACIK = 0,
    KAPALI = 1,
}
