/*
 * A header with its detaylar lines. detaylar starts as an empty list, so lines can be added
 * without a null check.
 */
namespace QUAVINEXModels.Models.Api;

public class StokIslemModel
{
    public int id { get; set; }
    public int tur { get; set; }
    public string kod { get; set; }
    public string belge_no { get; set; }
    public DateTime? tarih { get; set; }
    public string aciklama { get; set; }
    public int? depo_id { get; set; }
    public string depo_adi { get; set; }
    public double? tutar_toplam { get; set; }
    public List<StokIslemDetayModel> detaylar { get; set; } = new();
}

/// <summary>
/// A line type where miktar, fiyat and tutar are non-nullable doubles. tutar is stored as given;
/// this class does not compute it from miktar and fiyat.
/// </summary>
public class StokIslemDetayModel
{
    public int? stok_id { get; set; }
    public string stok_kodu { get; set; }
    public string stok_adi { get; set; }
    public string birim { get; set; }
    public double miktar { get; set; }
    public double fiyat { get; set; }
    public double tutar { get; set; }
}
