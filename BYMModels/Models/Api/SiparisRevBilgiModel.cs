/*
 * Holds a list of SiparisRevBilgiMasterModel entries in siparisList.
 */
namespace BYMModels.Models.Api;

public class SiparisRevBilgiModel
{
    public List<SiparisRevBilgiMasterModel> siparisList { get; set; }
}
