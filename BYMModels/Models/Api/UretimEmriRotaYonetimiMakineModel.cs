/*
 * Pairs a machine name with its id, both held as strings.
 */
namespace BYMModels.Models.Api;

public class UretimEmriRotaYonetimiMakineModel
{
    public string makine_adi { get; set; }
    public string makine_id { get; set; }
}
