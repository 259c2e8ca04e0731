/*
 * POS movement row for a bank account. Dates and the amount a_mebla are nullable; names and
 * numbers are text.
 */
namespace QUAVINEXModels.Models.Api;

public class BankaHesapPosModel
{
    public string sa_adi { get; set; }
    public string a_adi { get; set; }
    public DateTime? a_tarih { get; set; }
    public string a_islemno { get; set; }
    public DateTime? a_vtarih { get; set; }
    public string a_belgeno { get; set; }
    public double? a_mebla { get; set; }
    public string a_ack { get; set; }
}
