namespace QUAVINEXModels.Models.Api;

public class FaturaSiparisBaglaList
{
    public int id { get; set; }
    public int tur { get; set; }
}
