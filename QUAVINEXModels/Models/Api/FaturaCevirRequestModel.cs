/*
 * Request shape with string ids in id, the kaynak_tur and hedef_tur codes and header fields, of
 * which only sube may be null.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaCevirRequestModel
{
    public string aciklama { get; set; }
    public string belge_no { get; set; }
    public DateTime belge_tarih { get; set; }
    public int cari_id { get; set; }
    public int hedef_tur { get; set; }
    public List<string> id { get; set; }
    public int kaynak_tur { get; set; }
    public int? sube { get; set; }
}
