/*
 * Banka record holding a non-nullable int id and a name.
 */
namespace QUAVINEXModels.Models.Api;

public class AzureBankaModel
{
    public int id { get; set; }
    public string adi { get; set; }
}
