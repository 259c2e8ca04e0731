/*
 * A result row whose a_id is a string, with a non-nullable a_tarih and a_tuttop alongside a
 * nullable Sevk_Tarih.
 */
namespace QUAVINEXModels.Models.Api;

public class EIrsaliyeGonderResultModel
{
    public string a_bno { get; set; }
    public string a_fcari { get; set; }
    public string a_fvno { get; set; }
    public string a_id { get; set; }
    public string a_kid { get; set; }
    /// <summary>
    /// a_tarih reads DateTime.MinValue and a_tuttop reads 0 when missing, while Sevk_Tarih stays
    /// null.
    /// </summary>
    public DateTime a_tarih { get; set; }
    public string a_tur { get; set; }
    public double a_tuttop { get; set; }
    public string GonderimSekli { get; set; }
    public string irsno { get; set; }
    public string Para_Birimi { get; set; }
    public string Plaka { get; set; }
    /// <summary>
    /// Senaryo and SenaryoId are separate strings, and nothing here derives one from the other.
    /// </summary>
    public string Senaryo { get; set; }
    public string SenaryoId { get; set; }
    public DateTime? Sevk_Tarih { get; set; }
    public string Sur_Ad { get; set; }
    public string Sur_Tel { get; set; }
    public string Sur_Vkn { get; set; }
    public string Tasiyici_Tur { get; set; }
    public string Tasiyici_Unvan { get; set; }
    public string Tasiyici_Vkn { get; set; }
    public string xslt { get; set; }
}
