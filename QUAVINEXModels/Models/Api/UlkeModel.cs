/*
 * Pairs an int a_id with a string a_adi, the same shape as CompanyModel.
 */
namespace QUAVINEXModels.Models.Api;

public class UlkeModel
{
    public int a_id { get; set; }
    public string a_adi { get; set; }
}
