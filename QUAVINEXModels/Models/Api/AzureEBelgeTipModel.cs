/*
 * E-belge tip record; etur is a nullable int and may be empty.
 */
namespace QUAVINEXModels.Models.Api;

public class AzureEBelgeTipModel
{
    public int id { get; set; }
    public string adi { get; set; }
    public int? etur { get; set; }
}
