namespace QUAVINEXModels.Models.Api;

public class JestStokToR1ResponseModel
{
}
