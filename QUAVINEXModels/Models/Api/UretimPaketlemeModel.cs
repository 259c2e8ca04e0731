/*
 * Groups detay and master lists of the two paketleme row types, both null until assigned.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimPaketlemeModel
{
    public List<UretimPaketlemeDetayModel> detay { get; set; }
    public List<UretimPaketlemeMasterModel> master { get; set; }
}
