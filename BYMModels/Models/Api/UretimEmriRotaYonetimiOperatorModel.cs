/*
 * Pairs an operator name with its id, both held as strings.
 */
namespace BYMModels.Models.Api;

public class UretimEmriRotaYonetimiOperatorModel
{
    public string operator_adi { get; set; }
    public string operator_id { get; set; }
}
