namespace QUAVINEXModels.Models.Api;

public class DepoTransferFisiListModel
{
}
