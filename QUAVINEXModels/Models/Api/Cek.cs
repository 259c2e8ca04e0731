namespace QUAVINEXModels.Models.Api;

public class Cek
{
}
