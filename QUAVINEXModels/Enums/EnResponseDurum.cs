/*
 * Single-member enum: ok is 1, and its Description attribute reads "BASARILI".
 */
using System.ComponentModel;

namespace QUAVINEXModels.Enums;

public enum EnResponseDurum
{
    [Description("BASARILI")] ok = 1,
}
