/*
 * Wraps a talepList of TalepBilgiMasterModel headers. The list starts null.
 */
namespace QUAVINEXModels.Models.Api;

public class TalepBilgiModel
{
    public List<TalepBilgiMasterModel> talepList { get; set; }
}
