/*
 * Flat stock card record, made up mostly of string fields, nullable numbers for prices, rates and
 * currency ids, and a nested Birim with a unit's name and pointer. Implicit conversions to and
 * from the QUAVINEXModels StokModel both go through ModelCopy.To, so code can hand either type
 * where the other is asked for. Because StokInsertModel.stok starts as a new StokModel, a fresh
 * insert model always has a card ready to fill.
 */
namespace BYMModels.Models.Api;

public class StokModel
{
    public string SayacAdi { get; set; }
    public string StokKodu { get; set; }
    public string a_aadi { get; set; }
    public string a_acik { get; set; }
    public string a_akpas { get; set; }
    public string a_birim { get; set; }
    public string a_grup1 { get; set; }
    public string a_grup2 { get; set; }
    public string a_grup3 { get; set; }
    public string a_grup4 { get; set; }
    public string a_grup5 { get; set; }
    public string a_grup6 { get; set; }
    public string a_gtipno { get; set; }
    /// <summary>
    /// Nullable, so a value that was never set stays null instead of reading as zero.
    /// </summary>
    public int? a_sadur { get; set; }
    public double? a_sakdvor { get; set; }
    public double? a_sfiyat { get; set; }
    public string a_tevora { get; set; }
    public string a_tevsat_id { get; set; }
    public byte? a_tevsataktif { get; set; }
    public string adi { get; set; }
    public string atr10_2 { get; set; }
    public string atr1_2 { get; set; }
    public string atr2_2 { get; set; }
    public string atr3_2 { get; set; }
    public string atr4_2 { get; set; }
    public string atr5_2 { get; set; }
    public string atr6_2 { get; set; }
    public string atr7_2 { get; set; }
    public string atr8_2 { get; set; }
    public string atr9_2 { get; set; }
    /// <summary>
    /// The nested Birim object and the string birim_id are separate properties, and nothing here
    /// keeps them in step.
    /// </summary>
    public Birim birim { get; set; }
    public string birim_id { get; set; }
    public string degistiren_kullanici { get; set; }
    public string degistirilme_saati { get; set; }
    public string degistirilme_tarihi { get; set; }
    /// <summary>
    /// Not nullable, unlike most numbers here, so a card without an id reads as 0.
    /// </summary>
    public int id { get; set; }
    public string kayit_kullanici { get; set; }
    public string kayit_saati { get; set; }
    public string kayit_tarihi { get; set; }
    public string kod { get; set; }
    public string prgkodu { get; set; }
    public string stok_kdv { get; set; }
    public string tip { get; set; }
    /// <summary>
    /// _akpas and _atur are ints, while a_akpas and a_tur with the same stems are strings.
    /// </summary>
    public int _akpas { get; set; }
    public int _atur { get; set; }
    public double? a_afiyat { get; set; }
    public int? a_afkurid { get; set; }
    public string a_akdvdh { get; set; }
    public double? a_alkdvor { get; set; }
    public int? a_aon { get; set; }
    public string a_kdvdh { get; set; }
    public int? a_sfkurid { get; set; }
    public int? a_son { get; set; }
    public string a_tur { get; set; }

    /// <summary>
    /// The source is passed to ModelCopy.To without a null check.
    /// </summary>
    public static implicit operator StokModel(QUAVINEXModels.Models.Api.StokModel model) => BYMModels.Utilities.ModelCopy.To<StokModel>(model);

    public static implicit operator QUAVINEXModels.Models.Api.StokModel(StokModel model) => BYMModels.Utilities.ModelCopy.To<QUAVINEXModels.Models.Api.StokModel>(model);

    /// <summary>
    /// The unit of the card: its name and its pointer (the unit's position among the card's units).
    /// </summary>
    public class Birim
    {
        public string adi { get; set; }
        public string pntr { get; set; }
    }
}
