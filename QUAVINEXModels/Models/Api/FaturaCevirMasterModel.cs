namespace QUAVINEXModels.Models.Api;

public class FaturaCevirMasterModel
{
}
