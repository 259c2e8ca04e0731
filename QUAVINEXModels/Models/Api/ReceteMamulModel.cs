namespace QUAVINEXModels.Models.Api;

public class ReceteMamulModel
{
}
