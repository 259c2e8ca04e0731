namespace QUAVINEXModels.Models.Rapor;

public class TeklifYazdirModel
{
}
