/*
 * Groups header text, a nullable cari, detay lines, a GetInvoiceLineRequest and a list of
 * FaturaBagliOlmayanIrsaliye entries. Both lists start null.
 */
namespace QUAVINEXModels.Models.Api;

public class ERPAktarModel
{
    public string aciklama { get; set; }
    public string bno { get; set; }
    public int? cari { get; set; }
    public List<ERPAktarListModel> detay { get; set; }
    public GetInvoiceLineRequest invoice { get; set; }
    public List<FaturaBagliOlmayanIrsaliye> irsaliye_listesi { get; set; }
    public DateTime vade_tarih { get; set; }
}
