namespace QUAVINEXModels.Models.Api;

public class CariHesapTuruModel
{
    public string adi { get; set; }
    public int id { get; set; }

    /// <summary>The account type lists show the row item itself in their name column.</summary>
    public override string ToString() => adi;
}
