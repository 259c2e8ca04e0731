/*
 * Pairs one CariVirmanMasterModel with a CariVirmanDetayModel list; both start null.
 */
namespace QUAVINEXModels.Models.Api;

public class CariVirmanModel
{
    public List<CariVirmanDetayModel> detay { get; set; }
    public CariVirmanMasterModel master { get; set; }
}
