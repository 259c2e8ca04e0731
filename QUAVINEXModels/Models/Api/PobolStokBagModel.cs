/*
 * Pairs two optional integer values with a nested StokModel, mirroring the shape of
 * PobolCariBagModel.
 */
namespace QUAVINEXModels.Models.Api;

public class PobolStokBagModel
{
    public int? a_akpas { get; set; }
    public int? a_pobolid { get; set; }
    public StokModel stok { get; set; }
}
