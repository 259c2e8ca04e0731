/*
 * Pairs a makine_adi with a nullable makine_id, as listed in
 * UretimEmriRotaYonetimiModel.makineler.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriRotaYonetimiMakineModel
{
    public string makine_adi { get; set; }
    public int? makine_id { get; set; }
}
