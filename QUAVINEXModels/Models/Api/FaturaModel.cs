/*
 * Aggregate of header, detail lines, e-document and irsaliye sections, numarator_id and a bool
 * flag; faturaDetay starts as an empty list, not null.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaModel
{
    public string ApprovedQuestions { get; set; }
    public EBelgeModel ebelgeDetay { get; set; }
    public FaturaMasterModel faturaBaslik { get; set; }
    public List<FaturaDetayModel> faturaDetay { get; set; } = new();
    public IrsaliyeSevkBilgiModel irsaliyeDetay { get; set; }
    public int numarator_id { get; set; }
    public bool onaylı { get; set; }
}
