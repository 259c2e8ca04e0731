/*
 * Wraps a list of FaturaBilgiMasterModel entries that starts null.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaBilgiModel
{
    public List<FaturaBilgiMasterModel> faturaList { get; set; }
}
