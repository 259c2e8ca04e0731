namespace QUAVINEXModels.Models.Api;

public class UretimProsesFormListModel
{
    public int? id { get; set; }
}
