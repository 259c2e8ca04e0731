/*
 * Base row of a project statement: document ids, date, counterparty, gelir and gider doubles,
 * currency, branch, depot and project fields; the stock-detailed row derives from it.
 */
namespace QUAVINEXModels.Models.Rapor;

public class ProjeHesapEkstresiStokDetaysizRaporList
{
    public string tur { get; set; }
    public string giris_cikis { get; set; }
    /// <summary>
    /// tarih is nullable, so a row may carry no date.
    /// </summary>
    public DateTime? tarih { get; set; }
    public string belge_no { get; set; }
    public string islem_no { get; set; }
    public string aciklama { get; set; }
    public string cari_adi { get; set; }
    public string cari_kod { get; set; }
    public double gelir { get; set; }
    public double gider { get; set; }
    public double tutar_toplam { get; set; }
    public string doviz { get; set; }
    public string sube { get; set; }
    public string depo { get; set; }
    public string proje { get; set; }
    /// <summary>
    /// proje_id is a plain int, so an absent value reads as zero, while proje holds the text.
    /// </summary>
    public int proje_id { get; set; }
}
