/*
 * Bank card record that holds _ebanka, a nullable EBANKA enum value, next to ebanka, a nullable
 * int. Neither property reads or sets the other, so the two can disagree.
 */
namespace QUAVINEXModels.Models.Api;

public class BankaKartModel
{
    public QUAVINEXModels.Enums.EBANKA? _ebanka { get; set; }
    public string adi { get; set; }
    public int? ebanka { get; set; }
    public string hesapno { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public string kullanici { get; set; }
    public string sifre { get; set; }
}
