/*
 * Carries a nullable id, a kod, two non-nullable dates and the planlama_detay and planlama_mamul
 * lists, which stay null until set.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriResultModel
{
    public int? id { get; set; }
    public string kod { get; set; }
    public List<UretimEmriPlanlamaDetayModel> planlama_detay { get; set; }
    public List<UretimEmriPlanlamaMamulModel> planlama_mamul { get; set; }
    public DateTime tarih { get; set; }
    public DateTime teslim_tarih { get; set; }
}
