/*
 * Enum with no named members; only its default value 0 exists.
 */
namespace QUAVINEXModels.Enums;

public enum FrmGenelIslemTur
{
}
