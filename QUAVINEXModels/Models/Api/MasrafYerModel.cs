/*
 * Child entry of MasrafModel.yer_listesi: a long? id with adi.
 */
namespace QUAVINEXModels.Models.Api;

public class MasrafYerModel
{
    public string adi { get; set; }
    public long? id { get; set; }
}
