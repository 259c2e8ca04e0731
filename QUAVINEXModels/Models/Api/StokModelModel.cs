/*
 * Holds both a marka name string and a nullable marka_id.
 */
namespace QUAVINEXModels.Models.Api;

public class StokModelModel
{
    public string adi { get; set; }
    public int id { get; set; }
    public string marka { get; set; }
    public int? marka_id { get; set; }
}
