namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Carries a role's id, code and name plus lists of menu and permission strings.
/// </summary>
public class RolModel
{
    public int id { get; set; }
    public string kod { get; set; }
    public string adi { get; set; }
    /// <summary>
    /// Both lists start empty, so a new instance can be added to at once. An assignment can still
    /// replace either list, including with null.
    /// </summary>
    public List<string> menuler { get; set; } = new();
    public List<string> yetkiler { get; set; } = new();
}
