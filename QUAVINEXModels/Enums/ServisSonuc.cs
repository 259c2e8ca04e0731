/*
 * Single-member enum: Basarili is 1, and its Description attribute reads "BASARILI".
 */
using System.ComponentModel;

namespace QUAVINEXModels.Enums;

public enum ServisSonuc
{
    [Description("BASARILI")] Basarili = 1,
}
