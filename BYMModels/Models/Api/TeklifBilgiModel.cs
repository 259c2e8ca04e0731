/*
 * Holds a list of QUAVINEXModels TeklifBilgiMasterModel entries in teklifList.
 */
namespace BYMModels.Models.Api;

public class TeklifBilgiModel
{
    public List<QUAVINEXModels.Models.Api.TeklifBilgiMasterModel> teklifList { get; set; }
}
