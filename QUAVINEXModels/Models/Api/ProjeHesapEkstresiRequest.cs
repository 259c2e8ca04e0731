namespace QUAVINEXModels.Models.Api;

public class ProjeHesapEkstresiRequest
{
}
