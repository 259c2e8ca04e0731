namespace QUAVINEXModels.Models.Rapor;

public class ReceteMaliyetRaporu
{
    public List<Dictionary<string, object>> rapor { get; set; }
}
