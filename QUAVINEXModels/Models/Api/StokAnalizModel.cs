namespace QUAVINEXModels.Models.Api;

public class StokAnalizModel
{

    public class BarkodModel
    {
    }

    public class DepoDurumu
    {
    }

    public class FaturaHareket
    {
    }

    public class FiyatDegisim
    {
    }

    public class FiyatListesi
    {
    }

    public class Maliyetler
    {
    }

    public class OzelFiyat
    {
    }

    public class SiparisHareket
    {
    }

    public class SubeBazliDepoDurumu
    {
    }

    public class TeklifHareket
    {
    }

    public class UretimHareket
    {
    }
    public string barkod_listesi { get; set; }
    public string depo_arti_miktar { get; set; }
    public string depo_bazli_envanter { get; set; }
    public string depo_eksi_miktar { get; set; }
    public string devirli_hareket { get; set; }
    public string fatura_hareket { get; set; }
    public string fiyat_analizi { get; set; }
    public string fiyat_degisim { get; set; }
    public string fiyat_listesi { get; set; }
    public string irsaliye_hareket { get; set; }
    public string maliyetler { get; set; }
    public string ozel_fiyatlar { get; set; }
    public string resim_listesi { get; set; }
    public string siparis_hareket { get; set; }
    public double son_alis_degisim_orani { get; set; }
    public DateTime? son_alis_degisim_tarihi { get; set; }
    public double son_alis_fiyati { get; set; }
    public double son_satis_degisim_orani { get; set; }
    public DateTime? son_satis_degisim_tarihi { get; set; }
    public double son_satis_fiyati { get; set; }
    public string sube_bazli_envanter { get; set; }
    public string teklif_hareket { get; set; }
    public double toplam_stok_miktari { get; set; }
    public string uretim_hareket { get; set; }
}
