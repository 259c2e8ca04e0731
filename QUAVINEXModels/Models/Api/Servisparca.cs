namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one part line of a service record: code, name, unit, note, price inputs and three
/// total values.
/// </summary>
public class Servisparca
{
    public string a_aciklama { get; set; }
    public string a_adi { get; set; }
    public string a_birim { get; set; }
    /// <summary>
    /// Price, discount, VAT and quantity are nullable doubles, so each can be absent.
    /// </summary>
    public double? a_fiyat { get; set; }
    public int? a_id { get; set; }
    public double? a_iskonto { get; set; }
    public double? a_kdv { get; set; }
    public string a_kod { get; set; }
    public double? a_miktar { get; set; }
    public string a_satir { get; set; }
    /// <summary>
    /// a_tutar and kdv_tutar are non-nullable doubles that read as 0 when missing, while
    /// satir_tutar is nullable. All three are stored as supplied, and nothing here computes them
    /// from price, quantity, discount or VAT.
    /// </summary>
    public double a_tutar { get; set; }
    public double kdv_tutar { get; set; }
    public string S { get; set; }
    public double? satir_tutar { get; set; }
}
