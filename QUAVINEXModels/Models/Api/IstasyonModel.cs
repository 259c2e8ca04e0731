/*
 * Record implementing IBYMApiModel, with a nullable id, aciklama, ozel_kod and two uninitialized
 * lists: IstOperator, and Makineler of IstasyonMakineModel.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

public class IstasyonModel : IBYMApiModel
{
    public string aciklama { get; set; }
    public int? id { get; set; }
    public string ozel_kod { get; set; }
    public List<UretimEmriRotaYonetimiOperatorModel> IstOperator { get; set; }
    public List<IstasyonMakineModel> Makineler { get; set; }
}
