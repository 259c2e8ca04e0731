namespace QUAVINEXModels.Models.Api;

public class CariHesapGrubuModel
{
    public string adi { get; set; }
    public int id { get; set; }
    public double? oran { get; set; }

    /// <summary>The account group lists send and show the row item itself as the group's name.</summary>
    public override string ToString() => adi;
}
