namespace QUAVINEXModels.Models.Api;

public class UretimEmriStokResimListModel
{
}
