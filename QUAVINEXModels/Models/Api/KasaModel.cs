/*
 * Record implementing IBYMApiModel with balances, two devir groups that each have an amount, a
 * doviz id, a rate and a date, and audit strings.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

public class KasaModel : IBYMApiModel
{
    public string adi { get; set; }
    public double? alacak_bakiye { get; set; }
    public double? bakiye { get; set; }
    public double? borclu_bakiye { get; set; }
    public string degistiren_kullanici { get; set; }
    public string degistirilme_saati { get; set; }
    public string degistirilme_tarihi { get; set; }
    public double? devir_alacak { get; set; }
    public int? devir_alacak_doviz { get; set; }
    public double? devir_alacak_kur { get; set; }
    /// <summary>
    /// devir_alacak_tarihi and devir_borc_tarihi are non-nullable DateTime, so a record without
    /// them reads DateTime.MinValue while the amounts beside them stay null.
    /// </summary>
    public DateTime devir_alacak_tarihi { get; set; }
    public double? devir_borc { get; set; }
    public int? devir_borc_doviz { get; set; }
    public double? devir_borc_kur { get; set; }
    public DateTime devir_borc_tarihi { get; set; }
    public int? hpid { get; set; }
    /// <summary>
    /// id is a plain int and reads 0 when unset.
    /// </summary>
    public int id { get; set; }
    public int? islem_doviz { get; set; }
    public int? kayit_kullanici { get; set; }
    public string kayit_saati { get; set; }
    public string kayit_tarihi { get; set; }
    public string kod { get; set; }
    public int? sube_id { get; set; }
}
