namespace BYMModels.Models.Api;

public class TeklifDetayMasterModel
{
    public static implicit operator QUAVINEXModels.Models.Api.TeklifDetayModel(TeklifDetayMasterModel model) => BYMModels.Utilities.ModelCopy.To<QUAVINEXModels.Models.Api.TeklifDetayModel>(model);

    public static explicit operator TeklifDetayMasterModel(VerilenTeklifDetayResultModel model) => BYMModels.Utilities.ModelCopy.To<TeklifDetayMasterModel>(model);
}
