/*
 * Entry with a long? id, kod and adi, owning a yer_listesi of MasrafYerModel.
 */
namespace QUAVINEXModels.Models.Api;

public class MasrafModel
{
    public string adi { get; set; }
    public long? id { get; set; }
    public string kod { get; set; }
    public List<MasrafYerModel> yer_listesi { get; set; }
}
