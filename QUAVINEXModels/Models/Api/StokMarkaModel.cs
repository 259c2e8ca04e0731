/*
 * An id and adi pair. id defaults to zero when absent.
 */
namespace QUAVINEXModels.Models.Api;

public class StokMarkaModel
{
    public string adi { get; set; }
    public int id { get; set; }
}
