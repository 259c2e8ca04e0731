namespace QUAVINEXModels.Models.Api;

public class UretimEmriUrunAgaciModel
{
}
