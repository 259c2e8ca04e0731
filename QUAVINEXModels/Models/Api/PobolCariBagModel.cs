/*
 * Pairs two optional integer values with a nested CariModel so one object can carry both.
 */
namespace QUAVINEXModels.Models.Api;

public class PobolCariBagModel
{
    /// <summary>
    /// Has the same two nullable ints as PobolStokBagModel, which pairs them with a StokModel
    /// instead.
    /// </summary>
    public int? a_akpas { get; set; }
    public int? a_pobolid { get; set; }
    public CariModel cari { get; set; }
}
