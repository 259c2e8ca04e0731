/*
 * Property-less counterpart of the QUAVINEXModels class of the same name. Implicit conversions in
 * both directions go through ModelCopy.To, so either type can be passed where the other is
 * expected.
 */
namespace BYMModels.Models.Api;

public class SiparisRevBilgiMasterModel
{
    public static implicit operator SiparisRevBilgiMasterModel(QUAVINEXModels.Models.Api.SiparisRevBilgiMasterModel model) => BYMModels.Utilities.ModelCopy.To<SiparisRevBilgiMasterModel>(model);

    public static implicit operator QUAVINEXModels.Models.Api.SiparisRevBilgiMasterModel(SiparisRevBilgiMasterModel model) => BYMModels.Utilities.ModelCopy.To<QUAVINEXModels.Models.Api.SiparisRevBilgiMasterModel>(model);
}
