/*
 * Alis fatura list row. The date and the kesin flag are required values, while the total a_tuttop
 * is nullable.
 */
namespace QUAVINEXModels.Models.Api;

public class AlisFaturasiListModel
{
    public bool a_kesin { get; set; }
    public DateTime a_tarih { get; set; }
    public double? a_tuttop { get; set; }
    public string Belge_Tur { get; set; }
    public string c_adi { get; set; }
}
