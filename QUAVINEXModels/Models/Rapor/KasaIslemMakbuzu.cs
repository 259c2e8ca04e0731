namespace QUAVINEXModels.Models.Rapor;

public class KasaIslemMakbuzu
{
}
