/*
 * Pairs a nullable makine id with its makine_adi text.
 */
namespace QUAVINEXModels.Models.Api;

public class IstasyonMakineModel
{
    public int? makine { get; set; }
    public string makine_adi { get; set; }
}
