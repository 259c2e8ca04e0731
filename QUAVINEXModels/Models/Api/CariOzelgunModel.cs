/*
 * Special day row: sira and aciklama, with a nullable date.
 */
namespace QUAVINEXModels.Models.Api;

public class CariOzelgunModel
{
    public string aciklama { get; set; }
    public int sira { get; set; }
    public DateTime? tarih { get; set; }
}
