/*
 * Describes one field of a form definition; instances sit in the alanlar list of
 * ProsesFormTanimlariModel.
 */
namespace QUAVINEXModels.Models.Api;

public class ProsesFormTanimlariAlanModel
{
    public string aciklama { get; set; }
    /// <summary>
    /// The start value, end value and varsaylan are all strings, whatever kind of value the field
    /// holds, so any conversion is left to the reader.
    /// </summary>
    public string baslangic_deger { get; set; }
    public string bitis_deger { get; set; }
    public string ek_aciklama { get; set; }
    public int id { get; set; }
    public int master { get; set; }
    /// <summary>
    /// tur is nullable, unlike id and master, so it can be left empty.
    /// </summary>
    public int? tur { get; set; }
    public string varsaylan { get; set; }
}
