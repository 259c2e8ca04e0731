/*
 * Every field is nullable or a string, so a partly filled row leaves the rest null rather than
 * zero.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaBagliOlmayanIrsaliye
{
    public int? id { get; set; }
    public int? tur { get; set; }
    public string islem_no { get; set; }
    public int? cari_id { get; set; }
    public string belge_no { get; set; }
    public DateTime? tarih { get; set; }
    public string aciklama { get; set; }
}
