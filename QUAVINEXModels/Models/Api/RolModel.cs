namespace QUAVINEXModels.Models.Api;

public class RolModel
{
    public int id { get; set; }
}
