/*
 * Single-member enum: OK is 1, and its Description attribute reads "BASARILI".
 */
using System.ComponentModel;

namespace QUAVINEXModels.Enums;

public enum ResultStatu
{
    [Description("BASARILI")] OK = 1,
}
