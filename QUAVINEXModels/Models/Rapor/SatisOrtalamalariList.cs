namespace QUAVINEXModels.Models.Rapor;

public class SatisOrtalamalariList
{
}
