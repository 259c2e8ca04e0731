/*
 * Same string a_id and a_adi shape as IlModel and IlceModel.
 */
namespace QUAVINEXModels.Models.Api;

public class MahalleModel
{
    public string a_id { get; set; }
    public string a_adi { get; set; }
}
