/*
 * Entry with a nullable id and istasyon_id plus kod and aciklama.
 */
namespace QUAVINEXModels.Models.Api;

public class OperasyonModel
{
    public string aciklama { get; set; }
    public string kod { get; set; }
    public int? id { get; set; }
    public int? istasyon_id { get; set; }
}
