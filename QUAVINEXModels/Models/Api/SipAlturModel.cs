namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Carries an int id and a name.
/// </summary>
public class SipAlturModel
{
    public int id { get; set; }
    public string adi { get; set; }
}
