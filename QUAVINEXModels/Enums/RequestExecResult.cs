/*
 * Single-member enum: Success is 1, and its Description attribute reads "BASARILI".
 */
using System.ComponentModel;

namespace QUAVINEXModels.Enums;

public enum RequestExecResult
{
    [Description("BASARILI")] Success = 1,
}
