/*
 * Two-member enum: AnaBirim is 0, which is also its default, and EklBirim is 1.
 */
namespace QUAVINEXModels.Enums;

public enum AnaBirimTipi
{
    AnaBirim = 0,
    EklBirim = 1,
}
