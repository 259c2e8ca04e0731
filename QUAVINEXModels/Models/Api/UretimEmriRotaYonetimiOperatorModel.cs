/*
 * Pairs an operator_adi with a nullable operator_id, as listed in
 * UretimEmriRotaYonetimiModel.operatorler.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriRotaYonetimiOperatorModel
{
    public string operator_adi { get; set; }
    public int? operator_id { get; set; }
}
