/*
 * Banka sube row; banka_id is nullable and may be empty.
 */
namespace QUAVINEXModels.Models.Api;

public class BankaSubeModel
{
    public string adi { get; set; }
    public string banka_adi { get; set; }
    public int? banka_id { get; set; }
}
