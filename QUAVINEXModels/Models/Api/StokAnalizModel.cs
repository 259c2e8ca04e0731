/*
 * Gathers everything known about one stock item into a single object: barcodes, depot and branch
 * stock levels, price lists and changes, costs, special prices, and invoice, delivery-note, order,
 * quote and production movements. Each kind of row has its own nested class, and the outer
 * properties hold lists of those classes along with a few last-price figures and totals. Most row
 * values are kept as strings, while a few amounts are nullable doubles and dates are nullable
 * DateTime values, so readers must parse the text fields before doing arithmetic. Every list
 * starts as null and stays null until it is assigned.
 */
namespace QUAVINEXModels.Models.Api;

public class StokAnalizModel
{
    /// <summary>
    /// One barcode row with its unit and unit multiplier; the in, out and remaining stock values
    /// are strings, and only fiyat is a nullable double.
    /// </summary>
    public class BarkodModel
    {
        public string barkod { get; set; }
        public string barkod_tip { get; set; }
        public string birim { get; set; }
        /// <summary>
        /// birim_carpan is text, so converting a barcode quantity into the base unit means parsing
        /// it first; nothing here applies it.
        /// </summary>
        public string birim_carpan { get; set; }
        public double? fiyat { get; set; }
        public string stok_cikan { get; set; }
        public string stok_giren { get; set; }
        /// <summary>
        /// stok_kalan is stored as supplied; nothing here derives it from stok_giren and
        /// stok_cikan.
        /// </summary>
        public string stok_kalan { get; set; }
    }

    /// <summary>
    /// One depot row with code and name, in, out and remaining stock, and min and max levels, all
    /// kept as strings.
    /// </summary>
    public class DepoDurumu
    {
        public string cikan_stok { get; set; }
        public string depo_adi { get; set; }
        public string depo_kod { get; set; }
        public string giren_stok { get; set; }
        public string kalan_stok { get; set; }
        /// <summary>
        /// max_stok and min_stok are text, so checking a level against them needs numeric parsing;
        /// a plain string comparison would order "9" after "10".
        /// </summary>
        public string max_stok { get; set; }
        public string min_stok { get; set; }
    }

    /// <summary>
    /// One invoice movement row, also used for the irsaliye_hareket list: document, cari, depot,
    /// branch, quantity, price, five discount slots, discount and VAT amounts, date, type and
    /// amount.
    /// </summary>
    public class FaturaHareket
    {
        public string belge_no { get; set; }
        public string belge_tur { get; set; }
        public string birim_fiyat { get; set; }
        public string cari_adi { get; set; }
        public string cari_kod { get; set; }
        public string depo_adi { get; set; }
        public string depo_kod { get; set; }
        public string evrak_no { get; set; }
        public string id { get; set; }
        /// <summary>
        /// isk and isk1 to isk5 are separate strings, and nothing here combines them into
        /// iskonto_tutari.
        /// </summary>
        public string isk { get; set; }
        public string isk1 { get; set; }
        public string isk2 { get; set; }
        public string isk3 { get; set; }
        public string isk4 { get; set; }
        public string isk5 { get; set; }
        public string iskonto_tutari { get; set; }
        public string kdv { get; set; }
        public string kdv_tutari { get; set; }
        public string miktar { get; set; }
        public string sube { get; set; }
        /// <summary>
        /// tarih is the only date and can be null, tur is a non-nullable int, and tutar is the only
        /// numeric amount; every other figure is text.
        /// </summary>
        public DateTime? tarih { get; set; }
        public int tur { get; set; }
        public double? tutar { get; set; }
    }

    /// <summary>
    /// One price-change record pairing each old price field (eski_) with its new counterpart
    /// (yeni_), plus who made the change and when.
    /// </summary>
    public class FiyatDegisim
    {
        /// <summary>
        /// degisim_tarihi is a nullable DateTime, while every price is a string, so a rate of
        /// change needs both values parsed first. For example, an old value of "100" and a new
        /// value of "110" give 10/100 = 0.10.
        /// </summary>
        public DateTime? degisim_tarihi { get; set; }
        public string degistiren_kullanici { get; set; }
        public string eski_1_birim_fiyat { get; set; }
        public string eski_2_birim_fiyat { get; set; }
        public string eski_alis_fiyati { get; set; }
        public string eski_dip_fiyati { get; set; }
        public string eski_ozel_fiyat1 { get; set; }
        public string eski_ozel_fiyat2 { get; set; }
        public string eski_ozel_fiyat3 { get; set; }
        public string eski_ozel_fiyat4 { get; set; }
        public string eski_ozel_fiyat5 { get; set; }
        public string eski_ozel_fiyat6 { get; set; }
        public string eski_satis_fiyati { get; set; }
        public string yeni_1_birim_fiyat { get; set; }
        public string yeni_2_birim_fiyat { get; set; }
        public string yeni_alis_fiyati { get; set; }
        public string yeni_dip_fiyati { get; set; }
        public string yeni_ozel_fiyat1 { get; set; }
        public string yeni_ozel_fiyat2 { get; set; }
        public string yeni_ozel_fiyat3 { get; set; }
        public string yeni_ozel_fiyat4 { get; set; }
        public string yeni_ozel_fiyat5 { get; set; }
        public string yeni_ozel_fiyat6 { get; set; }
        public string yeni_satis_fiyati { get; set; }
    }

    /// <summary>
    /// One price-list entry: name, code, branch, open or closed and status text, validity dates,
    /// current and old prices, notes and audit fields.
    /// </summary>
    public class FiyatListesi
    {
        public string acik_kapali { get; set; }
        public string adi { get; set; }
        public string alis_fiyati { get; set; }
        /// <summary>
        /// baslangic_tarih and bitis_tarih are non-nullable, so an omitted value becomes
        /// DateTime.MinValue. The audit dates kayit_tarihi and degistirilme_tarihi are strings
        /// instead.
        /// </summary>
        public DateTime baslangic_tarih { get; set; }
        public DateTime bitis_tarih { get; set; }
        public string degistiren_kullanici { get; set; }
        public string degistirilme_saati { get; set; }
        public string degistirilme_tarihi { get; set; }
        public string dip_fiyat { get; set; }
        public string durum { get; set; }
        public string eski_dip_fiyat { get; set; }
        public string eski_ozel_fiyat1 { get; set; }
        public string eski_ozel_fiyat2 { get; set; }
        public string eski_ozel_fiyat3 { get; set; }
        public string eski_ozel_fiyat4 { get; set; }
        public string eski_ozel_fiyat5 { get; set; }
        public string eski_ozel_fiyat6 { get; set; }
        /// <summary>
        /// fiyat is the only numeric price; the purchase, sale, dip and special prices are all
        /// strings.
        /// </summary>
        public double? fiyat { get; set; }
        /// <summary>
        /// kayit_kullanici is a nullable int, while degistiren_kullanici is a string, so the two
        /// user fields cannot be compared directly.
        /// </summary>
        public int? kayit_kullanici { get; set; }
        public string kayit_saati { get; set; }
        public string kayit_tarihi { get; set; }
        public string kdv_dh { get; set; }
        public string kod { get; set; }
        public string notlar { get; set; }
        public string ozel_fiyat1 { get; set; }
        public string ozel_fiyat2 { get; set; }
        public string ozel_fiyat3 { get; set; }
        public string ozel_fiyat4 { get; set; }
        public string ozel_fiyat5 { get; set; }
        public string ozel_fiyat6 { get; set; }
        public string satis_fiyati { get; set; }
        public string sube_adi { get; set; }
    }

    /// <summary>
    /// One cost row with a description, an optional date and an optional amount.
    /// </summary>
    public class Maliyetler
    {
        public string tanim { get; set; }
        public DateTime? tarih { get; set; }
        public double? tutar { get; set; }
    }

    /// <summary>
    /// One special-price row with a currency name, rate, price and amount as nullable doubles, and
    /// discount and profit rates as strings.
    /// </summary>
    public class OzelFiyat
    {
        public string doviz { get; set; }
        public double? doviz_kur { get; set; }
        public double? fiyat { get; set; }
        /// <summary>
        /// iskonto_orani and kar_zarar_orani are text, so nothing here applies them to fiyat or
        /// tutar.
        /// </summary>
        public string iskonto_orani { get; set; }
        public string kar_zarar_orani { get; set; }
        public string tanim { get; set; }
        public double? tutar { get; set; }
    }

    /// <summary>
    /// One order movement row; its members match TeklifHareket exactly and match FaturaHareket plus
    /// kalan_miktar and kapanan_miktar.
    /// </summary>
    public class SiparisHareket
    {
        public string belge_no { get; set; }
        public string belge_tur { get; set; }
        public string birim_fiyat { get; set; }
        public string cari_adi { get; set; }
        public string cari_kod { get; set; }
        public string depo_adi { get; set; }
        public string depo_kod { get; set; }
        public string evrak_no { get; set; }
        public string id { get; set; }
        public string isk { get; set; }
        public string isk1 { get; set; }
        public string isk2 { get; set; }
        public string isk3 { get; set; }
        public string isk4 { get; set; }
        public string isk5 { get; set; }
        public string iskonto_tutari { get; set; }
        /// <summary>
        /// kalan_miktar and kapanan_miktar are strings, and nothing here checks them against
        /// miktar.
        /// </summary>
        public string kalan_miktar { get; set; }
        public string kapanan_miktar { get; set; }
        public string kdv { get; set; }
        public string kdv_tutari { get; set; }
        public string miktar { get; set; }
        public string sube { get; set; }
        public DateTime? tarih { get; set; }
        public int tur { get; set; }
        public double? tutar { get; set; }
    }

    /// <summary>
    /// One branch total row with in, out and remaining quantities as strings and the branch name.
    /// </summary>
    public class SubeBazliDepoDurumu
    {
        public string cikan_miktar { get; set; }
        public string giren_miktar { get; set; }
        public string kalan_miktar { get; set; }
        public string sube_adi { get; set; }
    }

    /// <summary>
    /// One quote movement row with the same members as SiparisHareket, so code that maps one can
    /// map the other field by field.
    /// </summary>
    public class TeklifHareket
    {
        public string belge_no { get; set; }
        public string belge_tur { get; set; }
        public string birim_fiyat { get; set; }
        public string cari_adi { get; set; }
        public string cari_kod { get; set; }
        public string depo_adi { get; set; }
        public string depo_kod { get; set; }
        public string evrak_no { get; set; }
        public string id { get; set; }
        public string isk { get; set; }
        public string isk1 { get; set; }
        public string isk2 { get; set; }
        public string isk3 { get; set; }
        public string isk4 { get; set; }
        public string isk5 { get; set; }
        public string iskonto_tutari { get; set; }
        public string kalan_miktar { get; set; }
        public string kapanan_miktar { get; set; }
        public string kdv { get; set; }
        public string kdv_tutari { get; set; }
        public string miktar { get; set; }
        public string sube { get; set; }
        public DateTime? tarih { get; set; }
        public int tur { get; set; }
        public double? tutar { get; set; }
    }

    /// <summary>
    /// One production movement row: document, depot, branch, quantity and unit price as strings,
    /// with an optional date and amount; it has no cari or discount fields.
    /// </summary>
    public class UretimHareket
    {
        public string belge_no { get; set; }
        public string belge_tur { get; set; }
        public string birim_fiyat { get; set; }
        public string depo_adi { get; set; }
        public string depo_kod { get; set; }
        public string evrak_no { get; set; }
        public string miktar { get; set; }
        public string sube { get; set; }
        public DateTime? tarih { get; set; }
        public double? tutar { get; set; }
    }
    /// <summary>
    /// The outer properties hold one list per kind of row defined above, and every list is null
    /// until it is set.
    /// </summary>
    public List<StokAnalizModel.BarkodModel> barkod_listesi { get; set; }
    /// <summary>
    /// depo_arti_miktar and depo_eksi_miktar are ints, while toplam_stok_miktari is a double, so
    /// fractional quantities are lost in the first two but kept in the total.
    /// </summary>
    public int depo_arti_miktar { get; set; }
    public List<StokAnalizModel.DepoDurumu> depo_bazli_envanter { get; set; }
    public int depo_eksi_miktar { get; set; }
    /// <summary>
    /// devirli_hareket uses StokDevirliHareketModel rather than one of the nested classes.
    /// </summary>
    public List<StokDevirliHareketModel> devirli_hareket { get; set; }
    public List<StokAnalizModel.FaturaHareket> fatura_hareket { get; set; }
    public string fiyat_analizi { get; set; }
    public List<StokAnalizModel.FiyatDegisim> fiyat_degisim { get; set; }
    public List<StokAnalizModel.FiyatListesi> fiyat_listesi { get; set; }
    /// <summary>
    /// irsaliye_hareket reuses FaturaHareket, so delivery-note rows have the same shape as invoice
    /// rows.
    /// </summary>
    public List<StokAnalizModel.FaturaHareket> irsaliye_hareket { get; set; }
    public List<StokAnalizModel.Maliyetler> maliyetler { get; set; }
    public List<StokAnalizModel.OzelFiyat> ozel_fiyatlar { get; set; }
    /// <summary>
    /// fiyat_analizi and resim_listesi are single strings rather than lists, so any structure
    /// inside them is left to the reader.
    /// </summary>
    public string resim_listesi { get; set; }
    public List<StokAnalizModel.SiparisHareket> siparis_hareket { get; set; }
    /// <summary>
    /// The last-purchase and last-sale prices and their change rates are non-nullable doubles that
    /// read as 0 when missing. Their dates are nullable, so a null date is how "no change recorded"
    /// can be told apart from a real change of 0.
    /// </summary>
    public double son_alis_degisim_orani { get; set; }
    public DateTime? son_alis_degisim_tarihi { get; set; }
    public double son_alis_fiyati { get; set; }
    public double son_satis_degisim_orani { get; set; }
    public DateTime? son_satis_degisim_tarihi { get; set; }
    public double son_satis_fiyati { get; set; }
    public List<StokAnalizModel.SubeBazliDepoDurumu> sube_bazli_envanter { get; set; }
    public List<StokAnalizModel.TeklifHareket> teklif_hareket { get; set; }
    public double toplam_stok_miktari { get; set; }
    public List<StokAnalizModel.UretimHareket> uretim_hareket { get; set; }
}
