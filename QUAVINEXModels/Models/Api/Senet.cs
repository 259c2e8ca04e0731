namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Holds one note record whose five fields, including the amount and the due date, are all strings.
/// </summary>
public class Senet
{
    public string a_durum { get; set; }
    public string a_portno { get; set; }
    public string a_serino { get; set; }
    /// <summary>
    /// a_tutar and a_vadetar are text, so sorting or summing them needs a parse first.
    /// </summary>
    public string a_tutar { get; set; }
    public string a_vadetar { get; set; }
}
