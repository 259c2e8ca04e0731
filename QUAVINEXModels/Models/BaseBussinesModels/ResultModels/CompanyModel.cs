/*
 * Pairs an int a_id with a string a_adi, the same shape as UlkeModel.
 */
namespace QUAVINEXModels.Models.BaseBussinesModels.ResultModels;

public class CompanyModel
{
    public int a_id { get; set; }
    public string a_adi { get; set; }
}
