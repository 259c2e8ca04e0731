namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Group item holding an int id and a name.
/// </summary>
public class CariGrup4Model
{
    public string adi { get; set; }
    public int id { get; set; }
}
