/*
 * Wraps a teklifList of TeklifRevBilgiMasterModel rows. The list starts null.
 */
namespace QUAVINEXModels.Models.Api;

public class TeklifRevBilgiModel
{
    public List<TeklifRevBilgiMasterModel> teklifList { get; set; }
}
