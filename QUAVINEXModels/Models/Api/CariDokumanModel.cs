namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Cari document row. Only a_tarih is typed; the file fields are strings.
/// </summary>
public class CariDokumanModel
{
    public DateTime? a_tarih { get; set; }
    public string gaadi { get; set; }
    public string a_adi { get; set; }
    public string a_no { get; set; }
    public string a_ack { get; set; }
    public string a_s_dosya { get; set; }
    public string a_i_dosya { get; set; }
}
