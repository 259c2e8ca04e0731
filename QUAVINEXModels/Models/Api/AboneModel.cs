/*
 * Full abone record. It carries every field of AboneListModel plus ack, cari_id and plan_id, so a
 * list row can be filled from it field by field. Apart from id, every number and date is nullable.
 */
namespace QUAVINEXModels.Models.Api;

public class AboneModel
{
    public string ack { get; set; }
    public string adi { get; set; }
    public DateTime? bastar { get; set; }
    public int? belge_id { get; set; }
    public int? belge_tur { get; set; }
    public int? belgedurum { get; set; }
    public DateTime? bittar { get; set; }
    public string bno { get; set; }
    public int? cari_id { get; set; }
    public int id { get; set; }
    public int? kesin { get; set; }
    public string musteri_adi { get; set; }
    public string musteri_temsilcisi_adi { get; set; }
    public int? periyot { get; set; }
    public string plan_adi { get; set; }
    public int? plan_id { get; set; }
    public DateTime? sonbelgetar { get; set; }
    public int? yinelenmetipi { get; set; }
}
