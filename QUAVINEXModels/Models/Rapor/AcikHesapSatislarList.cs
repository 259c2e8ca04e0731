namespace QUAVINEXModels.Models.Rapor;

public class AcikHesapSatislarList
{
}
