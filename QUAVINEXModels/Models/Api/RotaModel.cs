namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Pairs an id and a description with an OperasyonKuralModel and a string oid.
/// </summary>
public class RotaModel
{
    public int id { get; set; }
    public string aciklama { get; set; }
    public OperasyonKuralModel kural { get; set; }
    public string oid { get; set; }
}
