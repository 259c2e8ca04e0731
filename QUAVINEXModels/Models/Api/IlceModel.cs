/*
 * Same shape as IlModel: a string a_id with a_adi.
 */
namespace QUAVINEXModels.Models.Api;

public class IlceModel
{
    public string a_adi { get; set; }
    public string a_id { get; set; }
}
