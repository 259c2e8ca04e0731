namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Holds three values: a nullable int oid, a string rota_id and a nullable ordering number.
/// </summary>
public class RotaYonetimiModel
{
    /// <summary>
    /// oid is a nullable int here but a string in RotaModel, so copying between the two needs a
    /// conversion.
    /// </summary>
    public int? oid { get; set; }
    public string rota_id { get; set; }
    public int? sira_no { get; set; }
}
