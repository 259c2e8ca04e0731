/*
 * E-belge senaryo record; etur is a nullable int and may be empty.
 */
namespace QUAVINEXModels.Models.Api;

public class AzureEBelgeSenaryoModel
{
    public int id { get; set; }
    public string adi { get; set; }
    public int? etur { get; set; }
}
