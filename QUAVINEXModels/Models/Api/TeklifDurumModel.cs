/*
 * An id, kod and adi triple. id defaults to zero when absent.
 */
namespace QUAVINEXModels.Models.Api;

public class TeklifDurumModel
{
    public string adi { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
}
