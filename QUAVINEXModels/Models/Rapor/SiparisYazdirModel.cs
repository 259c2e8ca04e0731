namespace QUAVINEXModels.Models.Rapor;

public class SiparisYazdirModel
{
}
