/*
 * Describes a form definition together with its fields, held as a list of
 * ProsesFormTanimlariAlanModel.
 */
namespace QUAVINEXModels.Models.Api;

public class ProsesFormTanimlariModel
{
    /// <summary>
    /// alanlar is not initialized, so it stays null until it is filled.
    /// </summary>
    public List<ProsesFormTanimlariAlanModel> alanlar { get; set; }
    public int id { get; set; }
    public string adi { get; set; }
    public int? tur { get; set; }
    public string tur_adi { get; set; }
}
