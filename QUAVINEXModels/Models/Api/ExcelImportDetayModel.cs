/*
 * zorunlu, akpas and sira are ints, not bools or nullables, so each reads 0 when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class ExcelImportDetayModel
{
    public string adi { get; set; }
    public string alan { get; set; }
    public string renk { get; set; }
    public int zorunlu { get; set; }
    public int akpas { get; set; }
    public int sira { get; set; }
}
