/*
 * Groups three image lists, mamul_resim and sarf_resim of UretimEmriStokResimListModel and
 * uretim_resim of UretimResimModel, all null until assigned.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimResimListModel
{
    public List<UretimEmriStokResimListModel> mamul_resim { get; set; }
    public List<UretimEmriStokResimListModel> sarf_resim { get; set; }
    public List<UretimResimModel> uretim_resim { get; set; }
}
