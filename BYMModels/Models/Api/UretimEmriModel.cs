namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' UretimEmriModel.
/// </summary>
public class UretimEmriModel : QUAVINEXModels.Models.Api.UretimEmriModel
{
    public List<QUAVINEXModels.Models.Api.FaturaBilgiMasterModel> uretimemri_baglifis { get; set; }
}
