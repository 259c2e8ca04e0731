/*
 * Banka sube record holding a non-nullable int id and a name.
 */
namespace QUAVINEXModels.Models.Api;

public class AzureBankaSubeModel
{
    public int id { get; set; }
    public string adi { get; set; }
}
