/*
 * Row in which every value member is nullable, so tarih, tutar and both ids need null checks.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaIrsaliyeModel
{
    public int? evrak_id { get; set; }
    public int? evrak_tur { get; set; }
    public DateTime? tarih { get; set; }
    public string kod { get; set; }
    public string belge_no { get; set; }
    public double? tutar { get; set; }
}
