namespace QUAVINEXModels.Models.Api;

public class MukellefSorgulaRequestModel
{
}
