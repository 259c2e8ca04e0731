namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Carries a role's int id, code and name.
/// </summary>
public class RolListModel
{
    public int id { get; set; }
    public string kod { get; set; }
    public string adi { get; set; }
}
