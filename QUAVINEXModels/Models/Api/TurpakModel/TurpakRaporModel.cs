/*
 * Reduces a record to a plaka string and nullable double kwh and tutar, so a row can carry a
 * missing figure as null instead of 0.
 */
namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakRaporModel
{
    public string plaka { get; set; }
    public double? kwh { get; set; }
    public double? tutar { get; set; }
}
