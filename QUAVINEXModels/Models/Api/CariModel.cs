/*
 * Full cari record. Most values are nullable ints or doubles or plain strings, and several
 * numeric-looking values (akpas, depozito, iskmeb, puancarp, ayvadeor) are strings. The
 * underscore-prefixed properties give int views over stored fields. id (int?) and Id (DateTime?)
 * are two distinct properties that differ only in letter case and type. sulke (int?) and sulkeID
 * (int) are likewise separate.
 */
namespace QUAVINEXModels.Models.Api;

public class CariModel
{
    /// <summary>
    /// Reads akpas as an int; when the string is null or not a valid integer, TryParse fails and
    /// the result is 0. For example, "1" gives 1 and "x" gives 0. Setting 5 stores "5" in akpas.
    /// </summary>
    public int _akpas
    {
        get => int.TryParse(akpas, out var d) ? d : 0;
        set => akpas = value.ToString();
    }
    /// <summary>
    /// Plain pass-through to caritur, with no conversion and no check.
    /// </summary>
    public int _caritur
    {
        get => caritur;
        set => caritur = value;
    }
    public string aadi { get; set; }
    public double? abakiye { get; set; }
    public string adi { get; set; }
    /// <summary>
    /// Backing text for _akpas; any value that fails to parse reads back through _akpas as 0.
    /// </summary>
    public string akpas { get; set; }
    public int? aonk { get; set; }
    public string b2b { get; set; }
    public string b2bkadi { get; set; }
    public string b2bsifre { get; set; }
    public string b2c { get; set; }
    public string b2ckadi { get; set; }
    public string b2csifre { get; set; }
    public double? bakiye { get; set; }
    public string bakiyetur { get; set; }
    public double? bbakiye { get; set; }
    /// <summary>
    /// caritur is a non-nullable int, so an unset record reads as 0.
    /// </summary>
    public int caritur { get; set; }
    public string CepTel { get; set; }
    public int? crisk { get; set; }
    public string degistiren_kullanici { get; set; }
    public string degistirilme_saati { get; set; }
    public string degistirilme_tarihi { get; set; }
    public string e_fatura_aciklama { get; set; }
    public int? efat { get; set; }
    public int? efatkontrol { get; set; }
    public string Email { get; set; }
    public string EvEmail { get; set; }
    public string fadres1 { get; set; }
    public string fadres2 { get; set; }
    public string fadres3 { get; set; }
    public string femail { get; set; }
    public string fgsm { get; set; }
    public string filce { get; set; }
    public string fpkod { get; set; }
    public string fsehir { get; set; }
    public string ftel { get; set; }
    public string hgrp { get; set; }
    public int? hpid { get; set; }
    public int? hpidsat { get; set; }
    public string htur { get; set; }
    public int? id { get; set; }
    public DateTime? Id { get; set; }
    public string ilgili { get; set; }
    public double? iskoran { get; set; }
    public int? kayit_kullanici { get; set; }
    public string kayit_saati { get; set; }
    public string kayit_tarihi { get; set; }
    public string kod { get; set; }
    public string ogrup1 { get; set; }
    public int? ogrup1_id { get; set; }
    public string ogrup2 { get; set; }
    public int? ogrup2_id { get; set; }
    public string ogrup3 { get; set; }
    public int? ogrup3_id { get; set; }
    public string ogrup4 { get; set; }
    public int? ogrup4_id { get; set; }
    public string oid { get; set; }
    public int? perid { get; set; }
    public string sadres1 { get; set; }
    public string sadres2 { get; set; }
    public string sadres3 { get; set; }
    public string semail { get; set; }
    public string sgsm { get; set; }
    public int? sonk { get; set; }
    public string spkod { get; set; }
    public int? srisk { get; set; }
    public string ssehir { get; set; }
    public string stel { get; set; }
    public int? subeid { get; set; }
    public int? sulke { get; set; }
    public string Tel1 { get; set; }
    public double? toprisklim { get; set; }
    public string unvan1 { get; set; }
    public string unvan2 { get; set; }
    public string Unvani { get; set; }
    public string vd { get; set; }
    public string vn { get; set; }
    public string ack { get; set; }
    public int? aon { get; set; }
    public string ayvadeor { get; set; }
    public int? csinif { get; set; }
    public string depozito { get; set; }
    public string eemail { get; set; }
    public string epkod { get; set; }
    public string iskmeb { get; set; }
    public string kep_adresi { get; set; }
    public string mersis_no { get; set; }
    public string puancarp { get; set; }
    public int? risk { get; set; }
    public double? risklim { get; set; }
    public string sicil_no { get; set; }
    public string silce { get; set; }
    public int? son { get; set; }
    /// <summary>
    /// sulkeID is non-nullable and defaults to 0, while sulke above is nullable.
    /// </summary>
    public int sulkeID { get; set; }
    public string vguna { get; set; }
    public string vguns { get; set; }
    public string a_tevora { get; set; }
}
