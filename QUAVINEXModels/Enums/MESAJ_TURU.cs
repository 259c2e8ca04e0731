/*
 * Single-member enum: BASARILI is 1, and its Description attribute reads "BASARILI".
 */
using System.ComponentModel;

namespace QUAVINEXModels.Enums;

public enum MESAJ_TURU
{
    [Description("BASARILI")] BASARILI = 1,
}
