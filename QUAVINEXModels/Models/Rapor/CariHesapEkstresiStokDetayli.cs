/*
 * IReportModel whose ekstre rows are loose string-to-object dictionaries, one dictionary per row.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class CariHesapEkstresiStokDetayli : IReportModel
{
    public List<Dictionary<string, object>> ekstre { get; set; }
}
