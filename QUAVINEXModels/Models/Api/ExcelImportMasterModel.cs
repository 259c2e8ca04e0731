/*
 * detay and kolonlar both hold ExcelImportDetayModel items and start as separate empty lists, and
 * nothing here keeps them in sync.
 */
namespace QUAVINEXModels.Models.Api;

public class ExcelImportMasterModel
{
    public string aciklama { get; set; }
    public string adi { get; set; }
    public int akpas { get; set; }
    public List<ExcelImportDetayModel> detay { get; set; } = new();
    public int id { get; set; }
    public List<ExcelImportDetayModel> kolonlar { get; set; } = new();
    public string tur { get; set; }
}
