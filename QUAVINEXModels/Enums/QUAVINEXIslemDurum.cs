/*
 * Single-member enum: IslemSonuc is 1, and its Description attribute reads "BASARILI".
 */
using System.ComponentModel;

namespace QUAVINEXModels.Enums;

public enum QUAVINEXIslemDurum
{
    [Description("BASARILI")] IslemSonuc = 1,
}
