namespace QUAVINEXModels.Models.Rapor;

public class FaturaYazdirModel
{
}
