/*
 * Shares ERPAktarModel's fields except irsaliye_listesi, which is replaced by a single nullable
 * irsaliye_id and irsaliye_tur. It adds depo, did, dkur, proje, sube, tur and two flags.
 */
namespace QUAVINEXModels.Models.Api;

public class ERPAktarRequestModel
{
    public string aciklama { get; set; }
    public string bno { get; set; }
    /// <summary>
    /// cari is a non-nullable int here but an int? in ERPAktarModel, so a missing value becomes 0.
    /// </summary>
    public int cari { get; set; }
    public int depo { get; set; }
    public List<ERPAktarListModel> detay { get; set; }
    public int did { get; set; }
    public double dkur { get; set; }
    public GetInvoiceLineRequest invoice { get; set; }
    public int? irsaliye_id { get; set; }
    public int? irsaliye_tur { get; set; }
    /// <summary>
    /// kdvdh and onay are bools that default to false.
    /// </summary>
    public bool kdvdh { get; set; }
    public bool onay { get; set; }
    public int? proje { get; set; }
    public int sube { get; set; }
    public int tur { get; set; }
    public DateTime vade_tarih { get; set; }
}
