namespace QUAVINEXModels.Models.Api;

public class UretimEmriStokResimListModel
{
    public string orjinal_url { get; set; }
}
