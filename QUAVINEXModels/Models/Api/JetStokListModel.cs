namespace QUAVINEXModels.Models.Api;

public class JetStokListModel
{
}
